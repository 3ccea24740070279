/*
 * Three xunit tests drive the main window the way a user would, through ProgramHarness. Each test
 * opens a sample configuration and finds controls by name. It types into the text boxes of
 * AcquisitionInput controls and calls the private click handlers by reflection. It pumps the
 * message loop until the asynchronous scan or characterization ends, then reads the values back
 * from the HandelWrap board. Every test closes its window in a finally block, so the next test
 * starts from a new window in the test's own folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.ProSpect;
using QUARONIX.ProSpect.ConfigPages;
using QUARONIX.ProSpect.GraphPages;
using QUARONIX.UI;
using Xunit;

namespace QUARONIX.Tests
{
    /// <summary>The stj bias scan tab, the falconxn characterization tab and the falconxn Setup page.</summary>
    public class StjFalconJobsTests
    {
        /// <summary>
        /// Handlers are called by name with a null sender and empty EventArgs, matching their event
        /// signature; the harness binding flags reach private handlers too.
        /// </summary>
        private static void Click(object page, string handler)
        {
            ProgramHarness.Call(page, handler, null, EventArgs.Empty);
        }

        /// <summary>Types into a text input as the user does.</summary>
        private static void Type(Control page, string input, string text)
        {
            // Only the first TextBox inside the named input is set, which raises its change
            // handling as typing does; a missing name throws from the Find index.
            ProgramHarness.Find<AcquisitionInput>(page, input).Controls.OfType<TextBox>().First().Text = text;
        }

        [Fact]
        public void BiasScanRunsAllItsPointsThenSetsBiasFromTheCursorAndZeroFromTheField()
        {
            // The stj sample has no Characterization tab, which the first assert checks.
            var form = ProgramHarness.Open("stj.ini");
            // The temp file is created before the try, so the finally can always delete it.
            string file = Path.GetTempFileName();
            try
            {
                Assert.DoesNotContain("Characterization", ProgramHarness.Tabs(form, "tabGraph"));
                var handel = HandelWrap.GetHandel();
                var page = ProgramHarness.Field<PageStjBiasScan>(form, "_PageBiasScan");
                Type(page, "acquisitionInputNumberScanPoints", "40");
                Type(page, "acquisitionInputBiasScanWaitTime", "5");
                var start = ProgramHarness.Find<Button>(page, "buttonStartScan");
                // The button caption flips to "Stop Scan" at once; the test then pumps for up to 5
                // s until the scan puts "Start Scan" back.
                Click(page, "cmdStartScan_Click");
                Assert.Equal("Stop Scan", start.Text);
                Assert.True(ProgramHarness.PumpUntil(() => start.Text == "Start Scan", 5000));

                // Every point scanned (from -1024 µV, below the STJ's zero: negative currents).
                double[] trace = page.Spectrum.MainSpectrum.Data;
                // Count 40 matches the points typed above, so no point was skipped.
                Assert.Equal(40, trace.Length);
                Assert.All(trace, current => Assert.True(current < 0));
                // The saved header must record the step count as typed.
                page.SaveSpectrum(new StringBuilder(), file);
                Assert.Contains("bias_scan_steps = 40", File.ReadAllText(file));

                // Cursor index 1 is the bias cursor; OnAfterMove is called as a drag would, and
                // context menu item 1 copies its position 120 into bias_set_dac.
                var biasCursor = page.Spectrum.GraphCursors[1];
                biasCursor.XPosition = 120;
                ProgramHarness.Call(biasCursor, "OnAfterMove");
                page.Spectrum.GraphCursorContextMenu.Items[1].PerformClick();
                Assert.Equal(120, handel.GetAcquisitionValue("bias_set_dac"));

                // The zero value comes from the field, not a cursor: -40 typed gives -40 on the
                // board.
                Type(page, "acquisitionInputStjSetZero", "-40");
                Click(page, "buttonSetStjZero_Click");
                Assert.Equal(-40, handel.GetAcquisitionValue("bias_dac_set_zero"));
            }
            finally
            {
                // Close restores the folder and unhooks the board status handler before disposing
                // the window.
                ProgramHarness.Close(form);
                File.Delete(file);
            }
        }

        [Fact]
        public void CharacterizeFromTheSetupPageShowsThePulsesAndACancelledOneFails()
        {
            // The falconxn sample adds the Characterization tab.
            var form = ProgramHarness.Open("falconxn.ini");
            try
            {
                Assert.Contains("Characterization", ProgramHarness.Tabs(form, "tabGraph"));
                var page = ProgramHarness.Field<PageFalconCharacterization>(form, "_PageCharacterization");
                var start = ProgramHarness.Find<Button>(page, "cmdStart");
                var progress = ProgramHarness.Find<QUARONIX.UI.ProgressBar>(page, "prgChar");
                Assert.Equal("No Characterization Data", progress.Caption);
                int completed = 0;
                // Counts CharacterizationCompleted, which fires for finished and cancelled runs
                // alike: 1 after the first run, 2 after the cancelled one.
                page.CharacterizationCompleted += delegate { completed++; };

                // Characterize on the Setup page switches to the Characterization tab and starts
                // the run there.
                Click(ProgramHarness.Field<PageDetectorBase>(form, "_PageDetector"), "cmdCharacterize_Click");
                Assert.Same(page.Parent, ProgramHarness.Find<TabControl>(form, "tabGraph").SelectedTab);
                Assert.Equal("Cancel", start.Text);
                // The progress must move within 2 s and the run end within 6 s, leaving a
                // 256-point trace and a hidden progress bar.
                Assert.True(ProgramHarness.PumpUntil(() => progress.Value > 0, 2000));
                Assert.True(ProgramHarness.PumpUntil(() => start.Text == "Characterize", 6000));
                Assert.Equal(256, page.Spectrum.MainSpectrum.Length);
                Assert.False(progress.Visible);
                Assert.Equal(1, completed);

                // A second click hits Cancel: the caption reads failed and the trace is emptied at
                // once, while the completion event arrives during the later pump.
                Click(page, "cmdStart_Click");
                Click(page, "cmdStart_Click");
                Assert.Equal("Characterization Failed", progress.Caption);
                Assert.Equal(0, page.Spectrum.MainSpectrum.Length);
                ProgramHarness.Pump(500);
                Assert.Equal(2, completed);

                // A stop the board refuses leaves the run going, its Cancel button usable, until it ends.
                Click(page, "cmdStart_Click");
                // The active channel is taken from the private list and its alias shifted by 100
                // only around the stop click, so the stop is refused; shifting back lets the run
                // end.
                var channel = ProgramHarness.Field<System.Collections.Generic.List<HandelChannels.Channel>>(HandelWrap.GetHandel().Channels, "_channels")[HandelWrap.GetHandel().Channels.ActiveIndex];
                channel.alias += 100;
                // Every modal dialog shown during the refused stop is closed with Cancel; the
                // lambda returns true because Cancel differs from None. Disposing the timer stops
                // the answering.
                using (ProgramHarness.AnswerDialogs(dialog => (dialog.DialogResult = DialogResult.Cancel) != DialogResult.None))
                    Click(page, "cmdStart_Click");
                channel.alias -= 100;
                Assert.Equal("Cancel", start.Text);
                Assert.True(start.Enabled);
                Assert.True(ProgramHarness.PumpUntil(() => start.Text == "Characterize", 6000));
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void FalconSetupAppliesTheFrontEndAndCalculatesTheOffsetOfEachChannel()
        {
            var form = ProgramHarness.Open("falconxn.ini");
            try
            {
                var handel = HandelWrap.GetHandel();
                var page = ProgramHarness.Field<PageFalconDetector>(form, "_PageDetector");
                // The front end, Analog Offset included, ends above the Digital Offset group.
                Assert.True(ProgramHarness.Find<ConfigGroupBox>(page, "groupBox1").Bottom <= ProgramHarness.Find<GroupBox>(page, "groupBox2").Top);
                // Returns the first ComboBox inside the named input, whose index is the value the
                // board receives.
                Func<string, ComboBox> combo = name => ProgramHarness.Find<AcquisitionInput>(page, name).Controls.OfType<ComboBox>().First();
                combo("acqTermination").SelectedIndex = 0;
                combo("acqAttenuation").SelectedIndex = 2;
                combo("acqPolarity").SelectedIndex = 1;
                combo("acqCoupling").SelectedIndex = 1;
                combo("acqDecayTime").SelectedIndex = 3;
                ProgramHarness.Find<AcquisitionInput>(page, "acqAnalogGain").Controls.OfType<NumericUpDown>().First().Value = 2.5m;
                ProgramHarness.Find<AcquisitionInput>(page, "acqAnalogOffset").Controls.OfType<NumericUpDown>().First().Value = 1000;
                ProgramHarness.Find<AcquisitionInput>(page, "acquisitionInputAutoOffset").Controls.OfType<CheckBox>().First().Checked = false;
                Click(page, "cmdApply_Click");
                // Expected values follow the names in order: indexes 0, 2, 1, 1, 3 pass straight
                // through, gain 2.5, offset 1000, and the unchecked auto offset as 0.
                Assert.Equal(new double[] { 0, 2, 1, 1, 3, 2.5, 1000, 0 },
                    new[] { "termination", "attenuation", "detector_polarity", "coupling", "decay_time", "analog_gain", "analog_offset", "auto_dc_offset" }
                        .Select(name => handel.GetAcquisitionValue(name)));

                var offset = ProgramHarness.Find<AcquisitionInput>(page, "acqDCOffset");
                // The offset for the active channel is written back into acqDCOffset, here between
                // -0.26 and -0.23.
                Click(page, "cmdCalcDCOffset_Click");
                Assert.InRange(offset.AcquisitionValue, -0.26, -0.23);

                // After the all-channels run the progress bar stands at the channel count;
                // channels 1 onward must each hold a nonzero offset.
                Click(page, "cmdCalcDCOffsetAllChannels_Click");
                var progress = ProgramHarness.Find<QUARONIX.UI.ProgressBar>(page, "prgAutoOffset");
                Assert.Equal(handel.Channels.Count, progress.Value);
                Assert.All(Enumerable.Range(1, handel.Channels.Count - 1), chan => Assert.NotEqual(0, handel.GetDCOffset(chan)));
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }
    }
}
