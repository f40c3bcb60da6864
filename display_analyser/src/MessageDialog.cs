using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Provides a class that displays a message box-style form with a message, details, and a close button to the user.
/// </summary>
internal sealed class MessageDialog
{
	System.Windows.Forms.Form form = null;
	/// <summary>
	/// The client width: text wraps at width - 40 and the button is centred on width / 2.
	/// </summary>
	readonly int width;
	readonly string caption = string.Empty;
	readonly string message = string.Empty;
	readonly string details = string.Empty;

	/// <summary>
	/// Default constructor that specifies the caption, message, and details of a custom message box.
	///</summary>
	public MessageDialog(int width, string caption, string message, string details)
	{
		this.caption = caption;
		this.message = message;
		this.details = details;
		form = new System.Windows.Forms.Form();
		form.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		form.Paint += new PaintEventHandler(OnDialogPaint);
		this.width = width;
	}

	// Draws the message and details, and adds the close button on the first paint.
	bool buttons = true;
	protected void OnDialogPaint(object sender, PaintEventArgs e)
	{
		int pos = 20;
		Graphics g = form.CreateGraphics();
		g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAliasGridFit;
		System.Drawing.Font f = form.Font;
		var brush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.ControlText);
		SizeF size = g.MeasureString(message, f, width - 40);
		g.DrawString(message, f, brush, new RectangleF(20, pos, width - 40, (int)size.Height));
		// pos is the next free y, with a 10-pixel gap after each block. For example, with width
		// 400, a 30-high message and a 45-high details block, the details start at 60, the button
		// at 115, and the client area becomes 400x161.
		pos += ((int)size.Height) + 10;
		f = new Font(IntegrityGuard.rn(-1820122886), form.Font.Size, FontStyle.Regular);
		size = g.MeasureString(details, f, width - 40);
		g.DrawString(details, f, brush, new RectangleF(20, pos, width - 40, (int)size.Height));
		pos += ((int)size.Height) + 10;
		// Setting ClientSize and adding a control cause further paints. The flag makes the button
		// and size get set only once, and later paints only redraw the text.
		if (buttons == true)
		{
			var closeButton = new Button();
			closeButton.Font = form.Font;
			closeButton.Size = new Size(50, 26);
			closeButton.Location = new Point((width / 2) - (closeButton.Width / 2), pos);
			closeButton.Text = IntegrityGuard.rn(-1820123000);
			closeButton.Visible = true;
			// ShowDialog removes the control box, so this button, or Enter through AcceptButton,
			// closes the dialog with OK.
			closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			pos = closeButton.Top + closeButton.Height + 20;
			closeButton.Focus();
			form.Text = caption;
			form.ClientSize = new Size(width, pos);
			form.Controls.Add(closeButton);
			form.AcceptButton = closeButton;
			buttons = false;
		}
		g.Dispose();
		f.Dispose();
		brush.Dispose();
	}

	/// <summary>
	/// Displays a modal dialog box centered on its parent.
	/// </summary>
	/// <param name="parent">Any object that holds a win32 handle that can own this message box.</param>
	/// <returns>DialogResult value.</returns>
	public DialogResult ShowDialog(IWin32Window parent)
	{
		// Window chrome is fixed here rather than in the constructor. The form is disposed once
		// the dialog closes, so it is shown once.
		form.ShowInTaskbar = false;
		form.MinimizeBox = false;
		form.MaximizeBox = false;
		form.ControlBox = false;
		form.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		form.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
		DialogResult result = form.ShowDialog(parent);
		form.Dispose();
		return result;
	}

	/// <summary>
	/// Gets the background color for the form.
	/// </summary>
	public Color GetBackColor()
	{
		return form.BackColor;
	}

	/// <summary>
	/// Sets the background color for the form.
	/// </summary>
	public void SetBackColor(Color value)
	{
		form.BackColor = value;
	}

	/// <summary>
	/// Gets the default font of the Form.
	/// </summary>
	public Font GetFont()
	{
		return form.Font;
	}

	/// <summary>
	/// Sets the default font of the Form.
	/// </summary>
	public void SetFont(Font value)
	{
		form.Font = value;
	}
}
