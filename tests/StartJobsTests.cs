/*
 * Drives FMain's start, load, restart, save and exit paths, its configuration wizard and its
 * status-bar shortcuts through private members reached by reflection. A test opens a window
 * through ProgramHarness and installs a dialog answerer for the file dialogs, reselect prompts,
 * message boxes or wizard it expects. It closes the window in finally. The board wrapper comes
 * from HandelWrap.GetHandel, so tests read the connected file, status and active channel from it
 * rather than from the form. Tests that write files work on copies in a random temporary folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.ProSpect;
using QUARONIX.QuickConfig;
using QUARONIX.UI;
using Xunit;

namespace QUARONIX.Tests
{
    /// <summary>Start, load, restart, save and exit; the configuration wizard; status-bar shortcuts.</summary>
    public class StartJobsTests
    {
        /// <summary>
        /// Reads private instance fields only; a name that is not found gives a null FieldInfo and
        /// so a NullReferenceException.
        /// </summary>
        private static object Field(object target, string name)
        {
            return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static HandelWrap Handel { get { return HandelWrap.GetHandel(); } }

        private static string Status(FMain form, string label)
        {
            return ((ToolStripItem)Field(form, label)).Text;
        }

        /// <summary>
        /// Matches the exact button text, mnemonic ampersand included, since that marker is part of
        /// Text; First throws if no button matches.
        /// </summary>
        private static void Click(Form dialog, string text)
        {
            dialog.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();
        }

        /// <summary>
        /// Holds each file dialog between its first tick and its answer; being static, it is shared
        /// by all tests of the class.
        /// </summary>
        private static readonly System.Collections.Generic.List<Form> Listed = new System.Collections.Generic.List<Form>();

        /// <summary>
        /// Answers a file dialog (Mono's: a file name box and an Open or Save button) with path, once
        /// it has had a tick to list its folder (its listing thread fails on a dialog closed under it).
        /// </summary>
        private static bool AnswerFile(Form dialog, string path)
        {
            // Only the configuration open and save dialogs are handled here; false lets the caller
            // treat any other dialog its own way.
            if (dialog.Text != "Open Configuration File" && dialog.Text != "Save Configuration File As...")
                return false;
            // On the first tick the dialog is only recorded and reported as handled, which gives
            // it one timer interval to list its folder.
            if (!Listed.Contains(dialog))
            {
                Listed.Add(dialog);
                return true;
            }
            Listed.Remove(dialog);
            // ElementAt(1) picks the second control whose type is exactly ComboBox, subclasses
            // excluded: the file name box described above.
            dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ElementAt(1).Text = path;
            dialog.Controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
            return true;
        }

        private static void StartRun(FMain form)
        {
            // Starts acquisition through the MCA page's button handler, with null sender and empty
            // args; the status must already be Running when the handler returns.
            ProgramHarness.Call(Field(form, "_PageMCA"), "cmdStartRun_Click", null, EventArgs.Empty);
            Assert.Equal(HandelStatus.Running, Handel.CurrentStatus);
        }

        private static string CopySample(string dir, string name)
        {
            // Copies every file sharing the sample's base name, such as mercury.ini with
            // mercury.fdd, so files referenced beside the configuration are found next to the copy
            // too.
            foreach (string file in Directory.GetFiles(Path.GetDirectoryName(ProgramHarness.Sample(name)), Path.GetFileNameWithoutExtension(name) + ".*"))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)), true);
            return Path.Combine(dir, name);
        }

        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void StartTakesTheLastConfigurationUsedOrAsksForAFileWhenThereIsNone()
        {
            FMain form = ProgramHarness.Open("udxp.ini");
            string message = null;
            var answers = ProgramHarness.AnswerDialogs(dialog =>
            {
                // Any dialog but the reselect prompt is handed to AnswerFile, which answers the
                // file dialog with the xmap sample.
                if (!(dialog is ReselectIniFile))
                    return AnswerFile(dialog, ProgramHarness.Sample("xmap.ini"));
                // Only the reselect prompt sets message, so a message still null afterwards proves
                // the prompt never appeared.
                message = dialog.Controls.OfType<Label>().First().Text;
                Click(dialog, "&Choose File...");
                return true;
            });
            try
            {
                // The registry is the user's: other programs' runs may have written it meanwhile.
                string last = SysUtilities.RegStrRead("Installation", "Ini_Path");
                // An empty file name makes the start use the path stored in the registry, which is
                // why the connected file must equal last.
                Assert.True((bool)ProgramHarness.Call(form, "StartSysemWithRetry", ""));
                Assert.Equal(last, Handel.IniFile);
                Assert.Null(message);

                SysUtilities.RegStrWrite("Installation", "Ini_Path", "");
                // With the stored path blanked there is nothing to fall back to: the prompt
                // appears, Choose File opens the file dialog, and the xmap sample chosen there is
                // connected.
                Assert.True((bool)ProgramHarness.Call(form, "StartSysemWithRetry", ""));
                Assert.StartsWith("No configuration file specified", message);
                Assert.Equal(ProgramHarness.Sample("xmap.ini"), Handel.IniFile);
                Assert.Equal("Ready", Status(form, "toolStripStatusLabelOpStatus"));
            }
            finally
            {
                answers.Dispose();
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void LoadConfigurationAsksDuringARunThenChangesPagesAndStatusBarWithTheBoard()
        {
            FMain form = ProgramHarness.Open("xmap.ini");
            // Cancel answers the question asked while a run is active; file dialogs get the udxp
            // sample.
            var answers = ProgramHarness.AnswerDialogs(dialog =>
            {
                if (AnswerFile(dialog, ProgramHarness.Sample("udxp.ini")))
                    return true;
                dialog.DialogResult = DialogResult.Cancel;
                return true;
            });
            try
            {
                StartRun(form);
                // Loading during a run is refused by cancelling the prompt, so the xmap
                // configuration stays connected and the run keeps going.
                ProgramHarness.Call(form, "mnuFileLoadConfiguration_Click", null, EventArgs.Empty);
                Assert.Equal(ProgramHarness.Sample("xmap.ini"), Handel.IniFile);
                Assert.Equal(HandelStatus.Running, Handel.CurrentStatus);

                // Stopping is not immediate: the status is polled for up to 5 s until it is Ready
                // again before the second load.
                ProgramHarness.Call(Field(form, "_PageMCA"), "StopRun");
                ProgramHarness.PumpUntil(() => Handel.CurrentStatus == HandelStatus.Ready, 5000);
                ProgramHarness.Call(form, "mnuFileLoadConfiguration_Click", null, EventArgs.Empty);
                // The window is pumped for 300 ms before the new board's pages and labels are
                // read.
                ProgramHarness.Pump(300);
                Assert.Equal(ProgramHarness.Sample("udxp.ini"), Handel.IniFile);
                // The microDXP board brings three graph pages, where the xMAP configuration shows
                // five.
                Assert.Equal(new[] { "MCA", "Trace", "Baseline" }, ProgramHarness.Tabs(form, "tabGraph"));
                Assert.Equal("microDXP", Status(form, "toolStripStatusLabelBoardType"));
                Assert.StartsWith(" UDXP", Status(form, "toolStripStatusLabelSerialNumber"));
                Assert.Equal("Clock: 40 MHz", Status(form, "toolStripStatusLabelClockSpeed"));
                // The set of status labels follows the board: after udxp the firmware label is
                // hidden; after mercury it shows, and the serial number and genset labels are
                // hidden.
                Assert.False(((ToolStripItem)Field(form, "toolStripStatusLabelFddPath")).Available);

                // StartSystem is called directly with the file and returns whether the board
                // connected.
                Assert.True((bool)ProgramHarness.Call(form, "StartSystem", ProgramHarness.Sample("mercury.ini")));
                Assert.Equal("mercury.fdd", Status(form, "toolStripStatusLabelFddPath"));
                Assert.True(((ToolStripItem)Field(form, "toolStripStatusLabelFddPath")).Available);
                Assert.False(((ToolStripItem)Field(form, "toolStripStatusLabelSerialNumber")).Available);
                Assert.False(((ToolStripItem)Field(form, "toolStripStatusLabelGenset")).Available);
            }
            finally
            {
                answers.Dispose();
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void StatusBarPathsOpenTheirFoldersThroughTheDesktopOpener()
        {
            string dir = TempDir();
            string opened = Path.Combine(dir, "opened");
            // A script named xdg-open, put first on PATH, appends each argument it gets as a line
            // to the opened file, recording what the window asked to open.
            File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" >> " + opened + "\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(dir, "xdg-open")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            // The ':' separator assumes a Unix-like PATH; the old value is restored in finally.
            Environment.SetEnvironmentVariable("PATH", dir + ":" + path);
            FMain form = ProgramHarness.Open("mercury.ini");
            try
            {
                // Both labels point at files in the samples folder, so each click is expected to
                // add that folder as a line.
                foreach (string label in new[] { "toolStripStatusLabelIniPath", "toolStripStatusLabelFddPath" })
                    ProgramHarness.Call(form, "toolStripStatusLabelClick", Field(form, label), EventArgs.Empty);
                ProgramHarness.Call(form, "mnuToolsDiagnostics_Click", null, EventArgs.Empty);
                var window = ProgramHarness.Field<LogWindow>(form, "_LogWindow");
                ProgramHarness.Field<TabControl>(window, "tabLog").SelectedIndex = 1; // the board library's log
                // RefreshLog fills statusLabelLogFile for the selected tab, whose text is then the
                // log's path.
                window.RefreshLog();
                string log = ProgramHarness.Field<ToolStripStatusLabel>(window, "statusLabelLogFile").Text;
                ProgramHarness.Call(window, "statusLabelLogFile_Click", null, EventArgs.Empty);
                // The openers run as separate processes, so the test waits up to 3 s for all three
                // lines to appear.
                ProgramHarness.PumpUntil(() => File.Exists(opened) && File.ReadAllLines(opened).Length == 3, 3000);
                string samples = Path.GetDirectoryName(ProgramHarness.Sample("mercury.ini"));
                // The log itself is opened when the platform has an opener for its type; otherwise
                // its folder is.
                string logOpened = Win32API.CanOpenFileType(log) ? log : Path.GetDirectoryName(log);
                Assert.Equal(new[] { samples, samples, logOpened }, File.ReadAllLines(opened));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
                ((Form)Field(form, "_LogWindow")).Dispose();
                ProgramHarness.Close(form);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void RestartSystemReconnectsAndKeepsTheActiveChannel()
        {
            FMain form = ProgramHarness.Open("xmap.ini");
            try
            {
                ((ChannelSelector)Field(form, "channelSelector")).ChangeChannel(2);
                // Restart reconnects the same configuration; the channel chosen before, index 2,
                // must be active again after 300 ms of pumping.
                ProgramHarness.Call(form, "mnuFileRestartSystem_Click", null, EventArgs.Empty);
                ProgramHarness.Pump(300);
                Assert.Equal(2, Handel.Channels.ActiveIndex);
                Assert.Equal("Ready", Status(form, "toolStripStatusLabelOpStatus"));
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void SavedConfigurationReloadsToTheSameSettings()
        {
            string dir = TempDir();
            string saved = Path.Combine(dir, "saved.ini");
            FMain form = new FMain();
            // File dialogs are answered with saved.ini in the temporary folder, the target of Save
            // As.
            var answers = ProgramHarness.AnswerDialogs(dialog => AnswerFile(dialog, saved));
            try
            {
                // Works on a copy so saving cannot touch the shared sample.
                Assert.True(ProgramHarness.Start(form, CopySample(dir, "mercury.ini")));
                double peakingTime = 2.0;
                // Sets a peaking time of 2.0 on the board, then raises the applied-changes
                // handler, which must enable the need-save label.
                Handel.SetAcquisitionValue("peaking_time", ref peakingTime, true);
                ProgramHarness.Call(form, "page_AcquistionChangesApplied", null, EventArgs.Empty);
                var needSave = (ToolStripItem)Field(form, "toolStripStatusLabelNeedSave");
                Assert.True(needSave.Enabled);

                // Clicking the need-save label saves and disables it again.
                ProgramHarness.Call(form, "toolStripStatusLabelNeedSave_Click", null, EventArgs.Empty);
                Assert.False(needSave.Enabled);
                ProgramHarness.Call(form, "mnuFileSaveConfigurationAs_Click", null, EventArgs.Empty);
                // The ini label shows only the file name of the new file, while its Tag holds the
                // full path.
                Assert.Equal("saved.ini", Status(form, "toolStripStatusLabelIniPath"));

                // Both the copy saved by the label click and the Save As file must reload with a
                // peaking time of 2.0, compared to 3 decimal places.
                foreach (string iniFile in new[] { Path.Combine(dir, "mercury.ini"), saved })
                {
                    Assert.True((bool)ProgramHarness.Call(form, "StartSystem", iniFile));
                    Assert.Equal(2.0, Handel.GetAcquisitionValue("peaking_time"), 3);
                }
            }
            finally
            {
                answers.Dispose();
                ProgramHarness.Close(form);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ExitStopsARunUnlessCancelledAndOffersToSaveAppliedChanges()
        {
            string dir = TempDir();
            string iniFile = CopySample(dir, "mercury.ini");
            // The answerer reads answer at each tick, so changing it between steps changes how the
            // next dialog is answered.
            DialogResult answer = DialogResult.Cancel;
            string question = null;
            var answers = ProgramHarness.AnswerDialogs(dialog =>
            {
                // The first label of any modal dialog, such as a message box, is kept as the
                // question it asked.
                question = dialog.Controls.OfType<Label>().Select(l => l.Text).FirstOrDefault();
                dialog.DialogResult = answer;
                return true;
            });
            FMain form = null;
            try
            {
                // Each pass uses a new window: the first exits during a run, the second while
                // idle.
                foreach (bool running in new[] { true, false })
                {
                    form = new FMain();
                    Assert.True(ProgramHarness.Start(form, iniFile));
                    // _IsLoading is cleared and OptionsGet called by reflection, steps the
                    // harness's Start does not take, before the changes are marked as applied.
                    typeof(FMain).GetField("_IsLoading", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, false);
                    ProgramHarness.Call(form, "OptionsGet");
                    ProgramHarness.Call(form, "page_AcquistionChangesApplied", null, EventArgs.Empty);
                    // Backdating the file by a day lets a save during Close show up as a write
                    // time within the last hour.
                    File.SetLastWriteTime(iniFile, DateTime.Now.AddDays(-1));
                    if (running)
                    {
                        StartRun(form);
                        // Cancel at the stop question keeps the run going and the window open; OK
                        // on the second Close lets the run stop.
                        answer = DialogResult.Cancel;
                        form.Close();
                        Assert.Equal(HandelStatus.Running, Handel.CurrentStatus);
                        Assert.False(form.IsDisposed);
                        answer = DialogResult.OK;
                    }
                    else
                        answer = DialogResult.Yes;
                    question = null;
                    form.Close();
                    Assert.NotEqual(HandelStatus.Running, Handel.CurrentStatus);
                    // The save question comes only when the board is idle.
                    Assert.Equal(!running, File.GetLastWriteTime(iniFile) > DateTime.Now.AddHours(-1));
                    // During a run the stop question's text is what question holds, so it must not
                    // start like the save question.
                    Assert.Equal(!running, question != null && question.StartsWith("Do you want to save"));
                    ProgramHarness.Close(form);
                }
            }
            finally
            {
                answers.Dispose();
                ProgramHarness.Close(form);
                Directory.Delete(dir, true);
            }
        }
        /// <summary>
        /// Once the wizard's search is done: checks Save with nothing selected and with no firmware
        /// for the board of that type, then sets reset 25, polarity -, gain 7, the firmware, and saves.
        /// Returns the two Save states seen before, or null while the search runs.
        /// </summary>
        private static bool[] AnswerWizard(GenerateConfig wizard, BoardType type = BoardType.mercury)
        {
            // _devices fills during the search; a disabled Search button or an empty list means it
            // is still running, so null tells the answerer to try again on the next tick.
            var devices = (System.Collections.Generic.List<Device>)Field(wizard, "_devices");
            if (!((Button)Field(wizard, "buttonSearch")).Enabled || devices.Count == 0)
                return null;
            var save = (ToolStripSplitButton)Field(wizard, "toolStripSplitButtonSave");
            var firmware = (ComboBox)Field(wizard, "comboBoxFirmwareLocation");
            var detector = (InputGrid)Field(wizard, "inputGridDetectorElement");
            // Firmware is blanked first so that the second Save state reflects a selected board
            // with no firmware.
            firmware.Text = string.Empty;
            // enabled[0] is the Save state with no device selected yet.
            bool[] enabled = { save.Enabled, false };
            // A click on column 1 of the first device row of the wanted type selects that device.
            ProgramHarness.Call(wizard, "inputGridDevices_CellClicked", null,
                new UIInputGridCellEventArgs(devices.FindIndex(d => d.Type == type), 1, null));
            // For mercury Save stays disabled without firmware; for the network board it is
            // enabled, as the test data's third value expects.
            enabled[1] = save.Enabled;
            firmware.Text = ProgramHarness.Sample("mercury.fdd");
            ((RadioButton)Field(wizard, "radioButtonReset")).Checked = true;
            // Row 0 of the detector grid: column 1 takes the reset value 25 and column 3 the gain
            // 7; the click on column 2 showing "+" leaves polarity at "-".
            detector.SetTextMatrix(0, 1, "25");
            detector.SetTextMatrix(0, 3, "7");
            ProgramHarness.Call(wizard, "inputGridDetectorElement_CellClicked", null, new UIInputGridCellEventArgs(0, 2, "+"));
            // The split button's default action is set to the Save menu item before the button is
            // clicked.
            ProgramHarness.Call(wizard, "SetSaveButton", Field(wizard, "saveToolStripMenuItem"));
            save.PerformButtonClick();
            return enabled;
        }

        [Theory]
        [InlineData(BoardType.mercury, "Mercury_usb2.ini", false, "module_type = mercury", 2, "en-US")]
        // The network board, found by its answer to the discovery datagram, needs no firmware; its 8 channels are the detector's.
        [InlineData(BoardType.falconxn, "FalconXn_inet.ini", true, "inet_address = 127.0.0.1", 8, "en-US")]
        // With a decimal comma the file still holds the numbers as the board library reads them.
        [InlineData(BoardType.mercury, "Mercury_usb2.ini", false, "module_type = mercury", 2, "de-DE")]
        public void WizardSavesTheSelectedBoardsWithTheirSettingsAndConnectsToThem(BoardType type, string file, bool saveWithoutFirmware, string moduleLine, int channels, string culture)
        {
            // The culture of the test thread, which runs the window, is changed for the test and
            // restored in finally.
            var userCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(culture);
            FMain form = ProgramHarness.Open("xmap.ini");
            bool[] saveEnabled = null;
            var answers = ProgramHarness.AnswerDialogs(dialog =>
                dialog is GenerateConfig && (saveEnabled = AnswerWizard((GenerateConfig)dialog, type)) != null);
            try
            {
                ProgramHarness.Call(form, "configurationWizardToolStripMenuItem_Click", null, EventArgs.Empty);
                ProgramHarness.Pump(300);
                // Save is off with nothing selected; with a selection but no firmware its state
                // depends on the board.
                Assert.Equal(new[] { false, saveWithoutFirmware }, saveEnabled);
                Assert.Equal(file, Path.GetFileName(Handel.IniFile));
                Assert.Equal(type, Handel.Board.Type);
                Assert.Equal("Ready", Status(form, "toolStripStatusLabelOpStatus"));
                string ini = File.ReadAllText(Handel.IniFile);
                // The values keep a decimal point whatever the culture, for example type_value
                // 25.000 and gain 7.00000 under de-DE too; the last channel's polarity line,
                // channel1 or channel7, shows the setting reached every channel up to it.
                foreach (string line in new[] { "type = reset", "type_value =  25.000", "channel0_gain = 7.00000", "channel0_polarity = -", moduleLine,
                    "alias = detector1\r\nnumber_of_channels = " + channels, "channel" + (channels - 1) + "_polarity = -" })
                    Assert.Contains(line, ini);
            }
            finally
            {
                answers.Dispose();
                ProgramHarness.Close(form);
                System.Threading.Thread.CurrentThread.CurrentCulture = userCulture;
            }
        }

        [Fact]
        public void ReselectDialogShowsTheLogRetriesAndTakesTheGeneratedFile()
        {
            string dir = TempDir();
            string iniFile = Path.Combine(dir, "xmap.ini");
            File.Copy(ProgramHarness.Sample("xmap.ini"), iniFile);
            var form = new FMain();
            int shown = 0;
            bool logShown = false;
            var answers = ProgramHarness.AnswerDialogs(dialog =>
            {
                if (dialog is GenerateConfig)
                    return AnswerWizard((GenerateConfig)dialog) != null;
                // Reselect prompts are left alone while the wizard is open.
                if (!(dialog is ReselectIniFile) || Application.OpenForms.OfType<GenerateConfig>().Any())
                    return false;
                // The prompt is answered three times in turn: View Log, then Retry after checking
                // that the log window became visible, then Generate.
                if (shown++ == 0)
                    Click(dialog, "&View Log");
                else if (shown == 2)
                {
                    logShown = ((Form)Field(form, "_LogWindow")).Visible;
                    Click(dialog, "&Retry");
                }
                else // the wizard's own modal loop must not run inside this timer's tick
                    dialog.BeginInvoke((Action)(() => Click(dialog, "&Generate...")));
                return true;
            });
            try
            {
                Assert.True(ProgramHarness.Start(form, iniFile));
                Assert.True(logShown);
                // Three prompts prove that Retry with the same broken copy failed again before
                // Generate was used.
                Assert.Equal(3, shown);
                // The file saved by the wizard replaces the broken copy as the connected
                // configuration.
                Assert.Equal("Mercury_usb2.ini", Path.GetFileName(Handel.IniFile));
            }
            finally
            {
                answers.Dispose();
                // Shown once, the log window would otherwise be left to the finalizer.
                ((Form)Field(form, "_LogWindow")).Dispose();
                ProgramHarness.Close(form);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void StatusBarShortcutsHoldTheFullPathsTheyOpen()
        {
            string dir = TempDir();
            string iniFile = CopySample(dir, "mercury.ini");
            var form = new FMain();
            try
            {
                Assert.True(ProgramHarness.Start(form, iniFile));
                // Saving to another file leaves the connected ini in the ini label's Tag and puts
                // the saved file's full path in the notification label's Tag.
                ProgramHarness.Call(form, "SaveConfiguration", Path.Combine(dir, "saved.ini"));
                Assert.Equal(iniFile, ((ToolStripItem)Field(form, "toolStripStatusLabelIniPath")).Tag);
                // The firmware label's Tag resolves to the copy beside the ini in the temporary
                // folder, not to the sample's.
                Assert.Equal(Path.Combine(dir, "mercury.fdd"), ((ToolStripItem)Field(form, "toolStripStatusLabelFddPath")).Tag);
                var notification = (ToolStripItem)Field(form, "toolStripStatusLabelNotification");
                Assert.Equal(Path.Combine(dir, "saved.ini"), notification.Tag);

                // A file gone since opens nothing.
                File.Delete(Path.Combine(dir, "saved.ini"));
                // The click is expected to return without an exception.
                ProgramHarness.Call(form, "toolStripStatusLabelClick", notification, EventArgs.Empty);
            }
            finally
            {
                ProgramHarness.Close(form);
                Directory.Delete(dir, true);
            }
        }
    }
}
