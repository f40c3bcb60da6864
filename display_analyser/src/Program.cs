using System;
using System.Windows.Forms;

namespace display_analyser
{
    static class Program
    {
        /// <summary>
        /// Opens the main window, or the test window for the display under test when started with
        /// --test-window.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            if (args.Length == 1 && args[0] == "--test-window")
                Application.Run(new frmContrastTester());
            else
                Application.Run(new frmMain());
        }
    }
}
