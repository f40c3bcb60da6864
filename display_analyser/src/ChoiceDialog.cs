/// <summary>
/// display_analyser.frmSelectDevice under the names MainForm2 uses; OK sets
/// SharedState.LockHandle.
/// </summary>
public class ChoiceDialog : display_analyser.frmSelectDevice
{
    public void rv(string device) => AddDevToList(device);
}
