using System.Drawing;

/// <summary>
/// CIEchartLib.CIEchartCtrl under the method names MainForm2 uses.
/// </summary>
public class ChartView : CIEchartLib.CIEchartCtrl
{
    public void nl(bool value) => ControlKeyPressed = value;
    public void nk(bool value) => GamutEnabled = value;
    public void nd(Color value) => GridColor = value;
    public void ni(bool value) => LimitCoordinates = value;
    public void ne(Color value) => PlanckianLocusColor = value;
    public void ne(bool value) => ShowEdges = value;
    public void nh(bool value) => ShowGrid = value;
    public void nf(bool value) => ShowPlanckianLocus = value;
    public void nj(bool value) => ShowReferenceLines = value;
    public void ng(bool value) => ShowVectors = value;
    public void nd(bool value) => ShowWavelengths = value;
    public void nd(Font value) => TextFont = value;
    public int ue() => MarkersCount;
    public void ng() => ClearMarkers();
    public void nd(float x, float y, bool redraw) => AddMarker(x, y, redraw);
    public void nd(string fileName) => SavePictureAsBMP(fileName);
    public void nj() => ZoomOut();
    public bool ua() => IsZoomed();
}
