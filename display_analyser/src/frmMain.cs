/*
 * Drives a multi-fiber display tester over a serial link from one window: btnConnect_Click probes
 * every port on its own thread, opens the chosen device, copies its properties into Global and
 * builds a virtual-mode grid with one row per fiber, backed by GridData and Grid_ErrorFlag.
 * btnCapture_Click then sends set-up commands, calls CaptureAndRead or CaptureContrast to fill
 * LAData_RGBi, copies those readings into GridData, plots the chromaticity markers and writes
 * summary statistics into the results grid. Connecting must come first, because it allocates
 * LAData_RGBi, GridData, Grid_ErrorFlag and GridIndices and creates the columns that later code
 * finds by name. Every command exchange pauses the terminal's reception and resumes it afterwards.
 * Other handlers save and load grid data, export CSV, keep program settings in a key=value file,
 * run external programs around a test, select calibration sets and mirror raw port traffic into a
 * terminal window.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Threading;
using System.Linq;
using System.Collections.Generic;

namespace display_analyser
{
    public partial class frmMain : Form
    {
        /// <summary>
        /// gridTitles, gridNames, gridWidths, gridTypes and gridBackgroundColors are parallel
        /// arrays that btnConnect_Click reads with the same index to build columns 1 to 6, after
        /// the fiber column. All five must keep six entries in the same order. The names are the
        /// keys that the rest of the class uses through Columns[...] and GridIndices, so renaming
        /// one means renaming every lookup.
        /// </summary>
        private string[] gridTitles = { "x", "y", "Luminance", "Low", "High", "Ratio" };
        private string[] gridNames = { "colx", "coly", "colLuminance", "colContrastLow", "colContrastHigh", "colContrastRatio" };
        private int[] gridWidths = { 60, 60, 130, 130, 130, 130 };
        /// <summary>
        /// The x and y columns are typed float because a capture stores raw floats there. The other
        /// four columns hold text, such as a luminance number followed by a space and its unit.
        /// </summary>
        private Type[] gridTypes = { typeof(float), typeof(float), typeof(string), typeof(string), typeof(string), typeof(string) };
        private Color[] gridBackgroundColors = { SystemColors.Window, SystemColors.Window, Color.FromArgb(249, 235, 64), SystemColors.Window, SystemColors.Window, Color.FromArgb(249, 235, 64) };
        /// <summary>
        /// Maps each column name to its column index and is rebuilt on every connect. With the
        /// fiber column first, "colx" maps to 1, "colLuminance" to 3 and "colContrastRatio" to 6.
        /// </summary>
        private OrderedDictionary GridIndices = new OrderedDictionary();
        /// <summary>
        /// Holds the per-fiber readings of the most recent capture, one entry per fiber. It is
        /// allocated only in btnConnect_Click. Both capture methods reset and refill each entry
        /// before btnCapture_Click copies it into GridData.
        /// </summary>
        private Global.sRGBi[] LAData_RGBi;
        /// <summary>
        /// Polls the port for terminal text on platforms that do not use the event-driven listener.
        /// frmMain_Load replaces this instance with an 80 ms timer.
        /// </summary>
        private System.Windows.Forms.Timer PortRx_Timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Gates the virtual grid: while it is false, CellValueNeeded and CellFormatting return
        /// without reading GridData or Grid_ErrorFlag. This lets btnConnect_Click add columns and
        /// rows before those arrays are filled.
        /// </summary>
        private bool Grid_Update;
        /// <summary>
        /// Backing store of the virtual-mode grid, indexed [fiber row, column index].
        /// CellValueNeeded reads from it, and CellValuePushed and the capture code write into it.
        /// </summary>
        private Object[,] GridData;
        /// <summary>
        /// Has the same shape as GridData. A true entry paints that cell OrangeRed in
        /// CellFormatting, but only once fCaptureDone is set.
        /// </summary>
        private bool[,] Grid_ErrorFlag;
        /// <summary>
        /// Set by CaptureAndRead after a GETXY exchange and cleared on disconnect. Error
        /// highlighting stays off until it is true.
        /// </summary>
        private bool fCaptureDone;
        SettingsForm SetupForm;
        frmTerminal Terminal;

        /// <summary>
        /// Resolves the settings folder into Global.AppData, records which decimal separator the
        /// current culture uses, builds the controls and restyles them on non-Windows systems. This
        /// runs before frmMain_Load, which reads the configuration file from Global.AppData, so the
        /// path has to be settled here first.
        /// </summary>
        public frmMain()
        {
/*****************************************************************************
 * APP_DATA PATH AND EXISTENCE FIX
****************************************************************************/
try
            {
                // On Windows the folder tree is created under the common application data folder.
                // Elsewhere it is created under /etc with lower-case names. Each level is created
                // only if it is missing, and any exception on the way falls back to the per-user
                // application data folder.
                if (Global.isWindows)
                {
                    Global.AppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    if (!Directory.Exists(Path.Combine(Global.AppData, "Altelix")))
                    {
                        Directory.CreateDirectory(Path.Combine(Global.AppData, "Altelix"));
                    }
                    if (!Directory.Exists(Path.Combine(Path.Combine(Global.AppData, "Altelix"), "DisplayAnalyser")))
                    {
                        Directory.CreateDirectory(Path.Combine(Path.Combine(Global.AppData, "Altelix"), "DisplayAnalyser"));
                    }
                }
                else
                {
                    Global.AppData = Path.Combine("/", "etc");
                    if (!Directory.Exists(Path.Combine(Global.AppData, "altelix")))
                    {
                        Directory.CreateDirectory(Path.Combine(Global.AppData, "altelix"));
                    }
                    if (!Directory.Exists(Path.Combine(Path.Combine(Global.AppData, "altelix"), "DisplayAnalyser".ToLower())))
                    {
                        Directory.CreateDirectory(Path.Combine(Path.Combine(Global.AppData, "altelix"), "DisplayAnalyser".ToLower()));
                    }
                }
            }
            catch
            {
                // The fallback uses the same names as the final path below: capitalised on
                // Windows, lower case elsewhere.
                Global.AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                string company = Global.isWindows ? "Altelix" : "altelix";
                string product = Global.isWindows ? "DisplayAnalyser" : "displayanalyser";
                if (!Directory.Exists(Path.Combine(Global.AppData, company)))
                {
                    Directory.CreateDirectory(Path.Combine(Global.AppData, company));
                }
                if (!Directory.Exists(Path.Combine(Global.AppData, company, product)))
                {
                    Directory.CreateDirectory(Path.Combine(Global.AppData, company, product));
                }
            }

            // AppData is set to the base folder first and extended here, so the directory creation
            // above and the final path must use the same names.
            if (Global.isWindows)
            {
                Global.AppData = Path.Combine(Global.AppData, "Altelix");
                Global.AppData = Path.Combine(Global.AppData, "DisplayAnalyser");
            }
            else
            {
                Global.AppData = Path.Combine(Global.AppData, "altelix");
                Global.AppData = Path.Combine(Global.AppData, "DisplayAnalyser".ToLower());
            }

            /**************************************************************************
             * DETECT DECIMAL NOTATION FORMAT
             *************************************************************************/
            float tnum = 0.0f;
            // float.TryParse uses the current culture and accepts group separators, so "3.21"
            // reads as 3.21 only where the dot is the decimal separator. In a culture with a comma
            // decimal separator and dot grouping it parses as 321, and the flag ends false.
            // DecimalFormatDot then chooses which separator dataGridView1_KeyPressOnEditing lets
            // through.
            if (float.TryParse("3.21", out tnum))
            {
                if (tnum == (float)3.21)
                {
                    Global.DecimalFormatDot = true;
                }
                else
                {
                    Global.DecimalFormatDot = false;
                }
            }
            else
            {
                Global.DecimalFormatDot = false;
            }

            // The controls are created here, so the non-Windows recoloring below has to follow
            // this call.
            InitializeComponent();

            // On non-Windows systems the window gets a fixed border and a flat gray background
            // shared by the form, the chart and the results grid. Global.ColorizeControls then
            // walks the child controls.
            if (!Global.isWindows)
            {
                this.FormBorderStyle = FormBorderStyle.FixedSingle;
                this.BackColor = Color.FromArgb(240, 240, 240);
                this.CIEchartCtrl1.BackColor = Color.FromArgb(240, 240, 240);
                this.dataGridResults.BackgroundColor = Color.FromArgb(240, 240, 240);
                Global.ColorizeControls(this.Controls);
            }
        }

        /// <summary>
        /// Prepares the window once it is shown. It fills the range list, creates the terminal
        /// window, reads or creates the configuration, applies the chart display options, adds the
        /// two results-grid columns and sets up the polling timer. No device is contacted here;
        /// that happens in btnConnect_Click.
        /// </summary>
        private void frmMain_Load(object sender, EventArgs e)
        {
            this.Text = this.Text + " v." + Application.ProductVersion + " - © Altelix Enterprises Ltd.";

            // The position in this list is passed to CaptureAndRead as CaptureRange. Index 0
            // (AUTO) sends a capture with no range digit, and index n sends digit n, so the order
            // of these items must not change.
            lstRange.Items.Add("AUTO");
            lstRange.Items.Add("1- LOW");
            lstRange.Items.Add("2- MEDIUM");
            lstRange.Items.Add("3- HIGH");
            lstRange.Items.Add("4- SUPER");
            lstRange.Items.Add("5- ULTRA");

            lstRange.SelectedIndex = 0;

            /*****************************************************************************
             *  CREATE TERMINAL WINDOW OBJECT INSTANCE
             ****************************************************************************/
            Terminal = new frmTerminal(this);

            /*****************************************************************
             * LOAD PROGRAM CONFIGURATION FILE
             ****************************************************************/
            if (ProgramConfigRead() == false)
            {
                // Runs when the configuration file is missing or unreadable: it sets a 1000 ms
                // minimum capture timeout and writes a fresh file holding the current values. This
                // gives ProgramConfigRead a file on the next start.
                Global.Config_CaptureTimeout = 1000;
                ProgramConfigSave();
            }

            /*****************************************************************
            * SET GRAPH VISUALIZATION OPTIONS
            ****************************************************************/
            this.CIEchartCtrl1.ShowPlanckianLocus = Global.Settings_CIEShowPlankianLocus;
            // Each chart flag and its popup-menu checkmark are set from the same saved setting, so
            // the menu starts in step with what the chart shows.
            this.mnuPopupCIE_ShowPlanckianLocus.Checked = Global.Settings_CIEShowPlankianLocus;
            this.CIEchartCtrl1.ShowWavelengths = Global.Settings_CIEShowWavelengths;
            this.mnuPopupCIE_ShowWavelengths.Checked = Global.Settings_CIEShowWavelengths;
            this.CIEchartCtrl1.ShowReferenceLines = Global.Settings_CIEShowRefLines;
            this.mnuPopupCIE_ShowRefLines.Checked = Global.Settings_CIEShowRefLines;

            /*****************************************************************
            * PREPARE RESULTS GRID
            ****************************************************************/
            DataGridViewTextBoxColumn col1 = new DataGridViewTextBoxColumn();
            // The results grid gets two read-only text columns, a name and a value.
            // btnCapture_Click adds its statistics as rows of such pairs.
            col1.Width = 100;
            col1.ReadOnly = true;
            col1.ValueType = typeof(string);
            col1.Name = "colName";
            col1.Visible = true;
            this.dataGridResults.Columns.Add(col1);

            DataGridViewTextBoxColumn col2 = new DataGridViewTextBoxColumn();
            col2.Width = 100;
            col2.ReadOnly = true;
            col2.ValueType = typeof(string);
            col2.Name = "colValue";
            col2.Visible = true;
            this.dataGridResults.Columns.Add(col2);

            /*****************************************************************************
             *  PREPARE D2XX DATA RECEPTION
             ****************************************************************************/
            this.PortRx_Timer = new System.Windows.Forms.Timer();
            // Polls every 80 ms once enabled. It stays disabled until the terminal is switched on,
            // and is used only where the event-driven listener is not.
            this.PortRx_Timer.Interval = 80;
            this.PortRx_Timer.Tick += new EventHandler(PortRx_Tick);
            this.PortRx_Timer.Enabled = false;
        }

        /// <summary>
        /// Handles F5 and F12. KeyPreview is switched off while a key is handled, so keystrokes
        /// arriving during the capture or the dialog are not handled again, and is switched back on
        /// at the end. KeyPreview is first turned on by a successful connect, so these keys do
        /// nothing before that.
        /// </summary>
        private void frmMain_KeyUp(object sender, KeyEventArgs e)
        {
            if (this.KeyPreview == true)
            {
                this.KeyPreview = false;

                if (e.KeyCode == Keys.F5)			// Capture
                {
                    // F5 captures only when the Capture button is enabled, which is the case only
                    // while a device is connected and no operation is running.
                    if (btnCapture.Enabled == true) btnCapture_Click(sender, e);
                }
                else if (e.KeyCode == Keys.F12)			// Device configuration
                {
                    // F12 opens the same settings dialog as btnSettings_Click and then pushes the
                    // chosen number format to the device.
                    SetupForm = new SettingsForm();

                    SetupForm.ShowDialog(this);
                    SetupForm.Dispose();

                    /**************************************************************************
                     * SET DEVICE DATA VISUALIZATION FORMAT
                     *************************************************************************/
                    string StrResponse = "";
                    string cmd = "SETENGINEERINGFORMAT";
                    // The device is told the current format after the dialog closes, even if the
                    // setting was not changed.
                    if (Global.Config_DataFormat == Global.eDataFormat.SCIENTIFIC) cmd = "SETSCIENTIFICFORMAT";
                    if (Global.SendCommand(ref Global.Comm, cmd, ref StrResponse, 100) == false)
                    {
                        MessageBox.Show( "An error accourred while trying to change the format notation!", "Communication error!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }

                this.KeyPreview = true;
            }
        }

        private void frmMain_ResizeEnd(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Refuses to close the window while it is disabled, which means an operation is still
        /// running. It also refuses while a device is connected, which shows as the Disconnect
        /// button being visible.
        /// </summary>
        private void frmMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.Enabled == false)
            {
                e.Cancel = true;
                return;
            }
            else if (this.btnDisconnect.Visible == true)
            {
                MessageBox.Show("Disconnect from the device first.", "Still connected", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// Runs one measurement. It disables the window, pauses terminal reception, sets the number
        /// format and averaging on the device and runs the optional start program. It then takes
        /// either a contrast test or a normal capture and fills the grid, chart and statistics.
        /// Every path, including cancel and failure, ends at CaptureComplete, which resumes
        /// reception and re-enables the window. The optional end program runs only after a complete
        /// measurement, and it decides whether saving is enabled.
        /// </summary>
        private void btnCapture_Click(object sender, System.EventArgs e)
        {
            double sumX = 0;
            double sumY = 0;
            double sumLuminance = 0;
            double avgX = 0;
            double avgY = 0;
            double avgLuminance = 0;
            // minVal starts at a very large value so the first fiber's luminance replaces it.
            // maxVal starts at 0 and stays there only if no luminance above zero was read, which
            // the Homogenity row checks.
            double minVal = 9.0e99;
            double maxVal = 0;
            int capCount = 0;
            string StrResponse = "";

            // Disabling the window blocks every other command while the device exchange runs on
            // the UI thread. This is also why frmMain_FormClosing refuses to close during a
            // capture.
            this.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            this.KeyPreview = false;

            /*****************************************************************************
             * SET PROGRESS BAR FOR TEST
             ****************************************************************************/
            progressBar1.Value = 0;
            // The progress maximum has to match the increments made below. CaptureAndRead adds 1
            // plus 1 per fiber, and this method adds 1 after the loop. With 8 fibers that makes 10
            // steps. Contrast mode runs CaptureContrast twice, each run adding 1 plus 1 per fiber
            // followed by 1 here, which makes 20 steps for 8 fibers.
            progressBar1.Maximum = 2 + Global.Dev_nFibers;
            if (chkContrastRatio.Checked == true) progressBar1.Maximum += Global.Dev_nFibers + 2;
            progressBar1.Visible = true;

            /*****************************************************************************
             * CLEAR RESULT GRID AND GRAPH
             ****************************************************************************/
            dataGridResults.Rows.Clear();
            // Markers from the previous capture are removed before new ones are added for each
            // fiber.
            if (CIEchartCtrl1.MarkersCount > 0) CIEchartCtrl1.ClearMarkers();

            /*****************************************************************
             * 	PAUSE D2XX DATA RECEPTION
             ****************************************************************/
            if (chkTerminal.Checked == true)
            {
                // The terminal listener reads every byte waiting on the port, so leaving it
                // running during a command exchange would let it take the reply. Windows turns off
                // the event-driven reception, and other systems stop the poll timer.
                if (Global.isWindows)
                    Global.Comm.AutoReception = false;
                else
                    this.PortRx_Timer.Enabled = false;
            }

            /**************************************************************************
             * SET RESPONSE DATA FORMAT
             *************************************************************************/
            string cmd;
            if (Global.Config_DataFormat == Global.eDataFormat.SCIENTIFIC)
                cmd = "SETSCIENTIFICFORMAT";
            else
                cmd = "SETENGINEERINGFORMAT";

            // The format command is sent first, and the averaging command only if that succeeds.
            // The averaging value goes out as two digits, so the default 4 becomes SETAVERAGE04,
            // and the spinner's range of 1 to 60 always fits in two digits.
            if (Global.SendCommand(ref Global.Comm, cmd, ref StrResponse, 100) == false)
            {
                MessageBox.Show( "Unable to send command " + cmd, "Communication error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            /*****************************************************************
            * SET AVERAGE FACTOR
            ****************************************************************/
            else if (Global.SendCommand(ref Global.Comm, "SETAVERAGE" + this.txtTestAverages.Value.ToString("00"), ref StrResponse, 100) == false)
            {
                MessageBox.Show("Unable to send command SETAVERAGE", "Communication error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                /*****************************************************************
                * GET AVERAGE FACTOR
                ****************************************************************/
                Global.Dev_nAverages = Convert.ToInt32(this.txtTestAverages.Value);

                // The start program must succeed, or be disabled, before any measurement begins.
                // On false the whole test is skipped and only the cleanup at CaptureComplete runs.
                // Dev_nAverages was just set to the value sent, and the capture timeouts depend on
                // it.
                if (ExecuteExternalEXE(Global.Config_Test_CommandStart_Enabled, Global.Config_Test_CommandStart) == true)
                {
                    /********************************************************
                    * CONTRAST RATIO
                    *******************************************************/
                    if (chkContrastRatio.Checked == true)
                    {
                        // In contrast mode only the three contrast columns are visible.
                        // btnSave_Click and btnSaveCSV_Click use the same visibility to decide
                        // which sections and fields they write.
                        dataGridView1.Columns["colx"].Visible = false;
                        dataGridView1.Columns["coly"].Visible = false;
                        dataGridView1.Columns["colLuminance"].Visible = false;
                        dataGridView1.Columns["colContrastLow"].Visible = true;
                        dataGridView1.Columns["colContrastHigh"].Visible = true;
                        dataGridView1.Columns["colContrastRatio"].Visible = true;

                        // Cancel on either screen prompt jumps straight to the cleanup, so the end
                        // program does not run and Save is not enabled.
                        if (MessageBox.Show("Please, set test screen to Black", "Test Black", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                        {
                            goto CaptureComplete;
                        }

                        // The black-screen reading fills the Low column. Its error flag is set
                        // when the device reported the fiber under or over range.
                        if (CaptureContrast(ref this.progressBar1, true) == false) goto CaptureComplete;
                        for (int k = 0; k < Global.Dev_nFibers; k++)
                        {
                            Grid_ErrorFlag[k, (int)this.GridIndices["colContrastLow"]] = (LAData_RGBi[k].isUnderrange || LAData_RGBi[k].isOverrange);
                            // The value is stored as the number, a space and the unit; a luminance
                            // of 0.52 with unit U becomes "0.52 U". The column is found through
                            // DisplayIndex here but read by column index in CellValueNeeded, so
                            // the two must stay equal. The columns are added in order in
                            // btnConnect_Click.
                            GridData[k, dataGridView1.Columns["colContrastLow"].DisplayIndex] = LAData_RGBi[k].Luminance + " " + LAData_RGBi[k].LuminanceUnits;
                        }
                        // One progress step for the black phase, as counted in the maximum above.
                        this.progressBar1.Value += 1;

                        if (MessageBox.Show("Please, set test screen to White", "Test White", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                        {
                            goto CaptureComplete;
                        }

                        if (CaptureContrast(ref this.progressBar1, false) == false) goto CaptureComplete;
                        for (int k = 0; k < Global.Dev_nFibers; k++)
                        {
                            Grid_ErrorFlag[k, (int)this.GridIndices["colContrastHigh"]] = (LAData_RGBi[k].isUnderrange || LAData_RGBi[k].isOverrange);
                            GridData[k, dataGridView1.Columns["colContrastHigh"].DisplayIndex] = LAData_RGBi[k].Luminance + " " + LAData_RGBi[k].LuminanceUnits;
                        }
                        this.progressBar1.Value += 1;

                        // The ratio is asked from the device for each fiber after both captures.
                        // Fiber numbers are sent as two digits, so fiber 1 becomes
                        // GETCONTRASTRATIO01. The reply text is stored unchanged. A failed send
                        // leaves later fibers untouched and goes to the cleanup.
                        for (int k = 0; k < Global.Dev_nFibers; k++)
                        {
                            if (Global.SendCommand(ref Global.Comm, "GETCONTRASTRATIO" + (k + 1).ToString("00"), ref StrResponse, 100) == false)
                            {
                                MessageBox.Show( "Unable to send command GETCONTRASTRATIO", "Communication error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                goto CaptureComplete;
                            }
                            GridData[k, dataGridView1.Columns["colContrastRatio"].DisplayIndex] = StrResponse;
                        }
                    }
                    else
                    {
                        // In normal mode only x, y and luminance are visible. This also decides
                        // what the save handlers write.
                        dataGridView1.Columns["colx"].Visible = true;
                        dataGridView1.Columns["coly"].Visible = true;
                        dataGridView1.Columns["colLuminance"].Visible = true;
                        dataGridView1.Columns["colContrastLow"].Visible = false;
                        dataGridView1.Columns["colContrastHigh"].Visible = false;
                        dataGridView1.Columns["colContrastRatio"].Visible = false;

                        // A failed capture jumps to the cleanup, so nothing below reads the
                        // previous LAData_RGBi.
                        if (CaptureAndRead(ref this.progressBar1, lstRange.SelectedIndex) == false) goto CaptureComplete;

                        int k;
                        for (k = 0; k < Global.Dev_nFibers; k++)
                        {
                            // The same range flag is set on all six columns of a fiber, so a fiber
                            // with any range problem is highlighted across its whole row.
                            bool flag = (LAData_RGBi[k].isUnderrange || LAData_RGBi[k].isOverrange);
                            Grid_ErrorFlag[k, (int)this.GridIndices["colx"]] = flag;
                            Grid_ErrorFlag[k, (int)this.GridIndices["coly"]] = flag;
                            Grid_ErrorFlag[k, (int)this.GridIndices["colLuminance"]] = flag;
                            Grid_ErrorFlag[k, (int)this.GridIndices["colContrastLow"]] = flag;
                            Grid_ErrorFlag[k, (int)this.GridIndices["colContrastHigh"]] = flag;
                            Grid_ErrorFlag[k, (int)this.GridIndices["colContrastRatio"]] = flag;
                            // Both reads use DisplayIndex, as in the contrast branch, so the note
                            // on column order applies here too.
                            GridData[k, dataGridView1.Columns["colx"].DisplayIndex] = LAData_RGBi[k].x;
                            GridData[k, dataGridView1.Columns["coly"].DisplayIndex] = LAData_RGBi[k].y;
                            GridData[k, dataGridView1.Columns["colLuminance"].DisplayIndex] = LAData_RGBi[k].Luminance + " " + LAData_RGBi[k].LuminanceUnits;

                            // One chart marker is added per fiber, including a fiber whose reading
                            // stayed at 0,0 because it was out of range.
                            this.CIEchartCtrl1.AddMarker(LAData_RGBi[k].x, LAData_RGBi[k].y, true);

                            // The squares and the plain totals are summed for each quantity. After
                            // the loop they give the population variance as mean of squares minus
                            // square of mean.
                            sumX += Math.Pow(LAData_RGBi[k].x, 2);
                            avgX += LAData_RGBi[k].x;
                            sumY += Math.Pow(LAData_RGBi[k].y, 2);
                            avgY += LAData_RGBi[k].y;
                            // The number used for the statistics is taken from the same text the
                            // grid shows, through Global.ParseNumericStrWithUnits.
                            double strValue = Global.ParseNumericStrWithUnits(LAData_RGBi[k].Luminance.ToString() + " " + LAData_RGBi[k].LuminanceUnits);
                            sumLuminance += Math.Pow(strValue, 2);
                            avgLuminance += strValue;
                            if (strValue < minVal)
                                minVal = strValue;
                            if (strValue > maxVal)
                                maxVal = strValue;
                            capCount++;

                            // With logging on, each fiber appends one CSV line of x, y, luminance
                            // and the quoted unit. Commas inside the numbers become dots because
                            // the comma is the field separator. A write failure stops the test at
                            // the cleanup, and the rows already filled stay in the grid.
                            if (Global.Config_Logging_Enabled)
                            {
                                if (AddDataToLoggingFile(
                                    LAData_RGBi[k].x.ToString().Replace(',', '.') + "," +
                                    LAData_RGBi[k].y.ToString().Replace(',', '.') + "," +
                                    LAData_RGBi[k].Luminance.ToString().Replace(',', '.') + ",\"" +
                                    LAData_RGBi[k].LuminanceUnits.ToString().Replace(',', '.') + "\"") == false)
                                {
                                    MessageBox.Show( "Unable to write to the CSV Logging file!\nPlease, check that the file path is correct.", "File IO Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    goto CaptureComplete;
                                }
                            }
                        }

                        // Refresh makes the virtual grid ask CellValueNeeded again, so the new
                        // GridData values appear.
                        dataGridView1.Refresh();
                        this.progressBar1.Value += 1;

                        // For example, x values 0.30 and 0.32 give a mean of 0.31 and a mean of
                        // squares of 0.0962. Subtracting 0.0961 leaves 0.0001. The luminance
                        // values are handled the same way.
                        avgX /= capCount;
                        sumX = sumX / capCount - Math.Pow(avgX, 2);
                        avgY /= capCount;
                        sumY = sumY / capCount - Math.Pow(avgY, 2);
                        avgLuminance /= capCount;
                        sumLuminance = sumLuminance / capCount - Math.Pow(avgLuminance, 2);

                        // When the mean is zero, both rows show 0 instead of dividing by the mean.
                        if (avgX == 0)
                        {
                            dataGridResults.Rows.Add(new object[] { "Variance x", "0" });
                            dataGridResults.Rows.Add(new object[] { "Std Dev x", "0" });
                        }
                        else
                        {
                            // The row labelled Variance shows the square root of the value above,
                            // rounded to 4 places. The Std Dev row shows it as a percentage of the
                            // mean, rounded to 2 places. Continuing the example, the square root
                            // of 0.0001 is 0.01, and 100 × 0.01 / 0.31 gives 3.23.
                            dataGridResults.Rows.Add(new object[] { "Variance x", Math.Round(Math.Sqrt(sumX), 4).ToString() });
                            dataGridResults.Rows.Add(new object[] { "Std Dev x", Math.Round(100 * Math.Sqrt(sumX) / avgX, 2).ToString() });
                        }

                        if (avgY == 0)
                        {
                            dataGridResults.Rows.Add(new object[] { "Variance y", "0" });
                            dataGridResults.Rows.Add(new object[] { "Std Dev y", "0" });
                        }
                        else
                        {
                            dataGridResults.Rows.Add(new object[] { "Variance y", Math.Round(Math.Sqrt(sumY), 4).ToString() });
                            dataGridResults.Rows.Add(new object[] { "Std Dev y", Math.Round(100 * Math.Sqrt(sumY) / avgY, 2).ToString() });
                        }

                        if (avgLuminance == 0)
                        {
                            dataGridResults.Rows.Add(new object[] { "Variance Luminance", "0" });
                            dataGridResults.Rows.Add(new object[] { "Std Dev Luminance", "0" });
                        }
                        else
                        {
                            dataGridResults.Rows.Add(new object[] { "Variance Luminance", Math.Round(Math.Sqrt(sumLuminance), 4).ToString() });
                            dataGridResults.Rows.Add(new object[] { "Std Dev Luminance", Math.Round(100 * Math.Sqrt(sumLuminance) / avgLuminance, 2).ToString() });
                        }

                        // Extremes use a one-digit mantissa with up to three decimals in exponent
                        // form, so 1500 is shown as 1.5E+3.
                        dataGridResults.Rows.Add(new object[] { "Luminance Min", minVal.ToString("0.###E+0").ToString() });
                        dataGridResults.Rows.Add(new object[] { "Luminance Max", maxVal.ToString("0.###E+0").ToString() });
                        // Homogenity is the minimum as a percentage of the maximum, rounded to one
                        // decimal. A minimum of 180 and a maximum of 200 give 90.0. With no
                        // luminance above zero a dash is shown.
                        if (maxVal > 0)
                            dataGridResults.Rows.Add(new object[] { "Homogenity", Math.Round(100 * (minVal / maxVal), 1).ToString() });
                        else
                            dataGridResults.Rows.Add(new object[] { "Homogenity", "-" });

                        // Setting ScrollBars to None and back makes the results grid rebuild its
                        // scroll bar for the rows just added.
                        dataGridResults.ScrollBars = ScrollBars.None;
                        dataGridResults.ScrollBars = ScrollBars.Vertical;
                    }

                    // The end program runs only after a complete measurement. Save becomes
                    // available only if that program succeeds or is disabled.
                    if (ExecuteExternalEXE(Global.Config_Test_CommandEnd_Enabled, Global.Config_Test_CommandEnd) == true)
                        btnSaveDropDown.Enabled = true;
                }
            }

        /*****************************************************************
        * 	RESUME D2XX DATA RECEPTION
        ****************************************************************/
        CaptureComplete:
            if (chkTerminal.Checked == true)
            {
                // Cleanup reached by every path: reception resumes in the same form that was
                // paused above.
                if (Global.isWindows)
                    Global.Comm.AutoReception = true;
                else
                    this.PortRx_Timer.Enabled = true;
            }

            // OnOffControls(true) also hides the progress bar. KeyPreview is restored so F5 and
            // F12 work again.
            OnOffControls(true);
            this.Enabled = true;
            this.Cursor = Cursors.Default;
            this.KeyPreview = true;
        }

        /// <summary>
        /// Acts only on edits in columns whose name appears in colList1. Text that fails to parse
        /// as a double, a null value, or text that fails to parse as a float is each replaced with
        /// 0.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            double test;
            float wavelength;

            // No editing control means no edit was in progress, so there is nothing to check.
            if (dataGridView1.EditingControl == null)
            {
                return;
            }
            string[] colList1 = { "txtExposure", "txtRi", "txtGi", "txtBi", "txtRc", "txtGc", "txtBc" };
            if (Array.IndexOf(colList1, dataGridView1.Columns[e.ColumnIndex].Name) == -1) return;

            if (double.TryParse(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), out test) == false)
            {
                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
            }
            if (dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null)
            {
                dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
            }
            else
            {
                if (float.TryParse(dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), out wavelength) == false)
                {
                    dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
                }
            }
        }

        /// <summary>
        /// Trims the edited text and requires it to parse as a double, for the same set of column
        /// names as CellEndEdit. Setting e.Cancel keeps the cell in edit mode until a valid value
        /// is entered.
        /// </summary>
        private void dataGridView1_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            double value = 0;

            if (dataGridView1.EditingControl == null)
            {
                return;
            }
            string[] colList1 = { "txtExposure", "txtRi", "txtGi", "txtBi", "txtRc", "txtGc", "txtBc" };
            if (Array.IndexOf(colList1, dataGridView1.Columns[e.ColumnIndex].Name) == -1) return;

            TextBox editingControl = dataGridView1.EditingControl as TextBox;
            if (editingControl == null)
            {
                return;
            }
            editingControl.Text = editingControl.Text.Trim();

            if (double.TryParse(editingControl.Text, out value) == false)
            {
                MessageBox.Show("Wrong value entered!", "Input Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                e.Cancel = true;
                return;
            }
        }

        /// <summary>
        /// The grid reuses its editing control between cells. Removing the handler before adding it
        /// keeps exactly one KeyPress subscription no matter how many times editing starts.
        /// </summary>
        private void dataGridView1_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            dataGridView1.EditingControl.KeyPress -= new KeyPressEventHandler(dataGridView1_KeyPressOnEditing);
            dataGridView1.EditingControl.KeyPress += new KeyPressEventHandler(dataGridView1_KeyPressOnEditing);
        }

        /// <summary>
        /// Filters keystrokes in the cell editor: it emulates replacing the selection, accepts only
        /// digits and the decimal separator of the current culture, and caps the text at five
        /// characters.
        /// </summary>
        private void dataGridView1_KeyPressOnEditing(object sender, KeyPressEventArgs e)
        {
            TextBox editingControl = dataGridView1.EditingControl as TextBox;
            if (editingControl == null)
            {
                return;
            }

            // Do we have text selected?
            if (editingControl.SelectionLength > 0)
            {
                // Is the Delete or Backspace key or other normal char has been pressed,
                // clear the selected text (to simulate standard behaviour) before
                // accepting the key input.
                if (e.KeyChar == (char)127 || e.KeyChar == 8 || (e.KeyChar >= 32 && e.KeyChar <= 127))
                {
                    // Clearing the selection first makes a typed character replace the selected
                    // text, as a normal text box would.
                    editingControl.SelectedText = "";
                }

                // Need to stop processing the Delete or Backspace key to give
                // propper behaviour.
                if (e.KeyChar == (char)127 || e.KeyChar == 8)
                {
                    e.Handled = true;
                    return;
                }
            }

            // Character codes up to 27, such as backspace (8), Enter (13) and Escape (27), pass
            // the filter. With dot notation, typing '.' or '5' is accepted and ',' or 'a' is
            // refused. With comma notation it is the other way round for the two separators.
            if (Global.DecimalFormatDot)
            {
                if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar > 27 && e.KeyChar != '.'))
                {
                    e.Handled = true;
                    return;
                }
            }
            else
            {
                if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar > 27 && e.KeyChar != ','))
                {
                    e.Handled = true;
                    return;
                }
            }

            // Printable characters are refused once the cell already holds five characters. After
            // "12.34", a '5' is dropped but backspace still works.
            if (dataGridView1.CurrentCell.EditedFormattedValue.ToString().Length >= 5 && e.KeyChar >= 32 && e.KeyChar <= 126)
            {
                e.Handled = true;
                return;
            }
        }

        private void dataGridView1_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void btnGridSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                dataGridView1.Rows[i].Cells[1].Value = true;
            }
        }

        private void btnGridSelectNone_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                dataGridView1.Rows[i].Cells[1].Value = false;
            }
        }

        private void btnGridInvertSelect_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < dataGridView1.Rows.Count; i++)
            {
                if ((bool)dataGridView1.Rows[i].Cells[1].Value == true)
                {
                    dataGridView1.Rows[i].Cells[1].Value = false;
                }
                else
                {
                    dataGridView1.Rows[i].Cells[1].Value = true;
                }
            }
        }

        /// <summary>
        /// Finds and opens a device. It lists the ports, probes each port on its own thread, drops
        /// ports with no device found, and lets the user pick when more than one device answers. It
        /// then opens the port, reads the device's factor, averaging, format and calibration set,
        /// and builds the fiber grid and its backing arrays. Every failure before the port opens
        /// ends at NoLuck with a message.
        /// </summary>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            string response = "";

            this.Cursor = Cursors.WaitCursor;
            this.Enabled = false;

            /*****************************************************************************
             *  CHECK FOR AVAILABLE DEVICES
             ****************************************************************************/
            Global.Comm.UpdatePortsList();
            StatusBar_Info.Text = "Detecting...";
            // With no ports at all the method stops here and leaves the window usable.
            if (Global.Comm.PortsAvailable.Count() == 0)
            {
                MessageBox.Show("No devices detected!", "Detection failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.Cursor = Cursors.Default;
                this.Enabled = true;
                return;
            }

            /*****************************************************************************
             *  CLEAR LIST OF AVAILABLE DEVICES
             ****************************************************************************/
            Global.AvailableDevices = new List<Global.sDevice>();

            /*****************************************************************************
            *  POPULATE INITIAL LIST WITH COMPORT NAMES
            ****************************************************************************/
            for (int i = 0; i < Global.Comm.PortsAvailable.Count; i++)
            {
                // One entry is made per port. An empty HwDescriptor marks a port where no device
                // has been found yet, and the removal pass below relies on that.
                Global.sDevice dev = new Global.sDevice();
                dev.PortName = Global.Comm.PortsAvailable[i].Name;
                dev.HwDescriptor = "";
                dev.BaudRate = 0;
                Global.AvailableDevices.Add(dev);
            }

            /***********************************************************
            *  LAUNCH REMOTE PROCEDURE CALL THREADS TO EXPLORE DEVICE
            **********************************************************/
            Thread[] explore_thread = new System.Threading.Thread[Global.AvailableDevices.Count()];
            // connData is copied per iteration because the lambda captures variables. Capturing i
            // directly would let the threads see later values of the loop variable.
            for (int i = 0; i < Global.Comm.PortsAvailable.Count; i++)
            {
                var connData = i;
                explore_thread[i] = new Thread(() => Global.DetectDevice(connData));
                explore_thread[i].Start();
            }

            // All probe threads are joined before the results are read, so each entry of
            // AvailableDevices is final when it is filtered below.
            for (int i = 0; i < Global.AvailableDevices.Count(); i++)
            {
                explore_thread[i].Join();
            }

            /*****************************************************************************
            *  DELETE PORTS WITHOUT A DETECTED DEVICE
            ****************************************************************************/
            for (int i = Global.AvailableDevices.Count() - 1; i >= 0; i--)
            {
                // The list is walked backwards so removing an entry does not shift the indexes of
                // entries not yet visited.
                if (Global.AvailableDevices[i].HwDescriptor == "")
                {
                    Global.AvailableDevices.RemoveAt(i);
                }
            }

            if (Global.AvailableDevices.Count() == 0)
                goto NoLuck;

            // connType is an index into AvailableDevices. With a single device it stays at 0.
            int connType = 0;

            /*****************************************************************************
             * SELECT DEVICE FROM LIST
             ****************************************************************************/
            if (Global.AvailableDevices.Count() > 1)
            {
                // Each device is listed as its serial number on its port, in the same order as
                // AvailableDevices, so the selected position read from Global.FormResponse indexes
                // that list.
                frmSelectDevice SelectDeviceForm = new frmSelectDevice();
                for (int k = 0; k < Global.AvailableDevices.Count(); k++)
                {
                    SelectDeviceForm.AddDevToList(Global.AvailableDevices[k].SN + " on " + Global.AvailableDevices[k].PortName);
                }

                if (SelectDeviceForm.ShowDialog(this) == DialogResult.Cancel)
                {
                    goto NoLuck;
                }

                connType = Global.FormResponse;
            }

            // The chosen device's properties are copied into Global. Dev_nFibers then sizes the
            // grid, GridData, Grid_ErrorFlag and LAData_RGBi, and the capture methods loop over
            // it.
            Global.Dev_ResponseFormat = Global.AvailableDevices[connType].ResponseFormat;
            Global.Dev_nFibers = Global.AvailableDevices[connType].nFib;
            Global.Dev_HW = Global.AvailableDevices[connType].HwDescriptor;
            Global.Dev_SN = Global.AvailableDevices[connType].SN;
            Global.Dev_PortName = Global.AvailableDevices[connType].PortName;

            StatusBar_Info.Text = "Connecting...";
            // The port is opened at the baud rate found during probing. If opening fails, control
            // falls through to NoLuck.
            if (Global.Comm.OpenPort(Global.Dev_PortName, Global.AvailableDevices[connType].BaudRate))
            {
                // The exposure factor multiplies every capture timeout. It falls back to 1 when
                // the send fails or the reply does not parse, because a failed TryParse would
                // otherwise leave 0.
                if (Global.SendCommand(ref Global.Comm, "GETFACTOR", ref response, 100) == false)
                    Global.Dev_ExposureFactor = 1;

                if (int.TryParse(response, out Global.Dev_ExposureFactor) == false)
                    Global.Dev_ExposureFactor = 1;

                // The spinner shows the device's averaging count. It accepts only 1 to 60, so the
                // value read here must fall in that range.
                if (Global.SendCommand(ref Global.Comm, "GETAVERAGE", ref response, 100) == true)
                {
                    if (int.TryParse(response, out Global.Dev_nAverages) == false)
                        Global.Dev_nAverages = 1;

                    this.txtTestAverages.Value = Global.Dev_nAverages;
                }

                // The device's reported format replaces the one loaded from the configuration
                // file. Only a case-insensitive "SCIENTIFIC" selects scientific; any other reply
                // selects engineering.
                if (Global.SendCommand(ref Global.Comm, "GETFORMAT", ref response, 100) == true)
                {
                    if (response.ToUpper() == "SCIENTIFIC")
                        Global.Config_DataFormat = Global.eDataFormat.SCIENTIFIC;
                    else
                        Global.Config_DataFormat = Global.eDataFormat.ENGINEERING;
                }

                // The active calibration set falls back to 0 on an unparsable reply. It appears in
                // the status bar and is marked in the calibration menu.
                if (Global.SendCommand(ref Global.Comm, "GETCALIBRATION", ref response, 100) == true)
                {
                    if (int.TryParse(response, out Global.Dev_CalibrationSet) == false)
                        Global.Dev_CalibrationSet = 0;

                    this.StatusBar_CalSet.Text = "CAL: " + Global.Dev_CalibrationSet.ToString();
                }

                dataGridView1.Font = new Font("Microsoft Sans Serif", 10);

                // Column 0 is the gray fiber-number column. The six measurement columns follow in
                // array order, so GridIndices gives them indexes 1 to 6.
                DataGridViewColumn gridCol0 = new DataGridViewTextBoxColumn();
                gridCol0.ValueType = typeof(string);
                gridCol0.Width = 30;
                gridCol0.ReadOnly = true;
                gridCol0.DefaultCellStyle.BackColor = Color.FromArgb(224, 224, 224);
                gridCol0.HeaderText = "Fib";
                gridCol0.Name = "colFiber";
                dataGridView1.Columns.Add(gridCol0);

                for (int i = 0; i < gridNames.Length; i++)
                {
                    DataGridViewColumn gridCol = new DataGridViewTextBoxColumn();
                    gridCol.ValueType = gridTypes[i];
                    gridCol.Width = gridWidths[i];
                    gridCol.ReadOnly = true;
                    gridCol.DefaultCellStyle.BackColor = gridBackgroundColors[i];
                    gridCol.HeaderText = gridTitles[i];
                    gridCol.Name = gridNames[i];
                    dataGridView1.Columns.Add(gridCol);
                }

                // A new connection starts in normal mode, with the contrast columns hidden.
                dataGridView1.Columns["colContrastLow"].Visible = false;
                dataGridView1.Columns["colContrastHigh"].Visible = false;
                dataGridView1.Columns["colContrastRatio"].Visible = false;

                // Grid_Update stays false while columns and rows are added, so CellValueNeeded
                // does not read arrays that are not filled yet.
                Grid_Update = false;
                this.GridIndices.Clear();
                dataGridView1.Enabled = true;
                for (int i = 0; i < dataGridView1.Columns.Count; i++)
                {
                    this.GridIndices.Add(dataGridView1.Columns[i].Name, i);
                }
                /*****************************************************************
                * CLEAR WARNING FLAGS LIST
                ****************************************************************/
                Grid_ErrorFlag = new bool[Global.Dev_nFibers, dataGridView1.Columns.Count];
                // The flags are sized fibers × columns, for example 8 × 7 for eight fibers, and
                // each flag starts cleared.
                for (int y = 0; y < Global.Dev_nFibers; y++)
                {
                    for (int x = 0; x < dataGridView1.Columns.Count; x++)
                    {
                        Grid_ErrorFlag[y, x] = false;
                    }
                }

                // Before the first capture each row shows its fiber number as text ("1" to n),
                // placeholder floats 0.1 and 0.2 for x and y, and "0" in the text columns.
                GridData = new object[Global.Dev_nFibers, dataGridView1.Columns.Count];
                for (int i = 0; i < Global.Dev_nFibers; i++)
                {
                    GridData[i, 0] = (i + 1).ToString();
                    GridData[i, (int)this.GridIndices["colx"]] = 0.1F;
                    GridData[i, (int)this.GridIndices["coly"]] = 0.2F;
                    GridData[i, (int)this.GridIndices["colLuminance"]] = "0";
                    GridData[i, (int)this.GridIndices["colContrastLow"]] = "0";
                    GridData[i, (int)this.GridIndices["colContrastHigh"]] = "0";
                    GridData[i, (int)this.GridIndices["colContrastRatio"]] = "0";
                }

                // In virtual mode these rows only set the row count. Their values come from
                // GridData through CellValueNeeded once Grid_Update is true.
                for (int i = 0; i < Global.Dev_nFibers; i++)
                {
                    dataGridView1.Rows.Add();
                }

                // Turning the gate on and then invalidating and refreshing makes the grid fetch
                // every cell from GridData.
                this.Grid_Update = true;
                dataGridView1.Invalidate();
                dataGridView1.Refresh();

                StatusBar_Info.Text = "(Press Capture button to take a measurement)";
                StatusBar_HW.Text = "HW:" + Global.Dev_HW;
                StatusBar_SN.Text = "SN:" + Global.Dev_SN;
                StatusBar_Port.Text = Global.Dev_PortName;

                // This query gets a longer 1200 ms wait. The reply, minus its last three
                // characters, is shown in a dialog before measuring starts.
                if (Global.SendCommand(ref Global.Comm, "GETCHANNELSTATUS", ref response, 1200))
                {
                    MessageDialog inf = new MessageDialog(300, "Optical devices", "Please, ensure that Optical adapters and Patch cords are connected to the corresponding channel of the display tester:", response.Substring(0, response.Length - 3));
                    inf.SetBackColor(this.BackColor);
                    inf.SetFont(this.Font);
                    inf.ShowDialog(this);
                }

                // LAData_RGBi is allocated only here, so a capture needs a completed connect
                // first.
                LAData_RGBi = new Global.sRGBi[Global.Dev_nFibers];

                // If the terminal is already open, it is enabled and the checkbox is checked,
                // which starts reception through chkTerminal_CheckedChanged.
                if (Terminal.Visible == true)
                {
                    Terminal.Enabled = true;
                    chkTerminal.Checked = true; 
                }
                else
                {
                    chkTerminal.Checked = false; 
                }

                this.Focus();
                // Reception starts in the platform's form: the event-driven listener on Windows,
                // the poll timer elsewhere.
                if (chkTerminal.Checked == true)
                {
                    if (Global.isWindows)
                    {
                        Global.Comm.ReceiverHandler = PortRx_Listener;
                        Global.Comm.AutoReception = true;
                    }
                    else
                    {
                        this.PortRx_Timer.Enabled = true;
                    }
                }

                // On success the controls are enabled, Connect is swapped for Disconnect, and
                // KeyPreview is turned on for F5 and F12.
                OnOffControls(true);
                btnConnect.Visible = false;
                btnDisconnect.Visible = true;
                this.Cursor = Cursors.Default;
                this.Enabled = true;
                this.KeyPreview = true;
                btnCapture.Focus();

                return;
            }

        // Reached when no device answers, when the selection dialog is cancelled or when the port
        // fails to open. It restores the cursor and the window before reporting.
        NoLuck:
            this.Cursor = Cursors.Default;
            this.Enabled = true;

            MessageBox.Show("No devices detected!", "Detection failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Pauses reception, closes the port, disables the measurement controls, resets the status
        /// bar, saves the configuration and removes the grid's rows and columns. Any exception in
        /// these steps is reported, and the window is re-enabled either way.
        /// </summary>
        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.Enabled = false;

                /*****************************************************************
                * 	PAUSE D2XX DATA RECEPTION
                ****************************************************************/
                if (chkTerminal.Checked == true)
                {
                    if (Global.isWindows)
                        Global.Comm.AutoReception = false;
                    else
                    {
                        this.PortRx_Timer.Enabled = false;
                        this.PortRx_Timer.Stop();
                    }
                }

                Global.Comm.ClosePort();
                // Clearing fCaptureDone turns error highlighting off until the next capture.
                fCaptureDone = false;

                btnConnect.Visible = true;
                btnDisconnect.Visible = false;

                if (Terminal.Visible == true) Terminal.Enabled = false;
                OnOffControls(false);
                this.btnSaveDropDown.Enabled = false;

                StatusBar_Info.Text = "Please, select a device and click \"Connect\"...";
                StatusBar_HW.Text = "-";
                StatusBar_Port.Text = "-";
                StatusBar_SN.Text = "-";

                ProgramConfigSave();

                // Columns are removed so that the next btnConnect_Click can add them again without
                // duplicate names.
                this.dataGridView1.Rows.Clear();
                this.dataGridView1.Columns.Clear();

                // KeyPreview is turned off so F5 and F12 stay inactive while disconnected.
                this.KeyPreview = false;
            }
            catch
            {
                MessageBox.Show("Unable to close port!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            this.Cursor = Cursors.Default;
            this.Enabled = true;
        }

        /// <summary>
        /// Opens the settings folder in the system shell.
        /// </summary>
        private void btnOpenConfig_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start(Global.AppData);
        }

        /// <summary>
        /// Accepts letters, digits and control characters below 32, and drops everything else.
        /// </summary>
        private void txtSN_KeyPress(object sender, KeyPressEventArgs e)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && (e.KeyChar < 'A' || e.KeyChar > 'Z') && (e.KeyChar < 'a' || e.KeyChar > 'z') && e.KeyChar >= 32)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Runs Global.DarkCalibration on the UI thread. The window is disabled and the progress
        /// bar shows a marquee meanwhile, and terminal reception is paused and resumed around the
        /// call.
        /// </summary>
        private void btnDarkCalibration_Click(object sender, EventArgs e)
        {
            this.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            progressBar1.Visible = true;
            this.progressBar1.Style = ProgressBarStyle.Marquee;

            /*****************************************************************
            * 	PAUSE D2XX DATA RECEPTION
            ****************************************************************/
            if (chkTerminal.Checked == true)
            {
                if (Global.isWindows)
                    Global.Comm.AutoReception = false;
                else
                    this.PortRx_Timer.Enabled = false;
            }

            Global.DarkCalibration();

            /*****************************************************************
            * 	RESUME D2XX DATA RECEPTION
            ****************************************************************/
            if (chkTerminal.Checked == true)
            {
                if (Global.isWindows)
                    Global.Comm.AutoReception = true;
                else
                    this.PortRx_Timer.Enabled = true;
            }

            progressBar1.Visible = false;
            this.progressBar1.Style = ProgressBarStyle.Continuous;
            this.Enabled = true;
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Saves the chart as a BMP. A failure while writing is reported instead of thrown.
        /// </summary>
        private void mnuPopupCIE_ExportPicture_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.Filter = "Bitmap picture (*.bmp)|*.bmp";
            saveFileDialog1.Title = "Export picture";
            if (saveFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                try
                {
                    CIEchartCtrl1.SavePictureAsBMP(saveFileDialog1.FileName);
                }
                catch
                {
                    MessageBox.Show("An error occurred while trying to save the bitmap to a file." + Environment.NewLine + "Please, check that the file is not being used.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private void mnuPopupCIE_ShowPlanckianLocus_Click(object sender, EventArgs e)
        {
            // Each checkable menu item toggles the chart and the matching setting together. The
            // setting is written to the configuration file the next time ProgramConfigSave runs.
            this.CIEchartCtrl1.ShowPlanckianLocus = this.mnuPopupCIE_ShowPlanckianLocus.Checked;
            Global.Settings_CIEShowPlankianLocus = mnuPopupCIE_ShowPlanckianLocus.Checked;
        }

        private void mnuPopupCIE_ShowWavelengths_Click(object sender, EventArgs e)
        {
            this.CIEchartCtrl1.ShowWavelengths = this.mnuPopupCIE_ShowWavelengths.Checked;
            Global.Settings_CIEShowWavelengths = mnuPopupCIE_ShowWavelengths.Checked;
        }

        private void mnuPopupCIE_ZoomOut_Click(object sender, EventArgs e)
        {
            this.CIEchartCtrl1.ZoomOut();
        }

        private void mnuPopupCIE_ShowRefLines_Click(object sender, EventArgs e)
        {
            this.CIEchartCtrl1.ShowReferenceLines = mnuPopupCIE_ShowRefLines.Checked;
            Global.Settings_CIEShowRefLines = mnuPopupCIE_ShowRefLines.Checked;
        }

        /// <summary>
        /// Right-click opens the chart's popup menu at the click's screen position. Export is
        /// offered only while Capture is enabled, and Zoom out only while the chart is zoomed.
        /// </summary>
        private void CIEchartCtrl1_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (btnCapture.Enabled == true)
                    mnuPopupCIE_ExportPicture.Enabled = true;
                else
                    mnuPopupCIE_ExportPicture.Enabled = false;

                if (CIEchartCtrl1.IsZoomed() == true)
                    mnuPopupCIE_ZoomOut.Enabled = true;
                else
                    mnuPopupCIE_ZoomOut.Enabled = false;

                Point pb = CIEchartCtrl1.PointToScreen(new Point(e.X, e.Y));
                mnuPopupCIE.Show(pb.X, pb.Y);
            }
        }

        /// <summary>
        /// Sets cell backgrounds row by row, starting at column 1 so the fiber column keeps its
        /// gray. The x, y and ratio columns get yellow and the rest white, with each column matched
        /// by its DisplayIndex.
        /// </summary>
        private void ResetGridColors()
        {
            for (int j = 0; j < Global.Dev_nFibers; j++)
            {
                for (int i = 1; i < dataGridView1.ColumnCount; i++)
                {
                    if (i == this.dataGridView1.Columns["colx"].DisplayIndex)
                    {
                        dataGridView1.Rows[j].Cells[i].Style.BackColor = Color.FromArgb(249, 235, 64);
                    }
                    else if (i == this.dataGridView1.Columns["coly"].DisplayIndex)
                    {
                        dataGridView1.Rows[j].Cells[i].Style.BackColor = Color.FromArgb(249, 235, 64);
                    }
                    else if (i == this.dataGridView1.Columns["colContrastRatio"].DisplayIndex)
                    {
                        dataGridView1.Rows[j].Cells[i].Style.BackColor = Color.FromArgb(249, 235, 64);
                    }
                    else
                    {
                        dataGridView1.Rows[j].Cells[i].Style.BackColor = Color.White;
                    }
                }
            }
        }

        /// <summary>
        /// Enables or disables the measurement controls and the settings, terminal and calibration
        /// buttons as one group. Enabling also hides the progress bar.
        /// </summary>
        private void OnOffControls(bool status)
        {
            dataGridView1.Enabled = status;
            groupCapture.Enabled = status;
            groupTestParams.Enabled = status;
            groupTestResults.Enabled = status;
            CIEchartCtrl1.Enabled = status;
            if (status == true) this.progressBar1.Visible = false;

            /*****************************************************************
             * SETTINGS, EXTERNAL APP AND TERMINAL OBJECTS CONTROL
             ****************************************************************/
            btnSettings.Enabled = status;
            chkTerminal.Enabled = status;
            this.mnuMain_CalSetDropDown.Enabled = status;
        }

        /// <summary>
        /// Sends one capture command and then asks each fiber for x, y and luminance, filling
        /// LAData_RGBi and the status bar. It returns false after a message on timeout, on a syntax
        /// error or empty reply, or when any per-fiber send fails. The fibers read before a failure
        /// keep their new values. It advances the progress bar once after the capture and once per
        /// fiber.
        /// </summary>
        private bool CaptureAndRead(ref ToolStripProgressBar pProgressBar, int CaptureRange)
        {
            clsComm.sCommResponse response;
            string tx;
            string StrResponse2;
            int TimeoutWaitResponse = 2000;
            string StrResponse = "";
            string[] triplet;
            bool OVRflag = false;
            bool UNDflag = false;

            /*****************************************************************
             * BUILD COMMAND
             ****************************************************************/
            StatusBar_Info.Text = "Capturing...";

            tx = "C";
            // The wait grows with exposure factor and averaging: factor 1 with 4 averages gives
            // 6000 ms. A range digit scales this by 2^(2 − range), so range 1 gives 12000 ms,
            // range 3 gives 3000 ms and range 5 gives 750 ms. AUTO keeps 6000 ms.
            TimeoutWaitResponse = 1500 * Global.Dev_ExposureFactor * Global.Dev_nAverages;    // More time if more averages
            if (CaptureRange > 0)
            {
                tx += CaptureRange.ToString();
                TimeoutWaitResponse = (int)Math.Round(TimeoutWaitResponse * (float)Math.Pow(2, 2 - CaptureRange));  // Lowest range, more time
            }

            // The configured timeout is a floor. With the default 1000 ms, the 750 ms of range 5
            // is raised to 1000 ms.
            if (TimeoutWaitResponse < Global.Config_CaptureTimeout) TimeoutWaitResponse = Global.Config_CaptureTimeout;

            /*****************************************************************
            * SEND COMMAND
            ****************************************************************/
            pProgressBar.Style = ProgressBarStyle.Marquee;
            // The marquee runs while the UI thread waits for the reply. The progress bar returns
            // to continuous mode before the counted steps begin.
            Global.Comm.SendCommand(tx);
            response = Global.Comm.ReceiveData(TimeoutWaitResponse, 0, Global.Dev_ResponseFormat, false);
            pProgressBar.Style = ProgressBarStyle.Continuous;

            /*****************************************************************
             * GET EXECUTION RESULT AND LOOP ARRAY DATA
             ****************************************************************/
            if (response.Elapsed >= TimeoutWaitResponse)
            {
                MessageBox.Show("Timeout detected when trying to capture from the LED Analyser!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return (false);
            }
            else
            {
                if (response.SyntaxError == true || response.Response.Length == 0)
                {
                    MessageBox.Show("Error detected when trying to capture from the LED Analyser!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return (false);
                }
                else
                {
                    // An UNDER or OVER in the capture reply already sets the status flags, even if
                    // every fiber later reads normally.
                    if (response.Response.IndexOf("UNDER") != -1) UNDflag = true;
                    else if (response.Response.IndexOf("OVER") != -1) OVRflag = true;

                    pProgressBar.Value += 1;

                    StatusBar_Info.Text = "Downloading values...";
                    int k;
                    for (k = 0; k < Global.Dev_nFibers; k++)
                    {
                        // Each entry is reset first, so a fiber whose reply is out of range keeps
                        // zeros and an empty unit.
                        LAData_RGBi[k].x = LAData_RGBi[k].y = 0F;
                        LAData_RGBi[k].Luminance = 0.0;
                        LAData_RGBi[k].LuminanceUnits = "";
                        LAData_RGBi[k].isUnderrange = false;
                        LAData_RGBi[k].isOverrange = false;

                        // Fibers are numbered from 1 in two digits, so fiber 3 is asked with
                        // GETXY03.
                        StrResponse2 = "GETXY" + (k + 1).ToString("00");
                        if (Global.SendCommand(ref Global.Comm, StrResponse2, ref StrResponse, 300) == false)
                        {
                            MessageBox.Show("Unable to send the command GETXY!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return (false);
                        }
                        else
                        {
                            if (StrResponse.IndexOf("UNDER") != -1)
                            {
                                LAData_RGBi[k].isUnderrange = true;
                                UNDflag = true;
                            }
                            else if (StrResponse.IndexOf("OVER") != -1)
                            {
                                LAData_RGBi[k].isOverrange = true;
                                OVRflag = true;
                            }
                            else
                            {
                                // A normal reply is split on spaces; the first two tokens are x
                                // and y, and a token that fails to parse becomes 0.
                                triplet = StrResponse.Split(new char[] { ' ' }); 
                                if (float.TryParse(Global.FormatDecimal(triplet[0]), out LAData_RGBi[k].x) == false) LAData_RGBi[k].x = 0.0F;
                                if (float.TryParse(Global.FormatDecimal(triplet[1]), out LAData_RGBi[k].y) == false) LAData_RGBi[k].y = 0.0F;
                            }

                            // Marks that a capture has produced data, which enables error
                            // highlighting in CellFormatting.
                            fCaptureDone = true;
                        }

                        StrResponse2 = "GETLUMINANCE" + (k + 1).ToString("00");
                        if (Global.SendCommand(ref Global.Comm, StrResponse2, ref StrResponse, 300) == false)
                        {
                            MessageBox.Show("Unable to send the command GETLUMINANCE!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return (false);
                        }
                        else
                        {
                            if (StrResponse.IndexOf("UNDER") != -1)
                            {
                                LAData_RGBi[k].isUnderrange = true;
                                UNDflag = true;
                            }
                            else if (StrResponse.IndexOf("OVER") != -1)
                            {
                                LAData_RGBi[k].isOverrange = true;
                                OVRflag = true;
                            }
                            else
                            {
                                // The first token is the luminance and the second its unit. A unit
                                // containing "(m^2)" or "m^2" is shown with "m²" instead.
                                triplet = StrResponse.Split(new char[] { ' ' });
                                if (double.TryParse(Global.FormatDecimal(triplet[0]), out LAData_RGBi[k].Luminance) == false) LAData_RGBi[k].Luminance = 0.0;
                                triplet[1] = triplet[1].Replace("(m^2)", "m²");
                                LAData_RGBi[k].LuminanceUnits = triplet[1].Replace("m^2", "m²");
                            }
                        }
                        pProgressBar.Value += 1;
                    }

                    // Overrange takes precedence over underrange in the status text. A normal
                    // result restores the regular font and color.
                    if (OVRflag)
                    {
                        this.StatusBar_Info.Font = new Font("MS Sans Serif", StatusBar_Info.Font.Size, FontStyle.Bold, GraphicsUnit.Pixel);
                        this.StatusBar_Info.ForeColor = Color.Red;
                        StatusBar_Info.Text = "Status: Overrange!";
                    }
                    else if (UNDflag)
                    {
                        this.StatusBar_Info.Font = new Font("MS Sans Serif", StatusBar_Info.Font.Size, FontStyle.Bold, GraphicsUnit.Pixel);
                        this.StatusBar_Info.ForeColor = Color.Red;
                        StatusBar_Info.Text = "Status: Underrange!";
                    }
                    else
                    {
                        this.StatusBar_Info.Font = new Font("MS Sans Serif", StatusBar_Info.Font.Size, FontStyle.Regular, GraphicsUnit.Pixel);
                        this.StatusBar_Info.ForeColor = System.Drawing.SystemColors.ControlText;
                        StatusBar_Info.Text = "Status: OK";
                    }

                    return (true);
                }
            }
        }

        /// <summary>
        /// Works like CaptureAndRead but sends the low or high contrast capture command with no
        /// range digit, and reads only luminance per fiber. x and y stay 0. It gives the same
        /// number of progress steps and the same failure returns.
        /// </summary>
        private bool CaptureContrast(ref ToolStripProgressBar pProgressBar, bool doLow)
        {
            clsComm.sCommResponse response;
            string tx;
            string StrResponse2;
            int TimeoutWaitResponse = 2000;
            string StrResponse = "";
            string[] triplet;
            bool OVRflag = false;
            bool UNDflag = false;

            /*****************************************************************
             * BUILD COMMAND
             ****************************************************************/
            StatusBar_Info.Text = "Capturing...";

            if (doLow) tx = "CAPTURECONTRASTLOW";
            else tx = "CAPTURECONTRASTHIGH";
            // There is no range scaling here: factor 1 with 4 averages waits 6000 ms, and the
            // configured timeout is the floor.
            TimeoutWaitResponse = 1500 * Global.Dev_ExposureFactor * Global.Dev_nAverages;    // More time if more averages

            if (TimeoutWaitResponse < Global.Config_CaptureTimeout) TimeoutWaitResponse = Global.Config_CaptureTimeout;

            /*****************************************************************
            * SEND COMMAND
            ****************************************************************/
            pProgressBar.Style = ProgressBarStyle.Marquee;
            Global.Comm.SendCommand(tx);
            response = Global.Comm.ReceiveData(TimeoutWaitResponse, 0, Global.Dev_ResponseFormat, false);
            pProgressBar.Style = ProgressBarStyle.Continuous;

            /*****************************************************************
             * GET EXECUTION RESULT AND LOOP ARRAY DATA
             ****************************************************************/
            if (response.Elapsed >= TimeoutWaitResponse)
            {
                MessageBox.Show("Timeout detected when trying to capture from the LED Analyser!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return (false);
            }
            else
            {
                if (response.SyntaxError == true || response.Response.Length == 0)
                {
                    MessageBox.Show("Error detected when trying to capture from the LED Analyser!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return (false);
                }
                else
                {
                    if (response.Response.IndexOf("UNDER") != -1) UNDflag = true;
                    else if (response.Response.IndexOf("OVER") != -1) OVRflag = true;

                    pProgressBar.Value += 1;

                    StatusBar_Info.Text = "Downloading values...";
                    int k;
                    for (k = 0; k < Global.Dev_nFibers; k++)
                    {
                        LAData_RGBi[k].x = LAData_RGBi[k].y = 0F;
                        LAData_RGBi[k].Luminance = 0.0;
                        LAData_RGBi[k].LuminanceUnits = "";
                        LAData_RGBi[k].isUnderrange = false;
                        LAData_RGBi[k].isOverrange = false;

                        StrResponse2 = "GETLUMINANCE" + (k + 1).ToString("00");
                        if (Global.SendCommand(ref Global.Comm, StrResponse2, ref StrResponse, 300) == false)
                        {
                            MessageBox.Show("Unable to send the command GETLUMINANCE!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return (false);
                        }
                        else
                        {
                            if (StrResponse.IndexOf("UNDER") != -1)
                            {
                                LAData_RGBi[k].isUnderrange = true;
                                UNDflag = true;
                            }
                            else if (StrResponse.IndexOf("OVER") != -1)
                            {
                                LAData_RGBi[k].isOverrange = true;
                                OVRflag = true;
                            }
                            else
                            {
                                triplet = StrResponse.Split(new char[] { ' ' });
                                if (double.TryParse(Global.FormatDecimal(triplet[0]), out LAData_RGBi[k].Luminance) == false) LAData_RGBi[k].Luminance = 0.0;
                                triplet[1] = triplet[1].Replace("(m^2)", "m²");
                                LAData_RGBi[k].LuminanceUnits = triplet[1].Replace("m^2", "m²");
                            }
                        }
                        pProgressBar.Value += 1;
                    }

                    if (OVRflag)
                    {
                        this.StatusBar_Info.Font = new Font("MS Sans Serif", StatusBar_Info.Font.Size, FontStyle.Bold, GraphicsUnit.Pixel);
                        this.StatusBar_Info.ForeColor = Color.Red;
                        StatusBar_Info.Text = "Status: Overrange!";
                    }
                    else if (UNDflag)
                    {
                        this.StatusBar_Info.Font = new Font("MS Sans Serif", StatusBar_Info.Font.Size, FontStyle.Bold, GraphicsUnit.Pixel);
                        this.StatusBar_Info.ForeColor = Color.Red;
                        StatusBar_Info.Text = "Status: Underrange!";
                    }
                    else
                    {
                        this.StatusBar_Info.Font = new Font("MS Sans Serif", StatusBar_Info.Font.Size, FontStyle.Regular, GraphicsUnit.Pixel);
                        this.StatusBar_Info.ForeColor = System.Drawing.SystemColors.ControlText;
                        StatusBar_Info.Text = "Status: OK";
                    }

                    return (true);
                }
            }
        }

        private void HighlightGridIntGainErrors(int Index)
        {
            int IntGain = 0;
            if (int.TryParse(dataGridView1.Rows[Index].Cells[3].Value.ToString(), out IntGain) == false) IntGain = -1;

            if ((bool)dataGridView1.Rows[Index].Cells[1].Value == true)
            {
            }
            else
            {
            }
        }

        /// <summary>
        /// Checks by Form.Name, so a form counts as open only if its Name property matches.
        /// </summary>
        private bool isFormOpened(string FormName)
        {
            foreach (Form frm in Application.OpenForms)
            {
                if (frm.Name == FormName)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Overwrites program_config.ini in Global.AppData with one key=value line per setting.
        /// Booleans are written as 1 or 0. ProgramConfigRead parses the same keys. It returns false
        /// when AppData is empty or after reporting a write error.
        /// </summary>
        public bool ProgramConfigSave()
        {
            if (Global.AppData.Length > 0)
            {
                try
                {
                    using (StreamWriter sw = new StreamWriter(Path.Combine(Global.AppData, "program_config.ini")))
                    {
                        sw.WriteLine("CaptureTimeout=" + Global.Config_CaptureTimeout.ToString());
                        if (Global.Config_DataFormat == Global.eDataFormat.SCIENTIFIC)
                            sw.WriteLine("DataFormat=Scientific");
                        else
                            sw.WriteLine("DataFormat=Engineering");

                        if (Global.Config_Logging_Enabled == true)
                            sw.WriteLine("Logging=1");
                        else
                            sw.WriteLine("Logging=0");
                        sw.WriteLine("Logging_Path=" + Global.Config_Logging_Path);

                        if (Global.Config_Test_CommandStart_Enabled == true)
                            sw.WriteLine("CommandStart=1");
                        else
                            sw.WriteLine("CommandStart=0");
                        sw.WriteLine("CommandStart_Path=" + Global.Config_Test_CommandStart);

                        if (Global.Config_Test_CommandContrastOn_Enabled == true)
                            sw.WriteLine("CommandContrastOn=1");
                        else
                            sw.WriteLine("CommandContrastOn=0");
                        sw.WriteLine("CommandContrastOn_Path=" + Global.Config_Test_CommandContrastOn);

                        if (Global.Config_Test_CommandContrastOff_Enabled == true)
                            sw.WriteLine("CommandContrastOff=1");
                        else
                            sw.WriteLine("CommandContrastOff=0");
                        sw.WriteLine("CommandContrastOff_Path=" + Global.Config_Test_CommandContrastOff);

                        if (Global.Config_Test_CommandEnd_Enabled == true)
                            sw.WriteLine("CommandEnd=1");
                        else
                            sw.WriteLine("CommandEnd=0");
                        sw.WriteLine("CommandEnd_Path=" + Global.Config_Test_CommandEnd);

						if (Global.Config_Test_Command_UserConfirm == true)
							sw.WriteLine("Command_UserConfirm=1");
                        else
                            sw.WriteLine("Command_UserConfirm=0");

						if (Global.Settings_CIEShowPlankianLocus == true)
							sw.WriteLine("CIEShowPlankianLocus=1");
                        else
                            sw.WriteLine("CIEShowPlankianLocus=0");

						if (Global.Settings_CIEShowWavelengths == true)
							sw.WriteLine("CIEShowWavelengths=1");
                        else
                            sw.WriteLine("CIEShowWavelengths=0");

						if (Global.Settings_CIEShowRefLines == true)
							sw.WriteLine("CIEShowRefLines=1");
                        else
                            sw.WriteLine("CIEShowRefLines=0");
                    }
                    return (true);
                }
                catch
                {
                    MessageBox.Show("An error occurred while trying to save the Program Configuration file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            return (false);
        }

        /// <summary>
        /// Reads program_config.ini line by line, splitting each line into a name and a value with
        /// Global.GetParameter. Unknown names are ignored, and a setting missing from the file
        /// keeps its current value. A missing file returns false without a message, so frmMain_Load
        /// writes defaults.
        /// </summary>
        private bool ProgramConfigRead()
        {
            string Par;
            string Value;

            if (Global.AppData.Length == 0)
            {
                MessageBox.Show("AppData path not set", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return (false);
            }

            if (File.Exists(Path.Combine(Global.AppData, "program_config.ini")) == false)
            {
                return (false);
            }

            try
            {
                using (StreamReader sr = new StreamReader(Path.Combine(Global.AppData, "program_config.ini")))
                {
                    while (sr.EndOfStream == false)
                    {
                        string line = sr.ReadLine().Trim();
                        Par = Global.GetParameter(line, 0);
                        Value = Global.GetParameter(line, 1);

                        // int.TryParse sets its out value to 0 on failure, so a malformed timeout
                        // becomes 0. The capture methods then use only their computed wait.
                        if (Par == "CaptureTimeout")
                            int.TryParse(Value, out Global.Config_CaptureTimeout);
                        else if (Par == "DataFormat")
                        {
                            // Only the exact text "Scientific" selects scientific; anything else
                            // selects engineering.
                            if (Value == "Scientific") Global.Config_DataFormat = Global.eDataFormat.SCIENTIFIC;
                            else Global.Config_DataFormat = Global.eDataFormat.ENGINEERING;
                        }
                        else if (Par == "Logging")
                        {
                            // For every switch setting, only the value 1 counts as on. 0, other
                            // numbers and unparsable text all turn it off.
                            int.TryParse(Value, out int tt);
                            if (tt == 1) Global.Config_Logging_Enabled = true;
                            else Global.Config_Logging_Enabled = false;
                        }
                        else if (Par == "Logging_Path")
                        {
                            Global.Config_Logging_Path = Value.Trim();
                        }
                        else if (Par == "CommandStart")
                        {
                            int.TryParse(Value, out int tt);
                            if (tt == 1) Global.Config_Test_CommandStart_Enabled = true;
                            else Global.Config_Test_CommandStart_Enabled = false;
                        }
                        else if (Par == "CommandStart_Path")
                        {
                            Global.Config_Test_CommandStart = Value.Trim();
                        }
                        else if (Par == "CommandContrastOn")
                        {
                            int.TryParse(Value, out int tt);
                            if (tt == 1) Global.Config_Test_CommandContrastOn_Enabled = true;
                            else Global.Config_Test_CommandContrastOn_Enabled = false;
                        }
                        else if (Par == "CommandContrastOn_Path")
                        {
                            Global.Config_Test_CommandContrastOn = Value.Trim();
                        }
                        else if (Par == "CommandContrastOff")
                        {
                            int.TryParse(Value, out int tt);
                            if (tt == 1) Global.Config_Test_CommandContrastOff_Enabled = true;
                            else Global.Config_Test_CommandContrastOff_Enabled = false;
                        }
                        else if (Par == "CommandContrastOff_Path")
                        {
                            Global.Config_Test_CommandContrastOff = Value.Trim();
                        }
                        else if (Par == "CommandEnd")
                        {
                            int.TryParse(Value, out int tt);
                            if (tt == 1) Global.Config_Test_CommandEnd_Enabled = true;
                            else Global.Config_Test_CommandEnd_Enabled = false;
                        }
                        else if (Par == "Command_UserConfirm")
                        {
                            int.TryParse(Value, out int tt);
                            if (tt == 1) Global.Config_Test_Command_UserConfirm = true;
                            else Global.Config_Test_Command_UserConfirm = false;
                        }
                        else if (Par == "CommandEnd_Path")
                        {
                            Global.Config_Test_CommandEnd = Value.Trim();
                        }
                        else if (Par == "CIEShowPlankianLocus")
                        {
                            int.TryParse(Value, out int tt);
                            if (tt == 1) Global.Settings_CIEShowPlankianLocus = true;
                            else Global.Settings_CIEShowPlankianLocus = false;
                        }
                        else if (Par == "CIEShowWavelengths")
                        {
                            int.TryParse(Value, out int tt);
                            if (tt == 1) Global.Settings_CIEShowWavelengths = true;
                            else Global.Settings_CIEShowWavelengths = false;
                        }
                        else if (Par == "CIEShowRefLines")
                        {
                            int.TryParse(Value, out int tt);
                            if (tt == 1) Global.Settings_CIEShowRefLines = true;
                            else Global.Settings_CIEShowRefLines = false;
                        }
                    }
                }

                return (true);
            }
            catch
            {
                MessageBox.Show("An error occurred while trying to load the Program Configuration file." + Environment.NewLine + "Please, check that the file is not being used", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }

            return (false);
        }

        /// <summary>
        /// Appends one line to the logging file, opening and closing it for each call. It returns
        /// false on any exception.
        /// </summary>
        private bool AddDataToLoggingFile(string txtdata)
        {
            bool SaveError = false;
            StreamWriter sr = null;

            try
            {
                sr = new StreamWriter(Global.Config_Logging_Path, true);
                // SaveError is true only between opening the writer and finishing the write, which
                // tells the catch block that a writer is open.
                SaveError = true;
                sr.WriteLine(txtdata);
                sr.Close();
                sr.Dispose();
                SaveError = false;
            }
            catch
            {
                // A writer opened before the failure is closed, so the log is not left locked.
                if (SaveError == true) try { sr.Close(); } catch { }
                return (false);
            }

            if (SaveError == true) sr.Close();

            return (true);
        }

        /// <summary>
        /// Runs the configured external programs in order and returns true when running is
        /// disabled, the setting is empty, or every program starts. The first failure shows a
        /// message and returns false, and programs after it are not started.
        /// </summary>
        private bool ExecuteExternalEXE(bool Enabled, string EXE_Path)
        {
            string Parameters = "";
            string[] Commands;
            EXE_Path = EXE_Path.Trim();

            if ((Enabled == true) && (EXE_Path.Length > 0))
            {
                // Commands are separated by semicolons, so "a.exe;b.exe -x" runs a.exe and then
                // b.exe with -x.
                Commands = EXE_Path.Split(new char[] { ';' });
                int i;
                for (i = 0; i < Commands.Count(); i++)
                {
                    string cmdPath = Commands[i];

                    Parameters = "";
                    if (cmdPath.IndexOf('"') != -1)
                    {
                        // An odd number of quote characters is rejected before any splitting.
                        if ((cmdPath.Count(x => x == '"') % 2) > 0)
                        {
                            MessageBox.Show("Missing quotes in call to <" + cmdPath + ">!", "Execution error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return false;
                        }

                        // With quotes, the text is split at every quote and empty pieces are
                        // dropped. The first piece is the program, and the rest are joined with
                        // spaces as its arguments. "\"C:\Tools\my app.exe\" -q" gives the program
                        // C:\Tools\my app.exe and the arguments " -q".
                        List<string> tmplist = cmdPath.Split(new char[] { '\"' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                        cmdPath = tmplist[0];
                        tmplist.RemoveAt(0);
                        Parameters = String.Join(" ", tmplist.ToArray());
                    }
                    else
                    {
                        // Without quotes, the first space separates the program from its
                        // arguments, so "run.exe -a -b" gives run.exe with "-a -b".
                        int pos = cmdPath.IndexOf(' ');
                        if (pos != -1)
                        {
                            Parameters = cmdPath.Substring(pos + 1);
                            cmdPath = cmdPath.Substring(0, pos);
                        }
                    }

                    // The program must name an existing file. A bare name is not looked up on the
                    // system path.
                    if (File.Exists(cmdPath))
                    {
                        // With confirmation on, answering No stops here and returns false, which
                        // also stops the caller's test.
                        if (Global.Config_Test_Command_UserConfirm == true && MessageBox.Show("User confirmation requested before executing command <" + cmdPath + ">\nContinue?", "Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                        {
                            return (false);
                        }

                        try
                        {
                            // Process.Start returns once the program is started, without waiting
                            // for it to finish, so the test continues right away.
                            System.Diagnostics.Process.Start(cmdPath, Parameters);
                        }
                        catch
                        {
                            MessageBox.Show("Unable to execute the external program <" + cmdPath + ">!\nPlease, check that this program exists, have anought execution permissions and is not being used by any other program.", "Execution error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return (false);
                        }
                    }
                    else
                    {
                        MessageBox.Show("The external program <" + cmdPath + "> was not found!", "Execution error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return (false);
                    }
                }
            }

            return (true);
        }

        /// <summary>
        /// Unchecking the terminal button runs chkTerminal_CheckedChanged, which closes the window
        /// and stops reception.
        /// </summary>
        public void Terminal_Close()
        {
            this.chkTerminal.Checked = false;
        }

        /// <summary>
        /// Checking the button opens the terminal beside the main window and starts reception;
        /// unchecking closes it and stops reception. A disposed terminal is recreated first, since
        /// a closed form cannot be shown again.
        /// </summary>
        private void chkTerminal_CheckedChanged(object sender, EventArgs e)
        {
            if (chkTerminal.Checked == true)
            {
                if (Terminal.IsDisposed == true) Terminal = new frmTerminal(this);

                Terminal.StartPosition = FormStartPosition.Manual;
                // The terminal goes to the right of the window if it fits on the primary screen,
                // otherwise to the left if there is room. If neither fits, it goes against
                // whichever screen edge has more space beside the window. On a 1920-pixel screen,
                // a window at x=1000 and 830 wide with a 400-wide terminal does not fit on the
                // right, and 1000 − 400 = 600 places it at x=600.
                if (this.Left + this.Width + Terminal.Width > Screen.PrimaryScreen.Bounds.Width)
                {
                    if (this.Location.X - Terminal.Width > 0)
                    {
                        Terminal.Location = new Point(this.Location.X - Terminal.Width, this.Top);
                    }
                    else if (this.Location.X > (Screen.PrimaryScreen.Bounds.Width - (this.Location.X + this.Width)))
                    {
                        Terminal.Location = new Point(0, this.Top);
                    }
                    else
                    {
                        Terminal.Location = new Point(Screen.PrimaryScreen.Bounds.Width - Terminal.Width, this.Top);
                    }
                }
                else
                {
                    Terminal.Location = new Point(this.Left + this.Width, this.Top);
                }

                if (Terminal.Visible == false) Terminal.Show(this);

                // The terminal accepts input only while connected, which shows as the Connect
                // button being hidden.
                if (btnConnect.Visible == true)
                    Terminal.Enabled = false;
                else
                    Terminal.Enabled = true;

                if (Global.isWindows)
                {
                    Global.Comm.ReceiverHandler = PortRx_Listener;
                    Global.Comm.AutoReception = true;
                }
                else
                {
                    this.PortRx_Timer.Enabled = true;
                }
            }
            else
            {
                // Errors from closing an already closed terminal are ignored so that reception is
                // still stopped below.
                try
                {
                    Terminal.Close();
                }
                catch { }

                if (Global.isWindows)
                {
                    Global.Comm.AutoReception = false;
                }
                else
                {
                    this.PortRx_Timer.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Shows the settings dialog and then pushes the current number format to the device, as
        /// F12 does.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            SetupForm = new SettingsForm();

            SetupForm.ShowDialog(this);
            SetupForm.Dispose();

            /**************************************************************************
             * SET DEVICE DATA VISUALIZATION FORMAT
             *************************************************************************/
            string StrResponse = "";
            string cmd = "SETENGINEERINGFORMAT";
            if (Global.Config_DataFormat == Global.eDataFormat.SCIENTIFIC) cmd = "SETSCIENTIFICFORMAT";
            if (Global.SendCommand(ref Global.Comm, cmd, ref StrResponse, 100) == false)
            {
                MessageBox.Show( "An error accourred while trying to change the format notation!", "Communication error!", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Writes the .fdd format: a [xy] section of "x;y" lines, a [luminance] section of one
        /// value per line and a [contrast] section of "low;high;ratio" lines. Each section ends
        /// with [END]. Only sections whose columns are visible are written, so normal mode writes
        /// the first two and contrast mode only the third. btnLoad_Click reads the same layout.
        /// </summary>
        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            int i;

            saveFileDialog1.Filter = "Altelix Display Tester Data file (*.fdd)|*.fdd";
            saveFileDialog1.Title = "Save Display data to file";
            if (saveFileDialog1.ShowDialog() == DialogResult.Cancel)
                return;

            try
            {
                using (StreamWriter sr = new StreamWriter(saveFileDialog1.FileName))
                {
                    if (this.dataGridView1.Columns["colx"].Visible == true)
                    {
                        sr.WriteLine("[xy]");
                        for (i = 0; i < dataGridView1.RowCount; i++)
                        {
                            sr.WriteLine(Global.FormatDecimal(dataGridView1.Rows[i].Cells[this.dataGridView1.Columns["colx"].Index].Value.ToString()) + ";" + Global.FormatDecimal(dataGridView1.Rows[i].Cells[this.dataGridView1.Columns["coly"].Index].Value.ToString()));
                        }
                        sr.WriteLine("[END]");
                    }

                    if (this.dataGridView1.Columns["colLuminance"].Visible == true)
                    {
                        sr.WriteLine("[luminance]");
                        for (i = 0; i < dataGridView1.RowCount; i++)
                        {
                            sr.WriteLine(Global.FormatDecimal(dataGridView1.Rows[i].Cells[this.dataGridView1.Columns["colLuminance"].Index].Value.ToString()));
                        }
                        sr.WriteLine("[END]");
                    }

                    if (this.dataGridView1.Columns["colContrastLow"].Visible == true)
                    {
                        sr.WriteLine("[contrast]");
                        for (i = 0; i < dataGridView1.RowCount; i++)
                        {
                            sr.WriteLine(Global.FormatDecimal(dataGridView1.Rows[i].Cells[this.dataGridView1.Columns["colContrastLow"].Index].Value.ToString()) + ";" + Global.FormatDecimal(dataGridView1.Rows[i].Cells[this.dataGridView1.Columns["colContrastHigh"].Index].Value.ToString()) + ";" + Global.FormatDecimal(dataGridView1.Rows[i].Cells[this.dataGridView1.Columns["colContrastRatio"].Index].Value.ToString()));
                        }
                        sr.WriteLine("[END]");
                    }
                }
            }
            catch
            {
                MessageBox.Show("An error occurred while trying to write data to the spectrum file." + Environment.NewLine + "Please, check that the file is not being used.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Writes a CSV with a header of quoted column names, starting with Fiber and followed by
        /// the visible columns. It then writes one line per row with the fiber number and that
        /// row's values. Text values with units are reduced to their number through
        /// Global.ParseNumericStrWithUnits, and commas inside numbers become dots so they do not
        /// split fields.
        /// </summary>
        private void btnSaveCSV_Click(object sender, EventArgs e)
        {
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            int i;

            saveFileDialog1.Filter = "CSV comma-delimited data file (*.csv)|*.csv";
            saveFileDialog1.Title = "CSV comma-delimited data file";
            if (saveFileDialog1.ShowDialog() == DialogResult.Cancel)
                return;

            try
            {
                using (StreamWriter sr = new StreamWriter(saveFileDialog1.FileName))
                {
                    List<string> csvCols = new List<string>();
                    csvCols.Add("\"Fiber\"");
                    if (this.dataGridView1.Columns["colx"].Visible == true) csvCols.Add("\"x\"");
                    if (this.dataGridView1.Columns["coly"].Visible == true) csvCols.Add("\"y\"");
                    if (this.dataGridView1.Columns["colLuminance"].Visible == true) csvCols.Add("\"Luminance\"");
                    if (this.dataGridView1.Columns["colContrastLow"].Visible == true) csvCols.Add("\"Contrast Low (Luminance)\"");
                    if (this.dataGridView1.Columns["colContrastHigh"].Visible == true) csvCols.Add("\"Contrast High (Luminance)\"");
                    if (this.dataGridView1.Columns["colContrastRatio"].Visible == true) csvCols.Add("\"Contrast Ratio\"");
                    sr.WriteLine(String.Join(",", csvCols.ToArray()));

                    for (i = 0; i < dataGridView1.RowCount; i++)
                    {
                        List<string> csvData = new List<string>();
                        csvData.Add((i + 1).ToString());
                        if (this.dataGridView1.Columns["colx"].Visible == true) csvData.Add(dataGridView1.Rows[i].Cells[(int)this.GridIndices["colx"]].Value.ToString().Replace(",", "."));
                        if (this.dataGridView1.Columns["coly"].Visible == true) csvData.Add(dataGridView1.Rows[i].Cells[(int)this.GridIndices["coly"]].Value.ToString().Replace(",", "."));
                        if (this.dataGridView1.Columns["colLuminance"].Visible == true) csvData.Add(Global.ParseNumericStrWithUnits(dataGridView1.Rows[i].Cells[(int)this.GridIndices["colLuminance"]].Value.ToString()).ToString().Replace(",", "."));
                        if (this.dataGridView1.Columns["colContrastLow"].Visible == true) csvData.Add(Global.ParseNumericStrWithUnits(dataGridView1.Rows[i].Cells[(int)this.GridIndices["colContrastLow"]].Value.ToString()).ToString().Replace(",", "."));
                        if (this.dataGridView1.Columns["colContrastHigh"].Visible == true) csvData.Add(Global.ParseNumericStrWithUnits(dataGridView1.Rows[i].Cells[(int)this.GridIndices["colContrastHigh"]].Value.ToString()).ToString().Replace(",", "."));
                        if (this.dataGridView1.Columns["colContrastRatio"].Visible == true) csvData.Add(Global.ParseNumericStrWithUnits(dataGridView1.Rows[i].Cells[(int)this.GridIndices["colContrastRatio"]].Value.ToString()).ToString().Replace(",", "."));

                        sr.WriteLine(String.Join(",", csvData.ToArray()));
                    }
                }
            }
            catch
            {
                MessageBox.Show("An error occurred while trying to write data to the CSV file." + Environment.NewLine + "Please, check that the file is not being used.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Reads an .fdd file into the grid. It clears the rows, hides every data column and shows
        /// the columns of each section it meets. Any malformed line throws into the catch and ends
        /// in a message, and the rows read before it stay in the grid.
        /// </summary>
        private void btnLoad_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            string line;
            int StatusLoad = 0;
            int rowIndex = 0;

            openFileDialog1.Filter = "Altelix Display Tester Data file(*.fdd)|*.fdd";
            openFileDialog1.Title = "Load Display Tester Data file";
            if (openFileDialog1.ShowDialog() != DialogResult.Cancel)
            {
                if (System.IO.File.Exists(openFileDialog1.FileName) == false)
                {
                    MessageBox.Show("The file <" + openFileDialog1.FileName + "> doesn't exists", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                try
                {
                    using (StreamReader sr = new StreamReader(openFileDialog1.FileName))
                    {
                        dataGridView1.Rows.Clear();
                        this.dataGridView1.Columns["colx"].Visible = false;
                        this.dataGridView1.Columns["coly"].Visible = false;
                        this.dataGridView1.Columns["colLuminance"].Visible = false;
                        this.dataGridView1.Columns["colContrastLow"].Visible = false;
                        this.dataGridView1.Columns["colContrastHigh"].Visible = false;
                        this.dataGridView1.Columns["colContrastRatio"].Visible = false;
                        
                        line = sr.ReadLine();
                        while (line != null)
                        {
                            line = line.Trim();

                            // The reader is a small state machine: 0 waits for a section header,
                            // matched case-insensitively, and 1, 2 and 3 read xy, luminance and
                            // contrast lines until [END]. Lines outside a section that are not
                            // headers are ignored, and each header restarts at row 0.
                            if (StatusLoad == 0)
                            {
                                string line2 = line.ToUpper();
                                if (line2 == "[XY]")
                                {
                                    StatusLoad = 1;
                                    this.dataGridView1.Columns["colx"].Visible = true;
                                    this.dataGridView1.Columns["coly"].Visible = true;
                                    rowIndex = 0;
                                }
                                else if (line2 == "[LUMINANCE]")
                                {
                                    StatusLoad = 2;
                                    this.dataGridView1.Columns["colLuminance"].Visible = true;
                                    rowIndex = 0;
                                }
                                else if (line2 == "[CONTRAST]")
                                {
                                    StatusLoad = 3;
                                    this.dataGridView1.Columns["colContrastLow"].Visible = true;
                                    this.dataGridView1.Columns["colContrastHigh"].Visible = true;
                                    this.dataGridView1.Columns["colContrastRatio"].Visible = true;
                                    rowIndex = 0;
                                }
                            }
                            else if (line.ToUpper() == "[END]")
                            {
                                StatusLoad = 0;
                            }
                            else if (StatusLoad == 1)           // [XY]
                            {
                                if (line.Length == 0)
                                {
                                    throw new Exception("Error");
                                }
                                else if (line.IndexOf(';') == -1)
                                {
                                    throw new Exception("Error");
                                }
                                string[] values = line.Split(new char[] { ';' });

                                // A row is added when a section has more lines than the grid has
                                // rows, so the longest section sets the row count.
                                if (dataGridView1.Rows.Count < (rowIndex + 1))
                                {
                                    dataGridView1.Rows.Add();
                                }
                                dataGridView1.Rows[rowIndex].Cells[(int)this.GridIndices["colx"]].Value = Global.FormatDecimal(values[0]);
                                dataGridView1.Rows[rowIndex].Cells[(int)this.GridIndices["coly"]].Value = Global.FormatDecimal(values[1]);
                                rowIndex++;
                            }
                            else if (StatusLoad == 2)           // [Luminance]
                            {
                                if (line.Length == 0)
                                {
                                    throw new Exception("Error");
                                }
                                if (dataGridView1.Rows.Count < (rowIndex + 1))
                                {
                                    dataGridView1.Rows.Add();
                                }
                                dataGridView1.Rows[rowIndex].Cells[(int)this.GridIndices["colLuminance"]].Value = Global.FormatDecimal(line);
                                rowIndex++;
                            }
                            else if (StatusLoad == 3)           // [Contrast]
                            {
                                if (line.Length == 0)
                                {
                                    throw new Exception("Error");
                                }
                                else if (line.IndexOf(';') == -1)
                                {
                                    throw new Exception("Error");
                                }
                                // A contrast line needs three fields. A line with only two passes
                                // the semicolon check and then fails on values[2], which lands in
                                // the catch.
                                string[] values = line.Split(new char[] { ';' });

                                if (dataGridView1.Rows.Count < (rowIndex + 1))
                                {
                                    dataGridView1.Rows.Add();
                                }
                                dataGridView1.Rows[rowIndex].Cells[(int)this.GridIndices["colContrastLow"]].Value = Global.FormatDecimal(values[0]);
                                dataGridView1.Rows[rowIndex].Cells[(int)this.GridIndices["colContrastHigh"]].Value = Global.FormatDecimal(values[1]);
                                dataGridView1.Rows[rowIndex].Cells[(int)this.GridIndices["colContrastRatio"]].Value = Global.FormatDecimal(values[2]);
                                rowIndex++;
                            }

                            line = sr.ReadLine();
                        }
                    }
                    btnPrint.Enabled = true;
                }
                catch
                {
                    MessageBox.Show("An error occurred while trying to load the spectrum file." + Environment.NewLine + "Please, check that the file is not being used.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// While connected and with reference lines enabled, the lines are hidden when the window
        /// loses focus and shown again when it is activated. The saved setting is not changed.
        /// </summary>
        private void frmMain_Deactivate(object sender, EventArgs e)
        {
            if ((btnDisconnect.Visible == true) && (Global.Settings_CIEShowRefLines == true))
                this.CIEchartCtrl1.ShowReferenceLines = false;
        }

        private void frmMain_Activated(object sender, EventArgs e)
        {
            if ((btnDisconnect.Visible == true) && (Global.Settings_CIEShowRefLines == true))
                this.CIEchartCtrl1.ShowReferenceLines = true;
        }

        /// <summary>
        /// Selects a calibration set on the device, with reception paused. On success it stores the
        /// set and shows it in the status bar. On failure it reports the error, restores the window
        /// and returns without changing Dev_CalibrationSet.
        /// </summary>
        private void mnuMain_CalSet_Click(object sender, EventArgs e)
        {
            string StrResponse = "";
            ToolStripMenuItem menuItem = (ToolStripMenuItem)sender;
            // The set number is the last character of the menu item's name, so mnuMain_CalSet7
            // sends SETCALIBRATION7. This works only for the single-digit sets 0 to 9.
            string num = menuItem.Name.Substring(menuItem.Name.Length - 1, 1);

            this.Enabled = false;
            this.Cursor = Cursors.WaitCursor;
            this.KeyPreview = false;

            /*****************************************************************
             * 	PAUSE D2XX DATA RECEPTION
             ****************************************************************/
            if (chkTerminal.Checked == true)
            {
                if (Global.isWindows)
                    Global.Comm.AutoReception = false;
                else
                    this.PortRx_Timer.Enabled = false;
            }

            /**************************************************************************
             * SELECT CALIBRATION SET
             *************************************************************************/
            if (Global.SendCommand(ref Global.Comm, "SETCALIBRATION" + num, ref StrResponse, 100) == false)
            {
                // On failure, reception, the controls and KeyPreview are restored just as on
                // success, so the window is not left disabled.
                MessageBox.Show("Unable to send command SETCALIBRATION", "Communication error", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Reception, the controls and KeyPreview are restored as on success.
                if (chkTerminal.Checked == true)
                {
                    if (Global.isWindows)
                        Global.Comm.AutoReception = true;
                    else
                        this.PortRx_Timer.Enabled = true;
                }
                OnOffControls(true);
                this.Enabled = true;
                this.Cursor = Cursors.Default;
                this.KeyPreview = true;
                return;
            }

            Global.Dev_CalibrationSet = Convert.ToInt32(num);
            this.StatusBar_CalSet.Text = "CAL: " + num;

            /*****************************************************************
             * 	RESUME D2XX DATA RECEPTION
             ****************************************************************/
            if (chkTerminal.Checked == true)
            {
                if (Global.isWindows)
                    Global.Comm.AutoReception = true;
                else
                    this.PortRx_Timer.Enabled = true;
            }

            this.Enabled = true;
            this.Cursor = Cursors.Default;
            this.KeyPreview = true;
        }

        /// <summary>
        /// Marks the active calibration set and opens the menu just below the button instead of at
        /// the mouse position.
        /// </summary>
        private void mnuMain_CalSetDropDown_ButtonClick(object sender, EventArgs e)
        {
            // Despite the variable names, the active set gets the bold font and the others the
            // regular one. " (*)" is removed from every item before the active one is marked, so
            // repeated openings do not stack markers.
            Font boldFont = new Font(mnuMain_CalSetDropDown.DropDownItems[0].Font, FontStyle.Regular);
            Font normFont = new Font(mnuMain_CalSetDropDown.DropDownItems[0].Font, FontStyle.Bold);
            for (int i = 0; i < 10; i++)
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)mnuMain_CalSetDropDown.DropDownItems[i];
                menuItem.Text = menuItem.Text.Replace(" (*)", "");
                if (i == Global.Dev_CalibrationSet)
                {
                    menuItem.Text = menuItem.Text + " (*)";
                    menuItem.Font = normFont;
                }
                else
                {
                    menuItem.Font = boldFont;
                }
            }

            /*Position dropdown menu so it doesn't pop up at mouse*/
            Point point = new Point( this.mnuMain_CalSetDropDown.ButtonBounds.Left, this.mnuMain_CalSetDropDown.ButtonBounds.Top + this.mnuMain_CalSetDropDown.ButtonBounds.Height );
            mnuMain_CalSetDropDown.DropDown.Show( this.toolStrip1.PointToScreen( point ) );
        }

        /// <summary>
        /// Applies the same marking when the menu is opened from its arrow, so both ways of opening
        /// it show the current set.
        /// </summary>
        private void mnuMain_CalSetDropDown_DropDownOpening(object sender, EventArgs e)
        {
            Font boldFont = new Font(mnuMain_CalSetDropDown.DropDownItems[0].Font, FontStyle.Regular);
            Font normFont = new Font(mnuMain_CalSetDropDown.DropDownItems[0].Font, FontStyle.Bold);
            for (int i = 0; i < 10; i++)
            {
                ToolStripMenuItem menuItem = (ToolStripMenuItem)mnuMain_CalSetDropDown.DropDownItems[i];
                menuItem.Text = menuItem.Text.Replace(" (*)", "");
                if (i == Global.Dev_CalibrationSet)
                {
                    menuItem.Text = menuItem.Text + " (*)";
                    menuItem.Font = normFont;
                }
                else
                {
                    menuItem.Font = boldFont;
                }
            }
        }

        /// <summary>
        /// Supplies each visible cell from GridData by row and column index. Nothing is returned
        /// until Grid_Update is set at the end of a connect.
        /// </summary>
        private void dataGridView1_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
        {
            if (Grid_Update == false) return;

            e.Value = GridData[e.RowIndex, e.ColumnIndex];
        }

        /// <summary>
        /// Stores edited values back into GridData, but only while the grid is enabled.
        /// </summary>
        private void dataGridView1_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
        {
            if (dataGridView1.Enabled == false) return;
            GridData[e.RowIndex, e.ColumnIndex] = e.Value;
        }

        /// <summary>
        /// Paints a cell OrangeRed when its fiber was flagged under or over range. This happens
        /// only after a capture has run and while the grid is live.
        /// </summary>
        private void dataGridView1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (Grid_Update == false) return;

            string colName = dataGridView1.Columns[e.ColumnIndex].Name;

            // Set the background to red for cells with errors
            if (fCaptureDone == false) return;

            if (Grid_ErrorFlag[e.RowIndex, e.ColumnIndex] == true)
            {
                e.CellStyle.BackColor = Color.OrangeRed;
            }
        }

        /// <summary>
        /// Runs on the serial port's event thread, so text for the terminal is marshalled to the UI
        /// thread with Invoke when needed. It reads every pending byte, removes U+0004 characters
        /// and drops the text when the terminal is hidden.
        /// </summary>
        private void PortRx_Listener(object sender, SerialDataReceivedEventArgs e)
        {
            SerialPort port = (SerialPort)sender;
            if (port.BytesToRead == 0) return;

            string buffer = port.ReadExisting().Replace("\u0004", "");
            if (buffer.Length == 0) return;

            if (Terminal.Visible == true)
            {
                if (Terminal.InvokeRequired)
                {
                    Terminal.Invoke(new Action(() =>
                    {
                        Terminal.AddLineToTerminal(buffer, true);
                    }));
                }
                else
                {
                    Terminal.AddLineToTerminal(buffer, true);
                }
            }
        }

        /// <summary>
        /// The timer is stopped while a tick runs and restarted at the end, so one poll finishes
        /// before the next begins. Each tick reads all pending data, removes U+0004 characters and
        /// appends the rest to the terminal when it is visible.
        /// </summary>
        private void PortRx_Tick(object sender, EventArgs e)
        {
            string buffer = "";
            this.PortRx_Timer.Enabled = false;

            buffer = Global.Comm.ReceiveAllData().Replace("\u0004", "");
            if (buffer.Length > 0)
            {
                if (Terminal.Visible == true)
                {
                    if (Terminal.InvokeRequired)
                    {
                        Terminal.Invoke(new Action(() =>
                        {
                            Terminal.AddLineToTerminal(buffer, true);
                        }));
                    }
                    else
                    {
                        Terminal.AddLineToTerminal(buffer, true);
                    }
                }
            }

            this.PortRx_Timer.Enabled = true;
        }
    }
}
