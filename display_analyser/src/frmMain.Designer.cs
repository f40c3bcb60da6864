namespace display_analyser
{
    partial class frmMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StatusBar_Info = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusBar_CalSet = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusBar_Port = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusBar_HW = new System.Windows.Forms.ToolStripStatusLabel();
            this.StatusBar_SN = new System.Windows.Forms.ToolStripStatusLabel();
            this.progressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.groupCapture = new System.Windows.Forms.GroupBox();
            this.chkContrastRatio = new System.Windows.Forms.CheckBox();
            this.lstRange = new System.Windows.Forms.ComboBox();
            this.btnCapture = new System.Windows.Forms.Button();
            this.btnDarkCalibration = new System.Windows.Forms.Button();
            this.groupTestParams = new System.Windows.Forms.GroupBox();
            this.txtTestAverages = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.groupTestResults = new System.Windows.Forms.GroupBox();
            this.dataGridResults = new System.Windows.Forms.DataGridView();
            this.mnuPopupCIE = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuPopupCIE_ExportPicture = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPopupCIE_ShowPlanckianLocus = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPopupCIE_ShowWavelengths = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuPopupCIE_ShowRefLines = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuPopupCIE_ZoomOut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnConnect = new System.Windows.Forms.ToolStripButton();
            this.btnDisconnect = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSettings = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSaveDropDown = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnSave = new System.Windows.Forms.ToolStripMenuItem();
            this.btnSaveCSV = new System.Windows.Forms.ToolStripMenuItem();
            this.btnLoad = new System.Windows.Forms.ToolStripButton();
            this.btnPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuMain_CalSetDropDown = new System.Windows.Forms.ToolStripSplitButton();
            this.mnuMain_CalSet0 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMain_CalSet1 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMain_CalSet2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMain_CalSet3 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMain_CalSet4 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMain_CalSet5 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMain_CalSet6 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMain_CalSet7 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMain_CalSet8 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuMain_CalSet9 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.chkTerminal = new System.Windows.Forms.ToolStripButton();
            this.lblTitleBackground = new System.Windows.Forms.Label();
            this.picAltelixLogo = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CIEchartCtrl1 = new CIEchartLib.CIEchartCtrl();
            this.panel2 = new System.Windows.Forms.Panel();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.groupCapture.SuspendLayout();
            this.groupTestParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTestAverages)).BeginInit();
            this.groupTestResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridResults)).BeginInit();
            this.mnuPopupCIE.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAltelixLogo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusBar_Info,
            this.StatusBar_CalSet,
            this.StatusBar_Port,
            this.StatusBar_HW,
            this.StatusBar_SN,
            this.progressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 594);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 15, 0);
            this.statusStrip1.Size = new System.Drawing.Size(830, 26);
            this.statusStrip1.TabIndex = 0;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StatusBar_Info
            // 
            this.StatusBar_Info.AutoSize = false;
            this.StatusBar_Info.Name = "StatusBar_Info";
            this.StatusBar_Info.Size = new System.Drawing.Size(370, 21);
            this.StatusBar_Info.Text = "-";
            this.StatusBar_Info.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // StatusBar_CalSet
            // 
            this.StatusBar_CalSet.Name = "StatusBar_CalSet";
            this.StatusBar_CalSet.Size = new System.Drawing.Size(12, 21);
            this.StatusBar_CalSet.Text = "-";
            // 
            // StatusBar_Port
            // 
            this.StatusBar_Port.AutoSize = false;
            this.StatusBar_Port.Name = "StatusBar_Port";
            this.StatusBar_Port.Size = new System.Drawing.Size(95, 21);
            this.StatusBar_Port.Text = "-";
            // 
            // StatusBar_HW
            // 
            this.StatusBar_HW.AutoSize = false;
            this.StatusBar_HW.Name = "StatusBar_HW";
            this.StatusBar_HW.Size = new System.Drawing.Size(97, 21);
            this.StatusBar_HW.Text = "-";
            // 
            // StatusBar_SN
            // 
            this.StatusBar_SN.AutoSize = false;
            this.StatusBar_SN.Name = "StatusBar_SN";
            this.StatusBar_SN.Size = new System.Drawing.Size(75, 21);
            this.StatusBar_SN.Text = "-";
            // 
            // progressBar1
            // 
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(100, 20);
            this.progressBar1.Visible = false;
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dataGridView1.Location = new System.Drawing.Point(3, 3);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            this.dataGridView1.RowHeadersVisible = false;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridView1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridView1.ShowCellErrors = false;
            this.dataGridView1.ShowCellToolTips = false;
            this.dataGridView1.ShowRowErrors = false;
            this.dataGridView1.Size = new System.Drawing.Size(493, 358);
            this.dataGridView1.TabIndex = 1;
            this.dataGridView1.VirtualMode = true;
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridView1_CellFormatting);
            this.dataGridView1.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView1_CellValidating);
            this.dataGridView1.CellValueNeeded += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridView1_CellValueNeeded);
            this.dataGridView1.CellValuePushed += new System.Windows.Forms.DataGridViewCellValueEventHandler(this.dataGridView1_CellValuePushed);
            this.dataGridView1.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridView1_EditingControlShowing);
            this.dataGridView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.dataGridView1_MouseUp);
            // 
            // groupCapture
            // 
            this.groupCapture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupCapture.Controls.Add(this.chkContrastRatio);
            this.groupCapture.Controls.Add(this.lstRange);
            this.groupCapture.Controls.Add(this.btnCapture);
            this.groupCapture.Enabled = false;
            this.groupCapture.Location = new System.Drawing.Point(210, 374);
            this.groupCapture.Name = "groupCapture";
            this.groupCapture.Size = new System.Drawing.Size(282, 92);
            this.groupCapture.TabIndex = 4;
            this.groupCapture.TabStop = false;
            this.groupCapture.Text = "Test";
            // 
            // chkContrastRatio
            // 
            this.chkContrastRatio.AutoSize = true;
            this.chkContrastRatio.Location = new System.Drawing.Point(138, 28);
            this.chkContrastRatio.Name = "chkContrastRatio";
            this.chkContrastRatio.Size = new System.Drawing.Size(93, 17);
            this.chkContrastRatio.TabIndex = 8;
            this.chkContrastRatio.Text = "Contrast Ratio";
            this.chkContrastRatio.UseVisualStyleBackColor = true;
            // 
            // lstRange
            // 
            this.lstRange.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.lstRange.FormattingEnabled = true;
            this.lstRange.Location = new System.Drawing.Point(138, 52);
            this.lstRange.Name = "lstRange";
            this.lstRange.Size = new System.Drawing.Size(125, 21);
            this.lstRange.TabIndex = 7;
            // 
            // btnCapture
            // 
            this.btnCapture.Image = ((System.Drawing.Image)(resources.GetObject("btnCapture.Image")));
            this.btnCapture.Location = new System.Drawing.Point(19, 27);
            this.btnCapture.Name = "btnCapture";
            this.btnCapture.Size = new System.Drawing.Size(113, 48);
            this.btnCapture.TabIndex = 0;
            this.btnCapture.Text = "Capture";
            this.btnCapture.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCapture.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnCapture.UseVisualStyleBackColor = true;
            this.btnCapture.Click += new System.EventHandler(this.btnCapture_Click);
            // 
            // btnDarkCalibration
            // 
            this.btnDarkCalibration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDarkCalibration.Location = new System.Drawing.Point(17, 51);
            this.btnDarkCalibration.Name = "btnDarkCalibration";
            this.btnDarkCalibration.Size = new System.Drawing.Size(165, 25);
            this.btnDarkCalibration.TabIndex = 38;
            this.btnDarkCalibration.Text = "Dark Adjust";
            this.btnDarkCalibration.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnDarkCalibration.UseVisualStyleBackColor = true;
            this.btnDarkCalibration.Click += new System.EventHandler(this.btnDarkCalibration_Click);
            // 
            // groupTestParams
            // 
            this.groupTestParams.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.groupTestParams.Controls.Add(this.btnDarkCalibration);
            this.groupTestParams.Controls.Add(this.txtTestAverages);
            this.groupTestParams.Controls.Add(this.label3);
            this.groupTestParams.Enabled = false;
            this.groupTestParams.Location = new System.Drawing.Point(3, 374);
            this.groupTestParams.Name = "groupTestParams";
            this.groupTestParams.Size = new System.Drawing.Size(201, 92);
            this.groupTestParams.TabIndex = 21;
            this.groupTestParams.TabStop = false;
            this.groupTestParams.Text = "Test Options";
            // 
            // txtTestAverages
            // 
            this.txtTestAverages.Location = new System.Drawing.Point(131, 25);
            this.txtTestAverages.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this.txtTestAverages.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.txtTestAverages.Name = "txtTestAverages";
            this.txtTestAverages.Size = new System.Drawing.Size(51, 20);
            this.txtTestAverages.TabIndex = 23;
            this.txtTestAverages.Value = new decimal(new int[] {
            4,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(20, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(88, 13);
            this.label3.TabIndex = 22;
            this.label3.Text = "Averaging factor:";
            // 
            // groupTestResults
            // 
            this.groupTestResults.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupTestResults.Controls.Add(this.dataGridResults);
            this.groupTestResults.Enabled = false;
            this.groupTestResults.Location = new System.Drawing.Point(4, 301);
            this.groupTestResults.Name = "groupTestResults";
            this.groupTestResults.Size = new System.Drawing.Size(289, 164);
            this.groupTestResults.TabIndex = 23;
            this.groupTestResults.TabStop = false;
            this.groupTestResults.Text = "Test results";
            // 
            // dataGridResults
            // 
            this.dataGridResults.AllowUserToAddRows = false;
            this.dataGridResults.AllowUserToDeleteRows = false;
            this.dataGridResults.AllowUserToOrderColumns = true;
            this.dataGridResults.AllowUserToResizeColumns = false;
            this.dataGridResults.AllowUserToResizeRows = false;
            this.dataGridResults.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridResults.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(241)))), ((int)(((byte)(227)))));
            this.dataGridResults.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dataGridResults.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridResults.ColumnHeadersVisible = false;
            this.dataGridResults.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(241)))), ((int)(((byte)(227)))));
            this.dataGridResults.Location = new System.Drawing.Point(11, 16);
            this.dataGridResults.MultiSelect = false;
            this.dataGridResults.Name = "dataGridResults";
            this.dataGridResults.ReadOnly = true;
            this.dataGridResults.RowHeadersVisible = false;
            this.dataGridResults.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(241)))), ((int)(((byte)(227)))));
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(242)))), ((int)(((byte)(241)))), ((int)(((byte)(227)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            this.dataGridResults.RowsDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridResults.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dataGridResults.Size = new System.Drawing.Size(271, 141);
            this.dataGridResults.TabIndex = 0;
            // 
            // mnuPopupCIE
            // 
            this.mnuPopupCIE.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuPopupCIE_ExportPicture,
            this.mnuPopupCIE_ShowPlanckianLocus,
            this.mnuPopupCIE_ShowWavelengths,
            this.mnuPopupCIE_ShowRefLines,
            this.toolStripMenuItem1,
            this.mnuPopupCIE_ZoomOut});
            this.mnuPopupCIE.Name = "mnuPopupCIE";
            this.mnuPopupCIE.Size = new System.Drawing.Size(202, 120);
            // 
            // mnuPopupCIE_ExportPicture
            // 
            this.mnuPopupCIE_ExportPicture.Name = "mnuPopupCIE_ExportPicture";
            this.mnuPopupCIE_ExportPicture.Size = new System.Drawing.Size(201, 22);
            this.mnuPopupCIE_ExportPicture.Text = "Export as BMP picture";
            this.mnuPopupCIE_ExportPicture.Click += new System.EventHandler(this.mnuPopupCIE_ExportPicture_Click);
            // 
            // mnuPopupCIE_ShowPlanckianLocus
            // 
            this.mnuPopupCIE_ShowPlanckianLocus.CheckOnClick = true;
            this.mnuPopupCIE_ShowPlanckianLocus.Name = "mnuPopupCIE_ShowPlanckianLocus";
            this.mnuPopupCIE_ShowPlanckianLocus.Size = new System.Drawing.Size(201, 22);
            this.mnuPopupCIE_ShowPlanckianLocus.Text = "Show Planckian Locus";
            this.mnuPopupCIE_ShowPlanckianLocus.Click += new System.EventHandler(this.mnuPopupCIE_ShowPlanckianLocus_Click);
            // 
            // mnuPopupCIE_ShowWavelengths
            // 
            this.mnuPopupCIE_ShowWavelengths.CheckOnClick = true;
            this.mnuPopupCIE_ShowWavelengths.Name = "mnuPopupCIE_ShowWavelengths";
            this.mnuPopupCIE_ShowWavelengths.Size = new System.Drawing.Size(201, 22);
            this.mnuPopupCIE_ShowWavelengths.Text = "Show Wavelengths";
            this.mnuPopupCIE_ShowWavelengths.Click += new System.EventHandler(this.mnuPopupCIE_ShowWavelengths_Click);
            // 
            // mnuPopupCIE_ShowRefLines
            // 
            this.mnuPopupCIE_ShowRefLines.CheckOnClick = true;
            this.mnuPopupCIE_ShowRefLines.Name = "mnuPopupCIE_ShowRefLines";
            this.mnuPopupCIE_ShowRefLines.Size = new System.Drawing.Size(201, 22);
            this.mnuPopupCIE_ShowRefLines.Text = "Show x-y reference lines";
            this.mnuPopupCIE_ShowRefLines.Click += new System.EventHandler(this.mnuPopupCIE_ShowRefLines_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(198, 6);
            // 
            // mnuPopupCIE_ZoomOut
            // 
            this.mnuPopupCIE_ZoomOut.Name = "mnuPopupCIE_ZoomOut";
            this.mnuPopupCIE_ZoomOut.Size = new System.Drawing.Size(201, 22);
            this.mnuPopupCIE_ZoomOut.Text = "Zoom out (-)";
            this.mnuPopupCIE_ZoomOut.Click += new System.EventHandler(this.mnuPopupCIE_ZoomOut_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("toolStrip1.BackgroundImage")));
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnConnect,
            this.btnDisconnect,
            this.toolStripSeparator6,
            this.btnSettings,
            this.toolStripSeparator1,
            this.btnSaveDropDown,
            this.btnLoad,
            this.btnPrint,
            this.toolStripSeparator2,
            this.mnuMain_CalSetDropDown,
            this.toolStripSeparator3,
            this.chkTerminal});
            this.toolStrip1.Location = new System.Drawing.Point(0, 63);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Padding = new System.Windows.Forms.Padding(5, 0, 1, 0);
            this.toolStrip1.Size = new System.Drawing.Size(830, 36);
            this.toolStrip1.TabIndex = 24;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnConnect
            // 
            this.btnConnect.BackColor = System.Drawing.Color.Lime;
            this.btnConnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnConnect.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnConnect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Padding = new System.Windows.Forms.Padding(10, 0, 10, 0);
            this.btnConnect.Size = new System.Drawing.Size(90, 33);
            this.btnConnect.Text = "Connect";
            this.btnConnect.Click += new System.EventHandler(this.btnConnect_Click);
            // 
            // btnDisconnect
            // 
            this.btnDisconnect.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(128)))), ((int)(((byte)(128)))));
            this.btnDisconnect.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDisconnect.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold);
            this.btnDisconnect.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Padding = new System.Windows.Forms.Padding(1, 0, 2, 0);
            this.btnDisconnect.Size = new System.Drawing.Size(90, 33);
            this.btnDisconnect.Text = "Disconnect";
            this.btnDisconnect.Visible = false;
            this.btnDisconnect.Click += new System.EventHandler(this.btnDisconnect_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 36);
            // 
            // btnSettings
            // 
            this.btnSettings.Enabled = false;
            this.btnSettings.Image = ((System.Drawing.Image)(resources.GetObject("btnSettings.Image")));
            this.btnSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(85, 33);
            this.btnSettings.Text = "Settings";
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 36);
            // 
            // btnSaveDropDown
            // 
            this.btnSaveDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSave,
            this.btnSaveCSV});
            this.btnSaveDropDown.Enabled = false;
            this.btnSaveDropDown.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveDropDown.Image")));
            this.btnSaveDropDown.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSaveDropDown.Name = "btnSaveDropDown";
            this.btnSaveDropDown.Size = new System.Drawing.Size(76, 33);
            this.btnSaveDropDown.Text = "Save";
            // 
            // btnSave
            // 
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(136, 22);
            this.btnSave.Text = "Save";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnSaveCSV
            // 
            this.btnSaveCSV.Name = "btnSaveCSV";
            this.btnSaveCSV.Size = new System.Drawing.Size(136, 22);
            this.btnSaveCSV.Text = "Save as CSV";
            this.btnSaveCSV.Click += new System.EventHandler(this.btnSaveCSV_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Image = ((System.Drawing.Image)(resources.GetObject("btnLoad.Image")));
            this.btnLoad.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(69, 33);
            this.btnLoad.Text = "Load";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Enabled = false;
            this.btnPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnPrint.Image")));
            this.btnPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(68, 33);
            this.btnPrint.Text = "Print";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 36);
            // 
            // mnuMain_CalSetDropDown
            // 
            this.mnuMain_CalSetDropDown.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuMain_CalSet0,
            this.mnuMain_CalSet1,
            this.mnuMain_CalSet2,
            this.mnuMain_CalSet3,
            this.mnuMain_CalSet4,
            this.mnuMain_CalSet5,
            this.mnuMain_CalSet6,
            this.mnuMain_CalSet7,
            this.mnuMain_CalSet8,
            this.mnuMain_CalSet9});
            this.mnuMain_CalSetDropDown.Enabled = false;
            this.mnuMain_CalSetDropDown.Image = ((System.Drawing.Image)(resources.GetObject("mnuMain_CalSetDropDown.Image")));
            this.mnuMain_CalSetDropDown.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mnuMain_CalSetDropDown.ImageTransparentColor = System.Drawing.Color.White;
            this.mnuMain_CalSetDropDown.Name = "mnuMain_CalSetDropDown";
            this.mnuMain_CalSetDropDown.Size = new System.Drawing.Size(132, 33);
            this.mnuMain_CalSetDropDown.Text = "Calibration Set";
            this.mnuMain_CalSetDropDown.ButtonClick += new System.EventHandler(this.mnuMain_CalSetDropDown_ButtonClick);
            this.mnuMain_CalSetDropDown.DropDownOpening += new System.EventHandler(this.mnuMain_CalSetDropDown_DropDownOpening);
            // 
            // mnuMain_CalSet0
            // 
            this.mnuMain_CalSet0.Name = "mnuMain_CalSet0";
            this.mnuMain_CalSet0.Size = new System.Drawing.Size(208, 22);
            this.mnuMain_CalSet0.Text = "Calibration Set 0 (factory)";
            this.mnuMain_CalSet0.Click += new System.EventHandler(this.mnuMain_CalSet_Click);
            // 
            // mnuMain_CalSet1
            // 
            this.mnuMain_CalSet1.Name = "mnuMain_CalSet1";
            this.mnuMain_CalSet1.Size = new System.Drawing.Size(208, 22);
            this.mnuMain_CalSet1.Text = "Calibration Set 1";
            this.mnuMain_CalSet1.Click += new System.EventHandler(this.mnuMain_CalSet_Click);
            // 
            // mnuMain_CalSet2
            // 
            this.mnuMain_CalSet2.Name = "mnuMain_CalSet2";
            this.mnuMain_CalSet2.Size = new System.Drawing.Size(208, 22);
            this.mnuMain_CalSet2.Text = "Calibration Set 2";
            this.mnuMain_CalSet2.Click += new System.EventHandler(this.mnuMain_CalSet_Click);
            // 
            // mnuMain_CalSet3
            // 
            this.mnuMain_CalSet3.Name = "mnuMain_CalSet3";
            this.mnuMain_CalSet3.Size = new System.Drawing.Size(208, 22);
            this.mnuMain_CalSet3.Text = "Calibration Set 3";
            this.mnuMain_CalSet3.Click += new System.EventHandler(this.mnuMain_CalSet_Click);
            // 
            // mnuMain_CalSet4
            // 
            this.mnuMain_CalSet4.Name = "mnuMain_CalSet4";
            this.mnuMain_CalSet4.Size = new System.Drawing.Size(208, 22);
            this.mnuMain_CalSet4.Text = "Calibration Set 4";
            this.mnuMain_CalSet4.Click += new System.EventHandler(this.mnuMain_CalSet_Click);
            // 
            // mnuMain_CalSet5
            // 
            this.mnuMain_CalSet5.Name = "mnuMain_CalSet5";
            this.mnuMain_CalSet5.Size = new System.Drawing.Size(208, 22);
            this.mnuMain_CalSet5.Text = "Calibration Set 5";
            this.mnuMain_CalSet5.Click += new System.EventHandler(this.mnuMain_CalSet_Click);
            // 
            // mnuMain_CalSet6
            // 
            this.mnuMain_CalSet6.Name = "mnuMain_CalSet6";
            this.mnuMain_CalSet6.Size = new System.Drawing.Size(208, 22);
            this.mnuMain_CalSet6.Text = "Calibration Set 6";
            this.mnuMain_CalSet6.Click += new System.EventHandler(this.mnuMain_CalSet_Click);
            // 
            // mnuMain_CalSet7
            // 
            this.mnuMain_CalSet7.Name = "mnuMain_CalSet7";
            this.mnuMain_CalSet7.Size = new System.Drawing.Size(208, 22);
            this.mnuMain_CalSet7.Text = "Calibration Set 7";
            this.mnuMain_CalSet7.Click += new System.EventHandler(this.mnuMain_CalSet_Click);
            // 
            // mnuMain_CalSet8
            // 
            this.mnuMain_CalSet8.Name = "mnuMain_CalSet8";
            this.mnuMain_CalSet8.Size = new System.Drawing.Size(208, 22);
            this.mnuMain_CalSet8.Text = "Calibration Set 8";
            this.mnuMain_CalSet8.Click += new System.EventHandler(this.mnuMain_CalSet_Click);
            // 
            // mnuMain_CalSet9
            // 
            this.mnuMain_CalSet9.Name = "mnuMain_CalSet9";
            this.mnuMain_CalSet9.Size = new System.Drawing.Size(208, 22);
            this.mnuMain_CalSet9.Text = "Calibration Set 9";
            this.mnuMain_CalSet9.Click += new System.EventHandler(this.mnuMain_CalSet_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 36);
            // 
            // chkTerminal
            // 
            this.chkTerminal.CheckOnClick = true;
            this.chkTerminal.Enabled = false;
            this.chkTerminal.Image = ((System.Drawing.Image)(resources.GetObject("chkTerminal.Image")));
            this.chkTerminal.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.chkTerminal.Name = "chkTerminal";
            this.chkTerminal.Size = new System.Drawing.Size(89, 33);
            this.chkTerminal.Text = "Terminal";
            this.chkTerminal.CheckedChanged += new System.EventHandler(this.chkTerminal_CheckedChanged);
            // 
            // lblTitleBackground
            // 
            this.lblTitleBackground.BackColor = System.Drawing.Color.White;
            this.lblTitleBackground.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lblTitleBackground.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitleBackground.Location = new System.Drawing.Point(0, 0);
            this.lblTitleBackground.Name = "lblTitleBackground";
            this.lblTitleBackground.Size = new System.Drawing.Size(830, 63);
            this.lblTitleBackground.TabIndex = 25;
            // 
            // picAltelixLogo
            // 
            this.picAltelixLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.picAltelixLogo.Cursor = System.Windows.Forms.Cursors.Hand;
            this.picAltelixLogo.Image = ((System.Drawing.Image)(resources.GetObject("picAltelixLogo.Image")));
            this.picAltelixLogo.Location = new System.Drawing.Point(626, 4);
            this.picAltelixLogo.Name = "picAltelixLogo";
            this.picAltelixLogo.Size = new System.Drawing.Size(200, 53);
            this.picAltelixLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.picAltelixLogo.TabIndex = 26;
            this.picAltelixLogo.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(12, 8);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(430, 46);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox2.TabIndex = 27;
            this.pictureBox2.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 62.20859F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 37.79141F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 102);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(815, 491);
            this.tableLayoutPanel1.TabIndex = 28;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CIEchartCtrl1);
            this.panel1.Controls.Add(this.groupTestResults);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(510, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(302, 485);
            this.panel1.TabIndex = 0;
            // 
            // CIEchartCtrl1
            // 
            this.CIEchartCtrl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CIEchartCtrl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.CIEchartCtrl1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("CIEchartCtrl1.BackgroundImage")));
            this.CIEchartCtrl1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.CIEchartCtrl1.ControlKeyPressed = false;
            this.CIEchartCtrl1.Cursor = System.Windows.Forms.Cursors.Cross;
            this.CIEchartCtrl1.Enabled = false;
            this.CIEchartCtrl1.GamutEnabled = false;
            this.CIEchartCtrl1.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(190)))), ((int)(((byte)(190)))), ((int)(((byte)(190)))));
            this.CIEchartCtrl1.LimitCoordinates = true;
            this.CIEchartCtrl1.Location = new System.Drawing.Point(4, 3);
            this.CIEchartCtrl1.Name = "CIEchartCtrl1";
            this.CIEchartCtrl1.PlanckianLocusColor = System.Drawing.Color.Gray;
            this.CIEchartCtrl1.ShowEdges = false;
            this.CIEchartCtrl1.ShowGrid = true;
            this.CIEchartCtrl1.ShowPlanckianLocus = true;
            this.CIEchartCtrl1.ShowReferenceLines = true;
            this.CIEchartCtrl1.ShowVectors = false;
            this.CIEchartCtrl1.ShowWavelengths = true;
            this.CIEchartCtrl1.Size = new System.Drawing.Size(289, 292);
            this.CIEchartCtrl1.TabIndex = 22;
            this.CIEchartCtrl1.TextFont = new System.Drawing.Font("Arial", 8F);
            this.CIEchartCtrl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CIEchartCtrl1_MouseDown);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dataGridView1);
            this.panel2.Controls.Add(this.groupCapture);
            this.panel2.Controls.Add(this.groupTestParams);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(501, 485);
            this.panel2.TabIndex = 1;
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(830, 620);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.picAltelixLogo);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.lblTitleBackground);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Display Analyser";
            this.Activated += new System.EventHandler(this.frmMain_Activated);
            this.Deactivate += new System.EventHandler(this.frmMain_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmMain_FormClosing);
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.ResizeEnd += new System.EventHandler(this.frmMain_ResizeEnd);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmMain_KeyUp);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.groupCapture.ResumeLayout(false);
            this.groupCapture.PerformLayout();
            this.groupTestParams.ResumeLayout(false);
            this.groupTestParams.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTestAverages)).EndInit();
            this.groupTestResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridResults)).EndInit();
            this.mnuPopupCIE.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.picAltelixLogo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.GroupBox groupCapture;
        private System.Windows.Forms.Button btnCapture;
        private System.Windows.Forms.ToolStripStatusLabel StatusBar_Info;
        private System.Windows.Forms.ToolStripStatusLabel StatusBar_HW;
        private System.Windows.Forms.ToolStripStatusLabel StatusBar_SN;
        private System.Windows.Forms.ToolStripStatusLabel StatusBar_Port;
        private System.Windows.Forms.ToolStripProgressBar progressBar1;
        private System.Windows.Forms.ComboBox lstRange;
        private System.Windows.Forms.GroupBox groupTestParams;
        private System.Windows.Forms.CheckBox chkContrastRatio;
        private System.Windows.Forms.NumericUpDown txtTestAverages;
        private System.Windows.Forms.Label label3;
        private CIEchartLib.CIEchartCtrl CIEchartCtrl1;
        private System.Windows.Forms.GroupBox groupTestResults;
        private System.Windows.Forms.Button btnDarkCalibration;
        private System.Windows.Forms.ContextMenuStrip mnuPopupCIE;
        private System.Windows.Forms.ToolStripMenuItem mnuPopupCIE_ExportPicture;
        private System.Windows.Forms.ToolStripMenuItem mnuPopupCIE_ShowPlanckianLocus;
        private System.Windows.Forms.ToolStripMenuItem mnuPopupCIE_ShowWavelengths;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem mnuPopupCIE_ZoomOut;
        private System.Windows.Forms.ToolStripMenuItem mnuPopupCIE_ShowRefLines;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnConnect;
        private System.Windows.Forms.ToolStripButton btnDisconnect;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton btnSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton btnSaveDropDown;
        private System.Windows.Forms.ToolStripMenuItem btnSave;
        private System.Windows.Forms.ToolStripMenuItem btnSaveCSV;
        private System.Windows.Forms.ToolStripButton btnLoad;
        private System.Windows.Forms.ToolStripButton btnPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton chkTerminal;
        private System.Windows.Forms.Label lblTitleBackground;
        private System.Windows.Forms.PictureBox picAltelixLogo;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.DataGridView dataGridResults;
        private System.Windows.Forms.ToolStripStatusLabel StatusBar_CalSet;
        private System.Windows.Forms.ToolStripSplitButton mnuMain_CalSetDropDown;
        private System.Windows.Forms.ToolStripMenuItem mnuMain_CalSet0;
        private System.Windows.Forms.ToolStripMenuItem mnuMain_CalSet1;
        private System.Windows.Forms.ToolStripMenuItem mnuMain_CalSet2;
        private System.Windows.Forms.ToolStripMenuItem mnuMain_CalSet3;
        private System.Windows.Forms.ToolStripMenuItem mnuMain_CalSet4;
        private System.Windows.Forms.ToolStripMenuItem mnuMain_CalSet5;
        private System.Windows.Forms.ToolStripMenuItem mnuMain_CalSet6;
        private System.Windows.Forms.ToolStripMenuItem mnuMain_CalSet7;
        private System.Windows.Forms.ToolStripMenuItem mnuMain_CalSet8;
        private System.Windows.Forms.ToolStripMenuItem mnuMain_CalSet9;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
    }
}
