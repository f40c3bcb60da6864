/*
 * Exposes Global's settings, device fields and helpers under other names: most members return a
 * ref to the Global field, so reads and writes go straight to it, and the helpers forward their
 * arguments unchanged. Mode converts between the two enums by cast. Items and currentSession are
 * fields of this class.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using display_analyser;

/// <summary>
/// Global under the names MainForm2 uses: each member is the same variable or helper as its twin
/// in Global.
/// </summary>
public static class SharedState
{
    /// <summary>
    /// Each value equals an eDataFormat value, so the casts in Mode keep their meaning; DISPLAY
    /// equals Secondary and COLORPOWER equals Primary, so both names of a pair compare equal.
    /// </summary>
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
        public string PortName;
        public string Hardware;
        public int BaudRate;
        public string SerialNumber;
        public string ResponseFormat;
        public int FiberCount;
    }

    /// <summary>
    /// One point's reading, as Global.sRGBi.
    /// </summary>
    public struct Measurement
    {
        public float X;
        public float Y;
        public double Luminance;
        public string LuminanceUnits;
        public bool IsUnderrange;
        public bool IsOverrange;
    }

    /// <summary>
    /// Read once, when the class is first used; assigning through CurrentSession changes this field
    /// only, not Global.Comm.
    /// </summary>
    private static Session currentSession = (Session)Global.Comm;

    /// <summary>
    /// For example, SharedState.CaptureTimeout = 500 sets Global.Config_CaptureTimeout to 500.
    /// </summary>
    public static ref bool IsWindows => ref Global.isWindows;
    public static ref string AppData => ref Global.AppData;
    public static ref bool DecimalFormatDot => ref Global.DecimalFormatDot;
    public static ref int CaptureTimeout => ref Global.Config_CaptureTimeout;
    public static DisplayMode Mode
    {
        get { return (DisplayMode)Global.Config_DataFormat; }
        set { Global.Config_DataFormat = (Global.eDataFormat)value; }
    }
    public static ref bool LoggingEnabled => ref Global.Config_Logging_Enabled;
    public static ref string LoggingPath => ref Global.Config_Logging_Path;
    public static ref bool StartCommandEnabled => ref Global.Config_Test_CommandStart_Enabled;
    public static ref string StartCommand => ref Global.Config_Test_CommandStart;
    public static ref bool ContrastOnCommandEnabled => ref Global.Config_Test_CommandContrastOn_Enabled;
    public static ref string ContrastOnCommand => ref Global.Config_Test_CommandContrastOn;
    public static ref bool ContrastOffCommandEnabled => ref Global.Config_Test_CommandContrastOff_Enabled;
    public static ref string ContrastOffCommand => ref Global.Config_Test_CommandContrastOff;
    public static ref bool EndCommandEnabled => ref Global.Config_Test_CommandEnd_Enabled;
    public static ref string EndCommand => ref Global.Config_Test_CommandEnd;
    public static ref bool CommandUserConfirm => ref Global.Config_Test_Command_UserConfirm;
    public static ref bool ShowPlanckianLocus => ref Global.Settings_CIEShowPlankianLocus;
    public static ref bool ShowWavelengths => ref Global.Settings_CIEShowWavelengths;
    public static ref bool ShowReferenceLines => ref Global.Settings_CIEShowRefLines;
    /// <summary>
    /// The same port object as Global.Comm.
    /// </summary>
    public static ref Session CurrentSession => ref currentSession;
    /// <summary>
    /// A list of its own, not Global.AvailableDevices; WorkerThread.DetectDevice writes
    /// Items[ThreadIndex], so that entry, with its PortName, must exist before the worker runs.
    /// </summary>
    public static List<StoredItem> Items = new List<StoredItem>();
    /// <summary>
    /// Written by the selection dialog's OK; -1 when its list was empty.
    /// </summary>
    public static ref int SelectedDevice => ref Global.FormResponse;
    public static ref string ResponseFormat => ref Global.Dev_ResponseFormat;
    public static ref int FiberCount => ref Global.Dev_nFibers;
    public static ref string Hardware => ref Global.Dev_HW;
    public static ref string SerialNumber => ref Global.Dev_SN;
    public static ref string PortName => ref Global.Dev_PortName;
    public static ref int ExposureFactor => ref Global.Dev_ExposureFactor;
    public static ref int Averages => ref Global.Dev_nAverages;
    public static ref int CalibrationSet => ref Global.Dev_CalibrationSet;

    public static void ColorizeControls(Control.ControlCollection controls) => Global.ColorizeControls(controls);

    public static bool SendCommand(ref Session session, string command, ref string response, int timeout)
    {
        // A ref argument must have exactly the parameter's type, so the reference is copied to a
        // clsComm variable; the base ReceiveData is then used.
        clsComm port = session;
        return Global.SendCommand(ref port, command, ref response, timeout);
    }

    public static string FormatDecimal(string value) => Global.FormatDecimal(value);

    /// <summary>
    /// For example, "Port = COM3" gives "Port" at index 0 and " COM3", untrimmed, at index 1.
    /// </summary>
    public static string GetParameter(string line, int index) => Global.GetParameter(line, index);

    public static void DarkCalibration() => Global.DarkCalibration();

    /// <summary>
    /// For example, "2 kcd/m²" gives 2000, while "5 m" gives 5, since a one-letter unit is not read
    /// as a prefix.
    /// </summary>
    public static double ParseNumericStrWithUnits(string text) => Global.ParseNumericStrWithUnits(text);
}
