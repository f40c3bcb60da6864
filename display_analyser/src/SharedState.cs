using System.Collections.Generic;
using System.Windows.Forms;
using display_analyser;

/// <summary>
/// Global under the names MainForm2 uses: each member is the same variable or helper as its twin
/// in Global.
/// </summary>
public static class SharedState
{
    public enum DisplayMode
    {
        Primary = Global.eDataFormat.SCIENTIFIC,
        Secondary = Global.eDataFormat.ENGINEERING,
        DISPLAY = Global.eDataFormat.ENGINEERING,
        COLORPOWER = Global.eDataFormat.SCIENTIFIC
    }

    /// <summary>
    /// A detected device, as Global.sDevice.
    /// </summary>
    public struct StoredItem
    {
        public string Key;
        public string Owner;
        public int Version;
        public string Path;
        public string Description;
        public int Size;
    }

    /// <summary>
    /// One point's reading, as Global.sRGBi.
    /// </summary>
    public struct Measurement
    {
        public float OffsetX;
        public float OffsetY;
        public double Duration;
        public string Tag;
        public bool IsSet;
        public bool IsActive;
    }

    private static Session currentSession = (Session)Global.Comm;

    public static ref bool IsBusy => ref Global.isWindows;
    public static ref string Prefix => ref Global.AppData;
    public static ref bool IsReady => ref Global.DecimalFormatDot;
    public static ref int RetryCount => ref Global.Config_CaptureTimeout;
    public static DisplayMode Mode
    {
        get { return (DisplayMode)Global.Config_DataFormat; }
        set { Global.Config_DataFormat = (Global.eDataFormat)value; }
    }
    public static ref bool IsDirty => ref Global.Config_Logging_Enabled;
    public static ref string Label => ref Global.Config_Logging_Path;
    public static ref bool IsLocked => ref Global.Config_Test_CommandStart_Enabled;
    public static ref string Caption => ref Global.Config_Test_CommandStart;
    public static ref bool IsSelected => ref Global.Config_Test_CommandContrastOn_Enabled;
    public static ref string Tooltip => ref Global.Config_Test_CommandContrastOn;
    public static ref bool IsExpanded => ref Global.Config_Test_CommandContrastOff_Enabled;
    public static ref string Hint => ref Global.Config_Test_CommandContrastOff;
    public static ref bool IsHidden => ref Global.Config_Test_CommandEnd_Enabled;
    public static ref string Comment => ref Global.Config_Test_CommandEnd;
    public static ref bool IsReadOnly => ref Global.Config_Test_Command_UserConfirm;
    public static ref bool IsEnabled => ref Global.Settings_CIEShowPlankianLocus;
    public static ref bool IsVisible => ref Global.Settings_CIEShowWavelengths;
    public static ref bool IsLoaded => ref Global.Settings_CIEShowRefLines;
    /// <summary>
    /// The same port object as Global.Comm.
    /// </summary>
    public static ref Session CurrentSession => ref currentSession;
    public static List<StoredItem> Items = new List<StoredItem>();
    public static ref int LockHandle => ref Global.FormResponse;
    public static ref string Footer => ref Global.Dev_ResponseFormat;
    public static ref int Offset => ref Global.Dev_nFibers;
    public static ref string UserName => ref Global.Dev_HW;
    public static ref string ServerAddress => ref Global.Dev_SN;
    public static ref string ApiKey => ref Global.Dev_PortName;
    public static ref int Index => ref Global.Dev_ExposureFactor;
    public static ref int Scale => ref Global.Dev_nAverages;
    public static ref int Generation => ref Global.Dev_CalibrationSet;

    public static void ColorizeControls(Control.ControlCollection controls) => Global.ColorizeControls(controls);

    public static bool SendCommand(ref Session session, string command, ref string response, int timeout)
    {
        clsComm port = session;
        return Global.SendCommand(ref port, command, ref response, timeout);
    }

    public static string FormatDecimal(string value) => Global.FormatDecimal(value);

    public static string GetParameter(string line, int index) => Global.GetParameter(line, index);

    public static void DarkCalibration() => Global.DarkCalibration();

    public static double ParseNumericStrWithUnits(string text) => Global.ParseNumericStrWithUnits(text);
}
