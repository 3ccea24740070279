/*
 * Drives the main window's Mapping tab and SCA page through ProgramHarness, which opens the
 * program on a sample configuration, reaches controls and private fields by name, pumps messages
 * and answers modal dialogs. RunMapping is the shared path: it sets a finite pixel count and
 * starts mapping. It then steps pixels with Next Pixel, or stops the run once list-mode data can
 * be read, until the button reads Start Mapping again. The tests check the board's mapping mode
 * per board type, a refused mode switch, the saved data file and its reopening, the header check
 * on a foreign file, and SCA limits and counts. Each test closes its form in finally, so the next
 * one opens a fresh window.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.ProSpect;
using QUARONIX.ProSpect.ConfigPages;
using QUARONIX.ProSpect.GraphPages;
using QUARONIX.UI;
using Xunit;

namespace QUARONIX.Tests
{
    /// <summary>The Mapping tab, its data files and the SCA page, run from the main window.</summary>
    public class MappingJobsTests
    {
        /// <summary>Answers the program's file dialog with the given file, as a user typing its name would.</summary>
        private static IDisposable AnswerFileDialog(string file)
        {
            // The callback returns false when the dialog has no plain name box, leaving that
            // dialog for another answer, and true once it has typed the name and clicked Save or
            // Open.
            return ProgramHarness.AnswerDialogs(dialog =>
            {
                // Only an exact ComboBox, not a subclass, whose text holds no wildcard pattern
                // counts as the name box; this passes over the file-type filter box.
                var name = dialog.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("*."));
                if (name == null) return false;
                name.Text = file;
                dialog.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                return true;
            });
        }

        private static string Notification(FMain form)
        {
            // The notification label of the main status strip is where the pages report saved and
            // opened files.
            return ProgramHarness.Find<StatusStrip>(form, "stbStatus").Items["toolStripStatusLabelNotification"].Text;
        }

        /// <summary>
        /// Selects the Mapping tab and runs the given number of pixels, two to a buffer, with Next
        /// Pixel (list mode fills its buffers by itself and is stopped once one is read).
        /// </summary>
        private static PageMapping RunMapping(FMain form, int pixels)
        {
            // The page's parent is its tab page, which is selected so that the page is the one
            // shown.
            var page = ProgramHarness.Field<PageMapping>(form, "_PageMapping");
            ProgramHarness.Find<TabControl>(form, "tabGraph").SelectedTab = (TabPage)page.Parent;
            // A finite run of the given pixels at two pixels per buffer; four pixels therefore
            // fill two buffers.
            ProgramHarness.Find<CheckBox>(page, "checkBoxIndefiniteRun").Checked = false;
            ProgramHarness.Find<AcquisitionInput>(page, "acquisitionInputNumMapPixels").AcquisitionValue = pixels;
            ProgramHarness.Find<AcquisitionInput>(page, "acquisitionInputNumMapPixelsPerBuffer").AcquisitionValue = 2;
            var start = ProgramHarness.Find<Button>(page, "buttonStartMapping");
            var next = ProgramHarness.Find<Button>(page, "buttonNextPixel");
            start.PerformClick();
            // Once started, the board must report Mapping status and the MCA page's tab must be
            // disabled.
            Assert.Equal(HandelStatus.Mapping, HandelWrap.GetHandel().CurrentStatus);
            Assert.False(ProgramHarness.Field<PageMCA>(form, "_PageMCA").Parent.Enabled);
            double[] data = null;
            // At most four passes per pixel, about 0.1 s each, while the start button still offers
            // Stop. A visible Next Pixel is clicked to advance; otherwise, once the page returns
            // mapping data, the run is stopped with the start button.
            for (int i = 0; i < 4 * pixels && start.Text.Contains("Stop"); i++)
            {
                ProgramHarness.Pump(100);
                if (next.Visible) next.PerformClick();
                else if (page.GetMappingData(ref data)) start.PerformClick();
            }
            // A last pump lets the stop finish before the button label is checked.
            ProgramHarness.Pump(300);
            Assert.Equal("Start Mapping", start.Text);
            return page;
        }

        [Theory]
        [InlineData("xmap.ini")]
        [InlineData("mercury.ini")]
        [InlineData("stj.ini")]
        [InlineData("falconxn.ini")]
        public void MappingTabRunsInMappingModeAndShowsTheBufferedPixels(string sample)
        {
            // Runs once per sample configuration, covering four boards; per the comment below, stj
            // is the list-mode case.
            var form = ProgramHarness.Open(sample);
            var handel = HandelWrap.GetHandel();
            try
            {
                var page = RunMapping(form, 4);

                // Mapping mode stays on while the Mapping tab is selected, and the MCA tab is
                // enabled again once the run has ended.
                Assert.True(handel.IsMappingMode);
                Assert.True(ProgramHarness.Field<PageMCA>(form, "_PageMCA").Parent.Enabled);
                double[] spectrum = null;
                Assert.True(page.GetMappingData(ref spectrum));
                // List mode (stj) shows the first event's energies; the other modes a pixel's spectrum.
                if (handel.MappingMode != MappingMode.List)
                {
                    Assert.True(spectrum.Sum() > 0);
                    // Four pixels were run, so the pixel progress bar must end at 4.
                    Assert.Equal(4, ProgramHarness.Find<QUARONIX.UI.ProgressBar>(page, "progressBarPixels").Value);
                }

                // Leaving for the first tab must switch the board out of mapping mode.
                ProgramHarness.Find<TabControl>(form, "tabGraph").SelectedIndex = 0;
                Assert.False(handel.IsMappingMode);
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void ModeSwitchTheBoardRefusesKeepsTheTabAndReportsTheError()
        {
            var form = ProgramHarness.Open("xmap.ini");
            var handel = HandelWrap.GetHandel();
            var tabs = ProgramHarness.Find<TabControl>(form, "tabGraph");
            // A run the program did not start: the board refuses a mode change meanwhile.
            MethodInfo native = typeof(HandelWrap).GetMethod("quaronixStartRun", BindingFlags.Static | BindingFlags.NonPublic);
            // Reflection calls the private static quaronixStartRun with two zero arguments;
            // finally calls quaronixStopRun the same way, so later tests don't meet a running
            // board.
            native.Invoke(null, new object[] { 0, 0 });
            bool reported = false;
            // Every dialog shown is cancelled and noted, which is how the test sees that the
            // refused switch was reported.
            var answers = ProgramHarness.AnswerDialogs(dialog =>
            {
                dialog.DialogResult = DialogResult.Cancel;
                // The assignment sets the flag and also returns true, marking the dialog as
                // handled.
                return reported = true;
            });
            try
            {
                tabs.SelectedTab = (TabPage)ProgramHarness.Field<PageMapping>(form, "_PageMapping").Parent;

                // The tab control falls back to index 0 instead of staying on the Mapping tab.
                Assert.Equal(0, tabs.SelectedIndex);
                Assert.True(reported);
                Assert.False(handel.IsMappingMode);
            }
            finally
            {
                answers.Dispose();
                typeof(HandelWrap).GetMethod("quaronixStopRun", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { 0 });
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void SavedRunGoesToADatedFileInTheOptionsFolderAndOpensAgain()
        {
            var form = ProgramHarness.Open("falconxn.ini");
            var options = ProgramHarness.Field<FProspectOptions>(form, "_OptionsForm");
            // The folder and prefix options are read first and put back in finally, so later tests
            // see the old values.
            string folder = options.GetOption("OPT_MappingDataFolder"), prefix = options.GetOption("OPT_MappingDataFilePrefix");
            // A random folder under temp whose data subfolder doesn't exist yet;
            // SetMappingPageOption must create it.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                options.SetOption("OPT_MappingDataFolder", Path.Combine(dir, "data"));
                ProgramHarness.Call(form, "SetMappingPageOption");
                Assert.True(Directory.Exists(Path.Combine(dir, "data")));
                var page = ProgramHarness.Field<PageMapping>(form, "_PageMapping");
                ProgramHarness.Find<TextBox>(page, "textBoxFilePrefix").Text = "scan";
                // With prefix scan and saving on, the run must write a file into the data folder
                // and store the prefix back into the options.
                ProgramHarness.Find<CheckBox>(page, "checkBoxSaveData").Checked = true;

                RunMapping(form, 2);
                string file = page.DataFile;
                // Escape keeps the path's separators and dots literal; the name must then end in
                // two six-digit groups joined by an underscore, followed by _000.bin.
                Assert.Matches(new Regex(Regex.Escape(Path.Combine(dir, "data", "scan")) + @"\d{6}_\d{6}_000\.bin$"), file);
                Assert.Equal("Mapping data saved: " + file, Notification(form));
                Assert.Equal("scan", options.GetOption("OPT_MappingDataFilePrefix"));
                double[] live = null;
                // The last buffer shown is kept so the reopened file can be compared with it.
                page.GetMappingData(ref live);

                // A new session opens the file through File › Open Mapping Buffer….
                ProgramHarness.Close(form);
                // A fresh form on the same configuration, with the Mapping tab selected before the
                // menu command runs.
                form = ProgramHarness.Open("falconxn.ini");
                page = ProgramHarness.Field<PageMapping>(form, "_PageMapping");
                ProgramHarness.Find<TabControl>(form, "tabGraph").SelectedTab = (TabPage)page.Parent;
                // The file dialog is answered with the saved file's name.
                using (AnswerFileDialog(file))
                    ProgramHarness.Call(form, "mnuFileOpenMappingBuffer_Click", null, EventArgs.Empty);
                double[] opened = null;
                Assert.True(page.GetMappingData(ref opened));
                Assert.Equal(live, opened);
                Assert.StartsWith("Opened Mapping buffer data file: ", Notification(form));
            }
            finally
            {
                options.SetOption("OPT_MappingDataFolder", folder);
                options.SetOption("OPT_MappingDataFilePrefix", prefix);
                ProgramHarness.Close(form);
                // Deletes the random folder together with the saved data.
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void BufferFileWithAnotherHeaderMeetsTheHeaderCheck()
        {
            var form = ProgramHarness.Open("xmap.ini");
            string file = Path.GetTempFileName();
            try
            {
                // 2048 zero bytes, so the header the page reads is zero and OpenSpectrum must
                // refuse the file.
                File.WriteAllBytes(file, new byte[2048]);
                var page = ProgramHarness.Field<PageMapping>(form, "_PageMapping");

                var ex = Assert.Throws<HandelException>(() => page.OpenSpectrum(file));
                // The message shows the header that was read, as eight digits.
                Assert.StartsWith("Mapping buffer header 00000000 doesn't match", ex.Message);
            }
            finally
            {
                ProgramHarness.Close(form);
                File.Delete(file);
            }
        }

        [Fact]
        public void ScaPageTakesTheMcaRoisAndSavesAndOpensItsWindows()
        {
            var form = ProgramHarness.Open("xmap.ini");
            var handel = HandelWrap.GetHandel();
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".sca");
            try
            {
                var mca = ProgramHarness.Field<PageMCA>(form, "_PageMCA");
                var rois = ProgramHarness.Field<UISpectrumROI>(mca, "spcMCA");
                // Keeps the text up to the first carriage return and appends two tab-separated ROI
                // lines whose fourth and fifth fields are the bounds 590 to 610 and 790 to 830.
                rois.ROISettings = rois.ROISettings.Split('\r')[0] + "\r\n-\tFalse\tFalse\t590\t610\t0\r\n-\tFalse\tFalse\t790\t830\t0\r\n";
                var sca = ProgramHarness.Field<PageSCA>(form, "_PageSCA");
                ProgramHarness.Find<TabControl>(form, "tabSS").SelectedTab = (TabPage)sca.Parent;
                var grid = ProgramHarness.Field<DataGridView>(sca, "gridSca");
                ProgramHarness.Field<Button>(sca, "cmdInsertRoi").PerformClick();
                // Insert adds one row; Rows.Count also counts the grid's empty new-row line, hence
                // the minus one.
                Assert.Equal(1, grid.Rows.Count - 1);
                // Sync copies the MCA ROIs into the grid and Apply writes them to the board: two
                // SCAs, with SCA 1 taking the second ROI's upper bound, 830.
                ProgramHarness.Field<Button>(sca, "cmdSyncAllRois").PerformClick();
                ProgramHarness.Field<Button>(sca, "cmdApply").PerformClick();
                Assert.Equal(2, handel.GetAcquisitionValue("number_of_scas"));
                Assert.Equal(830, handel.GetAcquisitionValue("sca1_hi"));

                // A short MCA run gives the SCAs counts before they are saved.
                mca.Start();
                ProgramHarness.Pump(500);
                handel.StopRun();
                using (AnswerFileDialog(file))
                    ProgramHarness.Call(form, "mnuFileSaveSCA_Click", null, EventArgs.Empty);
                string saved = File.ReadAllText(file);
                Assert.Contains("Live Time = ", saved);
                // The saved file ends with an [SCA] section of one line per SCA: index, lower
                // bound, upper bound and a non-zero count.
                Assert.Matches(@"\[SCA\]\r?\n0\t590\t610\t[1-9]\d*\r\n1\t790\t830\t[1-9]\d*\r\n$", saved);

                // Rewrites SCA 1's bounds in the file as 700 to 720, so opening the file must set
                // sca1_hi on the board to 720.
                File.WriteAllText(file, saved.Replace("790\t830", "700\t720"));
                using (AnswerFileDialog(file))
                    ProgramHarness.Call(form, "mnuFileOpenSCA_Click", null, EventArgs.Empty);
                Assert.Equal(720, handel.GetAcquisitionValue("sca1_hi"));
                Assert.Equal("Opened SCA limits from: " + file, Notification(form));
            }
            finally
            {
                ProgramHarness.Close(form);
                File.Delete(file);
            }
        }

        [Fact]
        public void ScaMappingCountsReachTheScaPage()
        {
            var form = ProgramHarness.Open("xmap.ini");
            try
            {
                var sca = ProgramHarness.Field<PageSCA>(form, "_PageSCA");
                // Inserts two SCAs directly with the same bounds as the ROIs in the test above,
                // then applies them to the board.
                sca.InsertScas(new[] { 590, 790 }, new[] { 610, 830 }, true);
                sca.Apply();
                var page = ProgramHarness.Field<PageMapping>(form, "_PageMapping");
                ProgramHarness.Find<TabControl>(form, "tabGraph").SelectedTab = (TabPage)page.Parent;
                // With the Sca option chosen, the data read back after mapping holds one value per
                // SCA, two here.
                ProgramHarness.Find<RadioButton>(page, "radioButtonSca").Checked = true;

                RunMapping(form, 2);

                double[] counts = null;
                Assert.True(page.GetMappingData(ref counts));
                Assert.Equal(2, counts.Length);
                var grid = ProgramHarness.Field<DataGridView>(sca, "gridSca");
                // Cell 5 of each SCA row must show the same count as the mapping data.
                Assert.Equal(counts, new[] { (double)grid.Rows[0].Cells[5].Value, (double)grid.Rows[1].Cells[5].Value });
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }
    }
}
