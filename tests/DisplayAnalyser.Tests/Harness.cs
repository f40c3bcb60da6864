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

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DisplayAnalyser.Tests
{
    /// <summary>
    /// Runs a test body on its own STA thread while a timer answers the modal windows it opens,
    /// as a user would: message boxes get OK unless the test's Answer handles them.
    /// </summary>
    public sealed class Ui
    {
        public readonly List<string> Seen = new List<string>();
        public Func<Form, bool> Answer;
        private readonly HashSet<Form> answered = new HashSet<Form>();
        private readonly HashSet<Form> shown = new HashSet<Form>();

        public static void Run(Action<Ui> body)
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                Ui ui = new Ui();
                using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    timer.Tick += (s, e) => ui.Tick();
                    timer.Start();
                    try { body(ui); }
                    catch (Exception ex) { failure = ex; }
                    finally
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Dispose();
                    }
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null) throw new Exception(failure.Message, failure);
        }

        private void Tick()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || answered.Contains(f) || !(f.Modal || Answer != null)) continue;
                // A window is answered from the tick after it first shows, once it has painted.
                if (shown.Add(f)) continue;
                FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (f.Modal) Seen.Add(f.Text + ": " + (text != null ? text.GetValue(f) : f.GetType().Name));
                if (Answer != null && Answer(f)) answered.Add(f);
                else if (f.Modal) { answered.Add(f); f.DialogResult = DialogResult.OK; }
            }
        }

        /// <summary>
        /// Pumps messages until the condition holds or the time runs out.
        /// </summary>
        public static bool WaitFor(Func<bool> condition, int timeoutMs = 5000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < timeoutMs)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return condition();
        }

        /// <summary>
        /// Types a path into an open or save file dialog and confirms it.
        /// </summary>
        public static bool AnswerFileDialog(Form f, string path)
        {
            Button confirm = f.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Save" || b.Text == "Open");
            if (confirm == null) return false;
            f.Controls.OfType<ComboBox>().First(c => !c.Text.Contains("(")).Text = path;
            confirm.PerformClick();
            return true;
        }
    }

    public static class Reflect
    {
        private const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, Any).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, Any).Invoke(target, args);
        }
    }

    /// <summary>
    /// The meter stand-in (stubs/meter.py) on a pty linked as /dev/ttyUSB&lt;n&gt;. Its input file
    /// describes the display: per fibre x, y, luminance, black and white luminance.
    /// </summary>
    public sealed class Meter : IDisposable
    {
        public static readonly string Root = FindRoot();
        public readonly string Port;
        private readonly Process process;

        public Meter(int number, string serial, params string[] fibres)
        {
            Port = "/dev/ttyUSB" + number;
            string input = Path.Combine(Path.GetTempPath(), "display" + number + ".txt");
            File.WriteAllLines(input, fibres);
            process = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(Root, "stubs", "meter.py") + "\" \"" + input + "\" --port " + Port + " --serial " + serial)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            process.StandardOutput.ReadLine();
        }

        /// <summary>
        /// Sends a line to the port as unsolicited output of the device.
        /// </summary>
        public void Say(string line)
        {
            process.StandardInput.WriteLine(line);
            process.StandardInput.Flush();
        }

        /// <summary>
        /// Stops (false) or resumes (true) the device's answers.
        /// </summary>
        public void Answering(bool on)
        {
            Process.Start("kill", (on ? "-CONT " : "-STOP ") + process.Id).WaitForExit();
        }

        public void Dispose()
        {
            Answering(true);
            process.Kill();
            process.WaitForExit();
            File.Delete(Port);
        }

        private static string FindRoot()
        {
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
        public const string D65 = "0.3127 0.3290 250.0 0.20 251.0";

        public static frmMain Start(string config = "CaptureTimeout=1000\nDataFormat=Engineering\nLogging=0\nLogging_Path=\nCommandStart=0\nCommandStart_Path=\nCommandEnd=0\nCommandEnd_Path=\nCommand_UserConfirm=0\nCIEShowPlankianLocus=1\nCIEShowWavelengths=1\nCIEShowRefLines=1\n")
        {
            frmMain main = new frmMain();
            Global.AppData = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "da-" + Guid.NewGuid().ToString("N"))).FullName;
            if (config != null) File.WriteAllText(Path.Combine(Global.AppData, "program_config.ini"), config);
            main.Show();
            Application.DoEvents();
            return main;
        }

        public static void Click(Form main, string item)
        {
            object control = main.GetType().GetField(item, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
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
            Assert.True(Control<ToolStripButton>(main, "btnDisconnect").Visible, "not connected");
        }

        /// <summary>
        /// The grid's text for each fibre row (the columns shown).
        /// </summary>
        public static string[] Rows(Form main)
        {
            DataGridView grid = Control<DataGridView>(main, "dataGridView1");
            return grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Where(c => c.OwningColumn.Visible).Select(c => Convert.ToString(c.Value)))).ToArray();
        }

        public static Dictionary<string, string> Results(Form main)
        {
            return Control<DataGridView>(main, "dataGridResults").Rows.Cast<DataGridViewRow>().ToDictionary(r => (string)r.Cells[0].Value, r => (string)r.Cells[1].Value);
        }
    }
}
