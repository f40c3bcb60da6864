/// <summary>
/// display_analyser.frmTerminal under the class name MainForm2 uses; closing it calls
/// MainForm2.UncheckMonitor.
/// </summary>
public class MonitorWindow : display_analyser.frmTerminal
{
    public MonitorWindow(MainForm2 owner) : base(owner.UncheckMonitor)
    {
    }
}
