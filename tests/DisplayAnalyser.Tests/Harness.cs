/*
 * Gives the UI tests two helpers. Meter runs the Python meter script as a child process with a
 * fibre file, a /dev/ttyUSB port name and a serial, and can freeze, resume or feed it. Analyser
 * opens frmMain with a fresh settings folder and reaches its private controls by field name
 * through reflection, to click them and read grid text. Tests create their Meters before clicking
 * btnConnect, since that is when the form looks for devices, and dispose them after disconnecting.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using display_analyser;
using Xunit;
using Tests;

namespace DisplayAnalyser.Tests
{
    /// <summary>
    /// The meter stand-in (stubs/meter.py) on a pty linked as /dev/ttyUSB&lt;n&gt;. Its input file
    /// describes the display: per fibre x, y, luminance, black and white luminance.
    /// </summary>
    public sealed class Meter : IDisposable
    {
        /// <summary>
        /// Found once, from the test binaries' folder, and used to locate stubs/meter.py.
        /// </summary>
        public static readonly string Root = FindRoot();
        public readonly string Port;
        private readonly Process process;

        /// <summary>
        /// number picks both the port /dev/ttyUSB&lt;number&gt; and the temp input file, so meters
        /// that exist at the same time need different numbers; the tests here each use their own.
        /// Each fibre string becomes one line of the input file.
        /// </summary>
        public Meter(int number, string serial, params string[] fibres)
        {
            Port = "/dev/ttyUSB" + number;
            string input = Path.Combine(Path.GetTempPath(), "display" + number + ".txt");
            File.WriteAllLines(input, fibres);
            // Standard input is redirected so Say can feed the script, and standard output so its
            // first line can be awaited.
            process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "meter.py") + "\" \"" + input + "\" --port " + Port + " --serial " + serial)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            // Blocks until the script prints its first line, so the constructor returns only once
            // the script is running and has written output.
            process.StandardOutput.ReadLine();
        }

        /// <summary>
        /// Sends a line to the port as unsolicited output of the device.
        /// </summary>
        public void Say(string line)
        {
            // Flush sends the line now rather than when the buffer fills.
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        /// <summary>
        /// Stops (false) or resumes (true) the device's answers.
        /// </summary>
        public void Answering(bool on)
        {
            // kill -STOP freezes the whole process with its port still open, so the form sees a
            // silent device; -CONT lets it carry on. WaitForExit makes the signal land before the
            // caller goes on.
            Process.Start("kill", (on ? "-CONT " : "-STOP ") + process.Id).WaitForExit();
        }

        public void Dispose()
        {
            // Resumes first, so a meter a test left stopped is ended and waited for in the same
            // way as a running one.
            Answering(true);
            process.Kill();
            process.WaitForExit();
            // Removes the port link named by Port.
            File.Delete(Port);
        }

        private static string FindRoot()
        {
            // Walks up one folder at a time from the base directory until one contains
            // stubs/meter.py. TrimEnd is needed because GetDirectoryName of "/a/bin/" gives
            // "/a/bin", while of "/a/bin" it gives "/a".
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "meter.py"))) dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            return dir;
        }
    }

    /// <summary>
    /// The main window as the program starts it, with its settings in a fresh folder.
    /// </summary>
    public static class Analyser
    {
        /// <summary>
        /// One fibre line in the meter's input format: the D65 white point x and y, luminance 250,
        /// black 0.20 and white 251.0 cd/m².
        /// </summary>
        public const string D65 = "0.3127 0.3290 250.0 0.20 251.0";

        /// <summary>
        /// The default text sets every key the form reads, with engineering format, logging and
        /// commands off and all three chart layers on. Pass null to leave the folder empty so the
        /// form writes its own defaults.
        /// </summary>
        public static frmMain Start(string config = "CaptureTimeout=1000\nDataFormat=Engineering\nLogging=0\nLogging_Path=\nCommandStart=0\nCommandStart_Path=\nCommandEnd=0\nCommandEnd_Path=\nCommand_UserConfirm=0\nCIEShowPlankianLocus=1\nCIEShowWavelengths=1\nCIEShowRefLines=1\n")
        {
            frmMain main = new frmMain();
            // AppData is set after the form is built but before Show, and the config is written
            // before Show, so the form reads it when shown. Each call gets a new folder, so no
            // test sees another's saved settings.
            Global.AppData = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "da-" + Guid.NewGuid().ToString("N"))).FullName;
            if (config != null) File.WriteAllText(Path.Combine(Global.AppData, "program_config.ini"), config);
            main.Show();
            // DoEvents runs the messages queued by Show before the test goes on.
            Application.DoEvents();
            return main;
        }

        public static void Click(Form main, string item)
        {
            // Controls are private instance fields looked up by field name; an unknown name makes
            // GetField return null and this line throw.
            object control = main.GetType().GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            // Tool strip items and buttons both have PerformClick but no shared type for it, hence
            // the two casts; any other control type throws InvalidCastException.
            if (control is ToolStripItem) ((ToolStripItem)control).PerformClick();
            else ((Button)control).PerformClick();
        }

        public static T Control<T>(Form main, string name)
        {
            return Reflect.Get<T>(main, name);
        }

        public static void Connect(frmMain main)
        {
            Click(main, "btnConnect");
            // btnDisconnect is visible after a connection, so a failed connect stops the test here
            // with the message not connected.
            Assert.True(Control<ToolStripButton>(main, "btnDisconnect").Visible, "not connected");
        }

        /// <summary>
        /// The grid's text for each fibre row (the columns shown).
        /// </summary>
        public static string[] Rows(Form main, string name = "dataGridView1")
        {
            DataGridView grid = Control<DataGridView>(main, name);
            // Cells of hidden columns are left out and values go through Convert.ToString, so a
            // null becomes an empty string. A row reads like 1|0.3|0.32|100 cd/m².
            return grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Where(c => c.OwningColumn.Visible).Select(c => Convert.ToString(c.Value)))).ToArray();
        }

        public static Dictionary<string, string> Results(Form main)
        {
            // Maps the first column's text to the second's, e.g. Homogenity to 33.3; a repeated
            // name would make ToDictionary throw.
            return Control<DataGridView>(main, "dataGridResults").Rows.Cast<DataGridViewRow>().ToDictionary(r => (string)r.Cells[0].Value, r => (string)r.Cells[1].Value);
        }
    }
}
