/*
 * Shows a light-gray test window with a centered gray "TEST WINDOW" label and two buttons. The
 * buttons are visible only while the form is active: one switches between a sizable window and a
 * borderless, topmost, maximized view, and the other closes the form. The current mode is read
 * back from the border style.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace display_analyser {
  public class frmContrastTester : Form {

    private IContainer components;
    private Button btnClose;
    private Button btnFullScreenOnOff;

    public frmContrastTester() {
      InitializeComponent();
    } 

    private void frmContrastTester_Load(object sender, EventArgs e) {
    }

    /// <summary>
    /// Draws on the paint event's Graphics, so the clear and label go through its clip and
    /// double buffer.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e) {
      base.OnPaint(e);
      // A disabled form keeps the base painting only and draws no label.
      if (this.Enabled) {
        Graphics G = e.Graphics;
        G.Clear(Color.LightGray);
        Font F = new Font("Arial", 24, FontStyle.Bold);
        SolidBrush DarkBrush = new SolidBrush(Color.Gray);
        // Centers the text: for a 297-pixel-wide client and a 200-pixel-wide string, x = 148.5 -
        // 100 = 48.5.
        G.DrawString("TEST WINDOW", F, DarkBrush, new PointF(((float)this.ClientRectangle.Width / 2) - G.MeasureString("TEST WINDOW", F).Width / 2, ((float)this.ClientRectangle.Height / 2) - G.MeasureString("TEST WINDOW", F).Height / 2));
        F.Dispose();
        DarkBrush.Dispose();
      }
    }

    private void frmContrastTester_Activated(object sender, EventArgs e) {
      btnFullScreenOnOff.Visible = true;
      btnClose.Visible = true;
    }

    /// <summary>
    /// Hiding the buttons on deactivation leaves only the label on screen once focus moves
    /// elsewhere.
    /// </summary>
    private void frmContrastTester_Deactivate(object sender, EventArgs e) {
      btnFullScreenOnOff.Visible = false;
      btnClose.Visible = false;
    }

    private void btnClose_Click(object sender, EventArgs e) {
      this.Close();
    }

    private void btnFullScreenOnOff_Click(object sender, EventArgs e) {
      // A border style of None marks full-screen mode, so each click flips the form into the other
      // mode.
      if (this.FormBorderStyle == FormBorderStyle.None) { 
        this.TopMost = false;
        this.FormBorderStyle = FormBorderStyle.Sizable; 
        this.WindowState = FormWindowState.Normal;
      } else {
        this.TopMost = true;
        this.FormBorderStyle = FormBorderStyle.None;
        this.WindowState = FormWindowState.Maximized;
      }
    }

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Both buttons start hidden and are anchored bottom-right, so they keep their distance from
    /// that corner when the form resizes.
    /// </summary>
    private void InitializeComponent() {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(frmContrastTester));
      this.btnClose = new Button();
      this.btnFullScreenOnOff = new Button();
      this.SuspendLayout();
      // 
      // btnClose
      // 
      this.btnClose.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      this.btnClose.Location = new Point(55, 192);
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new Size(201, 37);
      this.btnClose.TabIndex = 0;
      this.btnClose.Text = "CLOSE WINDOW";
      this.btnClose.UseVisualStyleBackColor = true;
      this.btnClose.Visible = false;
      this.btnClose.Click += new EventHandler(this.btnClose_Click);
      // 
      // btnFullScreenOnOff
      // 
      this.btnFullScreenOnOff.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
      this.btnFullScreenOnOff.Location = new Point(55, 149);
      this.btnFullScreenOnOff.Name = "btnFullScreenOnOff";
      this.btnFullScreenOnOff.Size = new Size(201, 37);
      this.btnFullScreenOnOff.TabIndex = 2;
      this.btnFullScreenOnOff.Text = "TOGGLE FULL SCREEN MODE";
      this.btnFullScreenOnOff.UseVisualStyleBackColor = true;
      this.btnFullScreenOnOff.Visible = false;
      this.btnFullScreenOnOff.Click += new EventHandler(this.btnFullScreenOnOff_Click);
      // 
      // frmContrastTester
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.BackColor = Color.LightGray;
      this.ClientSize = new Size(297, 298);
      this.Controls.Add(this.btnFullScreenOnOff);
      this.Controls.Add(this.btnClose);
      this.DoubleBuffered = true;
      this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
      this.MaximizeBox = false;
      this.Name = "frmContrastTester";
      this.StartPosition = FormStartPosition.CenterScreen;
      this.Text = "Contrast Tester";
      this.Activated += new EventHandler(this.frmContrastTester_Activated);
      this.Deactivate += new EventHandler(this.frmContrastTester_Deactivate);
      this.Load += new EventHandler(this.frmContrastTester_Load);
      this.ResumeLayout(false);
    }
  }
}
