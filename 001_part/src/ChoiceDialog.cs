/// <summary>
/// display_analyser.frmSelectDevice under the names 001_part uses; OK sets
/// SharedState.LockHandle.
/// </summary>
public class ChoiceDialog : display_analyser.frmSelectDevice
{
    public void rv(string device) => AddDevToList(device);
}
