using System;
using System.Drawing;
using System.Windows.Forms;
using Brarevia.NetResize;

namespace ResizeExample
{
    /// <summary>
    /// A host form for the NetResize component, set up as the designer sets it up: resize the
    /// window and its controls follow.
    /// </summary>
    public class ExampleForm : Form
    {
        private System.ComponentModel.IContainer components = new System.ComponentModel.Container();
        private NetResize netResize1;
        private ToolStrip toolStrip1;
        private ToolStripButton toolButton1;
        private Label label1;
        private TextBox textBox1;
        private Button button1;
        private DataGridView dataGridView1;

        public ExampleForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            netResize1 = new NetResize(components);
            toolStrip1 = new ToolStrip();
            toolButton1 = new ToolStripButton();
            label1 = new Label();
            textBox1 = new TextBox();
            button1 = new Button();
            dataGridView1 = new DataGridView();
            ((System.ComponentModel.ISupportInitialize)netResize1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)dataGridView1).BeginInit();
            SuspendLayout();
            netResize1.ParentForm = this;
            toolButton1.Font = new Font("Arial", 9f);
            toolButton1.Text = "About";
            toolButton1.Click += (sender, e) => netResize1.ShowAbout();
            toolStrip1.Items.Add(toolButton1);
            label1.Location = new Point(12, 40);
            label1.Size = new Size(80, 20);
            label1.Text = "Name:";
            textBox1.Location = new Point(100, 38);
            textBox1.Size = new Size(200, 20);
            button1.Location = new Point(312, 36);
            button1.Size = new Size(80, 24);
            button1.Text = "Add";
            button1.Click += (sender, e) => dataGridView1.Rows.Add(textBox1.Text, DateTime.Now.ToShortTimeString());
            dataGridView1.Location = new Point(12, 72);
            dataGridView1.Size = new Size(380, 180);
            dataGridView1.Columns.Add("colName", "Name");
            dataGridView1.Columns.Add("colTime", "Added");
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(404, 264);
            Controls.AddRange(new Control[] { toolStrip1, label1, textBox1, button1, dataGridView1 });
            Text = "NetResize example";
            netResize1.SetResizeFont(button1, false);
            ((System.ComponentModel.ISupportInitialize)dataGridView1).EndInit();
            ((System.ComponentModel.ISupportInitialize)netResize1).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Windows Forms needs the UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles must be turned on before the first control is created, so this has to
            // come before the form is constructed.
            Application.EnableVisualStyles();
            Application.Run(new ExampleForm());
        }
    }
}
