/*
 * Shows the program's shared settings for editing and writes them back only when OK is pressed. On
 * Load every control is filled from the static SharedState values. OnOkayClick copies them all
 * back, asks the owner window to save, and closes. Cancel closes without writing anything. The
 * browse buttons all go through GetFileFromUser, which shows an open or save dialog, checks the
 * chosen file, and returns an empty string for any cancel or rejection.
 */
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
	GroupBox CaptureGroupBox;
	Label CaptureTimeoutLabel;
	NumericUpDown CaptureTimeoutNumericUpDown;
	Label CaptureTimeoutUnitLabel;
	GroupBox TestCommandsGroupBox;
	Button EndCommandBrowseButton;
	TextBox EndCommandTextBox;
	Label EndCommandLabel;
	Button ContrastOffCommandBrowseButton;
	TextBox ContrastOffCommandTextBox;
	Label ContrastOffCommandLabel;
	Button ContrastOnCommandBrowseButton;
	TextBox ContrastOnCommandTextBox;
	Label ContrastOnCommandLabel;
	Button StartCommandBrowseButton;
	TextBox StartCommandTextBox;
	Label StartCommandLabel;
	Label DescriptionLabel;
	CheckBox EndCommandCheckBox;
	CheckBox ContrastOffCommandCheckBox;
	CheckBox ContrastOnCommandCheckBox;
	CheckBox StartCommandCheckBox;
	/// <summary>
	/// ScientificRadioButton and EngineeringRadioButton both sit in CaptureGroupBox, so checking
	/// one unchecks the other. Engineering maps to DisplayMode.DISPLAY and Scientific to
	/// DisplayMode.COLORPOWER.
	/// </summary>
	RadioButton ScientificRadioButton;
	RadioButton EngineeringRadioButton;
	GroupBox LoggingGroupBox;
	Label LoggingPathLabel;
	Button LoggingPathBrowseButton;
	TextBox LoggingPathTextBox;
	CheckBox LoggingCheckBox;
	CheckBox UserConfirmCheckBox;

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
		CaptureTimeoutNumericUpDown.Value = SharedState.CaptureTimeout;
		// If Mode is any other value, both buttons stay unchecked. Pressing OK then stores
		// COLORPOWER, because only the Engineering button is tested there.
		EngineeringRadioButton.Checked = (SharedState.Mode == SharedState.DisplayMode.DISPLAY ? true : false);
		ScientificRadioButton.Checked = (SharedState.Mode == SharedState.DisplayMode.COLORPOWER ? true : false);
		LoggingCheckBox.Checked = SharedState.LoggingEnabled;
		LoggingPathTextBox.Text = SharedState.LoggingPath;
		StartCommandTextBox.Text = SharedState.StartCommand;
		StartCommandCheckBox.Checked = SharedState.StartCommandEnabled;
		ContrastOnCommandTextBox.Text = SharedState.ContrastOnCommand;
		ContrastOnCommandCheckBox.Checked = SharedState.ContrastOnCommandEnabled;
		ContrastOffCommandTextBox.Text = SharedState.ContrastOffCommand;
		ContrastOffCommandCheckBox.Checked = SharedState.ContrastOffCommandEnabled;
		EndCommandTextBox.Text = SharedState.EndCommand;
		EndCommandCheckBox.Checked = SharedState.EndCommandEnabled;
		UserConfirmCheckBox.Checked = SharedState.CommandUserConfirm;
	}

	// Event handler method closes this window.
	void OnCancelClick(object sender, EventArgs e) => Close();

	// Event handler method stores the changes in the SharedState class, lets the owner save them, and closes this window.
	void OnOkayClick(object sender, EventArgs e)
	{
		// Every value is written before the owner's save call, so that call sees the edited
		// settings.
		SharedState.CaptureTimeout = (int)CaptureTimeoutNumericUpDown.Value;
		SharedState.Mode = (EngineeringRadioButton.Checked == true ? SharedState.DisplayMode.DISPLAY : SharedState.DisplayMode.COLORPOWER);
		SharedState.LoggingPath = LoggingPathTextBox.Text;
		SharedState.LoggingEnabled = (LoggingCheckBox.Checked == true ? true : false);
		SharedState.StartCommand = StartCommandTextBox.Text;
		SharedState.StartCommandEnabled = StartCommandCheckBox.Checked;
		SharedState.ContrastOnCommand = ContrastOnCommandTextBox.Text;
		SharedState.ContrastOnCommandEnabled = ContrastOnCommandCheckBox.Checked;
		SharedState.ContrastOffCommand = ContrastOffCommandTextBox.Text;
		SharedState.ContrastOffCommandEnabled = ContrastOffCommandCheckBox.Checked;
		SharedState.EndCommand = EndCommandTextBox.Text;
		SharedState.EndCommandEnabled = EndCommandCheckBox.Checked;
		SharedState.CommandUserConfirm = UserConfirmCheckBox.Checked;
		// The owner must be a frmMain or a MainForm2. Any other owner makes the cast throw, and a
		// null owner gives a NullReferenceException. Close runs after the save, so if the save
		// throws, the form stays open.
		if (Owner is display_analyser.frmMain) ((display_analyser.frmMain)Owner).ProgramConfigSave(); else ((MainForm2)Owner).SaveSettings();
		Close();
	}

	// Utility method for the browse handlers that handles the initial directory and returns the file the user selected.
	string GetFileFromUser(bool save, string edit, string title, string filter)
	{
		// results stays empty unless a file passes every check. Each failure path returns
		// string.Empty, which the browse handlers treat as keeping the current text.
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
			// For a bare file name, GetDirectoryName yields an empty string, so the dialog opens
			// in its default folder.
			if (edit.Length > 0)
			{
				dialog.InitialDirectory = System.IO.Path.GetDirectoryName(edit);
			}
			// Only Cancel stops here. Any other result goes on to the checks below.
			if (dialog.ShowDialog(this) == DialogResult.Cancel)
			{
				dialog.Dispose();
				return string.Empty;
			}
			// Save dialogs skip both the existence and extension checks, so a log file name that
			// does not exist yet is accepted.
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
					// The filter is uppercased and split on bar, star, dot and brackets, and the
					// result must equal one whole token. For example, a filter "Programs
					// (*.exe)|*.exe" gives the tokens "PROGRAMS ", "EXE" and "EXE". Words in a
					// filter's description therefore also count as tokens.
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

	// Event handler method displays FileDialog and sets the start command edit box contents.
	void OnStartCommandBrowseClick(object sender, EventArgs e)
	{
		// The start, contrast-on, contrast-off and end handlers all pass the same filter and
		// differ only in title and target box. An empty result leaves the box as it was.
		string filename = GetFileFromUser(false, StartCommandTextBox.Text, IntegrityGuard.rn(-1820131319), IntegrityGuard.rn(-1820131295));
		if (filename.Length > 0)
		{
			StartCommandTextBox.Text = filename;
		}
	}

	// Event handler method displays FileDialog and sets the contrast-on command edit box contents.
	void OnContrastOnCommandBrowseClick(object sender, EventArgs e)
	{
		string filename = GetFileFromUser(false, ContrastOnCommandTextBox.Text, IntegrityGuard.rn(-1820131126), IntegrityGuard.rn(-1820131295));
		if (filename.Length > 0)
		{
			ContrastOnCommandTextBox.Text = filename;
		}
	}

	// Event handler method displays FileDialog and sets the contrast-off command edit box contents.
	void OnContrastOffCommandBrowseClick(object sender, EventArgs e)
	{
		string filename = GetFileFromUser(false, ContrastOffCommandTextBox.Text, IntegrityGuard.rn(-1820131104), IntegrityGuard.rn(-1820131295));
		if (filename.Length > 0)
		{
			ContrastOffCommandTextBox.Text = filename;
		}
	}

	// Event handler method displays FileDialog and sets the end command edit box contents.
	void OnEndCommandBrowseClick(object sender, EventArgs e)
	{
		string filename = GetFileFromUser(false, EndCommandTextBox.Text, IntegrityGuard.rn(-1820131083), IntegrityGuard.rn(-1820131295));
		if (filename.Length > 0)
		{
			EndCommandTextBox.Text = filename;
		}
	}

	// Event handler method displays FileDialog and sets the logging path edit box contents.
	void OnLoggingPathBrowseClick(object sender, EventArgs e)
	{
		// LoggingPathTextBox is read-only, so this button is the user's only way to change the log
		// path. It uses a save dialog, so the file need not exist.
		string filename = GetFileFromUser(true, LoggingPathTextBox.Text, IntegrityGuard.rn(-1820131189), IntegrityGuard.rn(-1820131180));
		if (filename.Length > 0)
		{
			LoggingPathTextBox.Text = filename;
		}
	}

	/// <summary>
	/// Releases the unmanaged resources used by the SettingsForm control and its child controls and optionally releases the managed resources.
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
		CaptureGroupBox = new GroupBox();
		ScientificRadioButton = new RadioButton();
		EngineeringRadioButton = new RadioButton();
		CaptureTimeoutUnitLabel = new Label();
		CaptureTimeoutLabel = new Label();
		CaptureTimeoutNumericUpDown = new NumericUpDown();
		TestCommandsGroupBox = new GroupBox();
		UserConfirmCheckBox = new CheckBox();
		EndCommandCheckBox = new CheckBox();
		ContrastOffCommandCheckBox = new CheckBox();
		ContrastOnCommandCheckBox = new CheckBox();
		StartCommandCheckBox = new CheckBox();
		EndCommandBrowseButton = new Button();
		EndCommandTextBox = new TextBox();
		EndCommandLabel = new Label();
		ContrastOffCommandBrowseButton = new Button();
		ContrastOffCommandTextBox = new TextBox();
		ContrastOffCommandLabel = new Label();
		ContrastOnCommandBrowseButton = new Button();
		ContrastOnCommandTextBox = new TextBox();
		ContrastOnCommandLabel = new Label();
		StartCommandBrowseButton = new Button();
		StartCommandTextBox = new TextBox();
		StartCommandLabel = new Label();
		DescriptionLabel = new Label();
		LoggingGroupBox = new GroupBox();
		LoggingCheckBox = new CheckBox();
		LoggingPathLabel = new Label();
		LoggingPathBrowseButton = new Button();
		LoggingPathTextBox = new TextBox();
		CaptureGroupBox.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)CaptureTimeoutNumericUpDown).BeginInit();
		TestCommandsGroupBox.SuspendLayout();
		LoggingGroupBox.SuspendLayout();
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

		CaptureGroupBox.Controls.Add(ScientificRadioButton);
		CaptureGroupBox.Controls.Add(EngineeringRadioButton);
		CaptureGroupBox.Controls.Add(CaptureTimeoutUnitLabel);
		CaptureGroupBox.Controls.Add(CaptureTimeoutLabel);
		CaptureGroupBox.Controls.Add(CaptureTimeoutNumericUpDown);
		CaptureGroupBox.Location = new Point(12, 12);
		CaptureGroupBox.Name = IntegrityGuard.rn(-1820129429);
		CaptureGroupBox.Size = new Size(339, 82);
		CaptureGroupBox.TabIndex = 50;
		CaptureGroupBox.TabStop = false;
		CaptureGroupBox.Text = IntegrityGuard.rn(-1820129413);

		ScientificRadioButton.AutoSize = true;
		ScientificRadioButton.Location = new Point(199, 47);
		ScientificRadioButton.Name = IntegrityGuard.rn(-1820129520);
		ScientificRadioButton.Size = new Size(116, 17);
		ScientificRadioButton.TabIndex = 19;
		ScientificRadioButton.TabStop = true;
		ScientificRadioButton.Text = IntegrityGuard.rn(-1820129499);
		ScientificRadioButton.UseVisualStyleBackColor = true;

		EngineeringRadioButton.AutoSize = true;
		EngineeringRadioButton.Location = new Point(199, 24);
		EngineeringRadioButton.Name = IntegrityGuard.rn(-1820129476);
		EngineeringRadioButton.Size = new Size(103, 17);
		EngineeringRadioButton.TabIndex = 18;
		EngineeringRadioButton.TabStop = true;
		EngineeringRadioButton.Text = IntegrityGuard.rn(-1820129327);
		EngineeringRadioButton.UseVisualStyleBackColor = true;

		CaptureTimeoutUnitLabel.AutoSize = true;
		CaptureTimeoutUnitLabel.Location = new Point(140, 26);
		CaptureTimeoutUnitLabel.Name = IntegrityGuard.rn(-1820129303);
		CaptureTimeoutUnitLabel.Size = new Size(20, 13);
		CaptureTimeoutUnitLabel.TabIndex = 13;
		CaptureTimeoutUnitLabel.Text = IntegrityGuard.rn(-1820129285);

		CaptureTimeoutLabel.AutoSize = true;
		CaptureTimeoutLabel.Location = new Point(15, 26);
		CaptureTimeoutLabel.Name = IntegrityGuard.rn(-1820129406);
		CaptureTimeoutLabel.Size = new Size(76, 13);
		CaptureTimeoutLabel.TabIndex = 6;
		CaptureTimeoutLabel.Text = IntegrityGuard.rn(-1820129396);

		CaptureTimeoutNumericUpDown.Location = new Point(95, 23);
		CaptureTimeoutNumericUpDown.Maximum = new decimal(new int[] { 20000, 0, 0, 0 });
		CaptureTimeoutNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
		CaptureTimeoutNumericUpDown.Name = IntegrityGuard.rn(-1820129369);
		CaptureTimeoutNumericUpDown.Size = new Size(45, 20);
		CaptureTimeoutNumericUpDown.TabIndex = 4;
		CaptureTimeoutNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });

		TestCommandsGroupBox.Controls.Add(UserConfirmCheckBox);
		TestCommandsGroupBox.Controls.Add(EndCommandCheckBox);
		TestCommandsGroupBox.Controls.Add(ContrastOffCommandCheckBox);
		TestCommandsGroupBox.Controls.Add(ContrastOnCommandCheckBox);
		TestCommandsGroupBox.Controls.Add(StartCommandCheckBox);
		TestCommandsGroupBox.Controls.Add(EndCommandBrowseButton);
		TestCommandsGroupBox.Controls.Add(EndCommandTextBox);
		TestCommandsGroupBox.Controls.Add(EndCommandLabel);
		TestCommandsGroupBox.Controls.Add(ContrastOffCommandBrowseButton);
		TestCommandsGroupBox.Controls.Add(ContrastOffCommandTextBox);
		TestCommandsGroupBox.Controls.Add(ContrastOffCommandLabel);
		TestCommandsGroupBox.Controls.Add(ContrastOnCommandBrowseButton);
		TestCommandsGroupBox.Controls.Add(ContrastOnCommandTextBox);
		TestCommandsGroupBox.Controls.Add(ContrastOnCommandLabel);
		TestCommandsGroupBox.Controls.Add(StartCommandBrowseButton);
		TestCommandsGroupBox.Controls.Add(StartCommandTextBox);
		TestCommandsGroupBox.Controls.Add(StartCommandLabel);
		TestCommandsGroupBox.Controls.Add(DescriptionLabel);
		TestCommandsGroupBox.Location = new Point(357, 12);
		TestCommandsGroupBox.Name = IntegrityGuard.rn(-1820129345);
		TestCommandsGroupBox.Size = new Size(339, 293);
		TestCommandsGroupBox.TabIndex = 51;
		TestCommandsGroupBox.TabStop = false;
		TestCommandsGroupBox.Text = IntegrityGuard.rn(-1820129713);

		UserConfirmCheckBox.AutoSize = true;
		UserConfirmCheckBox.Location = new Point(20, 252);
		UserConfirmCheckBox.Name = IntegrityGuard.rn(-1820129686);
		UserConfirmCheckBox.Size = new Size(296, 17);
		UserConfirmCheckBox.TabIndex = 17;
		UserConfirmCheckBox.Text = IntegrityGuard.rn(-1820129787);
		UserConfirmCheckBox.UseVisualStyleBackColor = true;

		EndCommandCheckBox.AutoSize = true;
		EndCommandCheckBox.Location = new Point(20, 212);
		EndCommandCheckBox.Name = IntegrityGuard.rn(-1820129600);
		EndCommandCheckBox.Size = new Size(15, 14);
		EndCommandCheckBox.TabIndex = 16;
		EndCommandCheckBox.UseVisualStyleBackColor = true;

		ContrastOffCommandCheckBox.AutoSize = true;
		ContrastOffCommandCheckBox.Location = new Point(20, 174);
		ContrastOffCommandCheckBox.Name = IntegrityGuard.rn(-1820129580);
		ContrastOffCommandCheckBox.Size = new Size(15, 14);
		ContrastOffCommandCheckBox.TabIndex = 15;
		ContrastOffCommandCheckBox.UseVisualStyleBackColor = true;

		ContrastOnCommandCheckBox.AutoSize = true;
		ContrastOnCommandCheckBox.Location = new Point(20, 134);
		ContrastOnCommandCheckBox.Name = IntegrityGuard.rn(-1820129552);
		ContrastOnCommandCheckBox.Size = new Size(15, 14);
		ContrastOnCommandCheckBox.TabIndex = 14;
		ContrastOnCommandCheckBox.UseVisualStyleBackColor = true;

		StartCommandCheckBox.AutoSize = true;
		StartCommandCheckBox.Location = new Point(20, 95);
		StartCommandCheckBox.Name = IntegrityGuard.rn(-1820129651);
		StartCommandCheckBox.Size = new Size(15, 14);
		StartCommandCheckBox.TabIndex = 13;
		StartCommandCheckBox.UseVisualStyleBackColor = true;

		EndCommandBrowseButton.Location = new Point(290, 209);
		EndCommandBrowseButton.Name = IntegrityGuard.rn(-1820129625);
		EndCommandBrowseButton.Size = new Size(27, 20);
		EndCommandBrowseButton.TabIndex = 12;
		EndCommandBrowseButton.Text = IntegrityGuard.rn(-1820129602);
		EndCommandBrowseButton.UseVisualStyleBackColor = true;
		EndCommandBrowseButton.Click += OnEndCommandBrowseClick;

		EndCommandTextBox.Location = new Point(39, 209);
		EndCommandTextBox.Name = IntegrityGuard.rn(-1820129980);
		EndCommandTextBox.Size = new Size(238, 20);
		EndCommandTextBox.TabIndex = 11;

		EndCommandLabel.AutoSize = true;
		EndCommandLabel.Location = new Point(15, 193);
		EndCommandLabel.Name = IntegrityGuard.rn(-1820129954);
		EndCommandLabel.Size = new Size(100, 13);
		EndCommandLabel.TabIndex = 10;
		EndCommandLabel.Text = IntegrityGuard.rn(-1820129943);

		ContrastOffCommandBrowseButton.Location = new Point(290, 170);
		ContrastOffCommandBrowseButton.Name = IntegrityGuard.rn(-1820130043);
		ContrastOffCommandBrowseButton.Size = new Size(27, 20);
		ContrastOffCommandBrowseButton.TabIndex = 9;
		ContrastOffCommandBrowseButton.Text = IntegrityGuard.rn(-1820129602);
		ContrastOffCommandBrowseButton.UseVisualStyleBackColor = true;
		ContrastOffCommandBrowseButton.Click += OnContrastOffCommandBrowseClick;

		ContrastOffCommandTextBox.Location = new Point(39, 170);
		ContrastOffCommandTextBox.Name = IntegrityGuard.rn(-1820130016);
		ContrastOffCommandTextBox.Size = new Size(238, 20);
		ContrastOffCommandTextBox.TabIndex = 8;

		ContrastOffCommandLabel.AutoSize = true;
		ContrastOffCommandLabel.Location = new Point(15, 154);
		ContrastOffCommandLabel.Name = IntegrityGuard.rn(-1820129986);
		ContrastOffCommandLabel.Size = new Size(181, 13);
		ContrastOffCommandLabel.TabIndex = 7;
		ContrastOffCommandLabel.Text = IntegrityGuard.rn(-1820129847);

		ContrastOnCommandBrowseButton.Location = new Point(290, 131);
		ContrastOnCommandBrowseButton.Name = IntegrityGuard.rn(-1820129802);
		ContrastOnCommandBrowseButton.Size = new Size(27, 20);
		ContrastOnCommandBrowseButton.TabIndex = 6;
		ContrastOnCommandBrowseButton.Text = IntegrityGuard.rn(-1820129602);
		ContrastOnCommandBrowseButton.UseVisualStyleBackColor = true;
		ContrastOnCommandBrowseButton.Click += OnContrastOnCommandBrowseClick;

		ContrastOnCommandTextBox.Location = new Point(41, 131);
		ContrastOnCommandTextBox.Name = IntegrityGuard.rn(-1820129902);
		ContrastOnCommandTextBox.Size = new Size(238, 20);
		ContrastOnCommandTextBox.TabIndex = 5;

		ContrastOnCommandLabel.AutoSize = true;
		ContrastOnCommandLabel.Location = new Point(15, 115);
		ContrastOnCommandLabel.Name = IntegrityGuard.rn(-1820116481);
		ContrastOnCommandLabel.Size = new Size(177, 13);
		ContrastOnCommandLabel.TabIndex = 4;
		ContrastOnCommandLabel.Text = IntegrityGuard.rn(-1820129879);

		StartCommandBrowseButton.Location = new Point(290, 91);
		StartCommandBrowseButton.Name = IntegrityGuard.rn(-1820130217);
		StartCommandBrowseButton.Size = new Size(27, 20);
		StartCommandBrowseButton.TabIndex = 3;
		StartCommandBrowseButton.Text = IntegrityGuard.rn(-1820129602);
		StartCommandBrowseButton.UseVisualStyleBackColor = true;
		StartCommandBrowseButton.Click += OnStartCommandBrowseClick;

		StartCommandTextBox.Location = new Point(39, 92);
		StartCommandTextBox.Name = IntegrityGuard.rn(-1820130196);
		StartCommandTextBox.Size = new Size(238, 20);
		StartCommandTextBox.TabIndex = 2;

		StartCommandLabel.AutoSize = true;
		StartCommandLabel.Location = new Point(15, 76);
		StartCommandLabel.Name = IntegrityGuard.rn(-1820130300);
		StartCommandLabel.Size = new Size(128, 13);
		StartCommandLabel.TabIndex = 1;
		StartCommandLabel.Text = IntegrityGuard.rn(-1820130281);

		DescriptionLabel.Location = new Point(15, 26);
		DescriptionLabel.Name = IntegrityGuard.rn(-1820130563);
		DescriptionLabel.Size = new Size(303, 36);
		DescriptionLabel.TabIndex = 0;
		DescriptionLabel.Text = IntegrityGuard.rn(-1820130251);

		LoggingGroupBox.Controls.Add(LoggingCheckBox);
		LoggingGroupBox.Controls.Add(LoggingPathLabel);
		LoggingGroupBox.Controls.Add(LoggingPathBrowseButton);
		LoggingGroupBox.Controls.Add(LoggingPathTextBox);
		LoggingGroupBox.Location = new Point(13, 100);
		LoggingGroupBox.Name = IntegrityGuard.rn(-1820130138);
		LoggingGroupBox.Size = new Size(338, 159);
		LoggingGroupBox.TabIndex = 52;
		LoggingGroupBox.TabStop = false;
		LoggingGroupBox.Text = IntegrityGuard.rn(-1820130122);

		LoggingCheckBox.AutoSize = true;
		LoggingCheckBox.Location = new Point(17, 27);
		LoggingCheckBox.Name = IntegrityGuard.rn(-1820128437);
		LoggingCheckBox.Size = new Size(100, 17);
		LoggingCheckBox.TabIndex = 14;
		LoggingCheckBox.Text = IntegrityGuard.rn(-1820128413);
		LoggingCheckBox.UseVisualStyleBackColor = true;

		LoggingPathLabel.AutoSize = true;
		LoggingPathLabel.Location = new Point(14, 66);
		LoggingPathLabel.Name = IntegrityGuard.rn(-1820128394);
		LoggingPathLabel.Size = new Size(111, 13);
		LoggingPathLabel.TabIndex = 6;
		LoggingPathLabel.Text = IntegrityGuard.rn(-1820128511);

		LoggingPathBrowseButton.Location = new Point(270, 81);
		LoggingPathBrowseButton.Name = IntegrityGuard.rn(-1820128477);
		LoggingPathBrowseButton.Size = new Size(27, 20);
		LoggingPathBrowseButton.TabIndex = 5;
		LoggingPathBrowseButton.Text = IntegrityGuard.rn(-1820129602);
		LoggingPathBrowseButton.UseVisualStyleBackColor = true;
		LoggingPathBrowseButton.Click += OnLoggingPathBrowseClick;

		LoggingPathTextBox.Location = new Point(19, 82);
		LoggingPathTextBox.Name = IntegrityGuard.rn(-1820128454);
		LoggingPathTextBox.ReadOnly = true;
		LoggingPathTextBox.Size = new Size(238, 20);
		LoggingPathTextBox.TabIndex = 4;

		AutoScaleDimensions = new SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		ClientSize = new Size(709, 347);
		Controls.Add(LoggingGroupBox);
		Controls.Add(TestCommandsGroupBox);
		Controls.Add(CaptureGroupBox);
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
		CaptureGroupBox.ResumeLayout(false);
		CaptureGroupBox.PerformLayout();
		((System.ComponentModel.ISupportInitialize)CaptureTimeoutNumericUpDown).EndInit();
		TestCommandsGroupBox.ResumeLayout(false);
		TestCommandsGroupBox.PerformLayout();
		LoggingGroupBox.ResumeLayout(false);
		LoggingGroupBox.PerformLayout();
		ResumeLayout(false);
	}
}
