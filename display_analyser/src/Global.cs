using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace display_analyser
{
    /// <summary>
    /// Program-wide state: the settings saved in program_config.ini, the connected device and the
    /// helpers that talk to it.
    /// </summary>
    public static class Global
    {
        public enum eDataFormat { SCIENTIFIC, ENGINEERING }

        public struct sDevice
        {
            public string PortName;
            public string HwDescriptor;
            public string SN;
            public int BaudRate;
            public string ResponseFormat;
            public int nFib;
        }

        public struct sRGBi
        {
            public float x;
            public float y;
            public double Luminance;
            public string LuminanceUnits;
            public bool isUnderrange;
            public bool isOverrange;
        }

        // Every reply of the meter ends with EOT.
        private const string EndOfReply = "\u0004";
        // Baud rates tried in turn when looking for a meter on a port.
        private static readonly int[] ProbeBaudRates = { 57600, 9600 };

        public static bool isWindows = Environment.OSVersion.Platform == PlatformID.Win32NT;
        public static string AppData = "";
        public static bool DecimalFormatDot = true;

        public static int Config_CaptureTimeout;
        public static eDataFormat Config_DataFormat = eDataFormat.ENGINEERING;
        public static bool Config_Logging_Enabled;
        public static string Config_Logging_Path = "";
        public static bool Config_Test_CommandStart_Enabled;
        public static string Config_Test_CommandStart = "";
        public static bool Config_Test_CommandContrastOn_Enabled;
        public static string Config_Test_CommandContrastOn = "";
        public static bool Config_Test_CommandContrastOff_Enabled;
        public static string Config_Test_CommandContrastOff = "";
        public static bool Config_Test_CommandEnd_Enabled;
        public static string Config_Test_CommandEnd = "";
        public static bool Config_Test_Command_UserConfirm;
        public static bool Settings_CIEShowPlankianLocus = true;
        public static bool Settings_CIEShowWavelengths = true;
        public static bool Settings_CIEShowRefLines = true;

        public static string Dev_ResponseFormat = EndOfReply;
        public static int Dev_nFibers;
        public static string Dev_HW = "";
        public static string Dev_SN = "";
        public static string Dev_PortName = "";
        public static int Dev_ExposureFactor = 1;
        public static int Dev_nAverages = 1;
        public static int Dev_CalibrationSet;

        public static clsComm Comm = new Session();
        public static List<sDevice> AvailableDevices = new List<sDevice>();
        /// <summary>
        /// The index chosen in the device selection dialog.
        /// </summary>
        public static int FormResponse;

        /// <summary>
        /// Sends a command and waits up to Timeout ms for its reply. Returns false on a closed port,
        /// a time-out or a syntax error.
        /// </summary>
        public static bool SendCommand(ref clsComm Port, string Command, ref string Response, int Timeout)
        {
            if (Port.IsOpen == false) return (false);
            Port.SendCommand(Command);
            clsComm.sCommResponse reply = Port.ReceiveData(Timeout, 0, Dev_ResponseFormat, false);
            if (reply.Elapsed >= Timeout || reply.SyntaxError) return (false);
            Response = reply.Response;
            return (true);
        }

        /// <summary>
        /// Gives the decimal mark of a device reply the one the current culture parses.
        /// </summary>
        public static string FormatDecimal(string Value)
        {
            if (DecimalFormatDot) return Value.Replace(',', '.');
            return Value.Replace('.', ',');
        }

        /// <summary>
        /// "value units" to a number with the SI prefix of the units applied, e.g. "12.3 mcd/m²"
        /// gives 0.0123. A plain or scientific number parses as it is; anything else gives 0.
        /// </summary>
        public static double ParseNumericStrWithUnits(string Text)
        {
            string[] parts = Text.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            double value;
            if (parts.Length == 0 || double.TryParse(FormatDecimal(parts[0]), out value) == false) return 0;
            if (parts.Length > 1 && parts[1].Length > 1)
            {
                int prefix = "fpnuµmkMGT".IndexOf(parts[1][0]);
                if (prefix != -1) value *= Math.Pow(10, new int[] { -15, -12, -9, -6, -6, -3, 3, 6, 9, 12 }[prefix]);
            }
            return value;
        }

        /// <summary>
        /// "key=value": index 0 gives the key, 1 the value; a line without '=' has an empty value.
        /// </summary>
        public static string GetParameter(string Line, int Index)
        {
            int pos = Line.IndexOf('=');
            if (Index == 0) return (pos == -1 ? Line : Line.Substring(0, pos)).Trim();
            return pos == -1 ? "" : Line.Substring(pos + 1);
        }

        /// <summary>
        /// Runs on a worker thread: fills AvailableDevices[Index] with the meter found on its port.
        /// </summary>
        public static void DetectDevice(int Index)
        {
            AvailableDevices[Index] = ProbeDevice(AvailableDevices[Index].PortName);
        }

        /// <summary>
        /// Asks the port for a meter at each probe baud rate. HwDescriptor stays empty where none
        /// answers.
        /// </summary>
        public static sDevice ProbeDevice(string PortName)
        {
            sDevice dev = new sDevice { PortName = PortName, HwDescriptor = "" };
            clsComm probe = new clsComm();
            foreach (int baud in ProbeBaudRates)
            {
                if (probe.OpenPort(PortName, baud) == false) break;
                string hw = "", sn = "", fibers = "";
                bool found = SendCommand(ref probe, "GETHARDWARE", ref hw, 300)
                    && SendCommand(ref probe, "GETSERIAL", ref sn, 300)
                    && SendCommand(ref probe, "GETFIBERS", ref fibers, 300)
                    && int.TryParse(fibers, out dev.nFib);
                probe.ClosePort();
                if (found)
                {
                    dev.HwDescriptor = hw;
                    dev.SN = sn;
                    dev.BaudRate = baud;
                    dev.ResponseFormat = EndOfReply;
                    break;
                }
            }
            return dev;
        }

        /// <summary>
        /// Runs the meter's dark calibration; the sensors must be covered.
        /// </summary>
        public static void DarkCalibration()
        {
            string response = "";
            if (SendCommand(ref Comm, "DARKCALIBRATION", ref response, 10000) == false)
            {
                MessageBox.Show("The dark calibration failed!", "Communication error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Fixed colours used in place of the system theme where it is missing (non-Windows).
        /// </summary>
        public static void ColorizeControls(Control.ControlCollection Controls)
        {
            foreach (Control ctl in Controls)
            {
                if (ctl is ButtonBase && !(ctl is CheckBox) && !(ctl is RadioButton)) ctl.BackColor = Color.FromArgb(225, 225, 225);
                else if (ctl is TextBoxBase || ctl is ListControl || ctl is UpDownBase) ctl.BackColor = Color.White;
                ColorizeControls(ctl.Controls);
            }
        }
    }
}
