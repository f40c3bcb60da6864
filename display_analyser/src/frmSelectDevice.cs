/*
 * Builds the device dialog in code; the caller fills it through AddDevToList, and OK, Enter or a
 * double click stores the selected row in Global.FormResponse and closes it with DialogResult.OK,
 * while Cancel or Escape closes it leaving FormResponse unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace display_analyser
{
    /// <summary>
    /// Lets the user pick one of the devices found. OK stores the chosen index in
    /// Global.FormResponse.
    /// </summary>
    public class frmSelectDevice : Form
    {
        private ListBox lstDevices;
        private Button btnOK;
        private Button btnCancel;

        public frmSelectDevice()
        {
            lstDevices = new ListBox();
            lstDevices.Location = new Point(12, 12);
            lstDevices.Size = new Size(276, 120);
            lstDevices.DoubleClick += btnOK_Click;
            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.Location = new Point(132, 140);
            btnOK.Click += btnOK_Click;
            btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.Location = new Point(213, 140);
            // On a dialog shown modally, this alone closes it with Cancel.
            btnCancel.DialogResult = DialogResult.Cancel;
            this.Controls.AddRange(new Control[] { lstDevices, btnOK, btnCancel });
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.ClientSize = new Size(300, 175);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select device";
        }

        public void AddDevToList(string Device)
        {
            lstDevices.Items.Add(Device);
            // Only the first row added is selected, so OK without a click picks index 0; rows keep
            // the order of the calls.
            if (lstDevices.SelectedIndex == -1) lstDevices.SelectedIndex = 0;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // -1 when no row was ever added.
            Global.FormResponse = lstDevices.SelectedIndex;
            this.DialogResult = DialogResult.OK;
        }
    }
}
