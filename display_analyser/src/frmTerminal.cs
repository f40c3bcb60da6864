using System;
using System.Drawing;
using System.Windows.Forms;

namespace display_analyser
{
    /// <summary>
    /// Shows the raw output of the device. Closing it tells the owner, so its toolbar button
    /// unchecks.
    /// </summary>
    public class frmTerminal : Form
    {
        private TextBox txtTerminal;

        public frmTerminal(frmMain owner) : this(owner.Terminal_Close)
        {
        }

        protected frmTerminal(Action OnClose)
        {
            txtTerminal = new TextBox();
            txtTerminal.Multiline = true;
            txtTerminal.ReadOnly = true;
            txtTerminal.ScrollBars = ScrollBars.Vertical;
            txtTerminal.Dock = DockStyle.Fill;
            txtTerminal.BackColor = Color.Black;
            txtTerminal.ForeColor = Color.Lime;
            txtTerminal.Font = new Font(FontFamily.GenericMonospace, 9);
            this.Controls.Add(txtTerminal);
            this.ClientSize = new Size(400, 560);
            this.ShowInTaskbar = false;
            this.Text = "Terminal";
            this.FormClosed += (sender, e) => OnClose();
        }

        /// <summary>
        /// Appends text; with NewLine a line break follows it unless it already ends one.
        /// </summary>
        public void AddLineToTerminal(string Text, bool NewLine)
        {
            txtTerminal.AppendText(Text);
            if (NewLine && !Text.EndsWith("\n")) txtTerminal.AppendText(Environment.NewLine);
        }
    }
}
