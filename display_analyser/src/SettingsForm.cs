using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Displays a window that lets the user edit the contents of the SharedState class.
/// </summary>
public sealed class SettingsForm : Form
{
	System.ComponentModel.IContainer components = null;
	Button CloseButton;
	Button OkayButton;
	GroupBox SimulationGroupBox;
	Label FPSLabel;
	NumericUpDown FPSNumericUpDown;
	Label FPSUnitLabel;
	GroupBox FilesGroupBox;
	Button PresetsBrowseButton;
	TextBox PresetsTextBox;
	Label PresetsLabel;
	Button CoefficientsBrowseButton;
	TextBox CoefficientsTextBox;
	Label CoefficientsLabel;
	Button EdgeDetectionBrowseButton;
	TextBox EdgeDetectionPixelShaderTextBox;
	Label EdgeDetectionLabel;
	Button HeightMapBrowseButton;
	TextBox HeightMapTextBox;
	Label HeightMapLabel;
	Label DescriptionLabel;
	CheckBox LoadTextureFileCheckBox;
	CheckBox LoadPresetsCheckBox;
	CheckBox ScriptedColorChangeCheckBox;
	CheckBox PackedOrInterleavedCheckBox;
	RadioButton ColorPowerSimModeRadioButton;
	RadioButton DisplaySimModeRadioButton;
	GroupBox OutputGroupBox;
	Label TextureFileLabel;
	Button TextureFileBrowseButton;
	TextBox TextureFileTextBox;
	CheckBox ShowNameOfGroupCheckBox;
	CheckBox UseMorphologicCoefficientsCheckBox;

	/// <summary>
	/// Default constructor.
	/// </summary>
	public SettingsForm()
	{
		InitializeComponent();
		// The lighter BackColor is applied only when SharedState.IsWindows is false; otherwise the
		// default form colour stays.
		if (SharedState.IsWindows == false) { BackColor = System.Drawing.Color.FromArgb(240, 240, 240); }
	}

	// Event handler method sets properties of controls.
	void OnLoad(object sender, EventArgs e)
	{
		// The control's range is 1 to 20000, and NumericUpDown throws ArgumentOutOfRangeException
		// for a value outside it, so CaptureTimeout must already be in range.
		FPSNumericUpDown.Value = (decimal)SharedState.CaptureTimeout;
		// If Mode is neither value, both buttons stay unchecked. Saving then stores COLORPOWER,
		// because only DISPLAY is tested.
		DisplaySimModeRadioButton.Checked = (SharedState.Mode == SharedState.DisplayMode.DISPLAY ? true : false);
		ColorPowerSimModeRadioButton.Checked = (SharedState.Mode == SharedState.DisplayMode.COLORPOWER ? true : false);
		ShowNameOfGroupCheckBox.Checked = SharedState.LoggingEnabled;
		TextureFileTextBox.Text = SharedState.LoggingPath;
		HeightMapTextBox.Text = SharedState.StartCommand;
		PackedOrInterleavedCheckBox.Checked = SharedState.StartCommandEnabled;
		EdgeDetectionPixelShaderTextBox.Text = SharedState.ContrastOnCommand;
		ScriptedColorChangeCheckBox.Checked = SharedState.ContrastOnCommandEnabled;
		CoefficientsTextBox.Text = SharedState.ContrastOffCommand;
		LoadPresetsCheckBox.Checked = SharedState.ContrastOffCommandEnabled;
		PresetsTextBox.Text = SharedState.EndCommand;
		LoadTextureFileCheckBox.Checked = SharedState.EndCommandEnabled;
		UseMorphologicCoefficientsCheckBox.Checked = SharedState.CommandUserConfirm;
	}

	// Event handler method closes this window.
	void OnCancelClick(object sender, EventArgs e) => Close();

	// Event handler method stores the changes in the SharedState class, lets the owner save them, and
	// closes this window.
	void OnOkayClick(object sender, EventArgs e)
	{
		// DecimalPlaces is left at zero and the range is 1 to 20000, so the int cast neither
		// truncates nor overflows.
		SharedState.CaptureTimeout = (int)FPSNumericUpDown.Value;
		SharedState.Mode = (DisplaySimModeRadioButton.Checked == true ? SharedState.DisplayMode.DISPLAY : SharedState.DisplayMode.COLORPOWER);
		SharedState.LoggingPath = TextureFileTextBox.Text;
		SharedState.LoggingEnabled = (ShowNameOfGroupCheckBox.Checked == true ? true : false);
		SharedState.StartCommand = HeightMapTextBox.Text;
		SharedState.StartCommandEnabled = PackedOrInterleavedCheckBox.Checked;
		SharedState.ContrastOnCommand = EdgeDetectionPixelShaderTextBox.Text;
		SharedState.ContrastOnCommandEnabled = ScriptedColorChangeCheckBox.Checked;
		SharedState.ContrastOffCommand = CoefficientsTextBox.Text;
		SharedState.ContrastOffCommandEnabled = LoadPresetsCheckBox.Checked;
		SharedState.EndCommand = PresetsTextBox.Text;
		SharedState.EndCommandEnabled = LoadTextureFileCheckBox.Checked;
		SharedState.CommandUserConfirm = UseMorphologicCoefficientsCheckBox.Checked;
		if (Owner is display_analyser.frmMain) ((display_analyser.frmMain)Owner).ProgramConfigSave(); else ((MainForm2)Owner).SaveSettings();
		Close();
	}

	// Utility method for the browse handlers that handles the initial directory and returns the file
	// the user selected.
	string GetFileFromUser(bool save, string edit, string title, string filter)
	{
		// Returns an empty string on cancel, a missing file, a wrong extension or any exception.
		// Callers treat empty as "keep the current text".
		string results = string.Empty;
		try
		{
			System.Windows.Forms.FileDialog dialog;
			if (save == true)
			{
				dialog = new SaveFileDialog();
			}
			else
			{
				dialog = new OpenFileDialog();
			}
			dialog.Title = title;
			dialog.Filter = filter;
			// An empty box leaves the initial directory unset. A path with invalid characters
			// makes GetDirectoryName throw, which ends in the catch block below.
			if (edit.Length > 0)
			{
				dialog.InitialDirectory = System.IO.Path.GetDirectoryName(edit);
			}
			if (dialog.ShowDialog(this) == DialogResult.Cancel)
			{
				dialog.Dispose();
				return string.Empty;
			}
			// Only files chosen for opening must already exist; a save target may be new.
			if (save == false)
			{
				if (System.IO.File.Exists(dialog.FileName) == false)
				{
					MessageBox.Show(IntegrityGuard.rn(-1820131034) + dialog.FileName + IntegrityGuard.rn(-1820131018), IntegrityGuard.rn(-1820130872), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					dialog.Dispose();
					return string.Empty;
				}
				if (filter.Length > 0)
				{
					// The filter is cut into upper-case tokens on | * . ( and ). For example,
					// "Text (*.txt)|*.txt" gives "TEXT ", "TXT", "TXT". The picked file's
					// extension must equal one of them, and words from the description count as
					// tokens too.
					if (Array.IndexOf(filter.ToUpper().Split(new[] { '|', '*', '.', '(', ')' }, StringSplitOptions.RemoveEmptyEntries), System.IO.Path.GetExtension(dialog.FileName).ToUpper().Replace(IntegrityGuard.rn(-1820130845), string.Empty)) == -1)
					{
						MessageBox.Show(IntegrityGuard.rn(-1820130837), IntegrityGuard.rn(-1820130915), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						dialog.Dispose();
						return string.Empty;
					}
				}
			}
			results = dialog.FileName;
			dialog.Dispose();
		}
		catch
		{
			MessageBox.Show(IntegrityGuard.rn(-1820130885), IntegrityGuard.rn(-1820131206), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			return string.Empty;
		}
		return results;
	}

	// Event handler method displays FileDialog and sets height map edit box contents.
	void OnBrowseClick(object sender, EventArgs e)
	{
		// An empty result leaves the box unchanged, so cancelling keeps the previous path.
		string filename = GetFileFromUser(false, HeightMapTextBox.Text, IntegrityGuard.rn(-1820131319), IntegrityGuard.rn(-1820131295));
		if (filename.Length > 0)
		{
			HeightMapTextBox.Text = filename;
		}
	}

	// Event handler method displays FileDialog and sets effects edit box contents.
	void OnBrowseClick2(object sender, EventArgs e)
	{
		string filename = GetFileFromUser(false, EdgeDetectionPixelShaderTextBox.Text, IntegrityGuard.rn(-1820131126), IntegrityGuard.rn(-1820131295));
		if (filename.Length > 0)
		{
			EdgeDetectionPixelShaderTextBox.Text = filename;
		}
	}

	// Event handler method displays FileDialog and sets coefficients edit box contents.
	void OnBrowseClick3(object sender, EventArgs e)
	{
		string filename = GetFileFromUser(false, CoefficientsTextBox.Text, IntegrityGuard.rn(-1820131104), IntegrityGuard.rn(-1820131295));
		if (filename.Length > 0)
		{
			CoefficientsTextBox.Text = filename;
		}
	}

	// Event handler method displays FileDialog and sets presets edit box contents.
	void OnBrowseClick4(object sender, EventArgs e)
	{
		string filename = GetFileFromUser(false, PresetsTextBox.Text, IntegrityGuard.rn(-1820131083), IntegrityGuard.rn(-1820131295));
		if (filename.Length > 0)
		{
			PresetsTextBox.Text = filename;
		}
	}

	// Event handler method displays FileDialog and sets texture file edit box contents.
	void OnBrowseClick5(object sender, EventArgs e)
	{
		string filename = GetFileFromUser(true, TextureFileTextBox.Text, IntegrityGuard.rn(-1820131189), IntegrityGuard.rn(-1820131180));
		if (filename.Length > 0)
		{
			TextureFileTextBox.Text = filename;
		}
	}

	/// <summary>
	/// Releases the unmanaged resources used by the SettingsForm control and its child controls and
	/// optionally releases the managed resources.
	/// </summary>
	/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	// Creates and lays out the controls of this window.
	void InitializeComponent()
	{
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
		CloseButton = new Button();
		OkayButton = new Button();
		SimulationGroupBox = new GroupBox();
		ColorPowerSimModeRadioButton = new RadioButton();
		DisplaySimModeRadioButton = new RadioButton();
		FPSUnitLabel = new Label();
		FPSLabel = new Label();
		FPSNumericUpDown = new NumericUpDown();
		FilesGroupBox = new GroupBox();
		UseMorphologicCoefficientsCheckBox = new CheckBox();
		LoadTextureFileCheckBox = new CheckBox();
		LoadPresetsCheckBox = new CheckBox();
		ScriptedColorChangeCheckBox = new CheckBox();
		PackedOrInterleavedCheckBox = new CheckBox();
		PresetsBrowseButton = new Button();
		PresetsTextBox = new TextBox();
		PresetsLabel = new Label();
		CoefficientsBrowseButton = new Button();
		CoefficientsTextBox = new TextBox();
		CoefficientsLabel = new Label();
		EdgeDetectionBrowseButton = new Button();
		EdgeDetectionPixelShaderTextBox = new TextBox();
		EdgeDetectionLabel = new Label();
		HeightMapBrowseButton = new Button();
		HeightMapTextBox = new TextBox();
		HeightMapLabel = new Label();
		DescriptionLabel = new Label();
		OutputGroupBox = new GroupBox();
		ShowNameOfGroupCheckBox = new CheckBox();
		TextureFileLabel = new Label();
		TextureFileBrowseButton = new Button();
		TextureFileTextBox = new TextBox();
		SimulationGroupBox.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)FPSNumericUpDown).BeginInit();
		FilesGroupBox.SuspendLayout();
		OutputGroupBox.SuspendLayout();
		SuspendLayout();

		CloseButton.Image = (Image)resources.GetObject(IntegrityGuard.rn(-1820131146));
		CloseButton.Location = new Point(610, 311);
		CloseButton.Name = IntegrityGuard.rn(-1820121143);
		CloseButton.Size = new Size(87, 24);
		CloseButton.TabIndex = 47;
		CloseButton.UseVisualStyleBackColor = true;
		CloseButton.Click += OnCancelClick;

		OkayButton.Image = (Image)resources.GetObject(IntegrityGuard.rn(-1820129463));
		OkayButton.Location = new Point(517, 311);
		OkayButton.Name = IntegrityGuard.rn(-1820129441);
		OkayButton.Size = new Size(87, 24);
		OkayButton.TabIndex = 46;
		OkayButton.UseVisualStyleBackColor = true;
		OkayButton.Click += OnOkayClick;

		SimulationGroupBox.Controls.Add(ColorPowerSimModeRadioButton);
		SimulationGroupBox.Controls.Add(DisplaySimModeRadioButton);
		SimulationGroupBox.Controls.Add(FPSUnitLabel);
		SimulationGroupBox.Controls.Add(FPSLabel);
		SimulationGroupBox.Controls.Add(FPSNumericUpDown);
		SimulationGroupBox.Location = new Point(12, 12);
		SimulationGroupBox.Name = IntegrityGuard.rn(-1820129429);
		SimulationGroupBox.Size = new Size(339, 82);
		SimulationGroupBox.TabIndex = 50;
		SimulationGroupBox.TabStop = false;
		SimulationGroupBox.Text = IntegrityGuard.rn(-1820129413);

		ColorPowerSimModeRadioButton.AutoSize = true;
		ColorPowerSimModeRadioButton.Location = new Point(199, 47);
		ColorPowerSimModeRadioButton.Name = IntegrityGuard.rn(-1820129520);
		ColorPowerSimModeRadioButton.Size = new Size(116, 17);
		ColorPowerSimModeRadioButton.TabIndex = 19;
		ColorPowerSimModeRadioButton.TabStop = true;
		ColorPowerSimModeRadioButton.Text = IntegrityGuard.rn(-1820129499);
		ColorPowerSimModeRadioButton.UseVisualStyleBackColor = true;

		DisplaySimModeRadioButton.AutoSize = true;
		DisplaySimModeRadioButton.Location = new Point(199, 24);
		DisplaySimModeRadioButton.Name = IntegrityGuard.rn(-1820129476);
		DisplaySimModeRadioButton.Size = new Size(103, 17);
		DisplaySimModeRadioButton.TabIndex = 18;
		DisplaySimModeRadioButton.TabStop = true;
		DisplaySimModeRadioButton.Text = IntegrityGuard.rn(-1820129327);
		DisplaySimModeRadioButton.UseVisualStyleBackColor = true;

		FPSUnitLabel.AutoSize = true;
		FPSUnitLabel.Location = new Point(140, 26);
		FPSUnitLabel.Name = IntegrityGuard.rn(-1820129303);
		FPSUnitLabel.Size = new Size(20, 13);
		FPSUnitLabel.TabIndex = 13;
		FPSUnitLabel.Text = IntegrityGuard.rn(-1820129285);

		FPSLabel.AutoSize = true;
		FPSLabel.Location = new Point(15, 26);
		FPSLabel.Name = IntegrityGuard.rn(-1820129406);
		FPSLabel.Size = new Size(76, 13);
		FPSLabel.TabIndex = 6;
		FPSLabel.Text = IntegrityGuard.rn(-1820129396);

		FPSNumericUpDown.Location = new Point(95, 23);
		FPSNumericUpDown.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
		FPSNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		FPSNumericUpDown.Name = IntegrityGuard.rn(-1820129369);
		FPSNumericUpDown.Size = new Size(45, 20);
		FPSNumericUpDown.TabIndex = 4;
		FPSNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });

		FilesGroupBox.Controls.Add(UseMorphologicCoefficientsCheckBox);
		FilesGroupBox.Controls.Add(LoadTextureFileCheckBox);
		FilesGroupBox.Controls.Add(LoadPresetsCheckBox);
		FilesGroupBox.Controls.Add(ScriptedColorChangeCheckBox);
		FilesGroupBox.Controls.Add(PackedOrInterleavedCheckBox);
		FilesGroupBox.Controls.Add(PresetsBrowseButton);
		FilesGroupBox.Controls.Add(PresetsTextBox);
		FilesGroupBox.Controls.Add(PresetsLabel);
		FilesGroupBox.Controls.Add(CoefficientsBrowseButton);
		FilesGroupBox.Controls.Add(CoefficientsTextBox);
		FilesGroupBox.Controls.Add(CoefficientsLabel);
		FilesGroupBox.Controls.Add(EdgeDetectionBrowseButton);
		FilesGroupBox.Controls.Add(EdgeDetectionPixelShaderTextBox);
		FilesGroupBox.Controls.Add(EdgeDetectionLabel);
		FilesGroupBox.Controls.Add(HeightMapBrowseButton);
		FilesGroupBox.Controls.Add(HeightMapTextBox);
		FilesGroupBox.Controls.Add(HeightMapLabel);
		FilesGroupBox.Controls.Add(DescriptionLabel);
		FilesGroupBox.Location = new Point(357, 12);
		FilesGroupBox.Name = IntegrityGuard.rn(-1820129345);
		FilesGroupBox.Size = new Size(339, 293);
		FilesGroupBox.TabIndex = 51;
		FilesGroupBox.TabStop = false;
		FilesGroupBox.Text = IntegrityGuard.rn(-1820129713);

		UseMorphologicCoefficientsCheckBox.AutoSize = true;
		UseMorphologicCoefficientsCheckBox.Location = new Point(20, 252);
		UseMorphologicCoefficientsCheckBox.Name = IntegrityGuard.rn(-1820129686);
		UseMorphologicCoefficientsCheckBox.Size = new Size(296, 17);
		UseMorphologicCoefficientsCheckBox.TabIndex = 17;
		UseMorphologicCoefficientsCheckBox.Text = IntegrityGuard.rn(-1820129787);
		UseMorphologicCoefficientsCheckBox.UseVisualStyleBackColor = true;

		LoadTextureFileCheckBox.AutoSize = true;
		LoadTextureFileCheckBox.Location = new Point(20, 212);
		LoadTextureFileCheckBox.Name = IntegrityGuard.rn(-1820129600);
		LoadTextureFileCheckBox.Size = new Size(15, 14);
		LoadTextureFileCheckBox.TabIndex = 16;
		LoadTextureFileCheckBox.UseVisualStyleBackColor = true;

		LoadPresetsCheckBox.AutoSize = true;
		LoadPresetsCheckBox.Location = new Point(20, 174);
		LoadPresetsCheckBox.Name = IntegrityGuard.rn(-1820129580);
		LoadPresetsCheckBox.Size = new Size(15, 14);
		LoadPresetsCheckBox.TabIndex = 15;
		LoadPresetsCheckBox.UseVisualStyleBackColor = true;

		ScriptedColorChangeCheckBox.AutoSize = true;
		ScriptedColorChangeCheckBox.Location = new Point(20, 134);
		ScriptedColorChangeCheckBox.Name = IntegrityGuard.rn(-1820129552);
		ScriptedColorChangeCheckBox.Size = new Size(15, 14);
		ScriptedColorChangeCheckBox.TabIndex = 14;
		ScriptedColorChangeCheckBox.UseVisualStyleBackColor = true;

		PackedOrInterleavedCheckBox.AutoSize = true;
		PackedOrInterleavedCheckBox.Location = new Point(20, 95);
		PackedOrInterleavedCheckBox.Name = IntegrityGuard.rn(-1820129651);
		PackedOrInterleavedCheckBox.Size = new Size(15, 14);
		PackedOrInterleavedCheckBox.TabIndex = 13;
		PackedOrInterleavedCheckBox.UseVisualStyleBackColor = true;

		PresetsBrowseButton.Location = new Point(290, 209);
		PresetsBrowseButton.Name = IntegrityGuard.rn(-1820129625);
		PresetsBrowseButton.Size = new Size(27, 20);
		PresetsBrowseButton.TabIndex = 12;
		PresetsBrowseButton.Text = IntegrityGuard.rn(-1820129602);
		PresetsBrowseButton.UseVisualStyleBackColor = true;
		PresetsBrowseButton.Click += OnBrowseClick4;

		PresetsTextBox.Location = new Point(39, 209);
		PresetsTextBox.Name = IntegrityGuard.rn(-1820129980);
		PresetsTextBox.Size = new Size(238, 20);
		PresetsTextBox.TabIndex = 11;

		PresetsLabel.AutoSize = true;
		PresetsLabel.Location = new Point(15, 193);
		PresetsLabel.Name = IntegrityGuard.rn(-1820129954);
		PresetsLabel.Size = new Size(100, 13);
		PresetsLabel.TabIndex = 10;
		PresetsLabel.Text = IntegrityGuard.rn(-1820129943);

		CoefficientsBrowseButton.Location = new Point(290, 170);
		CoefficientsBrowseButton.Name = IntegrityGuard.rn(-1820130043);
		CoefficientsBrowseButton.Size = new Size(27, 20);
		CoefficientsBrowseButton.TabIndex = 9;
		CoefficientsBrowseButton.Text = IntegrityGuard.rn(-1820129602);
		CoefficientsBrowseButton.UseVisualStyleBackColor = true;
		CoefficientsBrowseButton.Click += OnBrowseClick3;

		CoefficientsTextBox.Location = new Point(39, 170);
		CoefficientsTextBox.Name = IntegrityGuard.rn(-1820130016);
		CoefficientsTextBox.Size = new Size(238, 20);
		CoefficientsTextBox.TabIndex = 8;

		CoefficientsLabel.AutoSize = true;
		CoefficientsLabel.Location = new Point(15, 154);
		CoefficientsLabel.Name = IntegrityGuard.rn(-1820129986);
		CoefficientsLabel.Size = new Size(181, 13);
		CoefficientsLabel.TabIndex = 7;
		CoefficientsLabel.Text = IntegrityGuard.rn(-1820129847);

		EdgeDetectionBrowseButton.Location = new Point(290, 131);
		EdgeDetectionBrowseButton.Name = IntegrityGuard.rn(-1820129802);
		EdgeDetectionBrowseButton.Size = new Size(27, 20);
		EdgeDetectionBrowseButton.TabIndex = 6;
		EdgeDetectionBrowseButton.Text = IntegrityGuard.rn(-1820129602);
		EdgeDetectionBrowseButton.UseVisualStyleBackColor = true;
		EdgeDetectionBrowseButton.Click += OnBrowseClick2;

		EdgeDetectionPixelShaderTextBox.Location = new Point(41, 131);
		EdgeDetectionPixelShaderTextBox.Name = IntegrityGuard.rn(-1820129902);
		EdgeDetectionPixelShaderTextBox.Size = new Size(238, 20);
		EdgeDetectionPixelShaderTextBox.TabIndex = 5;

		EdgeDetectionLabel.AutoSize = true;
		EdgeDetectionLabel.Location = new Point(15, 115);
		EdgeDetectionLabel.Name = IntegrityGuard.rn(-1820116481);
		EdgeDetectionLabel.Size = new Size(177, 13);
		EdgeDetectionLabel.TabIndex = 4;
		EdgeDetectionLabel.Text = IntegrityGuard.rn(-1820129879);

		HeightMapBrowseButton.Location = new Point(290, 91);
		HeightMapBrowseButton.Name = IntegrityGuard.rn(-1820130217);
		HeightMapBrowseButton.Size = new Size(27, 20);
		HeightMapBrowseButton.TabIndex = 3;
		HeightMapBrowseButton.Text = IntegrityGuard.rn(-1820129602);
		HeightMapBrowseButton.UseVisualStyleBackColor = true;
		HeightMapBrowseButton.Click += OnBrowseClick;

		HeightMapTextBox.Location = new Point(39, 92);
		HeightMapTextBox.Name = IntegrityGuard.rn(-1820130196);
		HeightMapTextBox.Size = new Size(238, 20);
		HeightMapTextBox.TabIndex = 2;

		HeightMapLabel.AutoSize = true;
		HeightMapLabel.Location = new Point(15, 76);
		HeightMapLabel.Name = IntegrityGuard.rn(-1820130300);
		HeightMapLabel.Size = new Size(128, 13);
		HeightMapLabel.TabIndex = 1;
		HeightMapLabel.Text = IntegrityGuard.rn(-1820130281);

		DescriptionLabel.Location = new Point(15, 26);
		DescriptionLabel.Name = IntegrityGuard.rn(-1820130563);
		DescriptionLabel.Size = new Size(303, 36);
		DescriptionLabel.TabIndex = 0;
		DescriptionLabel.Text = IntegrityGuard.rn(-1820130251);

		OutputGroupBox.Controls.Add(ShowNameOfGroupCheckBox);
		OutputGroupBox.Controls.Add(TextureFileLabel);
		OutputGroupBox.Controls.Add(TextureFileBrowseButton);
		OutputGroupBox.Controls.Add(TextureFileTextBox);
		OutputGroupBox.Location = new Point(13, 100);
		OutputGroupBox.Name = IntegrityGuard.rn(-1820130138);
		OutputGroupBox.Size = new Size(338, 159);
		OutputGroupBox.TabIndex = 52;
		OutputGroupBox.TabStop = false;
		OutputGroupBox.Text = IntegrityGuard.rn(-1820130122);

		ShowNameOfGroupCheckBox.AutoSize = true;
		ShowNameOfGroupCheckBox.Location = new Point(17, 27);
		ShowNameOfGroupCheckBox.Name = IntegrityGuard.rn(-1820128437);
		ShowNameOfGroupCheckBox.Size = new Size(100, 17);
		ShowNameOfGroupCheckBox.TabIndex = 14;
		ShowNameOfGroupCheckBox.Text = IntegrityGuard.rn(-1820128413);
		ShowNameOfGroupCheckBox.UseVisualStyleBackColor = true;

		TextureFileLabel.AutoSize = true;
		TextureFileLabel.Location = new Point(14, 66);
		TextureFileLabel.Name = IntegrityGuard.rn(-1820128394);
		TextureFileLabel.Size = new Size(111, 13);
		TextureFileLabel.TabIndex = 6;
		TextureFileLabel.Text = IntegrityGuard.rn(-1820128511);

		TextureFileBrowseButton.Location = new Point(270, 81);
		TextureFileBrowseButton.Name = IntegrityGuard.rn(-1820128477);
		TextureFileBrowseButton.Size = new Size(27, 20);
		TextureFileBrowseButton.TabIndex = 5;
		TextureFileBrowseButton.Text = IntegrityGuard.rn(-1820129602);
		TextureFileBrowseButton.UseVisualStyleBackColor = true;
		TextureFileBrowseButton.Click += OnBrowseClick5;

		TextureFileTextBox.Location = new Point(19, 82);
		TextureFileTextBox.Name = IntegrityGuard.rn(-1820128454);
		TextureFileTextBox.ReadOnly = true;
		TextureFileTextBox.Size = new Size(238, 20);
		TextureFileTextBox.TabIndex = 4;

		AutoScaleDimensions = new SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(709, 347);
		Controls.Add(OutputGroupBox);
		Controls.Add(FilesGroupBox);
		Controls.Add(SimulationGroupBox);
		Controls.Add(CloseButton);
		Controls.Add(OkayButton);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		Icon = (Icon)resources.GetObject(IntegrityGuard.rn(-1820121184));
		MaximizeBox = false;
		MinimizeBox = false;
		Name = IntegrityGuard.rn(-1820128308);
		StartPosition = FormStartPosition.CenterParent;
		Text = IntegrityGuard.rn(-1820128291);
		Load += OnLoad;
		SimulationGroupBox.ResumeLayout(false);
		SimulationGroupBox.PerformLayout();
		((System.ComponentModel.ISupportInitialize)FPSNumericUpDown).EndInit();
		FilesGroupBox.ResumeLayout(false);
		FilesGroupBox.PerformLayout();
		OutputGroupBox.ResumeLayout(false);
		OutputGroupBox.PerformLayout();
		ResumeLayout(false);
	}
}
