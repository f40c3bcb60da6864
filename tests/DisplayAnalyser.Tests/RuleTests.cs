/*
 * Checks the rules frmMain's jobs rest on: parsing numbers with unit prefixes, the decimal mark,
 * the config file round trip, how external command strings are split, quoted and run, and how the
 * capture timeout scales. Global's switches are static and shared with every other test, so the
 * tests that switch DecimalFormatDot or Config_Test_Command_UserConfirm set them back before they
 * end.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using display_analyser;
using Xunit;
using Tests;
using static DisplayAnalyser.Tests.Analyser;

namespace DisplayAnalyser.Tests
{
    /// <summary>
    /// The rules the jobs rest on.
    /// </summary>
    public class RuleTests
    {
        /// <summary>
        /// The prefix m scales by 0.001, so 12.3 mcd/m² is 0.0123. Scientific form with cd/m^2 is
        /// read too, a plain number is taken as it is, and text with no number gives 0. Values are
        /// compared to 9 decimal places.
        /// </summary>
        [Theory]
        [InlineData("12.3 mcd/m²", 0.0123)]
        [InlineData("250 cd/m²", 250)]
        [InlineData("2.5000E+02 cd/m^2", 250)]
        [InlineData("1255.0", 1255)]
        [InlineData("OVER", 0)]
        public void ParseNumericStrWithUnits_AppliesTheUnitPrefix(string text, double expected)
        {
            Assert.Equal(expected, Global.ParseNumericStrWithUnits(text), 9);
        }

        [Fact]
        public void FormatDecimal_FollowsTheCultureDecimalMark()
        {
            // DecimalFormatDot is static; the finally block restores it for tests that format
            // numbers later.
            bool dot = Global.DecimalFormatDot;
            try
            {
                Global.DecimalFormatDot = true;
                // FormatDecimal rewrites the input to the chosen mark whichever mark it came with.
                Assert.Equal("0.3127", Global.FormatDecimal("0,3127"));
                Global.DecimalFormatDot = false;
                Assert.Equal("0,3127", Global.FormatDecimal("0.3127"));
            }
            finally
            {
                Global.DecimalFormatDot = dot;
            }
        }

        [Fact]
        public void ProgramConfig_RoundTripsEverySetting()
        {
            Ui.Run(ui =>
            {
                // Sets every saved setting away from the defaults Start writes, saves it, then
                // reads it back through the same form.
                frmMain main = Start();
                Global.Config_CaptureTimeout = 4321;
                Global.Config_DataFormat = Global.eDataFormat.SCIENTIFIC;
                Global.Config_Logging_Enabled = true;
                Global.Config_Logging_Path = "/tmp/log a.csv";
                Global.Config_Test_CommandStart_Enabled = true;
                Global.Config_Test_CommandStart = "\"/opt/x y/start\" -q";
                Global.Config_Test_CommandContrastOn_Enabled = true;
                Global.Config_Test_CommandContrastOn = "on";
                Global.Config_Test_CommandContrastOff_Enabled = true;
                Global.Config_Test_CommandContrastOff = "off";
                Global.Config_Test_CommandEnd_Enabled = true;
                Global.Config_Test_CommandEnd = "end=1";
                Global.Config_Test_Command_UserConfirm = true;
                Global.Settings_CIEShowPlankianLocus = false;
                Global.Settings_CIEShowWavelengths = false;
                Global.Settings_CIEShowRefLines = false;
                Assert.True(main.ProgramConfigSave());
                string saved = File.ReadAllText(Path.Combine(Global.AppData, "program_config.ini"));

                // A second Start writes and loads the default config, resetting Global, so the
                // values checked next can only come from the saved text. It also moves AppData to
                // a new folder, which is why the saved text is copied there before
                // ProgramConfigRead.
                Start().Dispose();
                Assert.Equal(Global.eDataFormat.ENGINEERING, Global.Config_DataFormat);
                File.WriteAllText(Path.Combine(Global.AppData, "program_config.ini"), saved);
                Assert.True((bool)Reflect.Call(main, "ProgramConfigRead"));
                Assert.Equal(4321, Global.Config_CaptureTimeout);
                Assert.Equal(Global.eDataFormat.SCIENTIFIC, Global.Config_DataFormat);
                Assert.True(Global.Config_Logging_Enabled && Global.Config_Test_CommandStart_Enabled && Global.Config_Test_CommandContrastOn_Enabled
                    && Global.Config_Test_CommandContrastOff_Enabled && Global.Config_Test_CommandEnd_Enabled && Global.Config_Test_Command_UserConfirm);
                // Spaces, quotes and = inside values survive the round trip.
                Assert.Equal(new[] { "/tmp/log a.csv", "\"/opt/x y/start\" -q", "on", "off", "end=1" }, new[] { Global.Config_Logging_Path,
                    Global.Config_Test_CommandStart, Global.Config_Test_CommandContrastOn, Global.Config_Test_CommandContrastOff, Global.Config_Test_CommandEnd });
                Assert.False(Global.Settings_CIEShowPlankianLocus || Global.Settings_CIEShowWavelengths || Global.Settings_CIEShowRefLines);
                // Turned off again so later tests don't meet confirmation dialogs.
                Global.Config_Test_Command_UserConfirm = false;
            });
        }

        [Fact]
        public void ExternalCommands_FollowTheQuotingRules()
        {
            // The folder name holds spaces, so the script path tests quoting; the script appends
            // its arguments as one line to args.txt.
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "da ext " + Guid.NewGuid().ToString("N"))).FullName;
            string script = Path.Combine(dir, "record.sh");
            string output = Path.Combine(dir, "args.txt");
            File.WriteAllText(script, "#!/bin/sh\necho \"$*\" >> \"" + output + "\"\n");
            Process.Start("chmod", "+x \"" + script + "\"").WaitForExit();
            Ui.Run(ui =>
            {
                frmMain main = Start();
                // The first argument of ExecuteExternalEXE is the command's switch; with false it
                // returns true even for a command with an unclosed quote.
                Func<string, bool> run = command => (bool)Reflect.Call(main, "ExecuteExternalEXE", true, command);
                // recorded returns the arguments line once the file appears, or an empty string if
                // WaitFor gives up.
                Func<string> recorded = () => Ui.WaitFor(() => File.Exists(output)) ? File.ReadAllText(output).Trim() : "";

                Assert.True((bool)Reflect.Call(main, "ExecuteExternalEXE", false, "\"unclosed"));
                Assert.True(run("\"" + script + "\" one two"));
                Assert.Equal("one two", recorded());
                File.Delete(output);

                // An opening quote with no closing one fails, with a Missing quotes message
                // showing the whole command.
                Assert.False(run("\"" + script + " one"));
                Assert.Contains("Execution error: Missing quotes in call to <\"" + script + " one>!", ui.Seen);

                // Unquoted, the first space ends the program path.
                Assert.False(run(script + " one"));
                // For example, with the temp folder /tmp/ the script is /tmp/da ext …/record.sh,
                // so the program looked for is /tmp/da.
                Assert.Contains("Execution error: The external program <" + script.Substring(0, script.IndexOf(' ')) + "> was not found!", ui.Seen);

                // A list runs in order and stops at the first entry that fails.
                Assert.False(run("\"" + script + "\" first;/nonexistent/second"));
                // Only first was recorded, and the second entry's failure also makes run return
                // false.
                Assert.Equal("first", recorded());
                File.Delete(output);

                // With confirmation on, No cancels the run.
                Global.Config_Test_Command_UserConfirm = true;
                ui.Answer = f => { if (f.Text != "Confirmation") return false; f.DialogResult = DialogResult.No; return true; };
                Assert.False(run("\"" + script + "\" refused"));
                Global.Config_Test_Command_UserConfirm = false;
                // A short wait gives any script that did start time to write before the file is
                // checked.
                System.Threading.Thread.Sleep(300);
                Assert.False(File.Exists(output));
            });
        }

        [Fact]
        public void CaptureTimeout_FollowsRangeAveragesAndFloor()
        {
            // Each wait calls CaptureAndRead with the meter frozen, so every call ends in a
            // timeout. The ranges allow some slack above each expected time.
            using (Meter meter = new Meter(83, "SN8301", D65))
            {
                Ui.Run(ui =>
                {
                    frmMain main = Start();
                    Connect(main);
                    meter.Answering(false);
                    // One average and a 500 ms configured timeout are the inputs the expected
                    // times below rest on.
                    Global.Dev_nAverages = 1;
                    Global.Config_CaptureTimeout = 500;
                    Func<int, long> wait = range =>
                    {
                        Stopwatch watch = Stopwatch.StartNew();
                        // The progress bar and the range index go in one object array, as the
                        // method's two parameters.
                        object[] args = { Control<ToolStripProgressBar>(main, "progressBar1"), range };
                        Assert.False((bool)Reflect.Call(main, "CaptureAndRead", args));
                        return watch.ElapsedMilliseconds;
                    };
                    long low = wait(1), auto = wait(0), ultra = wait(5);
                    Assert.InRange(low, 3000, 3900);       // 1500 × 2
                    Assert.InRange(auto, 1500, 2400);      // 1500
                    Assert.InRange(ultra, 500, 1000);      // 1500 / 8, raised to the 500 ms floor
                    Assert.Contains("Error: Timeout detected when trying to capture from the LED Analyser!", ui.Seen);
                    meter.Answering(true);
                    Click(main, "btnDisconnect");
                });
            }
        }
    }
}
