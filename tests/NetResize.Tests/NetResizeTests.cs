/*
 * Exercises the NetResize component through `Host`, a 400×300 form whose controls, grid and tool
 * strip are added between `BeginInit` and `EndInit`. Each test builds and shows a `Host` inside
 * `Ui.Run`, changes the client size, then checks bounds, font sizes, grid column widths, events or
 * restore results. Expected values follow from the ratio of the new client size to 400×300, not to
 * the previous size. `Ui.Run` runs each body on an STA thread and disposes every open form
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Brarevia.NetResize;
using Tests;
using Xunit;

namespace NetResize.Tests
{
    /// <summary>
    /// A form with the component, set up as the designer sets it up.
    /// </summary>
    public sealed class Host : Form
    {
        public readonly Brarevia.NetResize.NetResize Resizer = new Brarevia.NetResize.NetResize();
        public readonly Button Button = new Button { Bounds = new Rectangle(10, 40, 100, 30), Text = "Button" };
        public readonly Label Label = new Label { Bounds = new Rectangle(10, 80, 100, 20), Text = "Label" };
        public readonly Panel Panel = new Panel { Bounds = new Rectangle(200, 40, 180, 100) };
        public readonly Button Inner = new Button { Bounds = new Rectangle(10, 10, 60, 30) };
        public readonly DataGridView Grid = new DataGridView { Bounds = new Rectangle(10, 150, 370, 140) };
        public readonly ToolStrip Strip = new ToolStrip();
        public readonly ToolStripButton StripButton = new ToolStripButton("Tool") { Font = new Font("Arial", 9f) };

        /// <summary>
        /// The optional setup callback runs after the controls are added and before `EndInit`, as
        /// designer code sets extender properties, so settings such as `LockMinimumSize` or
        /// `SetResizeControl` are in place when initialization ends.
        /// </summary>
        public Host(Action<Brarevia.NetResize.NetResize, Host> setup = null)
        {
            ((ISupportInitialize)Resizer).BeginInit();
            SuspendLayout();
            Resizer.ParentForm = this;
            Panel.Controls.Add(Inner);
            Grid.Columns.Add("colA", "A");
            Grid.Columns.Add("colB", "B");
            Strip.Items.Add(StripButton);
            Controls.AddRange(new Control[] { Strip, Button, Label, Panel, Grid });
            // Turning off the form's own auto-scaling means expected bounds depend only on the
            // client-size ratios.
            AutoScaleMode = AutoScaleMode.None;
            StartPosition = FormStartPosition.Manual;
            Location = new Point(40, 40);
            ClientSize = new Size(400, 300);
            // A unique title lets the minimized test find this window by name with `xprop`.
            Text = "host " + Guid.NewGuid().ToString("N");
            if (setup != null) setup(Resizer, this);
            ((ISupportInitialize)Resizer).EndInit();
            ResumeLayout(false);
        }

        public static Host Shown(Action<Brarevia.NetResize.NetResize, Host> setup = null)
        {
            Host host = new Host(setup);
            host.Show();
            // Pumps the messages from showing the form before a test reads any value.
            Application.DoEvents();
            return host;
        }

        public void ResizeClient(int width, int height)
        {
            ClientSize = new Size(width, height);
            // Processes the resize messages so the component has acted before the caller asserts.
            Application.DoEvents();
        }

        public int GridColumnsWidth()
        {
            return Grid.Columns.Cast<DataGridViewColumn>().Sum(c => c.Width);
        }

        /// <summary>
        /// Width left for columns: client width minus the row header and two borders; the grid
        /// tests expect the visible column widths to add up to this.
        /// </summary>
        public int GridSpace()
        {
            return Grid.ClientSize.Width - Grid.RowHeadersWidth - SystemInformation.BorderSize.Width * 2;
        }
    }

    public class NetResizeTests
    {
        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        /// <summary>
        /// `GetWindowLong` with the extended-style index (-20) reads a window's extended styles;
        /// the flag is the Win32 composited style.
        /// </summary>
        private const int GWL_EXSTYLE = -20, WS_EX_COMPOSITED = 0x02000000;

        [Fact]
        public void Resize_ScalesBoundsFontsGridAndToolStrip()
        {
            Ui.Run(ui =>
            {
                Host host = Host.Shown();
                float font = host.Button.Font.Size;
                // From 400×300 to 800×600 both ratios are 2, so the button at (10,40,100,30)
                // becomes (20,80,200,60), and the tool-strip font goes from 9 to 18.
                host.ResizeClient(800, 600);
                Assert.Equal(new Rectangle(20, 80, 200, 60), host.Button.Bounds);
                Assert.Equal(new Rectangle(400, 80, 360, 200), host.Panel.Bounds);
                Assert.Equal(new Rectangle(20, 20, 120, 60), host.Inner.Bounds);
                Assert.Equal(Math.Round(font * 2, 2), host.Button.Font.Size, 2);
                Assert.Equal(18f, host.StripButton.Font.Size, 2);
                Assert.Equal(host.GridSpace(), host.GridColumnsWidth());

                // Narrower: the width ratio moves and sizes, the smaller ratio scales the fonts.
                host.ResizeClient(200, 300);
                Assert.Equal(new Rectangle(5, 40, 50, 30), host.Button.Bounds);
                Assert.Equal(Math.Round(font * 0.5, 2), host.Button.Font.Size, 2);
                Assert.Equal(4.5f, host.StripButton.Font.Size, 2);
                Assert.Equal(host.GridSpace(), host.GridColumnsWidth());
            });
        }

        [Fact]
        public void ExtenderSettings_KeepSizeChildrenOrFont()
        {
            Ui.Run(ui =>
            {
                Host host = Host.Shown((r, h) =>
                {
                    r.SetResizeControl(h.Label, false);
                    r.SetResizeChildren(h.Panel, false);
                    r.SetResizeFont(h.Button, false);
                });
                float font = host.Button.Font.Size;
                host.ResizeClient(800, 600);
                // The label is not resized at all and keeps its initial bounds.
                Assert.Equal(new Rectangle(10, 80, 100, 20), host.Label.Bounds);
                Assert.Equal(new Rectangle(400, 80, 360, 200), host.Panel.Bounds);
                // The panel itself is scaled, but with child resizing off its inner button stays
                // at (10,10,60,30).
                Assert.Equal(new Rectangle(10, 10, 60, 30), host.Inner.Bounds);
                Assert.Equal(new Rectangle(20, 80, 200, 60), host.Button.Bounds);
                // The button is scaled by 2 while its font keeps its size.
                Assert.Equal(font, host.Button.Font.Size);
            });
        }

        [Fact]
        public void AdvancedAndExtendedModes_ResizeTheSameWay()
        {
            Ui.Run(ui =>
            {
                Host advanced = Host.Shown((r, h) => r.ResizeMode = Brarevia.NetResize.NetResize.ResizeModeEnum.rmAdvanced);
                advanced.ResizeClient(600, 450);
                // 600×450 over 400×300 is a ratio of 1.5, so (10,40,100,30) becomes
                // (15,60,150,45).
                Assert.Equal(new Rectangle(15, 60, 150, 45), advanced.Button.Bounds);

                Host extended = Host.Shown((r, h) => r.ResizeMode = Brarevia.NetResize.NetResize.ResizeModeEnum.rmExtended);
                int styleDuringResize = 0;
                // Samples the button's extended style inside the resize cycle, before the
                // component's last event has fired.
                extended.Resizer.AfterFormResizing += (s, e) => styleDuringResize = GetWindowLong(extended.Button.Handle, GWL_EXSTYLE);
                extended.ResizeClient(600, 450);
                Assert.Equal(new Rectangle(15, 60, 150, 45), extended.Button.Bounds);
                Assert.Equal(WS_EX_COMPOSITED, styleDuringResize & WS_EX_COMPOSITED);
                // In extended mode the composited style is set while resizing and removed again
                // once the cycle has finished.
                Assert.Equal(0, GetWindowLong(extended.Button.Handle, GWL_EXSTYLE) & WS_EX_COMPOSITED);
            });
        }

        [Fact]
        public void Events_FireAroundEachResize_RefreshForcesOne_DisabledStops()
        {
            Ui.Run(ui =>
            {
                Host host = Host.Shown();
                var fired = new List<string>();
                host.Resizer.BeforeFormResize += (s, e) => fired.Add("BeforeFormResize");
                host.Resizer.BeforeFormResizing += (s, e) => fired.Add("BeforeFormResizing");
                host.Resizer.AfterFormResizing += (s, e) => fired.Add("AfterFormResizing");
                host.Resizer.AfterFormResize += (s, e) => fired.Add("AfterFormResize");
                string[] cycle = { "BeforeFormResize", "BeforeFormResizing", "AfterFormResizing", "AfterFormResize" };

                host.ResizeClient(600, 450);
                Assert.Equal(cycle, fired);
                fired.Clear();
                // `Refresh` runs a full event cycle although the client size has not changed.
                host.Resizer.Refresh();
                Assert.Equal(cycle, fired);

                fired.Clear();
                host.Resizer.Enabled = false;
                host.ResizeClient(800, 600);
                Assert.Empty(fired);
                // With the component disabled no events fire, and the button keeps the bounds from
                // the 600×450 resize.
                Assert.Equal(new Rectangle(15, 60, 150, 45), host.Button.Bounds);
            });
        }

        [Fact]
        public void FormRestoreAndLayoutRestore_PutFormAndControlsBack()
        {
            Ui.Run(ui =>
            {
                Host host = Host.Shown();
                Size saved = host.Size;
                Rectangle button = host.Button.Bounds;
                Font font = host.Button.Font;

                host.Location = new Point(300, 200);
                host.ResizeClient(517, 333);
                // `FormRestore` puts back both the saved size and the (40,40) location set in the
                // constructor.
                host.Resizer.FormRestore();
                Application.DoEvents();
                Assert.Equal(saved, host.Size);
                Assert.Equal(new Point(40, 40), host.Location);

                host.Resizer.RestoreSizeOnly = true;
                host.Location = new Point(300, 200);
                host.ResizeClient(517, 333);
                // With `RestoreSizeOnly` set, `LayoutRestore` returns the size, bounds and font
                // but leaves the moved location in place.
                host.Resizer.LayoutRestore();
                Application.DoEvents();
                Assert.Equal(saved, host.Size);
                Assert.Equal(new Point(300, 200), host.Location);
                Assert.Equal(button, host.Button.Bounds);
                Assert.Equal(font, host.Button.Font);

                // The form's minimum size, which the window manager enforces, is the saved size.
                Host locked = Host.Shown((r, h) => r.LockMinimumSize = true);
                Assert.Equal(locked.Size, locked.MinimumSize);
                // Without the setting, the minimum size is not changed.
                Assert.Equal(Size.Empty, host.MinimumSize);
            });
        }

        [Fact]
        public void ShowForm_ShowsMdiChildAndPlainForm()
        {
            Ui.Run(ui =>
            {
                Form parent = new Form { IsMdiContainer = true, ClientSize = new Size(500, 400) };
                parent.Show();
                Form child = new Form { MdiParent = parent };
                Brarevia.NetResize.NetResize.ShowForm(child);
                Assert.True(child.IsMdiChild && child.Visible);

                Form plain = new Form();
                Brarevia.NetResize.NetResize.ShowForm(plain);
                Assert.True(plain.Visible);
            });
        }

        [Fact]
        public void AboutBox_OpensAndCloses()
        {
            Ui.Run(ui =>
            {
                // Handles only the about box, clicking the button held by its non-public
                // `OkButton` property; returning true makes the timer mark the form as answered.
                ui.Answer = f =>
                {
                    if (f.GetType().Name != "AboutBox") return false;
                    ((Button)f.GetType().GetProperty("OkButton", BindingFlags()).GetValue(f)).PerformClick();
                    return true;
                };
                new Brarevia.NetResize.NetResize().ShowAbout();
                // `Seen` records only modal forms, as the title, ": " and the type name when there
                // is no `msgbox_text` field; the entry must equal this string exactly.
                Assert.Contains(": AboutBox", ui.Seen);
            });
        }

        private static System.Reflection.BindingFlags BindingFlags()
        {
            return System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
        }

        [Fact]
        public void GridColumns_RemainderGoesToLastColumn_SingleColumnTakesAll()
        {
            Ui.Run(ui =>
            {
                // Column fitting is turned off so only the direct calls below set the widths; the
                // two boolean arguments are passed as they stand.
                Host host = Host.Shown((r, h) => r.FitGridColumns = false);
                DataGridView grid = host.Grid;
                grid.Columns.Add("colC", "C");
                foreach (DataGridViewColumn column in grid.Columns) column.Width = 100;
                // Sizes the grid so that the space for columns is 358.
                grid.ClientSize = new Size(358 + grid.RowHeadersWidth + SystemInformation.BorderSize.Width * 2, grid.ClientSize.Height);
                Reflect.Call(host.Resizer, "ResizeDataGridColumns", grid, false, false);
                // 358 / 3 is 119 with 1 left over, which goes to the last column.
                Assert.Equal(new[] { 119, 119, 120 }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Width));

                grid.Columns[1].Visible = false;
                grid.Columns[2].Visible = false;
                Reflect.Call(host.Resizer, "ResizeDataGridColumns", grid, false, false);
                // With one visible column left, it takes the whole 358.
                Assert.Equal(358, grid.Columns[0].Width);
            });
        }

        [Fact]
        public void MinimizedForm_IsNotResized()
        {
            Ui.Run(ui =>
            {
                Host host = Host.Shown();
                var fired = new List<string>();
                host.Resizer.BeforeFormResize += (s, e) => fired.Add("BeforeFormResize");
                // With no window manager, the window is marked minimized as one would mark it.
                Process.Start("xprop", "-name \"" + host.Text + "\" -f _NET_WM_STATE 32a -set _NET_WM_STATE _NET_WM_STATE_HIDDEN").WaitForExit();
                // Pumps messages until WinForms reports the window as minimized, failing after the
                // default 5 seconds.
                Assert.True(Ui.WaitFor(() => host.WindowState == FormWindowState.Minimized));
                host.Resizer.Refresh();
                // A minimized form is skipped, so even a forced `Refresh` raises no events.
                Assert.Empty(fired);
            });
        }

        [Fact]
        public void ZeroOriginalHeight_GivesZeroRatioAndKeepsFonts()
        {
            Ui.Run(ui =>
            {
                Host host = new Host();
                // The height is set to 0 before showing, so the height ratio comes out as 0.
                host.ClientSize = new Size(400, 0);
                host.Show();
                Application.DoEvents();
                float font = host.Button.Font.Size;
                host.ResizeClient(800, 300);
                // The width ratio 2 still applies while every vertical value becomes 0, and the
                // font is left unscaled rather than shrunk to zero.
                Assert.Equal(new Rectangle(20, 0, 200, 0), host.Button.Bounds);
                Assert.Equal(font, host.Button.Font.Size);
            });
        }
    }
}
