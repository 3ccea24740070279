/*
 * Drives the main window's Tools and Help menus and its board-error path through ProgramHarness.
 * Each test opens the main form on a sample configuration and invokes a private menu handler by
 * name. It then reads private fields to reach the window that handler created and checks what that
 * window shows or writes. Modal dialogs are answered by callbacks registered with AnswerDialogs
 * before the handler that opens them runs, and those callbacks are disposed in finally. Output
 * files go into fresh random folders under the temp path, and the form is closed in finally even
 * when an assertion fails.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.ProSpect;
using QUARONIX.ProSpect.GraphPages;
using QUARONIX.UI;
using Xunit;

namespace QUARONIX.Tests
{
    /// <summary>The Tools and Help menus and the error report, run from the main window.</summary>
    public class ToolsJobsTests
    {
        /// <summary>
        /// Yields every descendant of parent depth first, each control before its own children, by
        /// recursing through Controls; the parent itself is not included. The dialog callbacks use
        /// it to reach controls nested inside panels.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<Control> All(Control parent)
        {
            return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// Creates a new randomly named folder under the temp path and returns the path of name
        /// inside it. The file itself is not created, so a test can tell whether the code under
        /// test wrote it.
        /// </summary>
        private static string TempFile(string name)
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return Path.Combine(dir, name);
        }

        [Fact]
        public void DspEditorShowsWritesAndExportsTheParameters()
        {
            FMain form = ProgramHarness.Open("stj.ini");
            try
            {
                // The handler runs with a null sender and creates the editor that the next line
                // reads back from the form's _DSPParameters field.
                ProgramHarness.Call(form, "mnuToolsDSPParameters_Click", null, EventArgs.Empty);
                var editor = ProgramHarness.Field<DSPParametersEditor>(form, "_DSPParameters");
                var parameters = ProgramHarness.Field<HandelDSPParameters>(editor, "_DSPParameters");
                var grid = ProgramHarness.Field<InputGrid>(editor, "GridDSP");
                // Hex is chosen before UpdateDSPParameters so the value column is rendered in hex,
                // which the "1F" and "2" checks below rely on.
                ProgramHarness.Field<RadioButton>(editor, "optHex").Checked = true;
                editor.UpdateDSPParameters();
                // The grid row is found in two steps: the parameter's position in NamesArray, then
                // where that position sits in IndexArray. For example, if DECIMATION is name 5 and
                // IndexArray holds 5 at position 3, the row is 3.
                int row = Array.IndexOf(parameters.IndexArray, Array.IndexOf(parameters.NamesArray, "DECIMATION"));
                Assert.Equal("DECIMATION", grid.TextMatrix(row, 1));

                // Hex input writes the parameter, which the board keeps, though it derives it from the
                // acquisition values; input that is no number is dropped.
                ProgramHarness.Call(editor, "GridDSP_CellUpdateDone", grid, new UIInputGridCellEventArgs(row, 2, "1F"));
                // Both edits target the value column. Hex "1F" is 31, and the second edit leaves
                // that value in place.
                ProgramHarness.Call(editor, "GridDSP_CellUpdateDone", grid, new UIInputGridCellEventArgs(row, 2, "x"));
                // The value is read from the board library for channel 0 rather than from the
                // grid, so this checks what was actually written.
                Assert.Equal(31, HandelWrap.GetHandel().GetParameter(0, "DECIMATION"));
                Assert.Equal("1F", grid.TextMatrix(row, 2));

                // The next channel shows its own values and exports under its number.
                ProgramHarness.Call(ProgramHarness.Field<ChannelSelector>(editor, "channelSelector"), "buttonNext_Click", null, EventArgs.Empty);
                // Moving to the next channel refreshes the same row with that channel's value, 2,
                // which reads the same in hex.
                Assert.Equal("2", grid.TextMatrix(row, 2));
                string file = TempFile("stj.dsp");
                // The file holds the channel now selected, headed "[Channel=1]". The expected
                // entry pads the name with spaces to 21 characters, then writes "=" and the value
                // right-aligned in 7 characters.
                parameters.SaveParameters(file, false, false);
                string[] lines = File.ReadAllLines(file);
                Assert.Equal("[Channel=1]", lines[0]);
                Assert.Contains("DECIMATION" + new string(' ', 11) + "=      2", lines);
                // The editor is closed inside try, so on a failed assertion only the form is
                // closed.
                editor.Close();
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void DiagnosticsShowsTheBoardLibrarysErrorsInRed()
        {
            FMain form = ProgramHarness.Open("xmap.ini");
            try
            {
                ProgramHarness.Call(form, "mnuToolsDiagnostics_Click", null, EventArgs.Empty);
                var window = ProgramHarness.Field<LogWindow>(form, "_LogWindow");
                var tabs = ProgramHarness.Field<TabControl>(window, "tabLog");
                // The log window must have exactly these two tabs in this order; index 1 selects
                // the board library's log.
                Assert.Equal(new[] { "ProSpect", "Handel" }, tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
                tabs.SelectedIndex = 1;

                // A board library error is logged by the library in its own log.
                string mark = "NO_" + Guid.NewGuid().ToString("N");
                // The failed lookup throws HandelException. RefreshLog then reloads the tab, so
                // the entry written by the library appears in the text box.
                Assert.Throws<HandelException>(() => HandelWrap.GetHandel().GetParameter(mark));
                window.RefreshLog();
                var text = ProgramHarness.Field<RichTextBox>(window, "richTextBoxLog");
                int at = text.Text.LastIndexOf(mark, StringComparison.Ordinal);
                // The mark's own characters are selected so that SelectionColor reports their
                // colour. If the mark were missing, at would be -1 and Select would throw.
                text.Select(at, mark.Length);
                Assert.Equal(System.Drawing.Color.Red, text.SelectionColor);
                window.Close();
                Assert.False(window.Visible);
            }
            finally
            {
                // The window is only hidden by its owner; left to the finalizer, Mono fails on it.
                ProgramHarness.Field<LogWindow>(form, "_LogWindow").Dispose();
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void BoardInformationShowsAndExportsTheBoardsTabs()
        {
            // The dialog callback is registered before the export runs, because the export opens
            // its save dialog from inside the handler.
            FMain form = ProgramHarness.Open("udxp.ini");
            string file = TempFile("board.txt");
            // The save dialog is answered with the file name.
            var answers = ProgramHarness.AnswerDialogs(dialog =>
            {
                // The first editable combo box (DropDown style) takes the file path. The button
                // whose caption reads Save once its "&" mnemonic marker is removed is then
                // clicked.
                var controls = All(dialog).ToList();
                controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
                controls.OfType<Button>().First(b => b.Text.Replace("&", "") == "Save").PerformClick();
                return true;
            });
            try
            {
                ProgramHarness.Call(form, "mnuToolsBoardInfo_Click", null, EventArgs.Empty);
                var info = ProgramHarness.Field<FBoardInfo>(form, "_BoardInfo");
                var tabs = ProgramHarness.Field<TabControl>(info, "tabsDiagnostics");
                tabs.SelectedIndex = 1;
                // The second control on tab 1 must show text containing the board name UDXP.
                Assert.Contains("UDXP", tabs.SelectedTab.Controls.Cast<Control>().Select(c => c.Text).ToArray()[1]);

                // The export writes to the path typed into the dialog. Its first two lines must be
                // the board-status header and the PIC status line.
                ProgramHarness.Call(info, "btnExport_Click", null, EventArgs.Empty);
                string[] lines = File.ReadAllLines(file);
                Assert.Equal(new[] { "BOARD STATUS", "PIC Status: 0" }, lines.Take(2));
                Assert.Contains("Serial Number:    UDXP102400", lines);
                info.Close();
            }
            finally
            {
                answers.Dispose();
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void OptionsAreKeptAndTakeEffect()
        {
            FMain form = ProgramHarness.Open("xmap.ini");
            // The three options this test changes are read from the registry first and written
            // back in finally, so stored settings stay as they were.
            var options = FProspectOptions.GetOptions();
            string[] keys = { "OPT_UpdateTimerInterval", "OPT_MappingDataFilePrefix", "OPT_SaveIniFile" };
            string[] kept = keys.Select(k => SysUtilities.RegStrRead("Options", k)).ToArray();
            // One callback answers two dialogs. The options form gets "250" in its first text box
            // and "scan" in its fourth, then OK. Any other dialog is the prompt: its single check
            // box is ticked and it is answered Yes.
            var answers = ProgramHarness.AnswerDialogs(dialog =>
            {
                var boxes = All(dialog).OfType<TextBox>().ToList();
                if (dialog is FProspectOptions)
                {
                    boxes[0].Text = "250";
                    boxes[3].Text = "scan";
                    dialog.DialogResult = DialogResult.OK;
                }
                else
                {
                    All(dialog).OfType<CheckBox>().Single().Checked = true;
                    dialog.DialogResult = DialogResult.Yes;
                }
                return true;
            });
            try
            {
                ProgramHarness.Call(form, "mnuToolsOptions_Click", null, EventArgs.Empty);
                // After OK, the new values must have reached pages that are already open: the MCA
                // page's timer interval and the mapping page's file prefix.
                Assert.Equal(250, ProgramHarness.Field<GraphPage>(form, "_PageMCA").TimerInterval);
                Assert.Equal("scan", ProgramHarness.Field<PageMapping>(form, "_PageMapping").DataFilePrefix);
                Assert.Equal("250", options.GetOption("OPT_UpdateTimerInterval"));

                // "Don't ask me again" keeps the answer: the question is not asked the second time.
                Assert.True(options.Prompt("OPT_SaveIniFile", "Save?"));
                // With the callback removed, a dialog shown now would no longer be answered. The
                // second true must therefore come from the kept answer.
                answers.Dispose();
                Assert.True(options.Prompt("OPT_SaveIniFile", "Save?"));
            }
            finally
            {
                answers.Dispose();
                // Restores the three values read before the test, including the kept answer to the
                // save prompt.
                for (int i = 0; i < keys.Length; i++)
                    options.SetOption(keys[i], kept[i]);
                options.Dispose();
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void AboutShowsTheBoardAndItsVersions()
        {
            FMain form = ProgramHarness.Open("mercury.ini");
            string shown = null;
            var answers = ProgramHarness.AnswerDialogs(dialog =>
            {
                // The About dialog's single text box holds the whole report. It is copied out
                // before OK closes the dialog.
                shown = All(dialog).OfType<TextBox>().Single().Text;
                dialog.DialogResult = DialogResult.OK;
                return true;
            });
            try
            {
                ProgramHarness.Call(form, "mnuHelpAbout_Click", null, EventArgs.Empty);
                // Each line is a label, tabs for alignment, then the value. The library version is
                // compared with the live GetVersion result rather than a fixed string, and for
                // CPLD only the label is checked.
                Assert.Contains("Board:\t\t\tMercury4", shown);
                Assert.Contains("Handel Version:\t\t" + HandelWrap.GetHandel().GetVersion(), shown);
                Assert.Contains("Firmware Version:\t\tmercury.fdd 1.0", shown);
                Assert.Contains("USB Version:\t\t2.1.4", shown);
                Assert.Contains("CPLD Version:", shown);
            }
            finally
            {
                answers.Dispose();
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void BoardErrorSavesAReportAndOpensTheReportForm()
        {
            FMain form = ProgramHarness.Open("udxp.ini");
            // The application log is created empty if absent, so the test does not depend on an
            // earlier run having written it.
            if (!File.Exists(LogFileHelper.AppLogFile))
                File.AppendAllText(LogFileHelper.AppLogFile, "");
            // Reports are written as zip files under the roaming application-data folder, then
            // company, product and "Application Errors". The files already there are recorded so
            // the new report can be found by difference.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                AssemblyHelpers.Company, AssemblyHelpers.Product, "Application Errors");
            Directory.CreateDirectory(folder);
            string[] before = Directory.GetFiles(folder);
            string title = null, message = null;
            // The callback records the report form's title and the text of its first text box,
            // then cancels the form.
            var answers = ProgramHarness.AnswerDialogs(dialog =>
            {
                title = dialog.Text;
                message = All(dialog).OfType<TextBox>().First().Text;
                dialog.DialogResult = DialogResult.Cancel;
                return true;
            });
            try
            {
                string error = "Error #306 " + Guid.NewGuid();
                // The private handler receives a board exception carrying code 306 and a unique
                // message, which the report's text must begin with.
                ProgramHarness.Call(form, "ShowHandelException", new HandelException(error, 306));
                Assert.Equal("Error Report", title);
                Assert.StartsWith(error, message);

                // Single requires exactly one new file, so one error must produce exactly one
                // report.
                string zip = Directory.GetFiles(folder).Except(before).Single();
                string dir = TempFile("report");
                ZipFile.Extract(zip, dir);
                Assert.StartsWith(error, File.ReadAllText(Path.Combine(dir, "Report.txt")));
                // The zip must hold a shortened copy of the board library log. ChangeExtension
                // turns a name like a.log into a.short_.log, so the next check shows no such copy
                // is left beside the original log.
                Assert.True(File.Exists(Path.Combine(dir, "ProSpect_handel.short_.log")));
                Assert.False(File.Exists(Path.ChangeExtension(LogFileHelper.HandelLogFile, "short_.log")));

                // The same callback answers the feedback form; its title shows that a different
                // form opened.
                ProgramHarness.Call(form, "sendFeedbackToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal("Send Feedback", title);
            }
            finally
            {
                answers.Dispose();
                ProgramHarness.Close(form);
            }
        }
    }
}
