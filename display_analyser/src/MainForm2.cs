/*
 * Runs the main window of a serial measuring tool. One worker thread per port finds devices, the
 * chosen device's session is opened and its settings are read, and a virtual grid gets one row per
 * point. OnStartClick must run first, because it sizes measurements, gridValues, cellErrors and
 * columnIndex for SharedState.FiberCount. A measurement fills measurements through the session,
 * copies them into gridValues and cellErrors, and in level mode also plots the points and adds
 * spread statistics to resultTable. Each device operation first pauses the monitor feed, which is
 * port events where IsWindows is set and an 80 ms timer otherwise.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

public sealed partial class MainForm2 : Form
{
    /// <summary>
    /// One entry per point. OnStartClick sizes it to FiberCount, and every measurement refills it.
    /// </summary>
    private SharedState.Measurement[] measurements;
    /// <summary>
    /// columnHeaders, columnNames, columnWidths, columnTypes and columnColors are parallel arrays
    /// of six entries. The column loop in OnStartClick reads all five at the same index, so an
    /// entry added to one must be added to all. The names are the keys every other method uses with
    /// table.Columns[...] and columnIndex.
    /// </summary>
    private string[] columnHeaders;
    private string[] columnNames;
    private int[] columnWidths;
    private Type[] columnTypes;
    private Color[] columnColors;
    /// <summary>
    /// False while OnStartClick rebuilds gridValues, cellErrors and the rows. While it is false,
    /// OnTableCellValueNeeded and OnTableCellFormatting return at once, so the grid never reads
    /// arrays that do not yet match its rows. It starts false, so nothing is read before the first
    /// start.
    /// </summary>
    private bool gridReady;
    /// <summary>
    /// Backing store for the virtual grid, indexed [row, column], with FiberCount rows.
    /// </summary>
    private object[,] gridValues;
    /// <summary>
    /// Maps each grid column Name to its position in table.Columns, stored as a boxed int that
    /// callers cast back. OnStartClick clears and refills it after adding the columns. With the
    /// seven columns it builds, NO is 0, Gamma 1, and so on up to duv at 6. cellErrors and
    /// gridValues use these numbers as their column index.
    /// </summary>
    private OrderedDictionary columnIndex;
    /// <summary>
    /// Has the same shape as gridValues. OnTableCellFormatting paints a true cell OrangeRed, but
    /// only while measured is set. RunMeasurement rewrites the flags of the columns it fills.
    /// </summary>
    private bool[,] cellErrors;
    /// <summary>
    /// Polls the session for monitor text where IsWindows is false. The constructor creates one,
    /// but OnFormLoad replaces it with an instance that has the 80 ms interval and the Tick
    /// handler, and only that second instance is ever enabled.
    /// </summary>
    private System.Windows.Forms.Timer monitorTimer;
    /// <summary>
    /// MeasureLevel sets it once a point has been read, and OnStopClick clears it.
    /// OnTableCellFormatting shows error colours only while it is true. MeasureSegment does not
    /// change it.
    /// </summary>
    private bool measured;
    private SettingsForm settingsForm;
    /// <summary>
    /// Created in OnFormLoad and created again by OnShowWatchChanged after it has been disposed.
    /// Both feed handlers and OnStartClick check its Visible property before writing to it.
    /// </summary>
    private MonitorWindow monitorWindow;
    private System.ComponentModel.IContainer components;
    private StatusStrip statusStrip;
    private DataGridView table;
    private GroupBox optionBox;
    private Button playButton;
    private ToolStripStatusLabel statusLabel;
    private ToolStripStatusLabel modelLabel;
    private ToolStripStatusLabel speedLabel;
    private ToolStripStatusLabel portLabel;
    private ToolStripProgressBar progressBar;
    private ComboBox lvCombo;
    private GroupBox measureBox;
    private CheckBox segmentCheck;
    private NumericUpDown countAvg;
    private Label countAvgLabel;
    private ChartView cieChart;
    private GroupBox resultBox;
    private Button zeroButton;
    private ContextMenuStrip contextMenu;
    private ToolStripMenuItem exportMenu;
    private ToolStripMenuItem muMenu;
    private ToolStripMenuItem xyMenu;
    private ToolStripSeparator contextSeparator;
    private ToolStripMenuItem clearLineMenu;
    private ToolStripMenuItem threeDMenu;
    private ToolStrip toolbar;
    private ToolStripButton playToolButton;
    private ToolStripButton stopToolButton;
    private ToolStripSeparator toolSeparator1;
    private ToolStripButton viewDataButton;
    private ToolStripSeparator toolSeparator2;
    private ToolStripDropDownButton reportButton;
    private ToolStripMenuItem plotMenu;
    private ToolStripMenuItem dataMenu;
    private ToolStripButton importButton;
    private ToolStripButton clearGridButton;
    private ToolStripSeparator toolSeparator3;
    private ToolStripButton showWatchButton;
    private Label headerLabel;
    private PictureBox logoPicture;
    private PictureBox titlePicture;
    private DataGridView resultTable;
    private ToolStripStatusLabel levelLabel;
    private ToolStripSplitButton lvButton;
    private ToolStripMenuItem lvMenu0;
    private ToolStripMenuItem lvMenu1;
    private ToolStripMenuItem lvMenu2;
    private ToolStripMenuItem lvMenu3;
    private ToolStripMenuItem lvMenu4;
    private ToolStripMenuItem lvMenu5;
    private ToolStripMenuItem lvMenu6;
    private ToolStripMenuItem lvMenu7;
    private ToolStripMenuItem lvMenu8;
    private ToolStripMenuItem lvMenu9;
    private ToolStripSeparator toolSeparator4;
    private TableLayoutPanel layoutPanel;
    private Panel rightPanel;
    private Panel leftPanel;

    /// <summary>
    /// Sets up the column metadata, AppData and the decimal-separator flag before the controls are
    /// built.
    /// </summary>
    public MainForm2()
    {
        // Index i describes the same column in each array. Gamma and CCT are float columns, Mode
        // and duv get the yellow back colour, and the others get the window colour.
        columnHeaders = new string[] { "5", "6", "11", "16", "6500", "9300" };
        columnNames = new string[] { "Gamma", "CCT", "Mode", "GUID", "wx-wy", "duv" };
        columnWidths = new int[] { 60, 60, 130, 130, 130, 130 };
        columnTypes = new Type[] { typeof(float), typeof(float), typeof(string), typeof(string), typeof(string), typeof(string) };
        columnColors = new Color[] { SystemColors.Window, SystemColors.Window, Color.FromArgb(249, 235, 64), SystemColors.Window, SystemColors.Window, Color.FromArgb(249, 235, 64) };
        columnIndex = new OrderedDictionary();
        monitorTimer = new System.Windows.Forms.Timer();
        // Where IsWindows is set, this creates the two nested folders under the machine-wide data
        // folder; otherwise it uses the fixed prefix and a lower-case last folder. Any exception,
        // such as lacking the rights to create a folder, goes to the catch, which uses the
        // per-user ApplicationData folder instead.
        try
        {
            if (SharedState.IsWindows)
            {
                SharedState.AppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                if (!Directory.Exists(Path.Combine(SharedState.AppData, "SymeRio")))
                {
                    Directory.CreateDirectory(Path.Combine(SharedState.AppData, "SymeRio"));
                }

                if (!Directory.Exists(Path.Combine(SharedState.AppData, "SymeRio", "Display_Analyzer")))
                {
                    Directory.CreateDirectory(Path.Combine(SharedState.AppData, "SymeRio", "Display_Analyzer"));
                }
            }
            else
            {
                SharedState.AppData = Path.Combine("/usr", "local");
                if (!Directory.Exists(Path.Combine(SharedState.AppData, "SymeRio")))
                {
                    Directory.CreateDirectory(Path.Combine(SharedState.AppData, "SymeRio"));
                }

                if (!Directory.Exists(Path.Combine(SharedState.AppData, "SymeRio", "Display_Analyzer".ToLower())))
                {
                    Directory.CreateDirectory(Path.Combine(SharedState.AppData, "SymeRio", "Display_Analyzer".ToLower()));
                }
            }
        }
        catch
        {
            // The last folder has the same name as in the final path below: lower case where
            // IsWindows is false.
            SharedState.AppData = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            string folder = SharedState.IsWindows ? "Display_Analyzer" : "Display_Analyzer".ToLower();
            // An exception from these calls is not caught here, so it leaves the constructor and
            // the form is not created.
            if (!Directory.Exists(Path.Combine(SharedState.AppData, "SymeRio")))
            {
                Directory.CreateDirectory(Path.Combine(SharedState.AppData, "SymeRio"));
            }

            if (!Directory.Exists(Path.Combine(SharedState.AppData, "SymeRio", folder)))
            {
                Directory.CreateDirectory(Path.Combine(SharedState.AppData, "SymeRio", folder));
            }
        }

        // From here on, AppData points at the application folder itself. SaveSettings and
        // LoadSettings keep DisplayAnalyzerIni.ini directly in it.
        SharedState.AppData = SharedState.IsWindows ? Path.Combine(SharedState.AppData, "SymeRio", "Display_Analyzer") : Path.Combine(SharedState.AppData, "SymeRio", "Display_Analyzer".ToLower());

        float parsed = 0f;
        // "3.21" is parsed with the current culture, and DecimalFormatDot is true only where that
        // yields exactly 3.21, which needs '.' as the decimal separator. A culture using ',' reads
        // '.' as a group separator and gets 321. OnEditingKeyPress uses this flag to pick which
        // separator key it accepts.
        if (float.TryParse("3.21", out parsed))
        {
            if (parsed == 3.21f)
            {
                SharedState.DecimalFormatDot = true;
            }
            else
            {
                SharedState.DecimalFormatDot = false;
            }
        }
        else
        {
            SharedState.DecimalFormatDot = false;
        }

        // Creates all the controls. It must come before the lines below, which set properties on
        // cieChart and resultTable.
        InitializeComponent();

        // Where IsWindows is false, the form gets a fixed border and a flat grey background. The
        // chart and resultTable get the same background before ColorizeControls walks the form's
        // controls.
        if (!SharedState.IsWindows)
        {
            FormBorderStyle = FormBorderStyle.FixedSingle;
            BackColor = Color.FromArgb(240, 240, 240);
            cieChart.BackColor = Color.FromArgb(240, 240, 240);
            resultTable.BackgroundColor = Color.FromArgb(240, 240, 240);
            SharedState.ColorizeControls(this.Controls);
        }
    }

    private void OnFormLoad(object sender, EventArgs e)
    {
        // Appends the application's product version to the caption set in InitializeComponent.
        Text = Text + " v" + Application.ProductVersion + " / B";
        // The position of each item is the level passed to MeasureLevel. Index 0 sends
        // START_MEASURE=1 with no suffix and the unscaled timeout; indexes 1 to 5 append their
        // digit and scale the timeout. Reordering or inserting items changes the command that is
        // sent.
        lvCombo.Items.Add("Current");
        lvCombo.Items.Add("Maximum");
        lvCombo.Items.Add("Average");
        lvCombo.Items.Add("Minimum");
        lvCombo.Items.Add("TargetRange");
        lvCombo.Items.Add("All");
        lvCombo.SelectedIndex = 0;
        // Created before any session so that OnShowWatchChanged, OnStartClick and the feed
        // handlers can read its Visible property. The window is not shown here.
        monitorWindow = new MonitorWindow(this);
        // LoadSettings returns false when AppData is empty, the INI file is missing or reading
        // fails. CaptureTimeout then gets 1000, and the file is rewritten so the next start finds
        // one.
        if (!LoadSettings())
        {
            SharedState.CaptureTimeout = 1000;
            SaveSettings();
        }

        // These copies run after LoadSettings (or after its defaults), so the chart and the check
        // marks start from the stored values. The menu handlers later write changes back to
        // SharedState for SaveSettings.
        cieChart.ShowPlanckianLocus = SharedState.ShowPlanckianLocus;
        muMenu.Checked = SharedState.ShowPlanckianLocus;
        cieChart.ShowWavelengths = SharedState.ShowWavelengths;
        xyMenu.Checked = SharedState.ShowWavelengths;
        cieChart.ShowReferenceLines = SharedState.ShowReferenceLines;
        threeDMenu.Checked = SharedState.ShowReferenceLines;
        // resultTable gets two text columns, LV4 and LV3, in that order. RunMeasurement adds each
        // statistic as a two-value row, so the label goes in the first column and the value in the
        // second.
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
        dataGridViewTextBoxColumn.Width = 100;
        dataGridViewTextBoxColumn.ReadOnly = true;
        dataGridViewTextBoxColumn.ValueType = typeof(string);
        dataGridViewTextBoxColumn.Name = "LV4";
        dataGridViewTextBoxColumn.Visible = true;
        resultTable.Columns.Add(dataGridViewTextBoxColumn);
        DataGridViewTextBoxColumn dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
        dataGridViewTextBoxColumn2.Width = 100;
        dataGridViewTextBoxColumn2.ReadOnly = true;
        dataGridViewTextBoxColumn2.ValueType = typeof(string);
        dataGridViewTextBoxColumn2.Name = "LV3";
        dataGridViewTextBoxColumn2.Visible = true;
        resultTable.Columns.Add(dataGridViewTextBoxColumn2);
        // Replaces the constructor's timer with one that ticks every 80 ms through
        // OnMonitorTimerTick. It stays disabled until the watch feed is turned on where IsWindows
        // is false.
        monitorTimer = new System.Windows.Forms.Timer();
        monitorTimer.Interval = 80;
        monitorTimer.Tick += new EventHandler(OnMonitorTimerTick);
        monitorTimer.Enabled = false;
    }

    /// <summary>
    /// Handles F5 and F12. KeyPreview acts as a busy flag: long operations clear it and set it
    /// back, and this handler returns while it is false. Keys pressed during a measurement or after
    /// OnStopClick therefore do nothing. The handler clears the flag itself while it works, so a
    /// repeated key cannot enter it again.
    /// </summary>
    private void OnFormKeyUp(object sender, KeyEventArgs e)
    {
        if (!KeyPreview)
        {
            return;
        }

        KeyPreview = false;
        // playButton sits in optionBox, which SetControlsEnabled switches. An enabled playButton
        // therefore means a session is open, so F5 measures only then.
        if (e.KeyCode == Keys.F5)
        {
            if (playButton.Enabled)
            {
                OnPlayClick(sender, e);
            }
        }
        else if (e.KeyCode != Keys.F8 && e.KeyCode == Keys.F12)
        {
            settingsForm = new SettingsForm();
            settingsForm.ShowDialog(this);
            settingsForm.Dispose();
            string reply = string.Empty;
            // Primary mode sends FACTORY_RESET=1 and any other mode sends UPDATE_OSD=1, each with
            // a 100 ms limit. RunMeasurement picks its first command the same way.
            string command = "CG276/UPDATE_OSD=1";
            if (SharedState.Mode == SharedState.DisplayMode.Primary)
            {
                command = "CG276/FACTORY_RESET=1";
            }

            if (!SharedState.SendCommand(ref SharedState.CurrentSession, command, ref reply, 100))
            {
                MessageBox.Show("不能結算！", "發生錯誤訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        // Restored after either branch. When F5 ran OnPlayClick, that method has already set it to
        // true.
        KeyPreview = true;
    }

    private void OnFormResizeEnd(object sender, EventArgs e)
    {
    }

    private void OnFormClosing(object sender, FormClosingEventArgs e)
    {
        // A disabled form means a measurement or device call is still running, so closing is
        // refused without a message.
        if (!Enabled)
        {
            e.Cancel = true;
            return;
        }

        // stopToolButton is visible from a successful OnStartClick until OnStopClick. An open
        // session therefore blocks closing until the user stops it.
        if (stopToolButton.Visible)
        {
            MessageBox.Show("你必須先停止量測。", "停止量測", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            e.Cancel = true;
            return;
        }
    }

    private void OnPlayClick(object sender, EventArgs e)
    {
        // The form state, the wait cursor and KeyPreview are set here and restored at the end
        // whatever RunMeasurement did, because RunMeasurement reports failures only through
        // message boxes.
        Enabled = false;
        Cursor = Cursors.WaitCursor;
        KeyPreview = false;
        progressBar.Value = 0;
        // The total must equal the increments made in RunMeasurement and the Measure methods,
        // because setting Value past Maximum throws. Level mode adds 1 after the measure command,
        // 1 per point and 1 after the table fill, which is FiberCount + 2. Segmented mode does that
        // twice. With FiberCount 9 the maximum is 11, or 22 with segmentCheck.
        progressBar.Maximum = 2 + SharedState.FiberCount;
        if (segmentCheck.Checked)
        {
            progressBar.Maximum += SharedState.FiberCount + 2;
        }

        progressBar.Visible = true;
        // Old statistics and markers are removed before measuring. A run that stops early
        // therefore leaves them empty instead of mixing them with the previous run.
        resultTable.Rows.Clear();
        if (cieChart.MarkersCount > 0)
        {
            cieChart.ClearMarkers();
        }

        // The monitor feed is paused for the measurement: through AutoReception when IsWindows,
        // otherwise by stopping the timer. This keeps OnMonitorTimerTick from calling
        // ReceiveAllData() on the session while message boxes inside RunMeasurement pump messages.
        // The feed is resumed below only if the watch button is still checked.
        if (showWatchButton.Checked)
        {
            if (SharedState.IsWindows)
            {
                SharedState.CurrentSession.AutoReception = false;
            }
            else
            {
                monitorTimer.Enabled = false;
            }
        }

        RunMeasurement();

        if (showWatchButton.Checked)
        {
            if (SharedState.IsWindows)
            {
                SharedState.CurrentSession.AutoReception = true;
            }
            else
            {
                monitorTimer.Enabled = true;
            }
        }

        // SetControlsEnabled(true) also hides the progressBar shown above.
        SetControlsEnabled(true);
        Enabled = true;
        Cursor = Cursors.Default;
        KeyPreview = true;
    }

    /// <summary>
    /// Measures all FiberCount points and fills gridValues and cellErrors. Level mode also plots
    /// the points and fills resultTable with spread statistics. An early return skips the
    /// post-measurement hook, so reportButton stays disabled.
    /// </summary>
    private void RunMeasurement()
    {
        // Used only in level mode. These are running sums of x, y, luminance and their squares,
        // which are turned into means and variances after the loop.
        double sumX = 0.0;
        double sumY = 0.0;
        double sumLuminance = 0.0;
        double sumXSquares = 0.0;
        double sumYSquares = 0.0;
        double sumLuminanceSquares = 0.0;
        // The start values make the first luminance replace the minimum. The maximum starts at 0,
        // so with no positive luminance it stays 0 and the ratio row gets the placeholder.
        double minLuminance = 9E+99;
        double maxLuminance = 0.0;
        int count = 0;
        string reply = string.Empty;
        string command;
        // The mode command goes first. If the device does not answer within 100 ms, nothing else
        // is sent and Averages keeps its previous value.
        if (SharedState.Mode == SharedState.DisplayMode.Primary)
        {
            command = "CG276/FACTORY_RESET=1";
        }
        else
        {
            command = "CG276/UPDATE_OSD=1";
        }

        if (!SharedState.SendCommand(ref SharedState.CurrentSession, command, ref reply, 100))
        {
            MessageBox.Show("不能偵測背光量測。" + command, "發生訊息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }

        // countAvg is limited to 1..60. The same value becomes Averages, which multiplies the
        // measurement timeout.
        if (!SharedState.SendCommand(ref SharedState.CurrentSession, "CG276/SET_AVERAGE=" + countAvg.Value.ToString("0"), ref reply, 100))
        {
            MessageBox.Show("不能結算！", "發生訊息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            return;
        }

        // Stored only after the device accepted the value, so the timeouts in MeasureLevel and
        // MeasureSegment use the count that was sent. countAvg.Value is a decimal, and the format
        // "0" writes it as a whole number such as 4.
        SharedState.Averages = Convert.ToInt32(countAvg.Value);
        // Pre-measurement hook (StartCommandEnabled, StartCommand). If it is enabled and any
        // command fails or is declined, nothing is measured.
        if (!RunExternal(SharedState.StartCommandEnabled, SharedState.StartCommand))
        {
            return;
        }

        // Segmented mode shows GUID, wx-wy and duv and hides the level columns. It then runs two
        // passes, START_MEASURE=1 and then START_MEASURE=0, each after an OK/Cancel prompt.
        // Cancelling or a failed pass returns before the energy queries and the end hook; whatever
        // was already written to gridValues stays.
        if (segmentCheck.Checked)
        {
            table.Columns["Gamma"].Visible = false;
            table.Columns["CCT"].Visible = false;
            table.Columns["Mode"].Visible = false;
            table.Columns["GUID"].Visible = true;
            table.Columns["wx-wy"].Visible = true;
            table.Columns["duv"].Visible = true;
            if (MessageBox.Show("確認持續進行量測嗎？", "片段量測", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
            {
                return;
            }

            if (!MeasureSegment(ref progressBar, true))
            {
                return;
            }

            // The first pass writes luminance text into GUID, and the second writes it into wx-wy.
            // table does not let users reorder columns, so the DisplayIndex used for gridValues
            // equals the position columnIndex gives for cellErrors.
            for (int i = 0; i < SharedState.FiberCount; i++)
            {
                cellErrors[i, (int)columnIndex["GUID"]] = measurements[i].IsUnderrange || measurements[i].IsOverrange;
                gridValues[i, table.Columns["GUID"].DisplayIndex] = measurements[i].Luminance.ToString() + " " + measurements[i].LuminanceUnits;
            }

            // This step and the one after the second pass bring the total to 2 · FiberCount + 4,
            // the Maximum that OnPlayClick set. With 9 points that total is 22.
            progressBar.Value += 1;
            if (MessageBox.Show("確認持續進行glbp量測嗎？", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
            {
                return;
            }

            if (!MeasureSegment(ref progressBar, false))
            {
                return;
            }

            for (int i = 0; i < SharedState.FiberCount; i++)
            {
                cellErrors[i, (int)columnIndex["wx-wy"]] = measurements[i].IsUnderrange || measurements[i].IsOverrange;
                gridValues[i, table.Columns["wx-wy"].DisplayIndex] = measurements[i].Luminance.ToString() + " " + measurements[i].LuminanceUnits;
            }

            progressBar.Value += 1;
            // Queries each point, numbered from 1, and stores the raw reply in duv without parsing
            // it. This loop does not move the progress bar. If one point fails, the method returns
            // with the earlier points filled and the later ones left at their previous values.
            for (int i = 0; i < SharedState.FiberCount; i++)
            {
                if (!SharedState.SendCommand(ref SharedState.CurrentSession, "CG276/GET_ENERGY? WXWY " + (i + 1).ToString("0"), ref reply, 100))
                {
                    MessageBox.Show("色階功能執行失敗！", "發生訊息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }

                gridValues[i, table.Columns["duv"].DisplayIndex] = reply;
            }
        }
        else
        {
            // Level mode shows Gamma, CCT and Mode and hides the segmented columns.
            // lvCombo.SelectedIndex chooses the level.
            table.Columns["Gamma"].Visible = true;
            table.Columns["CCT"].Visible = true;
            table.Columns["Mode"].Visible = true;
            table.Columns["GUID"].Visible = false;
            table.Columns["wx-wy"].Visible = false;
            table.Columns["duv"].Visible = false;
            if (!MeasureLevel(ref progressBar, lvCombo.SelectedIndex))
            {
                return;
            }

            for (int i = 0; i < SharedState.FiberCount; i++)
            {
                // A point is flagged when its reply reported LV (IsUnderrange) or CA OVERFLOW
                // (IsOverrange); the whole row is then painted.
                bool failed = measurements[i].IsUnderrange || measurements[i].IsOverrange;
                cellErrors[i, (int)columnIndex["Gamma"]] = failed;
                cellErrors[i, (int)columnIndex["CCT"]] = failed;
                cellErrors[i, (int)columnIndex["Mode"]] = failed;
                cellErrors[i, (int)columnIndex["GUID"]] = failed;
                cellErrors[i, (int)columnIndex["wx-wy"]] = failed;
                cellErrors[i, (int)columnIndex["duv"]] = failed;
                // X and Y are stored as boxed floats to match the float column types. Mode
                // receives the same luminance-and-units text that is parsed below.
                gridValues[i, table.Columns["Gamma"].DisplayIndex] = measurements[i].X;
                gridValues[i, table.Columns["CCT"].DisplayIndex] = measurements[i].Y;
                gridValues[i, table.Columns["Mode"].DisplayIndex] = measurements[i].Luminance.ToString() + " " + measurements[i].LuminanceUnits;
                // Each point adds one marker. OnPlayClick already removed the previous run's
                // markers.
                cieChart.AddMarker(measurements[i].X, measurements[i].Y, true);
                sumXSquares += Math.Pow(measurements[i].X, 2.0);
                sumX += measurements[i].X;
                sumYSquares += Math.Pow(measurements[i].Y, 2.0);
                sumY += measurements[i].Y;
                // luminance comes from ParseNumericStrWithUnits applied to the same
                // Luminance/LuminanceUnits text shown in the Mode column.
                double luminance = SharedState.ParseNumericStrWithUnits(measurements[i].Luminance.ToString() + " " + measurements[i].LuminanceUnits);
                sumLuminanceSquares += Math.Pow(luminance, 2.0);
                sumLuminance += luminance;
                if (luminance < minLuminance)
                {
                    minLuminance = luminance;
                }

                if (luminance > maxLuminance)
                {
                    maxLuminance = luminance;
                }

                count++;
                // With LoggingEnabled set, one record per point is appended. Commas become '.' so a
                // decimal-comma culture adds no fields: 0,3127 is written as 0.3127. A failed
                // append stops before the statistics.
                if (SharedState.LoggingEnabled && !AppendLog(measurements[i].X.ToString().Replace(',', '.') + "," + measurements[i].Y.ToString().Replace(',', '.') + "," + measurements[i].Luminance.ToString().Replace(',', '.') + ", " + measurements[i].LuminanceUnits.Replace(',', '.') + "\r\n"))
                {
                    MessageBox.Show("發生不正確錯誤", "發生錯誤訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }
            }

            // Refresh repaints the virtual grid. The grid asks OnTableCellValueNeeded for each
            // visible cell and so shows the new gridValues.
            table.Refresh();
            progressBar.Value += 1;
            // Turns the sums into the mean and the population variance, E[x²] − mean². Example with
            // x = 0.30 and 0.32: the mean is 0.31 and E[x²] is 0.0962, so the variance is 0.0001.
            // The rows then show 0.01 and 100 · 0.01 / 0.31 = 3.23. With FiberCount 0, count is 0,
            // the divisions give NaN, and the zero checks below do not match NaN. When all values
            // are equal, rounding can leave a tiny negative variance, and Sqrt then returns NaN.
            sumX /= count;
            sumXSquares = sumXSquares / count - Math.Pow(sumX, 2.0);
            sumY /= count;
            sumYSquares = sumYSquares / count - Math.Pow(sumY, 2.0);
            sumLuminance /= count;
            sumLuminanceSquares = sumLuminanceSquares / count - Math.Pow(sumLuminance, 2.0);
            // A zero mean would make the percentage divide by zero, so both rows get the
            // placeholder instead. The first pair of rows describes x, the second y and the third
            // luminance. Each pair holds the standard deviation to four places and the coefficient
            // of variation, in percent, to two places.
            if (sumX == 0.0)
            {
                resultTable.Rows.Add(new object[] { "m_yAvgSigmaDelta", "無量" });
                resultTable.Rows.Add(new object[] { "m_yAvgSigmaPercent均", "無量" });
            }
            else
            {
                resultTable.Rows.Add(new object[] { "m_yAvgSigmaDelta", Math.Round(Math.Sqrt(sumXSquares), 4).ToString() });
                resultTable.Rows.Add(new object[] { "m_yAvgSigmaPercent均", Math.Round(100.0 * Math.Sqrt(sumXSquares) / sumX, 2).ToString() });
            }

            if (sumY == 0.0)
            {
                resultTable.Rows.Add(new object[] { "m_yAvgSigmaDelta", "無量" });
                resultTable.Rows.Add(new object[] { "m_yAvgSigmaPercent", "無量" });
            }
            else
            {
                resultTable.Rows.Add(new object[] { "m_yAvgSigmaDelta", Math.Round(Math.Sqrt(sumYSquares), 4).ToString() });
                resultTable.Rows.Add(new object[] { "m_yAvgSigmaPercent", Math.Round(100.0 * Math.Sqrt(sumYSquares) / sumY, 2).ToString() });
            }

            if (sumLuminance == 0.0)
            {
                resultTable.Rows.Add(new object[] { "maxChrominanceError", "無量" });
                resultTable.Rows.Add(new object[] { "maxChrominanceErrorPercent", "無量" });
            }
            else
            {
                resultTable.Rows.Add(new object[] { "maxChrominanceError", Math.Round(Math.Sqrt(sumLuminanceSquares), 4).ToString() });
                resultTable.Rows.Add(new object[] { "maxChrominanceErrorPercent", Math.Round(100.0 * Math.Sqrt(sumLuminanceSquares) / sumLuminance, 2).ToString() });
            }

            // Minimum and maximum luminance are shown to four decimals, then their ratio in
            // percent to one decimal. A minimum of 80 and a maximum of 100 give 80.0.
            resultTable.Rows.Add(new object[] { "Min. mu2'v'", minLuminance.ToString("0.0000") });
            resultTable.Rows.Add(new object[] { "max mu2'v'", maxLuminance.ToString("0.0000") });
            if (maxLuminance > 0.0)
            {
                resultTable.Rows.Add(new object[] { "Min./Max. mu2'v'", Math.Round(100.0 * (minLuminance / maxLuminance), 1).ToString() });
            }
            else
            {
                resultTable.Rows.Add(new object[] { "Min./Max. mu2'v'", "..." });
            }

            resultTable.ScrollBars = ScrollBars.None;
            resultTable.ScrollBars = ScrollBars.Vertical;
        }

        // Post-measurement hook (EndCommandEnabled, EndCommand). Reports are enabled only if it
        // succeeds or is switched off.
        if (RunExternal(SharedState.EndCommandEnabled, SharedState.EndCommand))
        {
            // Only this line enables reportButton, and OnStopClick disables it again.
            reportButton.Enabled = true;
        }
    }

    private void OnTableCellEndEdit(object sender, DataGridViewCellEventArgs e)
    {
        // Acts only while an editing control exists and only for the column names in the list. The
        // columns OnStartClick builds are NO, Gamma, CCT, Mode, GUID, wx-wy and duv, and none of
        // them is in the list, so for those columns the method returns here.
        if (table.EditingControl == null)
        {
            return;
        }

        if (Array.IndexOf(new string[] { "LV4Value", "LV4Diff%", "LV4Div%", "LV3Value", "LV3Diff%", "LV3Div%", "CLib" }, table.Columns[e.ColumnIndex].Name) == -1)
        {
            return;
        }

        // Text that does not parse as a double becomes 0, and so does a null value. The float
        // check then sets to 0 any text that double accepts but float rejects.
        double doubleValue;
        if (!double.TryParse(table.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), out doubleValue))
        {
            table.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
        }

        if (table.Rows[e.RowIndex].Cells[e.ColumnIndex].Value == null)
        {
            table.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
            return;
        }

        float floatValue;
        if (!float.TryParse(table.Rows[e.RowIndex].Cells[e.ColumnIndex].Value.ToString(), out floatValue))
        {
            table.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = 0;
        }
    }

    /// <summary>
    /// Runs before a cell edit is committed. It trims the text in the editor; text that is not a
    /// double shows a message and sets e.Cancel, which keeps the editor open on the same cell. It
    /// filters columns with the same list as OnTableCellEndEdit.
    /// </summary>
    private void OnTableCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
        if (table.EditingControl == null)
        {
            return;
        }

        if (Array.IndexOf(new string[] { "LV4Value", "LV4Diff%", "LV4Div%", "LV3Value", "LV3Diff%", "LV3Div%", "CLib" }, table.Columns[e.ColumnIndex].Name) == -1)
        {
            return;
        }

        TextBox textBox = table.EditingControl as TextBox;
        if (textBox == null)
        {
            return;
        }

        textBox.Text = textBox.Text.Trim();
        double result = 0.0;
        if (!double.TryParse(textBox.Text, out result))
        {
            MessageBox.Show("CIE值為浮點數，請重新輸入。", "發生訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            e.Cancel = true;
        }
    }

    /// <summary>
    /// DataGridView reuses its editing control across cells and raises EditingControlShowing for
    /// each edit. Removing the handler before adding it keeps exactly one KeyPress subscription.
    /// </summary>
    private void OnTableEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
        table.EditingControl.KeyPress -= new KeyPressEventHandler(OnEditingKeyPress);
        table.EditingControl.KeyPress += new KeyPressEventHandler(OnEditingKeyPress);
    }

    private void OnEditingKeyPress(object sender, KeyPressEventArgs e)
    {
        TextBox textBox = table.EditingControl as TextBox;
        if (textBox == null)
        {
            return;
        }

        // With text selected, Delete (127), Backspace or any printable ASCII key first clears the
        // selection. Delete and Backspace are then marked handled, so they do not remove a further
        // character. A typed character goes on to the checks below; if those reject it, the
        // selection is still gone.
        if (textBox.SelectionLength > 0)
        {
            if (e.KeyChar == 127 || e.KeyChar == '\b' || (e.KeyChar >= ' ' && e.KeyChar <= 127))
            {
                textBox.SelectedText = string.Empty;
            }

            if (e.KeyChar == 127 || e.KeyChar == '\b')
            {
                e.Handled = true;
                return;
            }
        }

        // DecimalFormatDot means '.' is the decimal separator, so '.' is accepted; otherwise ','
        // is. Characters at or below 0x1B, such as Backspace, always pass this check.
        if (SharedState.DecimalFormatDot)
        {
            if ((e.KeyChar < '0' || e.KeyChar > '9') && e.KeyChar > '\u001b' && e.KeyChar != '.')
            {
                e.Handled = true;
                return;
            }
        }
        else if (e.KeyChar < '0' || e.KeyChar > '9')
        {
            if (e.KeyChar > '\u001b' && e.KeyChar != ',')
            {
                e.Handled = true;
                return;
            }
        }

        // Caps the entry length. Once the edited text has five or more characters, printable ASCII
        // keys are refused while control keys still pass. With "0.312" in the cell, another digit
        // is dropped but Backspace still works.
        if (table.CurrentCell.EditedFormattedValue.ToString().Length >= 5 && e.KeyChar >= ' ' && e.KeyChar <= '~')
        {
            e.Handled = true;
        }
    }

    private void OnTableMouseUp(object sender, MouseEventArgs e)
    {
    }

    /// <summary>
    /// Finds devices and lets the user pick one if several answer. It then queries the device's
    /// settings and builds the grid columns, arrays and rows for FiberCount points. Every path that
    /// misses the successful return ends at the message below, including a cancelled choice.
    /// </summary>
    private void OnStartClick(object sender, EventArgs e)
    {
        DataGridViewColumn column;
        DataGridViewColumn column2;
        string reply = string.Empty;
        Cursor = Cursors.WaitCursor;
        Enabled = false;
        // Refreshes the port list. With no port, the method ends before touching the grid or any
        // SharedState setting.
        SharedState.CurrentSession.UpdatePortsList();
        statusLabel.Text = "偵測";
        if (SharedState.CurrentSession.PortsAvailable.Count() == 0)
        {
            MessageBox.Show("無法查到裝置！", "發生訊息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            Cursor = Cursors.Default;
            Enabled = true;
            return;
        }

        // One entry per device found, each with an empty Hardware. Entries whose Hardware is still
        // empty after the worker threads finish are dropped.
        SharedState.Items = new List<SharedState.StoredItem>();
        // Items is rebuilt from scratch with one entry per port. Each entry sits at the same index
        // as its port and as its worker's ThreadIndex, so each thread has its own slot.
        for (int i = 0; i < SharedState.CurrentSession.PortsAvailable.Count; i++)
        {
            SharedState.StoredItem item = default(SharedState.StoredItem);
            item.PortName = SharedState.CurrentSession.PortsAvailable[i].Name;
            item.Hardware = string.Empty;
            item.BaudRate = 0;
            SharedState.Items.Add(item);
        }

        Thread[] threads = new Thread[SharedState.Items.Count()];
        for (int i = 0; i < SharedState.CurrentSession.PortsAvailable.Count; i++)
        {
            WorkerThread worker = new WorkerThread();
            worker.ThreadIndex = i;
            threads[i] = new Thread(new ThreadStart(worker.DetectDevice));
            threads[i].Start();
        }

        // The window's thread waits here for every detection thread. The form is disabled
        // meanwhile and processes no messages until all threads have finished.
        for (int i = 0; i < SharedState.Items.Count(); i++)
        {
            threads[i].Join();
        }

        // Walking from the end keeps RemoveAt from shifting entries not yet checked. For example,
        // with three ports where only the middle one answered, indexes 2 and 0 are removed and the
        // answering port ends up at index 0.
        for (int i = SharedState.Items.Count() - 1; i >= 0; i--)
        {
            if (SharedState.Items[i].Hardware == string.Empty)
            {
                SharedState.Items.RemoveAt(i);
            }
        }

        if (SharedState.Items.Count() != 0)
        {
            int selected = 0;
            bool cancelled = false;
            // The choice dialog appears only for two or more devices. Each line shows a serial
            // number and a port name.
            if (SharedState.Items.Count() > 1)
            {
                ChoiceDialog choiceDialog = new ChoiceDialog();
                for (int i = 0; i < SharedState.Items.Count(); i++)
                {
                    choiceDialog.AddDevToList(SharedState.Items[i].SerialNumber + " @ " + SharedState.Items[i].PortName);
                }

                if (choiceDialog.ShowDialog(this) == DialogResult.Cancel)
                {
                    cancelled = true;
                }
                else
                {
                    // With several devices, the chosen index is read from SelectedDevice after the
                    // dialog closes; with one device, index 0 is used.
                    selected = SharedState.SelectedDevice;
                }
            }

            if (!cancelled)
            {
                // The chosen entry is copied into SharedState. The FiberCount set here fixes the
                // row count and the size of every per-point array built below, until the next
                // start.
                SharedState.ResponseFormat = SharedState.Items[selected].ResponseFormat;
                SharedState.FiberCount = SharedState.Items[selected].FiberCount;
                SharedState.Hardware = SharedState.Items[selected].Hardware;
                SharedState.SerialNumber = SharedState.Items[selected].SerialNumber;
                SharedState.PortName = SharedState.Items[selected].PortName;
                statusLabel.Text = "量測";
                // If the port cannot be opened, the method skips to the final message and keeps
                // the SharedState values just copied.
                if (SharedState.CurrentSession.OpenPort(SharedState.PortName, SharedState.Items[selected].BaudRate))
                {
                    if (!SharedState.SendCommand(ref SharedState.CurrentSession, "CG276/GET_DEV_MODE", ref reply, 100))
                    {
                        SharedState.ExposureFactor = 1;
                    }

                    // int.TryParse sets ExposureFactor to 0 on failure, so it is reset to 1.
                    // ExposureFactor multiplies the measurement timeout, and 0 would leave only the
                    // CaptureTimeout floor.
                    if (!int.TryParse(reply, out SharedState.ExposureFactor))
                    {
                        SharedState.ExposureFactor = 1;
                    }

                    // Averages and countAvg follow the device only when this query succeeds. An
                    // unparsable reply sets both to 1.
                    if (SharedState.SendCommand(ref SharedState.CurrentSession, "CG276/GET_AVERAGE", ref reply, 100))
                    {
                        if (!int.TryParse(reply, out SharedState.Averages))
                        {
                            SharedState.Averages = 1;
                        }

                        countAvg.Value = SharedState.Averages;
                    }

                    // A reply equal to the compared literal, ignoring case, selects Primary; any
                    // other reply selects Secondary. A failed query keeps the Mode loaded from the
                    // INI file or set earlier.
                    if (SharedState.SendCommand(ref SharedState.CurrentSession, "CG276/GET_ANODE_TYPE", ref reply, 100))
                    {
                        if (reply.ToUpper() == "CA210")
                        {
                            SharedState.Mode = SharedState.DisplayMode.Primary;
                        }
                        else
                        {
                            SharedState.Mode = SharedState.DisplayMode.Secondary;
                        }
                    }

                    // CalibrationSet is the index (0..9) of the LV menu item shown in bold.
                    if (SharedState.SendCommand(ref SharedState.CurrentSession, "CG276/GET_LV_LANGUAGE", ref reply, 100))
                    {
                        if (!int.TryParse(reply, out SharedState.CalibrationSet))
                        {
                            SharedState.CalibrationSet = 0;
                        }

                        levelLabel.Text = "LV = " + SharedState.CalibrationSet;
                    }

                    // The grid is built from scratch. Column NO, holding the 1-based row number,
                    // comes first, so it is at index 0. One read-only column per entry of the
                    // parallel arrays follows.
                    table.Font = new Font("Red Hat Mono", 10f);
                    column = new DataGridViewTextBoxColumn();
                    column.ValueType = typeof(string);
                    column.Width = 30;
                    column.ReadOnly = true;
                    column.DefaultCellStyle.BackColor = Color.FromArgb(224, 224, 224);
                    column.HeaderText = "等級";
                    column.Name = "NO";
                    table.Columns.Add(column);
                    for (int i = 0; i < columnNames.Length; i++)
                    {
                        column2 = new DataGridViewTextBoxColumn();
                        column2.ValueType = columnTypes[i];
                        column2.Width = columnWidths[i];
                        column2.ReadOnly = true;
                        column2.DefaultCellStyle.BackColor = columnColors[i];
                        column2.HeaderText = columnHeaders[i];
                        column2.Name = columnNames[i];
                        table.Columns.Add(column2);
                    }

                    // The segmented columns start hidden. RunMeasurement switches between the two
                    // column sets on each run.
                    table.Columns["GUID"].Visible = false;
                    table.Columns["wx-wy"].Visible = false;
                    table.Columns["duv"].Visible = false;
                    gridReady = false;
                    columnIndex.Clear();
                    table.Enabled = true;
                    for (int i = 0; i < table.Columns.Count; i++)
                    {
                        columnIndex.Add(table.Columns[i].Name, i);
                    }

                    // Both arrays get FiberCount rows and one column per grid column, and every
                    // flag starts false.
                    cellErrors = new bool[SharedState.FiberCount, table.Columns.Count];
                    for (int row = 0; row < SharedState.FiberCount; row++)
                    {
                        for (int col = 0; col < table.Columns.Count; col++)
                        {
                            cellErrors[row, col] = false;
                        }
                    }

                    // These are placeholder values: the row number as text in column 0, 0.1 and
                    // 0.2 in Gamma and CCT, and the placeholder text in the four text columns.
                    // With FiberCount 9, the first column reads 1 to 9.
                    gridValues = new object[SharedState.FiberCount, table.Columns.Count];
                    for (int row = 0; row < SharedState.FiberCount; row++)
                    {
                        gridValues[row, 0] = (row + 1).ToString();
                        gridValues[row, (int)columnIndex["Gamma"]] = 0.1f;
                        gridValues[row, (int)columnIndex["CCT"]] = 0.2f;
                        gridValues[row, (int)columnIndex["Mode"]] = "無量";
                        gridValues[row, (int)columnIndex["GUID"]] = "無量";
                        gridValues[row, (int)columnIndex["wx-wy"]] = "無量";
                        gridValues[row, (int)columnIndex["duv"]] = "無量";
                    }

                    // In virtual mode, adding rows only tells the grid how many rows exist. The
                    // values come from gridValues once gridReady is set and the Invalidate and
                    // Refresh calls below repaint.
                    for (int row = 0; row < SharedState.FiberCount; row++)
                    {
                        table.Rows.Add();
                    }

                    gridReady = true;
                    table.Invalidate();
                    table.Refresh();
                    statusLabel.Text = "[ 停止 ]";
                    modelLabel.Text = "序列： " + SharedState.Hardware;
                    speedLabel.Text = "型號： " + SharedState.SerialNumber;
                    portLabel.Text = SharedState.PortName;
                    // Asks for the panel mode with a 1200 ms limit and shows the reply, without
                    // its last three characters, in a modal dialog. If the query fails, nothing is
                    // shown and the start continues.
                    if (SharedState.SendCommand(ref SharedState.CurrentSession, "CG276/GET_PANEL_MODE", ref reply, 1200))
                    {
                        MessageDialog messageDialog = new MessageDialog(300, "面板資訊", "模式 / 亮度", reply.Substring(0, reply.Length - 3));
                        messageDialog.SetBackColor(BackColor);
                        messageDialog.SetFont(Font);
                        messageDialog.ShowDialog(this);
                    }

                    // MeasureLevel and MeasureSegment index this array from 0 to FiberCount − 1,
                    // so it must be sized with the same count as the grid arrays.
                    measurements = new SharedState.Measurement[SharedState.FiberCount];
                    // The watch button follows the monitor window. When Checked actually changes,
                    // CheckedChanged runs OnShowWatchChanged. The block below sets up the feed in
                    // either case.
                    if (monitorWindow.Visible)
                    {
                        monitorWindow.Enabled = true;
                        showWatchButton.Checked = true;
                    }
                    else
                    {
                        showWatchButton.Checked = false;
                    }

                    Focus();
                    if (showWatchButton.Checked)
                    {
                        if (SharedState.IsWindows)
                        {
                            SharedState.CurrentSession.ReceiverHandler = new SerialDataReceivedEventHandler(OnSerialDataReceived);
                            SharedState.CurrentSession.AutoReception = true;
                        }
                        else
                        {
                            monitorTimer.Enabled = true;
                        }
                    }

                    // Enables the session controls and swaps the toolbar buttons. OnFormClosing,
                    // OnFormActivated and OnFormDeactivate treat a visible stopToolButton as an
                    // open session.
                    SetControlsEnabled(true);
                    playToolButton.Visible = false;
                    stopToolButton.Visible = true;
                    Cursor = Cursors.Default;
                    Enabled = true;
                    KeyPreview = true;
                    playButton.Focus();
                    return;
                }
            }
        }

        // Reached when no device answered, the choice was cancelled or the port did not open. The
        // grid and arrays from any earlier start are left as they were.
        Cursor = Cursors.Default;
        Enabled = true;
        MessageBox.Show("無法查到裝置！", "發生訊息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    /// <summary>
    /// Pauses the monitor feed before ClosePort(). Clearing measured stops the error colours. Rows
    /// and columns are removed so the next start can add columns with the same names. The form is
    /// re-enabled even after an exception.
    /// </summary>
    private void OnStopClick(object sender, EventArgs e)
    {
        try
        {
            Cursor = Cursors.WaitCursor;
            Enabled = false;
            if (showWatchButton.Checked)
            {
                if (SharedState.IsWindows)
                {
                    SharedState.CurrentSession.AutoReception = false;
                }
                else
                {
                    monitorTimer.Enabled = false;
                    monitorTimer.Stop();
                }
            }

            // The feed is paused before the port is closed, so the timer is off or AutoReception
            // is cleared when ClosePort runs.
            SharedState.CurrentSession.ClosePort();
            measured = false;
            playToolButton.Visible = true;
            stopToolButton.Visible = false;
            if (monitorWindow.Visible)
            {
                monitorWindow.Enabled = false;
            }

            SetControlsEnabled(false);
            reportButton.Enabled = false;
            statusLabel.Text = "[ 開始 ]";
            modelLabel.Text = "...";
            portLabel.Text = "...";
            speedLabel.Text = "...";
            // Settings are saved on every stop, so the chart options and the Mode read from the
            // device carry over to the next launch.
            SaveSettings();
            table.Rows.Clear();
            // Removing the columns lets the next OnStartClick add columns with the same names.
            // columnIndex and the arrays keep their old contents until then.
            table.Columns.Clear();
            // Left false, so F5 and F12 do nothing until the next successful start sets it again.
            KeyPreview = false;
        }
        catch
        {
            MessageBox.Show("發生訊息無法停止量測", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        Cursor = Cursors.Default;
        Enabled = true;
    }

    /// <summary>
    /// Pauses and resumes the monitor feed around SharedState.DarkCalibration(), as OnPlayClick
    /// does.
    /// </summary>
    private void OnZeroClick(object sender, EventArgs e)
    {
        Enabled = false;
        Cursor = Cursors.WaitCursor;
        progressBar.Visible = true;
        // Marquee style shows activity while DarkCalibration runs, since nothing reports its
        // progress. Afterwards the bar returns to Continuous and is hidden.
        progressBar.Style = ProgressBarStyle.Marquee;
        if (showWatchButton.Checked)
        {
            if (SharedState.IsWindows)
            {
                SharedState.CurrentSession.AutoReception = false;
            }
            else
            {
                monitorTimer.Enabled = false;
            }
        }

        SharedState.DarkCalibration();
        if (showWatchButton.Checked)
        {
            if (SharedState.IsWindows)
            {
                SharedState.CurrentSession.AutoReception = true;
            }
            else
            {
                monitorTimer.Enabled = true;
            }
        }

        progressBar.Visible = false;
        progressBar.Style = ProgressBarStyle.Continuous;
        Enabled = true;
        Cursor = Cursors.Default;
    }

    /// <summary>
    /// Saves the chart image with SavePictureAsBMP to the chosen file. Any exception, such as from
    /// a locked or read-only target, ends at the message and changes nothing else.
    /// </summary>
    private void OnExportChartClick(object sender, EventArgs e)
    {
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.Filter = "量測紀錄 (*.DAD)|*.DAD";
        saveFileDialog.Title = "匯出表格";
        if (saveFileDialog.ShowDialog() != DialogResult.Cancel)
        {
            try
            {
                cieChart.SavePictureAsBMP(saveFileDialog.FileName);
            }
            catch
            {
                MessageBox.Show("發生錯誤\n(您不能匯出目前的量測檔儲存時" + Environment.NewLine + "您想覆蓋現有的檔案。)", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }

    /// <summary>
    /// muMenu has CheckOnClick set, so Checked already holds the new state when Click fires. The
    /// value goes to the chart and to SharedState, and SaveSettings writes it as m_muVMode.
    /// </summary>
    private void OnMuMenuClick(object sender, EventArgs e)
    {
        cieChart.ShowPlanckianLocus = muMenu.Checked;
        SharedState.ShowPlanckianLocus = muMenu.Checked;
    }

    /// <summary>
    /// Follows the same pattern for xyMenu; SaveSettings stores this value as m_xyMode.
    /// </summary>
    private void OnXyMenuClick(object sender, EventArgs e)
    {
        cieChart.ShowWavelengths = xyMenu.Checked;
        SharedState.ShowWavelengths = xyMenu.Checked;
    }

    private void OnClearLineMenuClick(object sender, EventArgs e)
    {
        // ZoomOut returns the chart to its full view. OnChartMouseDown enables this item only
        // while IsZoomed reports a zoom.
        cieChart.ZoomOut();
    }

    /// <summary>
    /// Follows the same pattern for threeDMenu, stored as m_3DMode. OnFormDeactivate and
    /// OnFormActivated read the stored value to hide and restore the lines.
    /// </summary>
    private void OnThreeDMenuClick(object sender, EventArgs e)
    {
        cieChart.ShowReferenceLines = threeDMenu.Checked;
        SharedState.ShowReferenceLines = threeDMenu.Checked;
    }

    /// <summary>
    /// On a right click, sets the context items from the current state and opens the menu at the
    /// click point, converted from chart coordinates to screen coordinates. Export is enabled only
    /// while playButton is, which means during a session.
    /// </summary>
    private void OnChartMouseDown(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Right)
        {
            if (playButton.Enabled)
            {
                exportMenu.Enabled = true;
            }
            else
            {
                exportMenu.Enabled = false;
            }

            if (cieChart.IsZoomed())
            {
                clearLineMenu.Enabled = true;
            }
            else
            {
                clearLineMenu.Enabled = false;
            }

            Point point = cieChart.PointToScreen(new Point(e.X, e.Y));
            contextMenu.Show(point.X, point.Y);
        }
    }

    /// <summary>
    /// Switches the controls that need an open session. Enabling also hides progressBar; disabling
    /// leaves it as it is. reportButton, clearGridButton and the start and stop buttons are set
    /// elsewhere.
    /// </summary>
    private void SetControlsEnabled(bool enabled)
    {
        table.Enabled = enabled;
        optionBox.Enabled = enabled;
        measureBox.Enabled = enabled;
        resultBox.Enabled = enabled;
        cieChart.Enabled = enabled;
        if (enabled)
        {
            progressBar.Visible = false;
        }

        viewDataButton.Enabled = enabled;
        showWatchButton.Enabled = enabled;
        lvButton.Enabled = enabled;
    }

    /// <summary>
    /// Starts one measurement, waits for it, then reads two replies per point: query 1 gives
    /// X/Y and query 3 gives Luminance/LuminanceUnits. It returns false on a timeout, a failure or
    /// a failed query, keeping the points read so far. The progress bar advances by 1 + FiberCount.
    /// </summary>
    private bool MeasureLevel(ref ToolStripProgressBar toolStripProgressBar, int level)
    {
        string[] array;
        string reply = string.Empty;
        Session.ReadResult result;
        bool overflow = false;
        bool tooLow = false;
        statusLabel.Text = "量測中";
        // START_MEASURE=1 is the base command. A level above 0 appends its digit, so level 3 sends
        // START_MEASURE=13.
        string command = "CG276/START_MEASURE=1";
        // Timeout = 1500 · ExposureFactor · Averages. For level > 0 it is scaled by 2^(2 − level),
        // and it is never below CaptureTimeout. Example with ExposureFactor 1 and Averages 4: the
        // base is 6000. Level 1 gives 12000, level 3 gives 3000, and level 5 gives 750, which the
        // default CaptureTimeout of 1000 raises to 1000.
        int timeout = 1500 * SharedState.ExposureFactor * SharedState.Averages;
        if (level > 0)
        {
            command += level.ToString();
            timeout = (int)Math.Round(timeout * (float)Math.Pow(2.0, 2 - level));
        }

        if (timeout < SharedState.CaptureTimeout)
        {
            timeout = SharedState.CaptureTimeout;
        }

        toolStripProgressBar.Style = ProgressBarStyle.Marquee;
        // The command goes through the session directly, and ReceiveData waits for the reply. An
        // Elapsed of at least timeout counts as a timeout even when text did arrive.
        SharedState.CurrentSession.SendCommand(command);
        result = SharedState.CurrentSession.ReceiveData(timeout, 0, SharedState.ResponseFormat, false);
        toolStripProgressBar.Style = ProgressBarStyle.Continuous;
        if (result.Elapsed >= timeout)
        {
            MessageBox.Show("量測設備超時！", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        // A syntax error or an empty reply aborts before any point is touched, so measurements
        // keeps the previous run's values.
        if (result.SyntaxError || result.Response.Length == 0)
        {
            MessageBox.Show("不能量測。", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        // Flags from the start reply affect only the status text. Each point's own flags come from
        // its queries.
        if (result.Response.IndexOf("LV") != -1)
        {
            tooLow = true;
        }
        else if (result.Response.IndexOf("CA OVERFLOW") != -1)
        {
            overflow = true;
        }

        toolStripProgressBar.Value++;
        statusLabel.Text = "讀取資料";
        for (int i = 0; i < SharedState.FiberCount; i++)
        {
            // Each point is reset first, so a failed query leaves zeros and an empty unit for that
            // point. Points after it keep the previous run's values.
            measurements[i].X = measurements[i].Y = 0f;
            measurements[i].Luminance = 0.0;
            measurements[i].LuminanceUnits = string.Empty;
            measurements[i].IsUnderrange = false;
            measurements[i].IsOverrange = false;
            string query = "CG276/GET_XYZLV? 1 " + (i + 1).ToString("0");
            if (!SharedState.SendCommand(ref SharedState.CurrentSession, query, ref reply, 300))
            {
                MessageBox.Show("不能獲得機器數據", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            // A reply containing LV anywhere marks the point underrange and skips parsing, so x
            // and y stay 0. CA OVERFLOW is checked only when LV is absent.
            if (reply.IndexOf("LV") != -1)
            {
                measurements[i].IsUnderrange = true;
                tooLow = true;
            }
            else if (reply.IndexOf("CA OVERFLOW") != -1)
            {
                measurements[i].IsOverrange = true;
                overflow = true;
            }
            else
            {
                // Otherwise the reply is split at spaces: field 0 is x and field 1 is y. Each
                // field passes through FormatDecimal before float.TryParse, and a field that does
                // not parse becomes 0.
                array = reply.Split(' ');
                if (!float.TryParse(SharedState.FormatDecimal(array[0]), out measurements[i].X))
                {
                    measurements[i].X = 0f;
                }

                if (!float.TryParse(SharedState.FormatDecimal(array[1]), out measurements[i].Y))
                {
                    measurements[i].Y = 0f;
                }
            }

            // Set after the first query even when the point was flagged. From then on
            // OnTableCellFormatting shows the error colours.
            measured = true;
            // Query 3 for the same point returns luminance and units. Its LV or CA OVERFLOW check
            // can flag the point even when query 1 did not.
            query = "CG276/GET_XYZLV? 3 " + (i + 1).ToString("0");
            if (!SharedState.SendCommand(ref SharedState.CurrentSession, query, ref reply, 300))
            {
                MessageBox.Show("不能獲得機器數據", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            if (reply.IndexOf("LV") != -1)
            {
                measurements[i].IsUnderrange = true;
                tooLow = true;
            }
            else if (reply.IndexOf("CA OVERFLOW") != -1)
            {
                measurements[i].IsOverrange = true;
                overflow = true;
            }
            else
            {
                array = reply.Split(' ');
                if (!double.TryParse(SharedState.FormatDecimal(array[0]), out measurements[i].Luminance))
                {
                    measurements[i].Luminance = 0.0;
                }

                // Every K in the unit field becomes 000 before the field is stored as
                // LuminanceUnits. RunMeasurement later joins it to the number with a space.
                array[1] = array[1].Replace("K", "000");
                measurements[i].LuminanceUnits = array[1].Replace("K", "000");
            }

            toolStripProgressBar.Value++;
        }

        // Overflow wins over too-low when both occurred. The status font keeps its size and
        // changes only its style and colour.
        if (overflow)
        {
            statusLabel.Font = new Font("Red Hat Display", statusLabel.Font.Size, FontStyle.Bold, GraphicsUnit.Pixel);
            statusLabel.ForeColor = Color.Red;
            statusLabel.Text = "色度過高";
        }
        else if (tooLow)
        {
            statusLabel.Font = new Font("Red Hat Display", statusLabel.Font.Size, FontStyle.Bold, GraphicsUnit.Pixel);
            statusLabel.ForeColor = Color.Red;
            statusLabel.Text = "色度過低";
        }
        else
        {
            statusLabel.Font = new Font("Red Hat Display", statusLabel.Font.Size, FontStyle.Regular, GraphicsUnit.Pixel);
            statusLabel.ForeColor = SystemColors.ControlText;
            statusLabel.Text = "OK";
        }

        // Returns true even when points were flagged. Callers read the per-point flags to colour
        // cells.
        return true;
    }

    /// <summary>
    /// Works like MeasureLevel without a level; first selects START_MEASURE=1 or =0. The timeout is
    /// 1500 · ExposureFactor · Averages with the CaptureTimeout floor. Only query 3 is read, so X/Y
    /// stay 0.
    /// </summary>
    private bool MeasureSegment(ref ToolStripProgressBar toolStripProgressBar, bool first)
    {
        Session.ReadResult result;
        string[] array;
        string reply = string.Empty;
        bool overflow = false;
        bool tooLow = false;
        statusLabel.Text = "量測中";
        string command;
        if (first)
        {
            command = "CG276/START_MEASURE=1";
        }
        else
        {
            command = "CG276/START_MEASURE=0";
        }

        // No level scaling applies here. With ExposureFactor 1 and Averages 4, the timeout is 6000
        // ms.
        int timeout = 1500 * SharedState.ExposureFactor * SharedState.Averages;
        if (timeout < SharedState.CaptureTimeout)
        {
            timeout = SharedState.CaptureTimeout;
        }

        toolStripProgressBar.Style = ProgressBarStyle.Marquee;
        SharedState.CurrentSession.SendCommand(command);
        result = SharedState.CurrentSession.ReceiveData(timeout, 0, SharedState.ResponseFormat, false);
        toolStripProgressBar.Style = ProgressBarStyle.Continuous;
        // As in MeasureLevel, a timeout or a bad reply returns false before any point is reset.
        if (result.Elapsed >= timeout)
        {
            MessageBox.Show("量測設備超時！", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        if (result.SyntaxError || result.Response.Length == 0)
        {
            MessageBox.Show("不能量測。", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        if (result.Response.IndexOf("LV") != -1)
        {
            tooLow = true;
        }
        else if (result.Response.IndexOf("CA OVERFLOW") != -1)
        {
            overflow = true;
        }

        // Together with one increment per point, this adds FiberCount + 1 to the progress bar, as
        // MeasureLevel does. OnPlayClick's Maximum therefore covers two passes.
        toolStripProgressBar.Value++;
        statusLabel.Text = "讀取資料";
        for (int i = 0; i < SharedState.FiberCount; i++)
        {
            measurements[i].X = measurements[i].Y = 0f;
            measurements[i].Luminance = 0.0;
            measurements[i].LuminanceUnits = string.Empty;
            measurements[i].IsUnderrange = false;
            measurements[i].IsOverrange = false;
            string query = "CG276/GET_XYZLV? 3 " + (i + 1).ToString("0");
            // Each point is queried with a 300 ms limit. On failure the method returns false, with
            // the earlier points read and this one reset to zeros.
            if (!SharedState.SendCommand(ref SharedState.CurrentSession, query, ref reply, 300))
            {
                MessageBox.Show("不能獲得機器數據", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }

            if (reply.IndexOf("LV") != -1)
            {
                measurements[i].IsUnderrange = true;
                tooLow = true;
            }
            else if (reply.IndexOf("CA OVERFLOW") != -1)
            {
                measurements[i].IsOverrange = true;
                overflow = true;
            }
            else
            {
                array = reply.Split(' ');
                // Unlike MeasureLevel, this parses the number as it arrives, with the current
                // culture and without FormatDecimal.
                if (!double.TryParse(array[0], out measurements[i].Luminance))
                {
                    measurements[i].Luminance = 0.0;
                }

                array[1] = array[1].Replace("K", "000");
                measurements[i].LuminanceUnits = array[1].Replace("K", "000");
            }

            toolStripProgressBar.Value++;
        }

        if (overflow)
        {
            statusLabel.Font = new Font("Red Hat Display", statusLabel.Font.Size, FontStyle.Bold, GraphicsUnit.Pixel);
            statusLabel.ForeColor = Color.Red;
            statusLabel.Text = "色度過高";
        }
        else if (tooLow)
        {
            statusLabel.Font = new Font("Red Hat Display", statusLabel.Font.Size, FontStyle.Bold, GraphicsUnit.Pixel);
            statusLabel.ForeColor = Color.Red;
            statusLabel.Text = "色度過低";
        }
        else
        {
            statusLabel.Font = new Font("Red Hat Display", statusLabel.Font.Size, FontStyle.Regular, GraphicsUnit.Pixel);
            statusLabel.ForeColor = SystemColors.ControlText;
            statusLabel.Text = "OK";
        }

        return true;
    }

    /// <summary>
    /// Rewrites the whole INI file. The keys must match LoadSettings, which reads them by name in
    /// any order. Returns false when AppData is empty or writing fails.
    /// </summary>
    public bool SaveSettings()
    {
        if (SharedState.AppData.Length > 0)
        {
            try
            {
                // A StreamWriter without append replaces the file. The using block closes it even
                // when a write throws; the catch then shows the message and the method returns
                // false.
                using (StreamWriter streamWriter = new StreamWriter(Path.Combine(SharedState.AppData, "DisplayAnalyzerIni.ini")))
                {
                    streamWriter.WriteLine("m_interval=" + SharedState.CaptureTimeout);
                    // Mode is stored inverted: Primary writes 0 and Secondary writes 1.
                    // LoadSettings maps 0 back to Primary and any other value to Secondary.
                    if (SharedState.Mode == SharedState.DisplayMode.Primary)
                    {
                        streamWriter.WriteLine("m_blUseCA210=0");
                    }
                    else
                    {
                        streamWriter.WriteLine("m_blUseCA210=1");
                    }

                    if (SharedState.LoggingEnabled)
                    {
                        streamWriter.WriteLine("m_blUseDebugMode=1");
                    }
                    else
                    {
                        streamWriter.WriteLine("m_blUseDebugMode=0");
                    }

                    // m_logFile holds LoggingPath, the file that AppendLog writes to.
                    streamWriter.WriteLine("m_logFile=" + SharedState.LoggingPath);
                    // The file keys differ from the SharedState names. m_blUseLogFile and
                    // m_logFilePath hold StartCommandEnabled and StartCommand; m_blUseLogUploader
                    // and m_logUploaderPath hold the contrast-on pair; m_blUseMultipleRun and
                    // m_dataFilePath hold the contrast-off pair; m_blUseBuildInElapse and
                    // m_elapseFileName hold the end pair. Flags are written as 1 or 0.
                    if (SharedState.StartCommandEnabled)
                    {
                        streamWriter.WriteLine("m_blUseLogFile=1");
                    }
                    else
                    {
                        streamWriter.WriteLine("m_blUseLogFile=0");
                    }

                    streamWriter.WriteLine("m_logFilePath=" + SharedState.StartCommand);
                    if (SharedState.ContrastOnCommandEnabled)
                    {
                        streamWriter.WriteLine("m_blUseLogUploader=1");
                    }
                    else
                    {
                        streamWriter.WriteLine("m_blUseLogUploader=0");
                    }

                    streamWriter.WriteLine("m_logUploaderPath=" + SharedState.ContrastOnCommand);
                    if (SharedState.ContrastOffCommandEnabled)
                    {
                        streamWriter.WriteLine("m_blUseMultipleRun=1");
                    }
                    else
                    {
                        streamWriter.WriteLine("m_blUseMultipleRun=0");
                    }

                    streamWriter.WriteLine("m_dataFilePath=" + SharedState.ContrastOffCommand);
                    if (SharedState.EndCommandEnabled)
                    {
                        streamWriter.WriteLine("m_blUseBuildInElapse=1");
                    }
                    else
                    {
                        streamWriter.WriteLine("m_blUseBuildInElapse=0");
                    }

                    streamWriter.WriteLine("m_elapseFileName=" + SharedState.EndCommand);
                    if (SharedState.CommandUserConfirm)
                    {
                        streamWriter.WriteLine("m_blWarnBeforeExecution=1");
                    }
                    else
                    {
                        streamWriter.WriteLine("m_blWarnBeforeExecution=0");
                    }

                    if (SharedState.ShowPlanckianLocus)
                    {
                        streamWriter.WriteLine("m_muVMode=1");
                    }
                    else
                    {
                        streamWriter.WriteLine("m_muVMode=0");
                    }

                    if (SharedState.ShowWavelengths)
                    {
                        streamWriter.WriteLine("m_xyMode=1");
                    }
                    else
                    {
                        streamWriter.WriteLine("m_xyMode=0");
                    }

                    if (SharedState.ShowReferenceLines)
                    {
                        streamWriter.WriteLine("m_3DMode=1");
                    }
                    else
                    {
                        streamWriter.WriteLine("m_3DMode=0");
                    }
                }

                return true;
            }
            catch
            {
                MessageBox.Show("您不能保存的形象數據。", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        return false;
    }

    /// <summary>
    /// Reads DisplayAnalyzerIni.ini line by line and sets the SharedState field that each known key
    /// names. Unknown keys are skipped, a repeated key ends with its last value, and keys absent
    /// from the file leave the current values in place. Returns true once the whole file has been
    /// read, even if no key matched.
    /// </summary>
    private bool LoadSettings()
    {
        if (SharedState.AppData.Length == 0)
        {
            MessageBox.Show("目錄字串是空的。", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return false;
        }

        if (!File.Exists(Path.Combine(SharedState.AppData, "DisplayAnalyzerIni.ini")))
        {
            return false;
        }

        try
        {
            using (StreamReader streamReader = new StreamReader(Path.Combine(SharedState.AppData, "DisplayAnalyzerIni.ini")))
            {
                while (!streamReader.EndOfStream)
                {
                    // Each line is trimmed, and GetParameter splits it into the key (part 0) and
                    // the value (part 1).
                    string line = streamReader.ReadLine().Trim();
                    string key = SharedState.GetParameter(line, 0);
                    string value = SharedState.GetParameter(line, 1);
                    if (key == "m_interval")
                    {
                        // An unparsable value sets CaptureTimeout to 0, as int.TryParse does on
                        // failure, which removes the timeout floor.
                        int.TryParse(value, out SharedState.CaptureTimeout);
                    }
                    else if (key == "m_blUseCA210")
                    {
                        // Only the exact text 0 selects Primary. Any other value, including an
                        // empty one, selects Secondary.
                        SharedState.Mode = (value == "0") ? SharedState.DisplayMode.Primary : SharedState.DisplayMode.Secondary;
                    }
                    else if (key == "m_blUseDebugMode")
                    {
                        // A flag counts as true only for the value 1. A value that does not parse
                        // leaves flag at 0, which means false.
                        int flag = 0;
                        int.TryParse(value, out flag);
                        SharedState.LoggingEnabled = flag == 1;
                    }
                    else if (key == "m_logFile")
                    {
                        // Path and command values are trimmed again, so spaces around them in the
                        // file are dropped.
                        SharedState.LoggingPath = value.Trim();
                    }
                    else if (key == "m_blUseLogFile")
                    {
                        int flag = 0;
                        int.TryParse(value, out flag);
                        SharedState.StartCommandEnabled = flag == 1;
                    }
                    else if (key == "m_logFilePath")
                    {
                        SharedState.StartCommand = value.Trim();
                    }
                    else if (key == "m_blUseLogUploader")
                    {
                        int flag = 0;
                        int.TryParse(value, out flag);
                        SharedState.ContrastOnCommandEnabled = flag == 1;
                    }
                    else if (key == "m_logUploaderPath")
                    {
                        SharedState.ContrastOnCommand = value.Trim();
                    }
                    else if (key == "m_blUseMultipleRun")
                    {
                        int flag = 0;
                        int.TryParse(value, out flag);
                        SharedState.ContrastOffCommandEnabled = flag == 1;
                    }
                    else if (key == "m_dataFilePath")
                    {
                        SharedState.ContrastOffCommand = value.Trim();
                    }
                    else if (key == "m_blUseBuildInElapse")
                    {
                        int flag = 0;
                        int.TryParse(value, out flag);
                        SharedState.EndCommandEnabled = flag == 1;
                    }
                    else if (key == "m_blWarnBeforeExecution")
                    {
                        int flag = 0;
                        int.TryParse(value, out flag);
                        SharedState.CommandUserConfirm = flag == 1;
                    }
                    else if (key == "m_elapseFileName")
                    {
                        SharedState.EndCommand = value.Trim();
                    }
                    else if (key == "m_muVMode")
                    {
                        int flag = 0;
                        int.TryParse(value, out flag);
                        SharedState.ShowPlanckianLocus = flag == 1;
                    }
                    else if (key == "m_xyMode")
                    {
                        int flag = 0;
                        int.TryParse(value, out flag);
                        SharedState.ShowWavelengths = flag == 1;
                    }
                    else if (key == "m_3DMode")
                    {
                        int flag = 0;
                        int.TryParse(value, out flag);
                        SharedState.ShowReferenceLines = flag == 1;
                    }
                }
            }

            return true;
        }
        catch
        {
            // Any read exception ends here with a message. Keys read before the exception have
            // already changed SharedState.
            MessageBox.Show("您不能載入保存的形象數據" + Environment.NewLine + "，因為檔案正在使用。", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        return false;
    }

    /// <summary>
    /// Opens the file named by LoggingPath for each call. Any exception, including one from an
    /// empty LoggingPath, returns false.
    /// </summary>
    private bool AppendLog(string data)
    {
        try
        {
            // A StreamWriter with append set creates the file if it does not exist and adds to its
            // end. WriteLine puts a line break after data.
            using (StreamWriter streamWriter = new StreamWriter(SharedState.LoggingPath, true))
            {
                streamWriter.WriteLine(data);
            }
        }
        catch
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// When enabled is set and the trimmed text is not empty, runs the ';'-separated commands in
    /// commandLine one after another; otherwise it returns true at once. Each program is started
    /// and not waited for. The first command that is malformed, not found, declined or fails to
    /// start shows a message and returns false. The commands after it do not run, while those
    /// before it have already started.
    /// </summary>
    private bool RunExternal(bool enabled, string commandLine)
    {
        commandLine = commandLine.Trim();
        if (enabled && commandLine.Length > 0)
        {
            string[] array = commandLine.Split(';');
            for (int i = 0; i < array.Count(); i++)
            {
                string text = array[i];
                string arguments = string.Empty;
                if (text.IndexOf('"') != -1)
                {
                    // An odd number of double quotes leaves a quote unclosed, so the command is
                    // refused before any of it runs.
                    if (text.Count(ch => ch == '"') % 2 > 0)
                    {
                        MessageBox.Show("[" + text + "]引數無法解釋，雙引號不匹配。", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }

                    // Splitting at the quotes drops empty pieces. The first piece is the program,
                    // and the rest are joined with spaces as arguments. For "a b.exe" -x, the
                    // program is a b.exe and the arguments are " -x", leading space included.
                    List<string> list = text.Split(new char[] { '"' }, StringSplitOptions.RemoveEmptyEntries).ToList();
                    text = list[0];
                    list.RemoveAt(0);
                    arguments = string.Join(" ", list.ToArray());
                }
                else
                {
                    // Without quotes, the program ends at the first space: tool.exe /a /b runs
                    // tool.exe with /a /b.
                    int spaceIndex = text.IndexOf(' ');
                    if (spaceIndex != -1)
                    {
                        arguments = text.Substring(spaceIndex + 1);
                        text = text.Substring(0, spaceIndex);
                    }
                }

                // File.Exists resolves a relative path against the current directory and does not
                // search elsewhere. Any other text ends with the not-found message.
                if (File.Exists(text))
                {
                    // With CommandUserConfirm set, the user confirms each command. Answering No
                    // returns false and skips the remaining commands.
                    if (SharedState.CommandUserConfirm && MessageBox.Show("[" + text + "]檔執行方式必須從另一個應用程式中開啟。\n確認要開啟此檔案嗎？", "安全警告", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                    {
                        return false;
                    }

                    try
                    {
                        // Process.Start launches the program with the arguments and returns
                        // without waiting for it to exit.
                        Process.Start(text, arguments);
                    }
                    catch
                    {
                        MessageBox.Show("無法執行[" + text + "]無法解釋應用程式執行引數。", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
                else
                {
                    MessageBox.Show("可執行檔 [" + text + "]無法開啟因為它不存在。", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Public so that code outside the form can clear the watch button. If the button was checked,
    /// clearing it raises CheckedChanged, and OnShowWatchChanged then closes the monitor window and
    /// stops the feed.
    /// </summary>
    public void UncheckMonitor()
    {
        showWatchButton.Checked = false;
    }

    private void OnShowWatchChanged(object sender, EventArgs e)
    {
        if (showWatchButton.Checked)
        {
            // A monitor window closed earlier has been disposed, so a new one is created before it
            // is placed and shown.
            if (monitorWindow.IsDisposed)
            {
                monitorWindow = new MonitorWindow(this);
            }

            monitorWindow.StartPosition = FormStartPosition.Manual;
            // Places the monitor to the right of the form when it fits within the primary screen's
            // width. Otherwise it goes to the left when there is room, or else to the screen edge
            // on the side with more space. Example: screen 1920, form at x 1200 and 830 wide,
            // monitor 400 wide. 1200 + 830 + 400 = 2430 exceeds 1920, and 1200 − 400 = 800 is
            // positive, so the monitor goes to x 800.
            if (Left + Width + monitorWindow.Width > Screen.PrimaryScreen.Bounds.Width)
            {
                if (Location.X - monitorWindow.Width > 0)
                {
                    monitorWindow.Location = new Point(Location.X - monitorWindow.Width, Top);
                }
                else if (Location.X > Screen.PrimaryScreen.Bounds.Width - (Location.X + Width))
                {
                    monitorWindow.Location = new Point(0, Top);
                }
                else
                {
                    monitorWindow.Location = new Point(Screen.PrimaryScreen.Bounds.Width - monitorWindow.Width, Top);
                }
            }
            else
            {
                monitorWindow.Location = new Point(Left + Width, Top);
            }

            if (!monitorWindow.Visible)
            {
                monitorWindow.Show(this);
            }

            // The monitor is usable only during a session, which a hidden playToolButton marks.
            if (playToolButton.Visible)
            {
                monitorWindow.Enabled = false;
            }
            else
            {
                monitorWindow.Enabled = true;
            }

            // Where IsWindows is set, the port pushes text through OnSerialDataReceived; elsewhere
            // the timer polls. The return skips the timer line.
            if (SharedState.IsWindows)
            {
                SharedState.CurrentSession.ReceiverHandler = new SerialDataReceivedEventHandler(OnSerialDataReceived);
                SharedState.CurrentSession.AutoReception = true;
                return;
            }

            monitorTimer.Enabled = true;
        }
        else
        {
            // Any exception from Close is ignored, so the feed below is stopped in every case.
            try
            {
                monitorWindow.Close();
            }
            catch
            {
            }

            if (SharedState.IsWindows)
            {
                SharedState.CurrentSession.AutoReception = false;
                return;
            }

            monitorTimer.Enabled = false;
        }
    }

    /// <summary>
    /// Opens SettingsForm modally, disposes it, then sends the Mode-dependent command with a 100 ms
    /// limit. This is the same sequence as F12 in OnFormKeyUp, and a failure only shows a message.
    /// </summary>
    private void OnViewDataClick(object sender, EventArgs e)
    {
        settingsForm = new SettingsForm();
        settingsForm.ShowDialog(this);
        settingsForm.Dispose();
        string reply = string.Empty;
        string command = "CG276/UPDATE_OSD=1";
        if (SharedState.Mode == SharedState.DisplayMode.Primary)
        {
            command = "CG276/FACTORY_RESET=1";
        }

        if (!SharedState.SendCommand(ref SharedState.CurrentSession, command, ref reply, 100))
        {
            MessageBox.Show("不能結算！", "發生錯誤訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }

    /// <summary>
    /// Writes one block per visible column group: a heading line, one line per row and an empty
    /// line. Values are read from the grid cells, which in virtual mode come from gridValues, and
    /// pass through FormatDecimal. Fields on a line are separated by tabs.
    /// </summary>
    private void OnReportClick(object sender, EventArgs e)
    {
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.Filter = "Excel檔案 (*.xls)|*.xls";
        saveFileDialog.Title = "匯出表格";
        if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
        {
            return;
        }

        try
        {
            using (StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName))
            {
                // In level mode, Gamma and Mode are visible, so the first two blocks are written.
                // In segmented mode, only the last block is written.
                if (table.Columns["Gamma"].Visible)
                {
                    streamWriter.WriteLine("數據#1 (x,y)\t#2 (mu,v')");
                    for (int row = 0; row < table.RowCount; row++)
                    {
                        streamWriter.WriteLine(SharedState.FormatDecimal(table.Rows[row].Cells[table.Columns["Gamma"].Index].Value.ToString()) + "\t" + SharedState.FormatDecimal(table.Rows[row].Cells[table.Columns["CCT"].Index].Value.ToString()));
                    }

                    streamWriter.WriteLine("");
                }

                if (table.Columns["Mode"].Visible)
                {
                    streamWriter.WriteLine("色差資料");
                    for (int row = 0; row < table.RowCount; row++)
                    {
                        streamWriter.WriteLine(SharedState.FormatDecimal(table.Rows[row].Cells[table.Columns["Mode"].Index].Value.ToString()));
                    }

                    streamWriter.WriteLine("");
                }

                if (table.Columns["GUID"].Visible)
                {
                    streamWriter.WriteLine("數據#2 (x,y,mu,v')\t#3 (wx,wy)");
                    for (int row = 0; row < table.RowCount; row++)
                    {
                        streamWriter.WriteLine(SharedState.FormatDecimal(table.Rows[row].Cells[table.Columns["GUID"].Index].Value.ToString()) + "\t" + SharedState.FormatDecimal(table.Rows[row].Cells[table.Columns["wx-wy"].Index].Value.ToString()) + "\t" + SharedState.FormatDecimal(table.Rows[row].Cells[table.Columns["duv"].Index].Value.ToString()));
                    }

                    streamWriter.WriteLine("");
                }
            }
        }
        catch
        {
            MessageBox.Show("發生錯誤\n(您不能匯出目前的量測檔儲存時" + Environment.NewLine + "您想覆蓋現有的檔案。)", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }

    /// <summary>
    /// Exports the grid as comma-separated text. The header line starts with LV and adds one label
    /// per visible column; each following line starts with its 1-based row number.
    /// </summary>
    private void OnDataClick(object sender, EventArgs e)
    {
        SaveFileDialog saveFileDialog = new SaveFileDialog();
        saveFileDialog.Filter = "CSV (Comma delimited) (*.CSV)|*.CSV";
        saveFileDialog.Title = "匯出量測資料";
        if (saveFileDialog.ShowDialog() == DialogResult.Cancel)
        {
            return;
        }

        try
        {
            using (StreamWriter streamWriter = new StreamWriter(saveFileDialog.FileName))
            {
                List<string> list = new List<string>();
                list.Add("LV");
                if (table.Columns["Gamma"].Visible)
                {
                    list.Add("x");
                }

                if (table.Columns["CCT"].Visible)
                {
                    list.Add("y");
                }

                if (table.Columns["Mode"].Visible)
                {
                    list.Add("mu");
                }

                if (table.Columns["GUID"].Visible)
                {
                    list.Add("u'");
                }

                if (table.Columns["wx-wy"].Visible)
                {
                    list.Add("v'");
                }

                if (table.Columns["duv"].Visible)
                {
                    list.Add("Gamma");
                }

                streamWriter.WriteLine(string.Join(",", list.ToArray()));
                for (int row = 0; row < table.RowCount; row++)
                {
                    List<string> fields = new List<string>();
                    fields.Add((row + 1).ToString());
                    // Gamma and CCT are written as their cell text with commas turned into points.
                    // The other columns first go through ParseNumericStrWithUnits and are written
                    // as doubles, also with commas turned into points, so a decimal-comma culture
                    // adds no fields.
                    if (table.Columns["Gamma"].Visible)
                    {
                        fields.Add(table.Rows[row].Cells[(int)columnIndex["Gamma"]].Value.ToString().Replace(',', '.'));
                    }

                    if (table.Columns["CCT"].Visible)
                    {
                        fields.Add(table.Rows[row].Cells[(int)columnIndex["CCT"]].Value.ToString().Replace(',', '.'));
                    }

                    double value;
                    if (table.Columns["Mode"].Visible)
                    {
                        value = SharedState.ParseNumericStrWithUnits(table.Rows[row].Cells[(int)columnIndex["Mode"]].Value.ToString());
                        fields.Add(value.ToString().Replace(',', '.'));
                    }

                    if (table.Columns["GUID"].Visible)
                    {
                        value = SharedState.ParseNumericStrWithUnits(table.Rows[row].Cells[(int)columnIndex["GUID"]].Value.ToString());
                        fields.Add(value.ToString().Replace(',', '.'));
                    }

                    if (table.Columns["wx-wy"].Visible)
                    {
                        value = SharedState.ParseNumericStrWithUnits(table.Rows[row].Cells[(int)columnIndex["wx-wy"]].Value.ToString());
                        fields.Add(value.ToString().Replace(',', '.'));
                    }

                    if (table.Columns["duv"].Visible)
                    {
                        value = SharedState.ParseNumericStrWithUnits(table.Rows[row].Cells[(int)columnIndex["duv"]].Value.ToString());
                        fields.Add(value.ToString().Replace(',', '.'));
                    }

                    streamWriter.WriteLine(string.Join(",", fields.ToArray()));
                }
            }
        }
        catch
        {
            MessageBox.Show("發生錯誤\n(您不能匯出目前的量測檔儲存時" + Environment.NewLine + "您想覆蓋現有的檔案。)", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }

    /// <summary>
    /// Reads a file of sections into the grid. Section 0 waits for one of three heading lines,
    /// compared after Trim and ToUpper. A heading chooses which columns to show and restarts row at
    /// 0, and an empty line returns to section 0. Section 1 lines need two ';'-separated values,
    /// section 2 lines one value, and section 3 lines three values.
    /// </summary>
    private void OnImportClick(object sender, EventArgs e)
    {
        int row;
        string line;
        int section;
        OpenFileDialog openFileDialog = new OpenFileDialog();
        section = 0;
        row = 0;
        openFileDialog.Filter = "SYMERIO檔案 (*.DAD)|*.DAD|所有檔案 (*.*)|*.*";
        openFileDialog.Title = "開啟新的檔案";
        if (openFileDialog.ShowDialog() == DialogResult.Cancel)
        {
            return;
        }

        if (!File.Exists(openFileDialog.FileName))
        {
            MessageBox.Show("選擇的檔案： [" + openFileDialog.FileName + "]不存在，開工失敗。", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            return;
        }

        try
        {
            using (StreamReader streamReader = new StreamReader(openFileDialog.FileName))
            {
                // Rows are cleared and all six data columns hidden first, so only the sections
                // found in the file become visible.
                table.Rows.Clear();
                table.Columns["Gamma"].Visible = false;
                table.Columns["CCT"].Visible = false;
                table.Columns["Mode"].Visible = false;
                table.Columns["GUID"].Visible = false;
                table.Columns["wx-wy"].Visible = false;
                table.Columns["duv"].Visible = false;
                line = streamReader.ReadLine();
                while (line != null)
                {
                    line = line.Trim();
                    if (section == 0)
                    {
                        string header = line.ToUpper();
                        if (header == "數據#2 (X,Y,MU,V')")
                        {
                            section = 1;
                            table.Columns["Gamma"].Visible = true;
                            table.Columns["CCT"].Visible = true;
                            row = 0;
                        }
                        else if (header == "數據#3 (WX,WY)")
                        {
                            section = 2;
                            table.Columns["Mode"].Visible = true;
                            row = 0;
                        }
                        else if (header == "色差資料")
                        {
                            section = 3;
                            table.Columns["GUID"].Visible = true;
                            table.Columns["wx-wy"].Visible = true;
                            table.Columns["duv"].Visible = true;
                            row = 0;
                        }
                    }
                    else if (line.ToUpper() == "")
                    {
                        section = 0;
                    }
                    else if (section == 1)
                    {
                        if (line.Length == 0)
                        {
                            throw new Exception("發生訊息訊息");
                        }

                        if (line.IndexOf(';') == -1)
                        {
                            throw new Exception("發生訊息訊息");
                        }

                        string[] parts = line.Split(';');
                        // A row is added whenever the file has more lines than the grid has rows.
                        if (table.Rows.Count < row + 1)
                        {
                            table.Rows.Add();
                        }

                        // Setting Value in virtual mode goes through CellValuePushed into
                        // gridValues, which has FiberCount rows. A file with more rows than that
                        // throws and ends the import. Pushes are dropped while table is disabled.
                        table.Rows[row].Cells[(int)columnIndex["Gamma"]].Value = SharedState.FormatDecimal(parts[0]);
                        table.Rows[row].Cells[(int)columnIndex["CCT"]].Value = SharedState.FormatDecimal(parts[1]);
                        row++;
                    }
                    else if (section == 2)
                    {
                        if (line.Length == 0)
                        {
                            throw new Exception("發生訊息訊息");
                        }

                        if (table.Rows.Count < row + 1)
                        {
                            table.Rows.Add();
                        }

                        table.Rows[row].Cells[(int)columnIndex["Mode"]].Value = SharedState.FormatDecimal(line);
                        row++;
                    }
                    else if (section == 3)
                    {
                        if (line.Length == 0)
                        {
                            throw new Exception("發生訊息訊息");
                        }

                        if (line.IndexOf(';') == -1)
                        {
                            throw new Exception("發生訊息訊息");
                        }

                        string[] parts = line.Split(';');
                        if (table.Rows.Count < row + 1)
                        {
                            table.Rows.Add();
                        }

                        table.Rows[row].Cells[(int)columnIndex["GUID"]].Value = SharedState.FormatDecimal(parts[0]);
                        table.Rows[row].Cells[(int)columnIndex["wx-wy"]].Value = SharedState.FormatDecimal(parts[1]);
                        table.Rows[row].Cells[(int)columnIndex["duv"]].Value = SharedState.FormatDecimal(parts[2]);
                        row++;
                    }

                    line = streamReader.ReadLine();
                }
            }

            // clearGridButton is enabled only after the whole file has been read. Any exception,
            // including from a line without ';' or with too few fields, skips this line and shows
            // the message; rows written before it stay.
            clearGridButton.Enabled = true;
        }
        catch
        {
            MessageBox.Show("不能從保存檔案量測結果。\n(您選擇無效檔嗎" + Environment.NewLine + "您想覆蓋現有的檔案。)", "發生訊息訊息", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
    }

    /// <summary>
    /// During a session the reference lines that threeDMenu controls are off while the form is
    /// inactive, but only when ShowReferenceLines is set.
    /// </summary>
    private void OnFormDeactivate(object sender, EventArgs e)
    {
        if (stopToolButton.Visible && SharedState.ShowReferenceLines)
        {
            cieChart.ShowReferenceLines = false;
        }
    }

    /// <summary>
    /// Turns the reference lines back on when the form regains focus during a session, undoing
    /// OnFormDeactivate.
    /// </summary>
    private void OnFormActivated(object sender, EventArgs e)
    {
        if (stopToolButton.Visible && SharedState.ShowReferenceLines)
        {
            cieChart.ShowReferenceLines = true;
        }
    }

    private void OnLevelMenuClick(object sender, EventArgs e)
    {
        string reply = string.Empty;
        ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)sender;
        // The level digit is the last character of the item's Name, not of its text. m_lvMenu7
        // gives 7, which is sent as SET_DEV_LV=7 and stored as CalibrationSet.
        string level = toolStripMenuItem.Name.Substring(toolStripMenuItem.Name.Length - 1, 1);
        Enabled = false;
        Cursor = Cursors.WaitCursor;
        KeyPreview = false;
        // The feed is paused around the command, as in OnPlayClick.
        if (showWatchButton.Checked)
        {
            if (SharedState.IsWindows)
            {
                SharedState.CurrentSession.AutoReception = false;
            }
            else
            {
                monitorTimer.Enabled = false;
            }
        }

        // On failure, the feed is resumed and the form re-enabled before returning. CalibrationSet
        // and levelLabel keep their old values.
        if (!SharedState.SendCommand(ref SharedState.CurrentSession, "CG276/SET_DEV_LV=" + level, ref reply, 100))
        {
            MessageBox.Show("不能獲得機器數據", "發生訊息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            if (showWatchButton.Checked)
            {
                if (SharedState.IsWindows)
                {
                    SharedState.CurrentSession.AutoReception = true;
                }
                else
                {
                    monitorTimer.Enabled = true;
                }
            }

            SetControlsEnabled(true);
            Enabled = true;
            Cursor = Cursors.Default;
            KeyPreview = true;
            return;
        }

        // Each item name ends in a digit from 0 to 9, so this conversion succeeds for every item.
        SharedState.CalibrationSet = Convert.ToInt32(level);
        levelLabel.Text = "LV = " + level;
        if (showWatchButton.Checked)
        {
            if (SharedState.IsWindows)
            {
                SharedState.CurrentSession.AutoReception = true;
            }
            else
            {
                monitorTimer.Enabled = true;
            }
        }

        Enabled = true;
        Cursor = Cursors.Default;
        KeyPreview = true;
    }

    /// <summary>
    /// Marks the current CalibrationSet, then opens the drop-down below the button, so a click on
    /// the button acts like the arrow.
    /// </summary>
    private void OnLevelButtonClick(object sender, EventArgs e)
    {
        ToolStripMenuItem toolStripMenuItem;
        Rectangle buttonBounds;
        // Both fonts are built from the first item's font, so all items share its family and size
        // and differ only in weight.
        Font regularFont = new Font(lvButton.DropDownItems[0].Font, FontStyle.Regular);
        Font boldFont = new Font(lvButton.DropDownItems[0].Font, FontStyle.Bold);
        // Assumes exactly ten items. All spaces are removed before the marker space is re-added,
        // so the marker never accumulates. A CalibrationSet outside 0..9 marks nothing.
        for (int i = 0; i < 10; i++)
        {
            toolStripMenuItem = (ToolStripMenuItem)lvButton.DropDownItems[i];
            toolStripMenuItem.Text = toolStripMenuItem.Text.Replace(" ", string.Empty);
            if (i == SharedState.CalibrationSet)
            {
                toolStripMenuItem.Text = toolStripMenuItem.Text + " ";
                toolStripMenuItem.Font = boldFont;
            }
            else
            {
                toolStripMenuItem.Font = regularFont;
            }
        }

        // ButtonBounds gives the button part's position within the toolbar. Its bottom-left corner
        // is converted with toolbar.PointToScreen so the drop-down opens right under it.
        buttonBounds = lvButton.ButtonBounds;
        Point location = new Point(buttonBounds.Left, buttonBounds.Top + buttonBounds.Height);
        lvButton.DropDown.Show(toolbar.PointToScreen(location));
    }

    /// <summary>
    /// Applies the same bold marker as OnLevelButtonClick when the arrow opens the list, so the
    /// current CalibrationSet is marked however the list is opened.
    /// </summary>
    private void OnLevelDropDownOpening(object sender, EventArgs e)
    {
        Font regularFont = new Font(lvButton.DropDownItems[0].Font, FontStyle.Regular);
        Font boldFont = new Font(lvButton.DropDownItems[0].Font, FontStyle.Bold);
        for (int i = 0; i < 10; i++)
        {
            ToolStripMenuItem toolStripMenuItem = (ToolStripMenuItem)lvButton.DropDownItems[i];
            toolStripMenuItem.Text = toolStripMenuItem.Text.Replace(" ", string.Empty);
            if (i == SharedState.CalibrationSet)
            {
                toolStripMenuItem.Text = toolStripMenuItem.Text + " ";
                toolStripMenuItem.Font = boldFont;
            }
            else
            {
                toolStripMenuItem.Font = regularFont;
            }
        }
    }

    /// <summary>
    /// Virtual mode asks here for each cell it paints, and the value comes straight from gridValues
    /// by row and column index. Before gridReady is set, the cell stays empty.
    /// </summary>
    private void OnTableCellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
    {
        if (!gridReady)
        {
            return;
        }

        e.Value = gridValues[e.RowIndex, e.ColumnIndex];
    }

    /// <summary>
    /// Stores an edited or assigned cell value into gridValues. Pushes are ignored while table is
    /// disabled, as it is after OnStopClick.
    /// </summary>
    private void OnTableCellValuePushed(object sender, DataGridViewCellValueEventArgs e)
    {
        if (!table.Enabled)
        {
            return;
        }

        gridValues[e.RowIndex, e.ColumnIndex] = e.Value;
    }

    /// <summary>
    /// Paints a flagged cell OrangeRed. This needs both gridReady and measured, so flags do not
    /// show before a measurement or after a stop.
    /// </summary>
    private void OnTableCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
    {
        if (!gridReady)
        {
            return;
        }

        if (!measured)
        {
            return;
        }

        if (cellErrors[e.RowIndex, e.ColumnIndex])
        {
            e.CellStyle.BackColor = Color.OrangeRed;
        }
    }

    /// <summary>
    /// SerialPort raises DataReceived on a secondary thread. The text is therefore handed to the
    /// window's thread through Invoke, which blocks here until state.ShowReceived has run. sender
    /// must be a SerialPort, or the cast throws. Carriage returns are removed before the length
    /// check.
    /// </summary>
    private void OnSerialDataReceived(object sender, SerialDataReceivedEventArgs e)
    {
        SerialState state = new SerialState();
        state.Owner = this;
        SerialPort serialPort = (SerialPort)sender;
        if (serialPort.BytesToRead == 0)
        {
            return;
        }

        // ReadExisting takes all the characters buffered at this moment. They are passed on as one
        // string, whatever the line breaks inside.
        state.Received = serialPort.ReadExisting().Replace("\r", string.Empty);
        if (state.Received.Length == 0)
        {
            return;
        }

        // Text is read from the port even while the monitor window is hidden, and is then dropped.
        if (monitorWindow.Visible)
        {
            if (monitorWindow.InvokeRequired)
            {
                monitorWindow.Invoke(new Action(state.ShowReceived));
                return;
            }

            monitorWindow.AddLineToTerminal(state.Received, true);
        }
    }

    /// <summary>
    /// Stopping the timer during the tick and restarting it at the end spaces each read 80 ms after
    /// the previous one finished. If ReceiveAllData() throws, the timer stays off.
    /// </summary>
    private void OnMonitorTimerTick(object sender, EventArgs e)
    {
        MonitorTickState state = new MonitorTickState();
        state.Owner = this;
        state.Output = string.Empty;
        monitorTimer.Enabled = false;
        state.Output = SharedState.CurrentSession.ReceiveAllData().Replace("\r", string.Empty);
        // A Windows Forms timer ticks on the window's thread, so the direct AddLineToTerminal
        // branch is the one normally taken. Empty reads show nothing.
        if (state.Output.Length > 0 && monitorWindow.Visible)
        {
            if (monitorWindow.InvokeRequired)
            {
                monitorWindow.Invoke(new Action(state.ShowOutput));
            }
            else
            {
                monitorWindow.AddLineToTerminal(state.Output, true);
            }
        }

        monitorTimer.Enabled = true;
    }

    /// <summary>
    /// components owns the context menu created with it in InitializeComponent. base.Dispose then
    /// disposes the form and its child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and wires the controls. table runs in virtual mode, so OnTableCellValueNeeded serves
    /// its cells and OnTableCellValuePushed stores them. countAvg ranges from 1 to 60 and starts at
    /// 4. The ten level items have names ending in the digit that OnLevelMenuClick reads. muMenu,
    /// xyMenu, threeDMenu and showWatchButton toggle their own check on click. The boxes, the chart
    /// and several toolbar buttons start disabled; SetControlsEnabled, RunMeasurement and
    /// OnImportClick enable them later.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm2));
        System.Windows.Forms.DataGridViewCellStyle cellStyle = new System.Windows.Forms.DataGridViewCellStyle();
        statusStrip = new System.Windows.Forms.StatusStrip();
        statusLabel = new System.Windows.Forms.ToolStripStatusLabel();
        levelLabel = new System.Windows.Forms.ToolStripStatusLabel();
        portLabel = new System.Windows.Forms.ToolStripStatusLabel();
        modelLabel = new System.Windows.Forms.ToolStripStatusLabel();
        speedLabel = new System.Windows.Forms.ToolStripStatusLabel();
        progressBar = new System.Windows.Forms.ToolStripProgressBar();
        table = new System.Windows.Forms.DataGridView();
        optionBox = new System.Windows.Forms.GroupBox();
        segmentCheck = new System.Windows.Forms.CheckBox();
        lvCombo = new System.Windows.Forms.ComboBox();
        playButton = new System.Windows.Forms.Button();
        zeroButton = new System.Windows.Forms.Button();
        measureBox = new System.Windows.Forms.GroupBox();
        countAvg = new System.Windows.Forms.NumericUpDown();
        countAvgLabel = new System.Windows.Forms.Label();
        resultBox = new System.Windows.Forms.GroupBox();
        resultTable = new System.Windows.Forms.DataGridView();
        contextMenu = new System.Windows.Forms.ContextMenuStrip(components);
        exportMenu = new System.Windows.Forms.ToolStripMenuItem();
        muMenu = new System.Windows.Forms.ToolStripMenuItem();
        xyMenu = new System.Windows.Forms.ToolStripMenuItem();
        threeDMenu = new System.Windows.Forms.ToolStripMenuItem();
        contextSeparator = new System.Windows.Forms.ToolStripSeparator();
        clearLineMenu = new System.Windows.Forms.ToolStripMenuItem();
        toolbar = new System.Windows.Forms.ToolStrip();
        playToolButton = new System.Windows.Forms.ToolStripButton();
        stopToolButton = new System.Windows.Forms.ToolStripButton();
        toolSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        viewDataButton = new System.Windows.Forms.ToolStripButton();
        toolSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        reportButton = new System.Windows.Forms.ToolStripDropDownButton();
        plotMenu = new System.Windows.Forms.ToolStripMenuItem();
        dataMenu = new System.Windows.Forms.ToolStripMenuItem();
        importButton = new System.Windows.Forms.ToolStripButton();
        clearGridButton = new System.Windows.Forms.ToolStripButton();
        toolSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        lvButton = new System.Windows.Forms.ToolStripSplitButton();
        lvMenu0 = new System.Windows.Forms.ToolStripMenuItem();
        lvMenu1 = new System.Windows.Forms.ToolStripMenuItem();
        lvMenu2 = new System.Windows.Forms.ToolStripMenuItem();
        lvMenu3 = new System.Windows.Forms.ToolStripMenuItem();
        lvMenu4 = new System.Windows.Forms.ToolStripMenuItem();
        lvMenu5 = new System.Windows.Forms.ToolStripMenuItem();
        lvMenu6 = new System.Windows.Forms.ToolStripMenuItem();
        lvMenu7 = new System.Windows.Forms.ToolStripMenuItem();
        lvMenu8 = new System.Windows.Forms.ToolStripMenuItem();
        lvMenu9 = new System.Windows.Forms.ToolStripMenuItem();
        toolSeparator4 = new System.Windows.Forms.ToolStripSeparator();
        showWatchButton = new System.Windows.Forms.ToolStripButton();
        headerLabel = new System.Windows.Forms.Label();
        logoPicture = new System.Windows.Forms.PictureBox();
        titlePicture = new System.Windows.Forms.PictureBox();
        layoutPanel = new System.Windows.Forms.TableLayoutPanel();
        rightPanel = new System.Windows.Forms.Panel();
        cieChart = new ChartView();
        leftPanel = new System.Windows.Forms.Panel();
        statusStrip.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)table).BeginInit();
        optionBox.SuspendLayout();
        measureBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)countAvg).BeginInit();
        resultBox.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)resultTable).BeginInit();
        contextMenu.SuspendLayout();
        toolbar.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)logoPicture).BeginInit();
        ((System.ComponentModel.ISupportInitialize)titlePicture).BeginInit();
        layoutPanel.SuspendLayout();
        rightPanel.SuspendLayout();
        leftPanel.SuspendLayout();
        SuspendLayout();
        statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { statusLabel, levelLabel, portLabel, modelLabel, speedLabel, progressBar });
        statusStrip.Location = new System.Drawing.Point(0, 594);
        statusStrip.Name = "m_statusStrip";
        statusStrip.Padding = new System.Windows.Forms.Padding(1, 0, 15, 0);
        statusStrip.Size = new System.Drawing.Size(830, 26);
        statusStrip.TabIndex = 0;
        statusStrip.Text = "m_statusStrip";
        statusLabel.AutoSize = false;
        statusLabel.Name = "m_status";
        statusLabel.Size = new System.Drawing.Size(370, 21);
        statusLabel.Text = "...";
        statusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        levelLabel.Name = "m_level";
        levelLabel.Size = new System.Drawing.Size(12, 21);
        levelLabel.Text = "...";
        portLabel.AutoSize = false;
        portLabel.Name = "m_port";
        portLabel.Size = new System.Drawing.Size(95, 21);
        portLabel.Text = "...";
        modelLabel.AutoSize = false;
        modelLabel.Name = "m_model";
        modelLabel.Size = new System.Drawing.Size(97, 21);
        modelLabel.Text = "...";
        speedLabel.AutoSize = false;
        speedLabel.Name = "m_speed";
        speedLabel.Size = new System.Drawing.Size(75, 21);
        speedLabel.Text = "...";
        progressBar.Name = "m_progressBar";
        progressBar.Size = new System.Drawing.Size(100, 20);
        progressBar.Visible = false;
        table.AllowUserToAddRows = false;
        table.AllowUserToDeleteRows = false;
        table.AllowUserToResizeRows = false;
        table.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        table.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        table.Location = new System.Drawing.Point(3, 3);
        table.MultiSelect = false;
        table.Name = "m_table";
        table.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
        table.RowHeadersVisible = false;
        table.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        table.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        table.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
        table.ShowCellErrors = false;
        table.ShowCellToolTips = false;
        table.ShowRowErrors = false;
        table.Size = new System.Drawing.Size(493, 358);
        table.TabIndex = 1;
        table.VirtualMode = true;
        table.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(OnTableCellEndEdit);
        table.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(OnTableCellFormatting);
        table.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(OnTableCellValidating);
        table.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(OnTableCellValueNeeded);
        table.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(OnTableCellValuePushed);
        table.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(OnTableEditingControlShowing);
        table.MouseUp += new System.Windows.Forms.MouseEventHandler(OnTableMouseUp);
        optionBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        optionBox.Controls.Add(segmentCheck);
        optionBox.Controls.Add(lvCombo);
        optionBox.Controls.Add(playButton);
        optionBox.Enabled = false;
        optionBox.Location = new System.Drawing.Point(210, 374);
        optionBox.Name = "m_optionBox";
        optionBox.Size = new System.Drawing.Size(282, 92);
        optionBox.TabIndex = 4;
        optionBox.TabStop = false;
        optionBox.Text = "環境設定";
        segmentCheck.AutoSize = true;
        segmentCheck.Location = new System.Drawing.Point(138, 28);
        segmentCheck.Name = "m_segment";
        segmentCheck.Size = new System.Drawing.Size(93, 17);
        segmentCheck.TabIndex = 8;
        segmentCheck.Text = "分段重複性";
        segmentCheck.UseVisualStyleBackColor = true;
        lvCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        lvCombo.FormattingEnabled = true;
        lvCombo.Location = new System.Drawing.Point(138, 52);
        lvCombo.Name = "m_lvCombo";
        lvCombo.Size = new System.Drawing.Size(125, 21);
        lvCombo.TabIndex = 7;
        playButton.Image = (System.Drawing.Image)resources.GetObject("m_playBtn.Image");
        playButton.Location = new System.Drawing.Point(19, 27);
        playButton.Name = "m_playBtn";
        playButton.Size = new System.Drawing.Size(113, 48);
        playButton.TabIndex = 0;
        playButton.Text = "[開始]";
        playButton.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        playButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
        playButton.UseVisualStyleBackColor = true;
        playButton.Click += new System.EventHandler(OnPlayClick);
        zeroButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        zeroButton.Location = new System.Drawing.Point(17, 51);
        zeroButton.Name = "ZeroBtn";
        zeroButton.Size = new System.Drawing.Size(165, 25);
        zeroButton.TabIndex = 38;
        zeroButton.Text = "[歸零]";
        zeroButton.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
        zeroButton.UseVisualStyleBackColor = true;
        zeroButton.Click += new System.EventHandler(OnZeroClick);
        measureBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
        measureBox.Controls.Add(zeroButton);
        measureBox.Controls.Add(countAvg);
        measureBox.Controls.Add(countAvgLabel);
        measureBox.Enabled = false;
        measureBox.Location = new System.Drawing.Point(3, 374);
        measureBox.Name = "m_measureBox";
        measureBox.Size = new System.Drawing.Size(201, 92);
        measureBox.TabIndex = 21;
        measureBox.TabStop = false;
        measureBox.Text = "量測設定";
        countAvg.Location = new System.Drawing.Point(131, 25);
        countAvg.Maximum = new decimal(new int[] { 60, 0, 0, 0 });
        countAvg.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        countAvg.Name = "m_countAvg";
        countAvg.Size = new System.Drawing.Size(51, 20);
        countAvg.TabIndex = 23;
        countAvg.Value = new decimal(new int[] { 4, 0, 0, 0 });
        countAvgLabel.AutoSize = true;
        countAvgLabel.BackColor = System.Drawing.Color.Transparent;
        countAvgLabel.Location = new System.Drawing.Point(20, 28);
        countAvgLabel.Name = "m_countAvgCase";
        countAvgLabel.Size = new System.Drawing.Size(88, 13);
        countAvgLabel.TabIndex = 22;
        countAvgLabel.Text = "量測計數";
        resultBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        resultBox.Controls.Add(resultTable);
        resultBox.Enabled = false;
        resultBox.Location = new System.Drawing.Point(4, 301);
        resultBox.Name = "m_rusultBox";
        resultBox.Size = new System.Drawing.Size(289, 164);
        resultBox.TabIndex = 23;
        resultBox.TabStop = false;
        resultBox.Text = "分析結果";
        resultTable.AllowUserToAddRows = false;
        resultTable.AllowUserToDeleteRows = false;
        resultTable.AllowUserToOrderColumns = true;
        resultTable.AllowUserToResizeColumns = false;
        resultTable.AllowUserToResizeRows = false;
        resultTable.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        resultTable.BackgroundColor = System.Drawing.Color.FromArgb(242, 241, 227);
        resultTable.BorderStyle = System.Windows.Forms.BorderStyle.None;
        resultTable.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        resultTable.ColumnHeadersVisible = false;
        resultTable.GridColor = System.Drawing.Color.FromArgb(242, 241, 227);
        resultTable.Location = new System.Drawing.Point(11, 16);
        resultTable.MultiSelect = false;
        resultTable.Name = "m_resultTable";
        resultTable.ReadOnly = true;
        resultTable.RowHeadersVisible = false;
        resultTable.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        cellStyle.BackColor = System.Drawing.Color.FromArgb(242, 241, 227);
        cellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(242, 241, 227);
        cellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
        resultTable.RowsDefaultCellStyle = cellStyle;
        resultTable.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
        resultTable.Size = new System.Drawing.Size(271, 141);
        resultTable.TabIndex = 0;
        contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { exportMenu, muMenu, xyMenu, threeDMenu, contextSeparator, clearLineMenu });
        contextMenu.Name = "contextMenu";
        contextMenu.Size = new System.Drawing.Size(202, 120);
        exportMenu.Name = "m_exportMenu";
        exportMenu.Size = new System.Drawing.Size(201, 22);
        exportMenu.Text = "輸出量測 ...";
        exportMenu.Click += new System.EventHandler(OnExportChartClick);
        muMenu.CheckOnClick = true;
        muMenu.Name = "m_muMenu";
        muMenu.Size = new System.Drawing.Size(201, 22);
        muMenu.Text = "模式顯示";
        muMenu.Click += new System.EventHandler(OnMuMenuClick);
        xyMenu.CheckOnClick = true;
        xyMenu.Name = "m_xyMenu";
        xyMenu.Size = new System.Drawing.Size(201, 22);
        xyMenu.Text = "顯示x, y";
        xyMenu.Click += new System.EventHandler(OnXyMenuClick);
        threeDMenu.CheckOnClick = true;
        threeDMenu.Name = "m_3DMenu";
        threeDMenu.Size = new System.Drawing.Size(201, 22);
        threeDMenu.Text = "3D線性分佈效果";
        threeDMenu.Click += new System.EventHandler(OnThreeDMenuClick);
        contextSeparator.Name = "toolStripSeparator8";
        contextSeparator.Size = new System.Drawing.Size(198, 6);
        clearLineMenu.Name = "m_clearLineMenu";
        clearLineMenu.Size = new System.Drawing.Size(201, 22);
        clearLineMenu.Text = "清除線圖";
        clearLineMenu.Click += new System.EventHandler(OnClearLineMenuClick);
        toolbar.AutoSize = false;
        toolbar.BackgroundImage = (System.Drawing.Image)resources.GetObject("m_toolbar.BackgroundImage");
        toolbar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        toolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
        toolbar.ImageScalingSize = new System.Drawing.Size(32, 32);
        toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[]
        {
            playToolButton, stopToolButton, toolSeparator1, viewDataButton, toolSeparator2, reportButton, importButton, clearGridButton, toolSeparator3, lvButton,
            toolSeparator4, showWatchButton
        });
        toolbar.Location = new System.Drawing.Point(0, 63);
        toolbar.Name = "m_toolbar";
        toolbar.Padding = new System.Windows.Forms.Padding(5, 0, 1, 0);
        toolbar.Size = new System.Drawing.Size(830, 36);
        toolbar.TabIndex = 24;
        toolbar.Text = "m_toolbar";
        playToolButton.BackColor = System.Drawing.Color.Lime;
        playToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        playToolButton.Font = new System.Drawing.Font("Red Hat Display", 10f, System.Drawing.FontStyle.Bold);
        playToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        playToolButton.Name = "m_play";
        playToolButton.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
        playToolButton.Size = new System.Drawing.Size(90, 33);
        playToolButton.Text = "(F5)開始";
        playToolButton.Click += new System.EventHandler(OnStartClick);
        stopToolButton.BackColor = System.Drawing.Color.FromArgb(255, 128, 128);
        stopToolButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        stopToolButton.Font = new System.Drawing.Font("Red Hat Display", 10f, System.Drawing.FontStyle.Bold);
        stopToolButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        stopToolButton.Name = "m_stop";
        stopToolButton.Padding = new System.Windows.Forms.Padding(1, 0, 2, 0);
        stopToolButton.Size = new System.Drawing.Size(90, 33);
        stopToolButton.Text = "(F5)停止";
        stopToolButton.Visible = false;
        stopToolButton.Click += new System.EventHandler(OnStopClick);
        toolSeparator1.Name = "toolStripSeparator2";
        toolSeparator1.Size = new System.Drawing.Size(6, 36);
        viewDataButton.Enabled = false;
        viewDataButton.Image = (System.Drawing.Image)resources.GetObject("m_viewData.Image");
        viewDataButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        viewDataButton.Name = "m_viewData";
        viewDataButton.Size = new System.Drawing.Size(85, 33);
        viewDataButton.Text = "檢視原始資料";
        viewDataButton.Click += new System.EventHandler(OnViewDataClick);
        toolSeparator2.Name = "toolStripSeparator1";
        toolSeparator2.Size = new System.Drawing.Size(6, 36);
        reportButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { plotMenu, dataMenu });
        reportButton.Enabled = false;
        reportButton.Image = (System.Drawing.Image)resources.GetObject("m_reportBtn.Image");
        reportButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        reportButton.Name = "m_reportBtn";
        reportButton.Size = new System.Drawing.Size(76, 33);
        reportButton.Text = "報告表";
        plotMenu.Name = "m_plotBtn";
        plotMenu.Size = new System.Drawing.Size(136, 22);
        plotMenu.Text = "報告表";
        plotMenu.Click += new System.EventHandler(OnReportClick);
        dataMenu.Name = "m_dataBtn";
        dataMenu.Size = new System.Drawing.Size(136, 22);
        dataMenu.Text = "原始數據";
        dataMenu.Click += new System.EventHandler(OnDataClick);
        importButton.Image = (System.Drawing.Image)resources.GetObject("m_importBtn.Image");
        importButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        importButton.Name = "m_importBtn";
        importButton.Size = new System.Drawing.Size(69, 33);
        importButton.Text = "進口";
        importButton.Click += new System.EventHandler(OnImportClick);
        clearGridButton.Enabled = false;
        clearGridButton.Image = (System.Drawing.Image)resources.GetObject("m_clearGridBtn.Image");
        clearGridButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        clearGridButton.Name = "m_clearGridBtn";
        clearGridButton.Size = new System.Drawing.Size(68, 33);
        clearGridButton.Text = "明確的";
        toolSeparator3.Name = "toolStripSeparator3";
        toolSeparator3.Size = new System.Drawing.Size(6, 36);
        lvButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { lvMenu0, lvMenu1, lvMenu2, lvMenu3, lvMenu4, lvMenu5, lvMenu6, lvMenu7, lvMenu8, lvMenu9 });
        lvButton.Enabled = false;
        lvButton.Image = (System.Drawing.Image)resources.GetObject("m_lvBtn.Image");
        lvButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
        lvButton.ImageTransparentColor = System.Drawing.Color.White;
        lvButton.Name = "m_lvBtn";
        lvButton.Size = new System.Drawing.Size(132, 33);
        lvButton.Text = "LV4";
        lvButton.ButtonClick += new System.EventHandler(OnLevelButtonClick);
        lvButton.DropDownOpening += new System.EventHandler(OnLevelDropDownOpening);
        lvMenu0.Name = "m_lvMenu0";
        lvMenu0.Size = new System.Drawing.Size(208, 22);
        lvMenu0.Text = "LV0 (256)";
        lvMenu0.Click += new System.EventHandler(OnLevelMenuClick);
        lvMenu1.Name = "m_lvMenu1";
        lvMenu1.Size = new System.Drawing.Size(208, 22);
        lvMenu1.Text = "LV1 (128)";
        lvMenu1.Click += new System.EventHandler(OnLevelMenuClick);
        lvMenu2.Name = "m_lvMenu2";
        lvMenu2.Size = new System.Drawing.Size(208, 22);
        lvMenu2.Text = "LV1.5 (102)";
        lvMenu2.Click += new System.EventHandler(OnLevelMenuClick);
        lvMenu3.Name = "m_lvMenu3";
        lvMenu3.Size = new System.Drawing.Size(208, 22);
        lvMenu3.Text = "LV2 (64)";
        lvMenu3.Click += new System.EventHandler(OnLevelMenuClick);
        lvMenu4.Name = "m_lvMenu4";
        lvMenu4.Size = new System.Drawing.Size(208, 22);
        lvMenu4.Text = "LV2.5 (56)";
        lvMenu4.Click += new System.EventHandler(OnLevelMenuClick);
        lvMenu5.Name = "m_lvMenu5";
        lvMenu5.Size = new System.Drawing.Size(208, 22);
        lvMenu5.Text = "LV3 (32)";
        lvMenu5.Click += new System.EventHandler(OnLevelMenuClick);
        lvMenu6.Name = "m_lvMenu6";
        lvMenu6.Size = new System.Drawing.Size(208, 22);
        lvMenu6.Text = "LV3.5 (26)";
        lvMenu6.Click += new System.EventHandler(OnLevelMenuClick);
        lvMenu7.Name = "m_lvMenu7";
        lvMenu7.Size = new System.Drawing.Size(208, 22);
        lvMenu7.Text = "LV4 (16)";
        lvMenu7.Click += new System.EventHandler(OnLevelMenuClick);
        lvMenu8.Name = "m_lvMenu8";
        lvMenu8.Size = new System.Drawing.Size(208, 22);
        lvMenu8.Text = "LV4.5 (14)";
        lvMenu8.Click += new System.EventHandler(OnLevelMenuClick);
        lvMenu9.Name = "m_lvMenu9";
        lvMenu9.Size = new System.Drawing.Size(208, 22);
        lvMenu9.Text = "LV5 (8)";
        lvMenu9.Click += new System.EventHandler(OnLevelMenuClick);
        toolSeparator4.Name = "toolStripSeparator5";
        toolSeparator4.Size = new System.Drawing.Size(6, 36);
        showWatchButton.CheckOnClick = true;
        showWatchButton.Enabled = false;
        showWatchButton.Image = (System.Drawing.Image)resources.GetObject("m_showWatchBtn.Image");
        showWatchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
        showWatchButton.Name = "m_showWatchBtn";
        showWatchButton.Size = new System.Drawing.Size(89, 33);
        showWatchButton.Text = "終端顯示";
        showWatchButton.CheckedChanged += new System.EventHandler(OnShowWatchChanged);
        headerLabel.BackColor = System.Drawing.Color.White;
        headerLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        headerLabel.Dock = System.Windows.Forms.DockStyle.Top;
        headerLabel.Location = new System.Drawing.Point(0, 0);
        headerLabel.Name = "panel1";
        headerLabel.Size = new System.Drawing.Size(830, 63);
        headerLabel.TabIndex = 25;
        logoPicture.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        logoPicture.Cursor = System.Windows.Forms.Cursors.Hand;
        logoPicture.Image = (System.Drawing.Image)resources.GetObject("m_pictureBox2.Image");
        logoPicture.Location = new System.Drawing.Point(626, 4);
        logoPicture.Name = "m_pictureBox2";
        logoPicture.Size = new System.Drawing.Size(200, 53);
        logoPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        logoPicture.TabIndex = 26;
        logoPicture.TabStop = false;
        titlePicture.Image = (System.Drawing.Image)resources.GetObject("m_pictureBox3.Image");
        titlePicture.Location = new System.Drawing.Point(12, 8);
        titlePicture.Name = "m_pictureBox3";
        titlePicture.Size = new System.Drawing.Size(430, 46);
        titlePicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
        titlePicture.TabIndex = 27;
        titlePicture.TabStop = false;
        layoutPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        layoutPanel.ColumnCount = 2;
        layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 62.20859f));
        layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37.79141f));
        layoutPanel.Controls.Add(rightPanel, 1, 0);
        layoutPanel.Controls.Add(leftPanel, 0, 0);
        layoutPanel.Location = new System.Drawing.Point(3, 102);
        layoutPanel.Name = "tableLayoutPanel1";
        layoutPanel.RowCount = 1;
        layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50f));
        layoutPanel.Size = new System.Drawing.Size(815, 491);
        layoutPanel.TabIndex = 28;
        rightPanel.Controls.Add(cieChart);
        rightPanel.Controls.Add(resultBox);
        rightPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        rightPanel.Location = new System.Drawing.Point(510, 3);
        rightPanel.Name = "panel3";
        rightPanel.Size = new System.Drawing.Size(302, 485);
        rightPanel.TabIndex = 0;
        cieChart.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        cieChart.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        cieChart.BackgroundImage = (System.Drawing.Image)resources.GetObject("m_cie.BackgroundImage");
        cieChart.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
        cieChart.ControlKeyPressed = false;
        cieChart.Cursor = System.Windows.Forms.Cursors.Cross;
        cieChart.Enabled = false;
        cieChart.GamutEnabled = false;
        cieChart.GridColor = System.Drawing.Color.FromArgb(190, 190, 190);
        cieChart.LimitCoordinates = true;
        cieChart.Location = new System.Drawing.Point(4, 3);
        cieChart.Name = "m_cie";
        cieChart.PlanckianLocusColor = System.Drawing.Color.Gray;
        cieChart.ShowEdges = false;
        cieChart.ShowGrid = true;
        cieChart.ShowPlanckianLocus = true;
        cieChart.ShowReferenceLines = true;
        cieChart.ShowVectors = false;
        cieChart.ShowWavelengths = true;
        cieChart.Size = new System.Drawing.Size(289, 292);
        cieChart.TabIndex = 22;
        cieChart.TextFont = new System.Drawing.Font("RedHatMono-CondensedRegular", 8f);
        cieChart.MouseDown += new System.Windows.Forms.MouseEventHandler(OnChartMouseDown);
        leftPanel.Controls.Add(table);
        leftPanel.Controls.Add(optionBox);
        leftPanel.Controls.Add(measureBox);
        leftPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        leftPanel.Location = new System.Drawing.Point(3, 3);
        leftPanel.Name = "panel2";
        leftPanel.Size = new System.Drawing.Size(501, 485);
        leftPanel.TabIndex = 1;
        base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
        base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        base.ClientSize = new System.Drawing.Size(830, 620);
        base.Controls.Add(layoutPanel);
        base.Controls.Add(titlePicture);
        base.Controls.Add(logoPicture);
        base.Controls.Add(toolbar);
        base.Controls.Add(statusStrip);
        base.Controls.Add(headerLabel);
        base.DoubleBuffered = true;
        base.Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        base.MaximizeBox = false;
        base.Name = "View";
        base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "Gamma/CT2檢視器";
        Activated += new System.EventHandler(OnFormActivated);
        Deactivate += new System.EventHandler(OnFormDeactivate);
        FormClosing += new System.Windows.Forms.FormClosingEventHandler(OnFormClosing);
        Load += new System.EventHandler(OnFormLoad);
        ResizeEnd += new System.EventHandler(OnFormResizeEnd);
        base.KeyUp += new System.Windows.Forms.KeyEventHandler(OnFormKeyUp);
        statusStrip.ResumeLayout(false);
        statusStrip.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)table).EndInit();
        optionBox.ResumeLayout(false);
        optionBox.PerformLayout();
        measureBox.ResumeLayout(false);
        measureBox.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)countAvg).EndInit();
        resultBox.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)resultTable).EndInit();
        contextMenu.ResumeLayout(false);
        toolbar.ResumeLayout(false);
        toolbar.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)logoPicture).EndInit();
        ((System.ComponentModel.ISupportInitialize)titlePicture).EndInit();
        layoutPanel.ResumeLayout(false);
        rightPanel.ResumeLayout(false);
        leftPanel.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    private sealed partial class WorkerThread
    {
        /// <summary>
        /// Position of this worker's port in SharedState.Items and PortsAvailable, set before the
        /// thread starts.
        /// </summary>
        public int ThreadIndex;
    }

    private sealed partial class MonitorTickState
    {
        /// <summary>
        /// Monitor text with carriage returns removed. It is filled before ShowOutput is invoked on
        /// the window's thread.
        /// </summary>
        public string Output;
        /// <summary>
        /// Set to the form that created this state.
        /// </summary>
        public MainForm2 Owner;
    }

    private sealed partial class SerialState
    {
        /// <summary>
        /// Text read from the port with carriage returns removed. ShowReceived runs with this
        /// object on the window's thread.
        /// </summary>
        public string Received;
        /// <summary>
        /// Set to the form whose handler received the port event.
        /// </summary>
        public MainForm2 Owner;
    }
}
