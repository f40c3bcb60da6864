/*
 * Runs MainForm2 through the same Analyser helpers as frmMain, with its settings folder held in
 * SharedState.AppData instead of Global. Start builds the form first and then points AppData at a
 * fresh temp folder, so the folder the constructor chose is replaced before the form is shown. One
 * test checks which folder the constructor picks when the system one can't be made. The other
 * starts measuring, imports a .DAD file into the table and writes a report from it.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using Tests;
using static DisplayAnalyser.Tests.Analyser;

namespace DisplayAnalyser.Tests
{
    /// <summary>
    /// The second copy's main window (MainForm2) through its own handlers, against the meter stand-in.
    /// </summary>
    public class MainForm2Tests
    {
        private static MainForm2 Start()
        {
            MainForm2 main = new MainForm2();
            SharedState.AppData = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mf2-" + Guid.NewGuid().ToString("N"))).FullName;
            main.Show();
            Application.DoEvents();
            return main;
        }

        [Fact]
        public void Start_FallsBackToTheUserFolderWhenTheSystemOneCannotBeMade()
        {
            // A file where the system folder goes makes creating it fail, as it does for a user
            // without rights there.
            string system = "/usr/local/SymeRio/display_analyzer", aside = system + "-aside";
            // XDG_CONFIG_HOME points at a fresh folder, so the expected fallback is that folder
            // plus SymeRio/display_analyzer.
            string config = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mf2-xdg-" + Guid.NewGuid().ToString("N"))).FullName;
            string xdg = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Directory.CreateDirectory(Path.GetDirectoryName(system));
            // Any real folder at the system path is moved aside and a plain file put in its place.
            // The finally block undoes both and restores the environment variable whatever the
            // assertions do.
            if (Directory.Exists(system)) Directory.Move(system, aside);
            File.WriteAllText(system, "");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            try
            {
                // Only constructing the form is needed, since the folder is chosen and created
                // there.
                Ui.Run(ui => new MainForm2().Dispose());
                Assert.Equal(Path.Combine(config, "SymeRio", "display_analyzer"), SharedState.AppData);
                Assert.True(Directory.Exists(SharedState.AppData));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", xdg);
                File.Delete(system);
                if (Directory.Exists(aside)) Directory.Move(aside, system);
            }
        }

        [Fact]
        public void ImportAndReport_ShowAndWriteEachSection()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "mf2-files-" + Guid.NewGuid().ToString("N"))).FullName;
            using (new Meter(84, "SN8401", D65, D65))
            {
                Ui.Run(ui =>
                {
                    string path = null;
                    ui.Answer = f => path != null && Ui.AnswerFileDialog(f, path);
                    MainForm2 main = Start();
                    Click(main, "playToolButton");
                    Assert.True(Control<ToolStripButton>(main, "stopToolButton").Visible, "not started");

                    path = Path.Combine(dir, "data.DAD");
                    // Two sections, each a header line and ;-separated rows ended by a blank line.
                    // The table joins them row by row, so the first row reads fibre 1, x 0.3, y
                    // 0.32, then 1, 2, 3.
                    File.WriteAllLines(path, new[] { "數據#2 (x,y,mu,v')", "0.3;0.32", "0.31;0.33", "", "色差資料", "1;2;3", "4;5;6", "" });
                    Click(main, "importButton");
                    Assert.Equal(new[] { "1|0.3|0.32|1|2|3", "2|0.31|0.33|4|5|6" }, Rows(main, "table"));

                    path = Path.Combine(dir, "report.xls");
                    Click(main, "plotMenu");
                    // The report writes each section as a header row and tab-separated values,
                    // with a blank line after each.
                    Assert.Equal(new[] { "數據#1 (x,y)\t#2 (mu,v')", "0.3\t0.32", "0.31\t0.33", "", "數據#2 (x,y,mu,v')\t#3 (wx,wy)", "1\t2\t3", "4\t5\t6", "" }, File.ReadAllLines(path));
                    Click(main, "stopToolButton");
                });
            }
        }
    }
}
