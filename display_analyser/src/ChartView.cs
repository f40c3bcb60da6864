/// <summary>
/// CIEchartLib.CIEchartCtrl under the class name MainForm2 uses.
/// </summary>
public class ChartView : CIEchartLib.CIEchartCtrl
{
}
