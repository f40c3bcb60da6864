using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Displays a window with centered text, and shows buttons for closing and toggling FullScreen mode while this window is active.
/// </summary>
public sealed class MainForm : Form
{
	System.ComponentModel.IContainer components = null;
	Button ExitButton;
	Button FullScreenButton;

	/// <summary>
	/// Default constructor.
	/// </summary>
	public MainForm() => InitializeComponent();

	// Event handler method for the Load event.
	void OnLoad(object sender, EventArgs e)
	{ }

	/// <summary>
	/// Clears the window and draws centered text if the window is enabled.
	/// </summary>
	/// <param name="e">PaintEventArgs that contains the event data.</param>
	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		// Custom drawing happens only while the form is enabled. A disabled window keeps what base
		// painting left, the LightGray BackColor.
		if (Enabled == true)
		{
			var graphics = e.Graphics;
			graphics.Clear(Color.LightGray);
			var font = new Font(IntegrityGuard.rn(-1820122297), 24, FontStyle.Bold);
			var brush = new SolidBrush(Color.Gray);
			// The text is centred on the client area. For example, with a 297x298 client and text
			// measuring 120x30, it starts at (148.5-60, 149-15) = (88.5, 134).
			graphics.DrawString(IntegrityGuard.rn(-1820121285), font, brush, new PointF((ClientRectangle.Width / 2f) - (graphics.MeasureString(IntegrityGuard.rn(-1820121285), font).Width / 2f), (ClientRectangle.Height / 2f) - graphics.MeasureString(IntegrityGuard.rn(-1820121285), font).Height / 2f));
			font.Dispose();
			brush.Dispose();
		}
	}

	// Event handler that shows the buttons when this window is activated.
	void OnActivated(object sender, EventArgs e)
	{
		// Both buttons start hidden in InitializeComponent and are visible only while this window
		// is active.
		ExitButton.Visible = true;
		FullScreenButton.Visible = true;
	}

	// Event handler that hides the buttons when this window loses activation.
	void OnDeactivate(object sender, EventArgs e) { ExitButton.Visible = false; FullScreenButton.Visible = false; }

	// Event handler that closes the entire form.
	void OnExitClick(object sender, EventArgs e) => Close();

	// Event handler that toggles FullScreen mode.
	void OnFullScreenClick(object sender, EventArgs e)
	{
		// The border style doubles as the full-screen flag; no other field records the mode. Each
		// branch restores or sets all three properties together.
		if (FormBorderStyle == FormBorderStyle.None)
		{
			TopMost = false;
			FormBorderStyle = FormBorderStyle.Sizable;
			WindowState = FormWindowState.Normal;
		}
		else
		{
			TopMost = true;
			FormBorderStyle = FormBorderStyle.None;
			WindowState = FormWindowState.Maximized;
		}
	}

	/// <summary>
	/// Releases the unmanaged resources used by the MainForm control and its child controls and optionally releases the managed resources.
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
		var resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
		ExitButton = new Button();
		FullScreenButton = new Button();
		SuspendLayout();
		ExitButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		ExitButton.Location = new Point(55, 192);
		ExitButton.Name = IntegrityGuard.rn(-1820121143);
		ExitButton.Size = new Size(201, 37);
		ExitButton.TabIndex = 0;
		ExitButton.Text = IntegrityGuard.rn(-1820121126);
		ExitButton.UseVisualStyleBackColor = true;
		ExitButton.Visible = false;
		ExitButton.Click += OnExitClick;
		FullScreenButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		FullScreenButton.Location = new Point(55, 149);
		FullScreenButton.Name = IntegrityGuard.rn(-1820121105);
		FullScreenButton.Size = new Size(201, 37);
		FullScreenButton.TabIndex = 2;
		FullScreenButton.Text = IntegrityGuard.rn(-1820121210);
		FullScreenButton.UseVisualStyleBackColor = true;
		FullScreenButton.Visible = false;
		FullScreenButton.Click += OnFullScreenClick;
		AutoScaleDimensions = new SizeF(6F, 13F);
		AutoScaleMode = AutoScaleMode.Font;
		BackColor = Color.LightGray;
		ClientSize = new Size(297, 298);
		Controls.Add(FullScreenButton);
		Controls.Add(ExitButton);
		DoubleBuffered = true;
		Icon = (Icon)resources.GetObject(IntegrityGuard.rn(-1820121184));
		MaximizeBox = false;
		Name = IntegrityGuard.rn(-1820121161);
		StartPosition = FormStartPosition.CenterScreen;
		Text = IntegrityGuard.rn(-1820121521);
		Activated += OnActivated;
		Deactivate += OnDeactivate;
		Load += OnLoad;
		ResumeLayout(false);
	}
}
