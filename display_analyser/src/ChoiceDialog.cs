/// <summary>
/// display_analyser.frmSelectDevice under the class name MainForm2 uses; OK sets
/// SharedState.SelectedDevice.
/// </summary>
public class ChoiceDialog : display_analyser.frmSelectDevice
{
}
