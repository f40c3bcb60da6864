/*
 * Drives frmMain end to end. Each test starts one or more Meter processes on numbered ports and
 * opens the window with Start inside Ui.Run. It then clicks the form's private controls by field
 * name and reads back grid rows, status labels, chart state, the saved program_config.ini and the
 * messages gathered in ui.Seen. Dialogs the form opens go to the ui.Answer callback, which returns
 * true for a form it has handled. Global keeps the configuration as static state shared by every
 * test, so connected tests disconnect before they end and switches such as
 * Config_Test_Command_UserConfirm are turned back off.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using display_analyser;
using Xunit;
using Tests;
using static DisplayAnalyser.Tests.Analyser;

namespace DisplayAnalyser.Tests
{
    /// <summary>
    /// The display analyser's jobs, run through frmMain's own handlers against the meter stand-in.
    /// </summary>
    public class AnalyserJobTests
    {
        /// <summary>
        /// Reads the settings file fresh from the folder Start made for the current window, so call
        /// it after the form has saved.
        /// </summary>
        private static string Config()
        {
            return File.ReadAllText(Path.Combine(Global.AppData, "program_config.ini"));
        }

        /// <summary>
        /// Start with a null config leaves the folder empty, so the form writes its own defaults,
        /// CaptureTimeout=1000 among them. The second Start writes its file first, and the form
        /// must read that in place of the defaults. The 0/1 CIE flags must reach both the chart and
        /// the checks of its popup menu.
        /// </summary>
        [Fact]
        public void Start_WritesDefaultConfigThenReadsSavedOne()
        {
            Ui.Run(ui =>
            {
                Start(config: null).Dispose();
                Assert.Contains("CaptureTimeout=1000", Config());

                frmMain main = Start("CaptureTimeout=2500\nDataFormat=Scientific\nCIEShowWavelengths=0\nCIEShowPlankianLocus=1\n");
                Assert.Equal(2500, Global.Config_CaptureTimeout);
                Assert.Equal(Global.eDataFormat.SCIENTIFIC, Global.Config_DataFormat);
                Assert.False(Control<CIEchartLib.CIEchartCtrl>(main, "CIEchartCtrl1").ShowWavelengths);
                Assert.False(Control<ToolStripMenuItem>(main, "mnuPopupCIE_ShowWavelengths").Checked);
                Assert.True(Control<ToolStripMenuItem>(main, "mnuPopupCIE_ShowPlanckianLocus").Checked);
            });
        }

        /// <summary>
        /// One meter with three D65 fibre lines: the status bar shows the meter's answers and its
        /// port, and the grid gets one row per fibre line in the meter's input file, here 3.
        /// </summary>
        [Fact]
        public void Connect_ShowsDeviceAndOneRowPerFibre()
        {
            using (new Meter(70, "SN7001", D65, D65, D65))
            {
                Ui.Run(ui =>
                {
                    frmMain main = Start();
                    Connect(main);
                    Assert.Equal("HW:STANDIN", Control<ToolStripStatusLabel>(main, "StatusBar_HW").Text);
                    Assert.Equal("SN:SN7001", Control<ToolStripStatusLabel>(main, "StatusBar_SN").Text);
                    Assert.Equal("/dev/ttyUSB70", Control<ToolStripStatusLabel>(main, "StatusBar_Port").Text);
                    Assert.Equal("CAL: 0", Control<ToolStripStatusLabel>(main, "StatusBar_CalSet").Text);
                    Assert.Equal(3, Rows(main).Length);
                    Assert.Contains("Optical devices: Form", ui.Seen);
                    Click(main, "btnDisconnect");
                });
            }
        }

        /// <summary>
        /// Two meters on ports 71 and 72 make the form ask which one to use. The answer records
        /// every entry of the device list, selects the one starting with SN7201, confirms with OK
        /// and returns true so the dialog counts as handled.
        /// </summary>
        [Fact]
        public void Connect_WithTwoDevicesUsesTheChosenOne()
        {
            using (new Meter(71, "SN7101", D65))
            using (new Meter(72, "SN7201", D65, D65))
            {
                Ui.Run(ui =>
                {
                    string[] listed = null;
                    ui.Answer = f =>
                    {
                        if (!(f is frmSelectDevice)) return false;
                        ListBox list = Reflect.Get<ListBox>(f, "lstDevices");
                        listed = list.Items.Cast<string>().ToArray();
                        // FindIndex gives -1 if no entry starts with the serial, which clears the
                        // selection; the serial assertion below then fails.
                        list.SelectedIndex = Array.FindIndex(listed, s => s.StartsWith("SN7201"));
                        Reflect.Get<Button>(f, "btnOK").PerformClick();
                        return true;
                    };
                    frmMain main = Start();
                    Connect(main);
                    Assert.Contains("SN7101 on /dev/ttyUSB71", listed);
                    Assert.Contains("SN7201 on /dev/ttyUSB72", listed);
                    Assert.Equal("SN:SN7201", Control<ToolStripStatusLabel>(main, "StatusBar_SN").Text);
                    // SN7201's input file has two fibre lines, so two rows rather than the three
                    // of a D65 triple.
                    Assert.Equal(2, Rows(main).Length);
                    Click(main, "btnDisconnect");
                });
            }
        }

        /// <summary>
        /// With no meter process running, detection finds nothing: the error is reported and
        /// btnConnect stays visible, showing that no connection was made.
        /// </summary>
        [Fact]
        public void Connect_WithoutDeviceSaysNoneDetected()
        {
            Ui.Run(ui =>
            {
                frmMain main = Start();
                Click(main, "btnConnect");
                Assert.Contains("Detection failed: No devices detected!", ui.Seen);
                Assert.True(Control<ToolStripButton>(main, "btnConnect").Visible);
            });
        }

        /// <summary>
        /// Three fibres at 100, 200 and 300 cd/m². The expected values match population figures.
        /// The standard deviation of 100, 200 and 300 is 81.6497, and that is 40.82 % of the mean
        /// 200. For x (0.30, 0.32, 0.31) it is 0.0082, which is 2.63 % of 0.31. 100 / 300 gives the
        /// homogeneity 33.3.
        /// </summary>
        [Fact]
        public void Capture_FillsGridChartAndStatistics()
        {
            using (new Meter(73, "SN7301", "0.30 0.32 100 0.1 100", "0.32 0.34 200 0.1 200", "0.31 0.33 300 0.1 300"))
            {
                Ui.Run(ui =>
                {
                    frmMain main = Start();
                    Connect(main);
                    Click(main, "btnCapture");
                    // Rows joins the visible cells with |, so each fibre reads as number, x, y and
                    // luminance with unit; the meter's 0.30 shows as 0.3.
                    Assert.Equal(new[] { "1|0.3|0.32|100 cd/m²", "2|0.32|0.34|200 cd/m²", "3|0.31|0.33|300 cd/m²" }, Rows(main));
                    Assert.Equal(3, Control<CIEchartLib.CIEchartCtrl>(main, "CIEchartCtrl1").MarkersCount);
                    var results = Results(main);
                    Assert.Equal("0.0082", results["Variance x"]);
                    Assert.Equal("2.63", results["Std Dev x"]);
                    Assert.Equal("81.6497", results["Variance Luminance"]);
                    Assert.Equal("40.82", results["Std Dev Luminance"]);
                    Assert.Equal("1E+2", results["Luminance Min"]);
                    Assert.Equal("3E+2", results["Luminance Max"]);
                    Assert.Equal("33.3", results["Homogenity"]);
                    Assert.Equal("Status: OK", Control<ToolStripStatusLabel>(main, "StatusBar_Info").Text);

                    // F5 captures again through the form's key handler.
                    Control<DataGridView>(main, "dataGridResults").Rows.Clear();
                    // The results grid was just cleared, so the Homogenity row can only come from
                    // the capture that F5 starts through the form's key handler.
                    Reflect.Call(main, "OnKeyUp", new KeyEventArgs(Keys.F5));
                    Assert.Equal("33.3", Results(main)["Homogenity"]);
                    Click(main, "btnDisconnect");
                });
            }
        }

        /// <summary>
        /// Two fibres, at 250 and 50 cd/m², are captured at three ranges. rowColour calls the
        /// grid's CellFormatting handler directly, as the grid would while painting, on one row
        /// with a white style. It returns the colour the handler leaves, and OrangeRed marks a
        /// fibre outside the range.
        /// </summary>
        [Fact]
        public void Capture_OutOfRangeFibresAreFlaggedRed()
        {
            using (new Meter(74, "SN7401", "0.31 0.33 250 0.1 250", "0.31 0.33 50 0.1 50"))
            {
                Ui.Run(ui =>
                {
                    frmMain main = Start();
                    Connect(main);
                    ComboBox range = Control<ComboBox>(main, "lstRange");
                    DataGridView grid = Control<DataGridView>(main, "dataGridView1");
                    Func<int, Color> rowColour = row =>
                    {
                        var style = new DataGridViewCellStyle { BackColor = Color.White };
                        Reflect.Call(main, "dataGridView1_CellFormatting", grid, new DataGridViewCellFormattingEventArgs(1, row, null, typeof(string), style));
                        return style.BackColor;
                    };

                    range.SelectedIndex = 5;    // 100 to 100000 cd/m²
                    Click(main, "btnCapture");
                    // At 100 to 100000 cd/m² the 50 cd/m² fibre is below range, so the status
                    // reports underrange and row 1 is red while row 0 stays white.
                    Assert.Equal("Status: Underrange!", Control<ToolStripStatusLabel>(main, "StatusBar_Info").Text);
                    Assert.Equal(Color.White, rowColour(0));
                    Assert.Equal(Color.OrangeRed, rowColour(1));

                    range.SelectedIndex = 1;    // 0.01 to 10 cd/m²
                    Click(main, "btnCapture");
                    // At 0.01 to 10 cd/m² the 250 cd/m² fibre is above range, so row 0 turns red.
                    Assert.Equal("Status: Overrange!", Control<ToolStripStatusLabel>(main, "StatusBar_Info").Text);
                    Assert.Equal(Color.OrangeRed, rowColour(0));

                    // Index 0 flags neither fibre, so the status returns to OK and row 1 is white
                    // again.
                    range.SelectedIndex = 0;
                    Click(main, "btnCapture");
                    Assert.Equal("Status: OK", Control<ToolStripStatusLabel>(main, "StatusBar_Info").Text);
                    Assert.Equal(Color.White, rowColour(1));
                    Click(main, "btnDisconnect");
                });
            }
        }

        /// <summary>
        /// Logging and both start and end commands are on, with touch making marker files in a
        /// fresh folder. Later steps change the start command through Global and check that a
        /// failed or timed-out capture adds nothing to the log.
        /// </summary>
        [Fact]
        public void Capture_LogsEachFibreAndRunsExternalCommands()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "da-cmd-" + Guid.NewGuid().ToString("N"))).FullName;
            string log = Path.Combine(dir, "log.csv");
            using (Meter meter = new Meter(75, "SN7501", "0.30 0.32 100 0.1 100", "0.32 0.34 0.5 0.1 200"))
            {
                Ui.Run(ui =>
                {
                    frmMain main = Start("CaptureTimeout=1000\nLogging=1\nLogging_Path=" + log + "\nCommandStart=1\nCommandStart_Path=/usr/bin/touch " + dir + "/started\nCommandEnd=1\nCommandEnd_Path=/usr/bin/touch " + dir + "/ended\n");
                    Connect(main);
                    Click(main, "btnCapture");
                    // One CSV line per fibre holds x, y, the luminance in the engineering form and
                    // its quoted unit, so the 0.5 cd/m² fibre is logged as 500 with mcd/m².
                    Assert.Equal(new[] { "0.3,0.32,100,\"cd/m²\"", "0.32,0.34,500,\"mcd/m²\"" }, File.ReadAllLines(log));
                    // The commands run as separate processes, so the marker files are polled for
                    // rather than checked at once.
                    Assert.True(Ui.WaitFor(() => File.Exists(Path.Combine(dir, "started")) && File.Exists(Path.Combine(dir, "ended"))));
                    Assert.True(Control<ToolStripDropDownButton>(main, "btnSaveDropDown").Enabled);

                    // A start command that can't be found stops the capture before measuring, and
                    // the error names the program.
                    Global.Config_Test_CommandStart = "/nonexistent/prepare-display";
                    Click(main, "btnCapture");
                    Assert.Contains("Execution error: The external program </nonexistent/prepare-display> was not found!", ui.Seen);
                    // The chart holds 0 markers, not the 2 of the previous capture, so it is
                    // cleared even though this capture went no further; the log keeps its 2 lines.
                    Assert.Equal(0, Control<CIEchartLib.CIEchartCtrl>(main, "CIEchartCtrl1").MarkersCount);
                    Assert.Equal(2, File.ReadAllLines(log).Length);

                    // The meter stops answering once the start program is confirmed: the capture
                    // times out, and nothing is plotted, computed or logged.
                    Global.Config_Test_CommandStart = "/usr/bin/touch " + dir + "/started";
                    // The confirmation dialog is where the meter is frozen: the answer sends
                    // SIGSTOP and then answers Yes. The start command therefore runs, but the
                    // capture that follows gets no reply and times out.
                    Global.Config_Test_Command_UserConfirm = true;
                    ui.Answer = f => { if (f.Text != "Confirmation") return false; meter.Answering(false); f.DialogResult = DialogResult.Yes; return true; };
                    Click(main, "btnCapture");
                    // Resumes the meter and turns confirmation back off, since both are shared
                    // with the rest of this test and with later tests.
                    meter.Answering(true);
                    Global.Config_Test_Command_UserConfirm = false;
                    Assert.Contains("Error: Timeout detected when trying to capture from the LED Analyser!", ui.Seen);
                    Assert.Equal(0, Control<CIEchartLib.CIEchartCtrl>(main, "CIEchartCtrl1").MarkersCount);
                    // After the timeout the results grid is empty and the log still has only the
                    // first capture's 2 lines.
                    Assert.Empty(Results(main));
                    Assert.Equal(2, File.ReadAllLines(log).Length);
                    Click(main, "btnDisconnect");
                });
            }
        }

        /// <summary>
        /// Each fibre line ends with black and white luminance. The ratio column is white over
        /// black: 251.0 / 0.20 = 1255.0 and 250.0 / 0.25 = 1000.0. The low column shows black in
        /// engineering form, so 0.20 cd/m² appears as 200 mcd/m².
        /// </summary>
        [Fact]
        public void ContrastCapture_GivesLowHighAndRatio()
        {
            using (new Meter(76, "SN7601", "0.31 0.33 250 0.20 251.0", "0.31 0.33 250 0.25 250.0"))
            {
                Ui.Run(ui =>
                {
                    frmMain main = Start();
                    Connect(main);
                    Control<CheckBox>(main, "chkContrastRatio").Checked = true;
                    Click(main, "btnCapture");
                    // Contrast mode asks for a black test screen and then a white one, each
                    // through a message the test sees.
                    Assert.Contains("Test Black: Please, set test screen to Black", ui.Seen);
                    Assert.Contains("Test White: Please, set test screen to White", ui.Seen);
                    Assert.Equal(new[] { "1|200 mcd/m²|251 cd/m²|1255.0", "2|250 mcd/m²|250 cd/m²|1000.0" }, Rows(main));
                    Click(main, "btnDisconnect");
                });
            }
        }

        /// <summary>
        /// Runs dark calibration, captures with 7 averages and picks calibration set 3 while
        /// connected. The drop-down marks the active set with (*) and bold type, while set 1 stays
        /// plain.
        /// </summary>
        [Fact]
        public void DarkCalibrationAveragesAndCalibrationSetReachTheDevice()
        {
            using (new Meter(77, "SN7701", D65))
            {
                Ui.Run(ui =>
                {
                    frmMain main = Start();
                    Connect(main);
                    Click(main, "btnDarkCalibration");
                    Control<NumericUpDown>(main, "txtTestAverages").Value = 7;
                    Click(main, "btnCapture");
                    Click(main, "mnuMain_CalSet3");
                    Assert.Equal("CAL: 3", Control<ToolStripStatusLabel>(main, "StatusBar_CalSet").Text);
                    ToolStripSplitButton calSets = Control<ToolStripSplitButton>(main, "mnuMain_CalSetDropDown");
                    calSets.ShowDropDown();
                    Assert.Equal("Calibration Set 3 (*)", calSets.DropDownItems[3].Text);
                    Assert.True(calSets.DropDownItems[3].Font.Bold);
                    Assert.Equal("Calibration Set 1", calSets.DropDownItems[1].Text);
                    calSets.HideDropDown();
                    Click(main, "btnDisconnect");

                    // The device kept the averages and the set: a new connection reads them back.
                    Control<NumericUpDown>(main, "txtTestAverages").Value = 1;
                    // The averages were set to 1 locally just before, so reading 7 after
                    // reconnecting shows the value came back from the meter.
                    Connect(main);
                    Assert.Equal(7, Control<NumericUpDown>(main, "txtTestAverages").Value);
                    Assert.Equal("CAL: 3", Control<ToolStripStatusLabel>(main, "StatusBar_CalSet").Text);
                    Assert.DoesNotContain(ui.Seen, s => s.Contains("error"));
                    Click(main, "btnDisconnect");
                });
            }
        }

        /// <summary>
        /// The settings answer reads scientific each time the dialog opens, so setting it to false
        /// later changes what the F12 dialog picks. Both dialogs set the timeout to 1500 and
        /// confirm with OK, which writes the config straight away.
        /// </summary>
        [Fact]
        public void Settings_EditTheSavedSettingsAndSetTheDeviceFormat()
        {
            using (new Meter(78, "SN7801", "0.31 0.33 0.5 0.1 1"))
            {
                Ui.Run(ui =>
                {
                    bool scientific = true;
                    ui.Answer = f =>
                    {
                        if (!(f is SettingsForm)) return false;
                        Reflect.Get<NumericUpDown>(f, "CaptureTimeoutNumericUpDown").Value = 1500;
                        Reflect.Get<RadioButton>(f, scientific ? "ScientificRadioButton" : "EngineeringRadioButton").Checked = true;
                        Reflect.Get<Button>(f, "OkayButton").PerformClick();
                        return true;
                    };
                    frmMain main = Start();
                    Connect(main);
                    Click(main, "btnSettings");
                    Assert.Contains("CaptureTimeout=1500", Config());
                    Assert.Contains("DataFormat=Scientific", Config());
                    Click(main, "btnCapture");
                    // Scientific shows 0.5 cd/m² as it is; after the Engineering choice below, the
                    // same fibre reads 500 mcd/m².
                    Assert.Equal("1|0.31|0.33|0.5 cd/m²", Rows(main)[0]);

                    scientific = false;
                    Reflect.Call(main, "OnKeyUp", new KeyEventArgs(Keys.F12));
                    Assert.Contains("DataFormat=Engineering", Config());
                    Click(main, "btnCapture");
                    Assert.Equal("1|0.31|0.33|500 mcd/m²", Rows(main)[0]);
                    Click(main, "btnDisconnect");
                });
            }
        }

        /// <summary>
        /// Opens the terminal from the toolbar: it shows as its own window level with the main
        /// form's top. A line the meter sends unasked appears in its text box, and closing the
        /// window unchecks the toolbar button.
        /// </summary>
        [Fact]
        public void Terminal_ShowsDeviceOutputAndUnchecksOnClose()
        {
            using (Meter meter = new Meter(79, "SN7901", D65))
            {
                Ui.Run(ui =>
                {
                    frmMain main = Start();
                    Connect(main);
                    ToolStripButton button = Control<ToolStripButton>(main, "chkTerminal");
                    button.PerformClick();
                    frmTerminal terminal = Control<frmTerminal>(main, "Terminal");
                    Assert.True(terminal.Visible);
                    Assert.Equal(main.Top, terminal.Top);
                    meter.Say("hello from the meter");
                    TextBox text = Reflect.Get<TextBox>(terminal, "txtTerminal");
                    // The line reaches the form over the serial port asynchronously, so the text
                    // is polled.
                    Assert.True(Ui.WaitFor(() => text.Text.Contains("hello from the meter")));
                    terminal.Close();
                    Assert.False(button.Checked);
                    Click(main, "btnDisconnect");
                });
            }
        }

        /// <summary>
        /// Saves one capture in both formats, clears the grid and reloads it from the .fdd file,
        /// then loads a malformed file. The answer fills each file dialog with whatever path holds
        /// at that moment, and handles nothing while path is null.
        /// </summary>
        [Fact]
        public void SaveSaveCsvAndLoad_RoundTripTheGrid()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "da-files-" + Guid.NewGuid().ToString("N"))).FullName;
            using (new Meter(80, "SN8001", "0.30 0.32 100 0.1 100", "0.32 0.34 0.5 0.1 200"))
            {
                Ui.Run(ui =>
                {
                    string path = null;
                    ui.Answer = f => path != null && Ui.AnswerFileDialog(f, path);
                    frmMain main = Start();
                    Connect(main);
                    Click(main, "btnCapture");
                    string[] captured = Rows(main);

                    path = Path.Combine(dir, "data.fdd");
                    Click(main, "btnSave");
                    // The .fdd file keeps the grid's display text in two sections, x;y pairs and
                    // luminance with units, each closed by [END].
                    Assert.Equal(new[] { "[xy]", "0.3;0.32", "0.32;0.34", "[END]", "[luminance]", "100 cd/m²", "500 mcd/m²", "[END]" }, File.ReadAllLines(path));
                    path = Path.Combine(dir, "data.csv");
                    Click(main, "btnSaveCSV");
                    // The CSV holds plain cd/m² numbers instead, so 500 mcd/m² is written as 0.5.
                    Assert.Equal(new[] { "\"Fiber\",\"x\",\"y\",\"Luminance\"", "1,0.3,0.32,100", "2,0.32,0.34,0.5" }, File.ReadAllLines(path));

                    Control<DataGridView>(main, "dataGridView1").Rows.Clear();
                    path = Path.Combine(dir, "data.fdd");
                    Click(main, "btnLoad");
                    // Loading gives back exactly the rows captured, fibre numbers included.
                    Assert.Equal(captured, Rows(main));

                    path = Path.Combine(dir, "bad.fdd");
                    // The [xy] section has a line with only one value, which makes the load fail
                    // with an error message.
                    File.WriteAllLines(path, new[] { "[xy]", "0.3", "[END]", "" });
                    Click(main, "btnLoad");
                    Assert.Contains(ui.Seen, s => s.StartsWith("Error: An error occurred while trying to load the spectrum file."));
                    Click(main, "btnDisconnect");
                });
            }
        }

        /// <summary>
        /// After one capture the chart's popup exports a bitmap, three layer items are switched
        /// off, a left drag zooms in and a right click enables Zoom Out.
        /// </summary>
        [Fact]
        public void ChartMenu_ExportsPictureTogglesLayersAndZooms()
        {
            string bmp = Path.Combine(Path.GetTempPath(), "da-chart-" + Guid.NewGuid().ToString("N") + ".bmp");
            using (new Meter(81, "SN8101", D65))
            {
                Ui.Run(ui =>
                {
                    ui.Answer = f => Ui.AnswerFileDialog(f, bmp);
                    frmMain main = Start();
                    Connect(main);
                    Click(main, "btnCapture");
                    Click(main, "mnuPopupCIE_ExportPicture");
                    byte[] picture = File.ReadAllBytes(bmp);
                    // BM is the signature at the start of a Windows bitmap file.
                    Assert.Equal("BM", System.Text.Encoding.ASCII.GetString(picture, 0, 2));

                    CIEchartLib.CIEchartCtrl chart = Control<CIEchartLib.CIEchartCtrl>(main, "CIEchartCtrl1");
                    Click(main, "mnuPopupCIE_ShowWavelengths");
                    Click(main, "mnuPopupCIE_ShowPlanckianLocus");
                    Click(main, "mnuPopupCIE_ShowRefLines");
                    Assert.False(chart.ShowWavelengths || chart.ShowPlanckianLocus || chart.ShowReferenceLines);

                    // The drag from (80, 80) to (160, 160) goes through the chart's own mouse
                    // handlers and leaves it zoomed.
                    Reflect.Call(chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 80, 80, 0));
                    Reflect.Call(chart, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, 160, 160, 0));
                    Reflect.Call(chart, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 160, 160, 0));
                    Assert.True(chart.IsZoomed());
                    // The right click opens the popup; it is closed before the Zoom Out click so
                    // the menu isn't left open.
                    Reflect.Call(chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 100, 100, 0));
                    Assert.True(Control<ToolStripMenuItem>(main, "mnuPopupCIE_ZoomOut").Enabled);
                    Control<ContextMenuStrip>(main, "mnuPopupCIE").Close();
                    Click(main, "mnuPopupCIE_ZoomOut");
                    Assert.False(chart.IsZoomed());

                    // Disconnecting saves the config, so the three layers switched off above are
                    // on disk as 0.
                    Click(main, "btnDisconnect");
                    Assert.Contains("CIEShowPlankianLocus=0", Config());
                    Assert.Contains("CIEShowWavelengths=0", Config());
                    Assert.Contains("CIEShowRefLines=0", Config());
                });
            }
        }

        /// <summary>
        /// Closing while connected is refused with a message and the form stays shown. After
        /// disconnecting, the port is closed, the config is saved, the grid's columns are removed
        /// and the form can close.
        /// </summary>
        [Fact]
        public void Disconnect_ClosesPortSavesAndClearsGrid()
        {
            using (new Meter(82, "SN8201", D65, D65))
            {
                Ui.Run(ui =>
                {
                    frmMain main = Start();
                    Connect(main);
                    main.Close();
                    Assert.Contains("Still connected: Disconnect from the device first.", ui.Seen);
                    Assert.True(main.Visible);

                    // The timeout is changed through Global just before disconnecting, so 1234 in
                    // the file shows that Disconnect itself saved it.
                    Global.Config_CaptureTimeout = 1234;
                    Click(main, "btnDisconnect");
                    Assert.False(Global.Comm.IsOpen);
                    Assert.Contains("CaptureTimeout=1234", Config());
                    Assert.Equal(0, Control<DataGridView>(main, "dataGridView1").Columns.Count);
                    main.Close();
                    // Either disposed or hidden counts as closed.
                    Assert.True(main.IsDisposed || !main.Visible);
                });
            }
        }

        /// <summary>
        /// Runs the program's entry point with --test-window, which opens frmContrastTester. The
        /// answer activates it, toggles full screen twice, records the border style each time and
        /// closes it. Both locals start at the opposite values, so the assertions fail if the
        /// answer never ran.
        /// </summary>
        [Fact]
        public void TestWindow_OpensFromStartArgumentTogglesFullScreenAndCloses()
        {
            Ui.Run(ui =>
            {
                FormBorderStyle fullScreen = FormBorderStyle.Sizable, back = FormBorderStyle.None;
                ui.Answer = f =>
                {
                    if (!(f is frmContrastTester)) return false;
                    Reflect.Call(f, "OnActivated", EventArgs.Empty);
                    Reflect.Get<Button>(f, "btnFullScreenOnOff").PerformClick();
                    fullScreen = f.FormBorderStyle;
                    Reflect.Get<Button>(f, "btnFullScreenOnOff").PerformClick();
                    back = f.FormBorderStyle;
                    Reflect.Get<Button>(f, "btnClose").PerformClick();
                    return true;
                };
                typeof(frmMain).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "--test-window" } });
                Assert.Equal(FormBorderStyle.None, fullScreen);
                Assert.Equal(FormBorderStyle.Sizable, back);
            });
        }

        /// <summary>
        /// Paints each window into a bitmap of its client size by calling OnPaint directly. Both
        /// fill with light grey, and the grey pixel test along the middle row tells the two apart.
        /// </summary>
        [Fact]
        public void TestWindows_PaintThroughThePaintEvent()
        {
            Ui.Run(ui =>
            {
                foreach (Form window in new Form[] { new frmContrastTester(), new MainForm() })
                using (window)
                using (Bitmap picture = new Bitmap(window.ClientSize.Width, window.ClientSize.Height))
                using (Graphics graphics = Graphics.FromImage(picture))
                {
                    Reflect.Call(window, "OnPaint", new PaintEventArgs(graphics, window.ClientRectangle));
                    Assert.Equal(Color.LightGray.ToArgb(), picture.GetPixel(0, 0).ToArgb());
                    // frmContrastTester's label is drawn in gray across the middle.
                    bool label = Enumerable.Range(0, picture.Width).Any(x => picture.GetPixel(x, picture.Height / 2).ToArgb() == Color.Gray.ToArgb());
                    Assert.Equal(window is frmContrastTester, label);
                }
            });
        }
    }
}
