using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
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
}
