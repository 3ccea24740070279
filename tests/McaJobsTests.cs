/*
 * Drives the MCA, ADC and acquisition pages of the main window through ProgramHarness on sample
 * configurations, mostly by calling the pages' private handlers. Run is the shared MCA run: it
 * starts, pumps about 0.6 s, stops, then waits up to three seconds for Ready. The tests check that
 * a change not yet applied is offered before a run, and that statistics reach the page. They also
 * cover preset and resumed runs, ROI fits and gain calibration moving the peak, spectrum and trace
 * files saving and reopening, and the channel selector. Each test closes its form in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.ProSpect;
using QUARONIX.ProSpect.GraphPages;
using QUARONIX.UI;
using Xunit;

namespace QUARONIX.Tests
{
    /// <summary>MCA runs, ROIs and gain calibration, spectrum files and the channel selector.</summary>
    public class McaJobsTests
    {
        private static void Click(Control control, string handler)
        {
            // The control is passed as the sender with empty event arguments, the way its own
            // event would reach the handler.
            ProgramHarness.Call(control, handler, control, EventArgs.Empty);
        }

        private static string Temp()
        {
            // A uniquely named folder under temp; the test that makes it deletes it with its
            // contents in finally.
            string dir = Path.Combine(Path.GetTempPath(), "McaJobs_" + Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void McaRunFillsTheSpectrumWithTheBoardsStatisticsAndAPresetRunStopsByItself()
        {
            var form = ProgramHarness.Open("mercury.ini");
            try
            {
                var page = ProgramHarness.Field<PageMCA>(form, "_PageMCA");
                var start = ProgramHarness.Find<Button>(page, "cmdStartRun");

                // A change not yet applied is offered before the run; Yes applies it.
                var peakingTime = ProgramHarness.Find<AcquisitionInput>(ProgramHarness.Field<Control>(form, "_PageAcquisition"), "acqPeakingTime");
                peakingTime.Controls.OfType<TextBox>().Single().Text = "2";
                string asked = null;
                using (ProgramHarness.AnswerDialogs(dialog =>
                {
                    // Keeps the dialog's first label, so the test can check that the question
                    // mentions applying.
                    asked = dialog.Controls.OfType<Label>().First().Text;
                    dialog.DialogResult = DialogResult.Yes;
                    return true;
                }))
                {
                    Click(page, "cmdStartRun_Click");
                }
                Assert.Contains("apply", asked);
                // Yes applied the typed value to the board before the run began.
                Assert.Equal(2.0, HandelWrap.GetHandel().GetAcquisitionValue("peaking_time"));

                // After 0.8 s the run is still going, so the button offers Stop and stays enabled;
                // the next click stops it.
                ProgramHarness.Pump(800);
                Assert.Equal("Stop Run", start.Text);
                Assert.True(start.Enabled);
                Click(page, "cmdStartRun_Click");
                ProgramHarness.Pump(300);
                Assert.Equal("Start Run", start.Text);
                Assert.Equal(HandelStatus.Ready, HandelWrap.GetHandel().CurrentStatus);
                Assert.True(page.Spectrum.MainSpectrum.Data.Sum() > 0);

                var stats = new double[0];
                HandelWrap.GetHandel().GetStatistics(ref stats);
                // The events label shows the count with no decimals, as ToString("0") formats it.
                Assert.Equal(stats[(int)HandelStatistics.Events].ToString("0"), ProgramHarness.Find<AcquisitionInput>(page, "lblStatisticsEvents").Text);
                Assert.Equal(stats[(int)HandelStatistics.Realtime], page.Spectrum.RealTime);
                // Dead time is 100 minus the output rate as a percent of the input rate, rounded
                // to one decimal: an ICR of 1000 with an OCR of 900 gives 10.0.
                double deadTime = Math.Round(100 - 100 * stats[(int)HandelStatistics.Ocr] / stats[(int)HandelStatistics.Icr], 1);
                // The bar keeps a fraction from an earlier read while the whole percent stays the same.
                Assert.Equal((int)deadTime, (int)ProgramHarness.Find<QUARONIX.UI.ProgressBar>(page, "prgDeadTime").Value);

                // Real time preset of 0.3 s started by Enter in the value box.
                var type = ProgramHarness.Find<ComboBox>(page, "cboPresetRunType");
                // The preset type box lists the board's supported preset types in order, so its
                // index is the position of RealTime in that array.
                type.SelectedIndex = Array.IndexOf(HandelWrap.GetHandel().Board.SupportedPresetTypes, PresetType.RealTime);
                ProgramHarness.Find<MaskedTextBox>(page, "txtPresetVal").Text = "0.3";
                // A carriage return in the value box starts the preset run without the start
                // button.
                ProgramHarness.Call(page, "txtPresetVal_KeyPress", null, new KeyPressEventArgs('\r'));
                // 1.5 s is ample for a 0.3 s preset: the run must have ended by itself, with real
                // time between 0.3 and 0.6.
                ProgramHarness.Pump(1500);
                Assert.Equal("Start Run", start.Text);
                HandelWrap.GetHandel().GetStatistics(ref stats);
                Assert.InRange(stats[(int)HandelStatistics.Realtime], 0.3, 0.6);
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void WithoutContinuousOnlyUpdateReadsTheRunAndResumeAddsToTheLastSpectrum()
        {
            var form = ProgramHarness.Open("mercury.ini");
            try
            {
                var page = ProgramHarness.Field<PageMCA>(form, "_PageMCA");
                // With continuous reading off, the spectrum stays empty while running until the
                // update handler reads it once.
                ProgramHarness.Find<CheckBox>(page, "chkContinuous").Checked = false;
                Click(page, "cmdStartRun_Click");
                ProgramHarness.Pump(500);
                Assert.Null(page.Spectrum.MainSpectrum.Data);
                Assert.True(ProgramHarness.Find<Button>(page, "cmdUpdateRun").Enabled);
                Click(page, "cmdGetRun_Click");
                Assert.True(page.Spectrum.MainSpectrum.Data.Sum() > 0);
                // This click stops the run, and first is the sum of the spectrum it leaves.
                Click(page, "cmdStartRun_Click");
                ProgramHarness.Pump(500);
                double first = page.Spectrum.MainSpectrum.Data.Sum();

                ProgramHarness.Find<CheckBox>(page, "chkContinuous").Checked = true;
                // With resume on, the next run adds to the last spectrum, so its sum must exceed
                // 1.5 times first.
                ProgramHarness.Find<CheckBox>(page, "chkResumeRun").Checked = true;
                Run(page);
                Assert.True(page.Spectrum.MainSpectrum.Data.Sum() > 1.5 * first);
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void UdxpMcaRunPutsThePeakAtItsEnergyOnTheBinWidthOfTheAcquisitionPage()
        {
            var form = ProgramHarness.Open("udxp.ini");
            try
            {
                var page = ProgramHarness.Field<PageMCA>(form, "_PageMCA");
                Run(page);
                double[] data = page.Spectrum.MainSpectrum.Data;
                // The highest bin's index times the bin width gives the peak's energy on the axis,
                // expected between 5.8 and 6.1.
                Assert.InRange(Array.IndexOf(data, data.Max()) * page.Spectrum.XAxisInc, 5.8, 6.1);
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }

        /// <summary>A full MCA run of about half a second.</summary>
        private static void Run(PageMCA page)
        {
            Click(page, "cmdStartRun_Click");
            ProgramHarness.Pump(600);
            Click(page, "cmdStartRun_Click");
            // Waits for Ready instead of a fixed time, up to 3000 ms, so the next step sees a
            // finished run.
            ProgramHarness.PumpUntil(() => HandelWrap.GetHandel().CurrentStatus == HandelStatus.Ready, 3000);
        }

        private static string RoiValue(PageMCA page, string name)
        {
            // Splits the ROI export into lines, takes the single line starting "ROI0 <name> =" and
            // returns what follows the equals sign, trimmed; Single throws if that line is missing
            // or repeated.
            return page.ExportRoiInformation().Split('\n').Single(l => l.StartsWith("ROI0 " + name + " =")).Split('=')[1].Trim();
        }

        [Fact]
        public void CalibratingAnRoiToAnEnergyChangesTheGainAndTheNextRunPutsThePeakThere()
        {
            var form = ProgramHarness.Open("mercury.ini");
            try
            {
                var page = ProgramHarness.Field<PageMCA>(form, "_PageMCA");
                var roi = ProgramHarness.Field<UISpectrumROI>(page, "spcMCA");
                var grid = ProgramHarness.Field<InputGrid>(roi, "grdROIData");
                Run(page);
                // An ROI around the 5.9 keV peak (10 eV bins), calibrated to 6.2 keV.
                ProgramHarness.Call(roi, "uiSpectrum_NeedAddRoi", null, new RoiUpdateEventArgs(590, 570, 610));
                // The grid shows its row: Mono's list puts no scroll bar in its place.
                Assert.False(ProgramHarness.Field<ScrollBar>(ProgramHarness.Field<ListViewNF>(grid, "lstGrid"), "h_scroll").Visible);
                // Bins 570 to 610 at 10 eV cover 5.7 to 6.1; compared at one decimal place, any
                // mean rounding to 6.0 passes.
                Assert.Equal(5.96, double.Parse(RoiValue(page, "Mean")), 1);
                // A bound typed in the grid refits the ROI (half a peak has no fit); text that is no number is refused.
                ProgramHarness.Call(roi, "grdROIData_CellUpdateDone", null, new UIInputGridCellEventArgs(0, 5, "5.9"));
                Assert.Equal("-", RoiValue(page, "Mean"));
                // Column 4 gets text that is no number and is refused; column 5 set back to 6.1
                // then restores the fit.
                ProgramHarness.Call(roi, "grdROIData_CellUpdateDone", null, new UIInputGridCellEventArgs(0, 4, "x"));
                ProgramHarness.Call(roi, "grdROIData_CellUpdateDone", null, new UIInputGridCellEventArgs(0, 5, "6.1"));
                Assert.Equal(5.96, double.Parse(RoiValue(page, "Mean")), 1);
                // Column 10 holds the target energy, written into the grid and then reported as
                // edited.
                grid.SetTextMatrix(0, 10, "6.2");
                ProgramHarness.Call(roi, "grdROIData_CellUpdateDone", null, new UIInputGridCellEventArgs(0, 10, "6.2"));
                double gain = HandelWrap.GetHandel().GetAcquisitionValue("preamp_gain");
                Click(roi, "cmdCalibrate_Click");
                // Calibrating scales the preamp gain by the fitted energy over the target: gain
                // times 5.9 over 6.2, about 0.95 of it, and the next run must put the mean at 6.2.
                Assert.Equal(gain * 5.9 / 6.2, HandelWrap.GetHandel().GetAcquisitionValue("preamp_gain"), 1);
                Run(page);
                Assert.Equal(6.2, double.Parse(RoiValue(page, "Mean")), 1);

                // Optimize the gain back to 5.9 keV.
                grid.SetTextMatrix(0, 10, "5.9");
                ProgramHarness.Call(roi, "grdROIData_CellUpdateDone", null, new UIInputGridCellEventArgs(0, 10, "5.9"));
                // Optimize gain moves the gain toward the new target of 5.9, checked by a fresh
                // run.
                Click(roi, "cmdOptimizeGain_Click");
                Run(page);
                Assert.Equal(5.9, double.Parse(RoiValue(page, "Mean")), 1);

                // Deleting an ROI with bounds asks first: Cancel keeps it, OK deletes it.
                foreach (var answer in new[] { DialogResult.Cancel, DialogResult.OK })
                    using (ProgramHarness.AnswerDialogs(dialog => { dialog.DialogResult = answer; return true; }))
                        Click(roi, "deletROIMenu_Click");
                Assert.Equal(0, page.NumberROIs());
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }

        /// <summary>Answers the next file dialog with OK on the given file.</summary>
        private static IDisposable ChooseFile(FMain form, string file)
        {
            // Sets the form's private save path and name to the given file; the callback then
            // clicks Save or Open, or sets OK when the dialog has no such button.
            form.GetType().GetField("_DataSavePath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, Path.GetDirectoryName(file));
            form.GetType().GetField("_DataSaveName", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, file);
            return ProgramHarness.AnswerDialogs(dialog =>
            {
                var ok = dialog.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Contains("Save") || b.Text.Contains("Open"));
                if (ok != null) ok.PerformClick(); else dialog.DialogResult = DialogResult.OK;
                return true;
            });
        }

        [Fact]
        public void SavedMcaDataHasItsHeaderAndOpensAgainAndAllChannelsGetAFileEach()
        {
            string dir = Temp();
            var form = ProgramHarness.Open("mercury.ini");
            try
            {
                var page = ProgramHarness.Field<PageMCA>(form, "_PageMCA");
                string file = Path.Combine(dir, "run.mca");
                // Saving before any run, with no spectrum read, must throw ArgumentNullException.
                Assert.Throws<ArgumentNullException>(() => page.SaveSpectrum(new StringBuilder(), file));

                Run(page);
                // Adds ROI 570 to 610 around bin 590 so the header gets ROI0 lines; at 0.01 per
                // bin, bin 570 gives Lower = 5.70.
                ProgramHarness.Call(ProgramHarness.Field<UISpectrumROI>(page, "spcMCA"), "uiSpectrum_NeedAddRoi", null, new RoiUpdateEventArgs(590, 570, 610));
                using (ChooseFile(form, file))
                    ProgramHarness.Call(form, "mnuFileSaveMCAData_Click", null, EventArgs.Empty);
                string text = File.ReadAllText(file);
                // Header lines the saved file must hold: version, bin size, channel, 2048 bins,
                // events, the temperature setting and the ROI's lower bound.
                foreach (string line in new[] { "File Version = 2", "Bin Size = 0.01", "Channel = 0", "Number of Bins = 2048", "Events = ", "temp_correction = No corrections", "ROI0 Lower = 5.70" })
                    Assert.Contains(line, text);
                double[] saved = page.Spectrum.MainSpectrum.Data;

                // Another run, then the saved one opened: the ROI counts the opened spectrum.
                Run(page);
                using (ChooseFile(form, file))
                    ProgramHarness.Call(form, "mnuFileOpenMCAData_Click", null, EventArgs.Empty);
                // The reopened data must equal the saved run, not the later one, and the axis
                // increment must be back to 0.01.
                Assert.Equal(saved, page.Spectrum.MainSpectrum.Data);
                // Skip 570 with Take 41 sums bins 570 to 610 inclusive; grid column 6 must show
                // that sum for the opened spectrum.
                Assert.Equal(saved.Skip(570).Take(41).Sum().ToString(), ProgramHarness.Field<InputGrid>(ProgramHarness.Field<UISpectrumROI>(page, "spcMCA"), "grdROIData").TextMatrix(0, 6));
                Assert.Equal(0.01, page.Spectrum.XAxisInc);

                File.WriteAllText(file, "Not a spectrum\r\n");
                // Text that isn't a spectrum file must throw an IOException with exactly this
                // message.
                Assert.Equal("Inccorrect file format.", Assert.Throws<IOException>(() => page.OpenSpectrum(file)).Message);

                // With channel 2 active, saving all channels writes all_0 to all_3, each naming
                // its channel, and leaves channel 2 active.
                HandelWrap.GetHandel().Channels.ActiveIndex = 2;
                using (ChooseFile(form, Path.Combine(dir, "all.mca")))
                    ProgramHarness.Call(form, "mnuFileSaveMcaAllChannels_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "all_0.mca", "all_1.mca", "all_2.mca", "all_3.mca" },
                    Directory.GetFiles(dir, "all_*").Select(Path.GetFileName).OrderBy(f => f));
                Assert.Contains("Channel = 3", File.ReadAllText(Path.Combine(dir, "all_3.mca")));
                Assert.Equal(2, HandelWrap.GetHandel().Channels.ActiveIndex);

                // The Save button of the trace's toolbar, and File › Open Trace….
                var adc = ProgramHarness.Field<PageADC>(form, "_PageADC");
                ProgramHarness.Find<TabControl>(form, "tabGraph").SelectedTab = (TabPage)adc.Parent;
                // Reads a trace, saves it with the first toolbar item, clears the plot and reopens
                // the file; the data must match.
                Click(adc, "cmdGetTrace_Click");
                double[] trace = adc.Spectrum.MainSpectrum.Data;
                string traceFile = Path.Combine(dir, "run.adc");
                using (ChooseFile(form, traceFile))
                    adc.Spectrum.Controls.OfType<ToolStrip>().Single().Items[0].PerformClick();
                // The saved trace carries a Trace line whose value begins with Generated by.
                Assert.Contains("Trace = <Generated by", File.ReadAllText(traceFile));
                adc.Spectrum.ClearSpectrum();
                using (ChooseFile(form, traceFile))
                    ProgramHarness.Call(form, "mnuFileOpenTrace_Click", null, EventArgs.Empty);
                Assert.Equal(trace, adc.Spectrum.MainSpectrum.Data);
            }
            finally
            {
                ProgramHarness.Close(form);
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ChannelSelectorWrapsAroundTakesATypedChannelAndSetsApplyToAll()
        {
            var form = ProgramHarness.Open("mercury.ini");
            try
            {
                var selector = ProgramHarness.Find<ChannelSelector>(form, "channelSelector");
                var channels = HandelWrap.GetHandel().Channels;
                // From channel 0, Previous wraps to the last of four channels, 3, and Next wraps
                // back to 0.
                selector.Previous();
                Assert.Equal(3, channels.ActiveIndex);
                selector.Next();
                Assert.Equal(0, channels.ActiveIndex);

                // The pages follow the active channel.
                double peakingTime = 8;
                // Sets channel 1's peaking time to 8; moving to channel 1 then makes the
                // acquisition page show 8.000.
                HandelWrap.GetHandel().SetAcquisitionValue(1, "peaking_time", ref peakingTime, true);
                selector.Next();
                Assert.Equal("8.000", ProgramHarness.Find<AcquisitionInput>(ProgramHarness.Field<Control>(form, "_PageAcquisition"), "acqPeakingTime").Text);
                // Back to channel 0 before the box tests.
                selector.Previous();

                var box = ProgramHarness.Field<ToolStripTextBox>(selector, "toolStripTextBoxChannelCurrent");
                // The box keeps its designer width and every item fits the strip.
                Assert.Equal(30, box.TextBox.Width);
                Assert.All(box.Owner.Items.Cast<ToolStripItem>(), item => Assert.Equal(ToolStripItemPlacement.Main, item.Placement));
                // A letter key is marked handled, so it never reaches the box.
                var letter = new KeyPressEventArgs('x');
                ProgramHarness.Call(selector, "toolStripTextBoxChannelCurrent_KeyPress", null, letter);
                Assert.True(letter.Handled);
                // Typing 9 with four channels selects the last one, 3, and the box is rewritten to
                // 3.
                box.Text = "9";
                ProgramHarness.Call(selector, "toolStripTextBoxChannelCurrent_KeyPress", null, new KeyPressEventArgs('\r'));
                Assert.Equal(3, channels.ActiveIndex);
                Assert.Equal("3", box.Text);

                // Ticking Apply to All must set ApplyToAll on the wrapper.
                ProgramHarness.Field<ToolStripCheckBox>(selector, "checkBoxApplyToAll").Checked = true;
                Assert.True(HandelWrap.GetHandel().ApplyToAll);

                // Each channel's spectrum is read at its own number of bins.
                double bins = 512;
                // Channel 0 gets 512 bins while channel 2 keeps 2048; after a run on channel 0,
                // switching to channel 2 must show a spectrum of 2048 bins.
                HandelWrap.GetHandel().SetAcquisitionValue(0, "number_mca_channels", ref bins, true);
                selector.ChangeChannel(0);
                var page = ProgramHarness.Field<PageMCA>(form, "_PageMCA");
                Run(page);
                Assert.Equal(512, page.Spectrum.MainSpectrum.Length);
                selector.ChangeChannel(2);
                ProgramHarness.Pump(300);
                Assert.Equal(2048, page.Spectrum.MainSpectrum.Length);
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }
    }
}
