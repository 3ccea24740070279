/*
 * Exercises the Trace, Baseline and Gain Match graph pages on simulated boards, as a user would.
 * Each test selects a page's tab, fills in its inputs and runs its private handlers by reflection.
 * It then reads back what the board library holds or what the page's spectrum, captions and labels
 * show. Show brings a page to the front and returns it, and Click runs a handler with a null
 * sender and empty arguments. Dialogs raised along the way are answered by callbacks that are
 * disposed before the form is closed.
 */
using System;
using System.Collections.Generic;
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
    /// <summary>The Trace, Baseline and Gain Match tabs, used as a person would on the simulated boards.</summary>
    public class TraceJobsTests
    {
        /// <summary>
        /// Flags for private instance members, used both for the form's page fields and for the
        /// pages' handlers.
        /// </summary>
        const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>The main window's graph page of that field, its tab selected.</summary>
        static GraphPage Show(FMain form, string field)
        {
            // Each page sits directly on a TabPage, so selecting its Parent in tabGraph brings it
            // to the front.
            var page = (GraphPage)typeof(FMain).GetField(field, Private).GetValue(form);
            ProgramHarness.Find<TabControl>(form, "tabGraph").SelectedTab = (TabPage)page.Parent;
            ProgramHarness.Pump(200);
            return page;
        }

        /// <summary>Runs a private handler declared on a base class of the page.</summary>
        static void Click(object page, Type declaring, string handler)
        {
            // The method is looked up on the given declaring type. Reflection with NonPublic does
            // not return a base class's private methods when searching from a derived type.
            declaring.GetMethod(handler, Private).Invoke(page, new object[] { null, EventArgs.Empty });
        }

        /// <summary>
        /// Each sample board is paired with its trace length: 4096 samples for udxp and 8192 for
        /// stj.
        /// </summary>
        [Theory]
        [InlineData("udxp.ini", 4096)]
        [InlineData("stj.ini", 8192)]
        public void TraceOfEachTypeWithIntervalTriggerAndAdjustedOffset(string sample, int samples)
        {
            FMain form = ProgramHarness.Open(sample);
            try
            {
                var page = Assert.IsType<PageAdcTrigger>(Show(form, "_PageADC"));
                HandelWrap handel = HandelWrap.GetHandel();
                var traceType = ProgramHarness.Find<ComboBox>(page, "cboTraceType");
                var interval = ProgramHarness.Find<AcquisitionInput>(page, "txtTraceWait");

                interval.Text = "0.1";
                // Only the last trace type is selected, and the capture that follows must match
                // it: a trace of the board's length, with a Y caption of the type's text plus "
                // (Arb. Units)".
                traceType.SelectedIndex = traceType.Items.Count - 1;
                Assert.Equal(samples, page.Spectrum.MainSpectrum.Length);
                Assert.Equal(traceType.Text + " (Arb. Units)", page.Spectrum.YCaption);
                // The interval keeps the text as typed, not a reformatted value.
                Assert.Equal("0.1", interval.Text);

                ProgramHarness.Find<ComboBox>(page, "cboTriggerType").SelectedIndex = 1;
                ProgramHarness.Find<AcquisitionInput>(page, "acquisitionInputTriggerPosition").AcquisitionValue = 100;
                // Trigger type 1 and position 100 are applied by running the position input's
                // Enter handler. The library then reports both as acquisition values.
                Click(page, typeof(PageAdcTrigger), "acquisitionInputTriggerPosition_AcqInputPressedEnter");
                Assert.Equal(1, handel.GetAcquisitionValue("trace_trigger_type"));
                Assert.Equal(100, handel.GetAcquisitionValue("trace_trigger_position"));

                ProgramHarness.Find<AcquisitionInput>(page, "acquisitionInputADCOffset").Text = "1000";
                // The offset typed into the input is sent by the Adjust Offsets handler and must
                // read back from the board as SETOFFADC 1000.
                Click(page, typeof(PageAdcTrigger), "buttonAdjustOffsets_Click");
                Assert.Equal(1000, handel.GetParameter("SETOFFADC"));

                // Within the module a new channel reads the trace that the last run captured.
                int dialogs = 0;
                // Any dialog raised while moving to the next channel is counted and closed. The
                // count must stay zero, and the trace keeps its full length.
                using (ProgramHarness.AnswerDialogs(dialog => { dialogs++; dialog.Close(); return true; }))
                    ProgramHarness.Find<ChannelSelector>(form, "channelSelector").Next();
                Assert.Equal(0, dialogs);
                Assert.Equal(samples, page.Spectrum.MainSpectrum.Length);
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void BaselineHistogramWithItsFitThenHistory()
        {
            FMain form = ProgramHarness.Open("dxpx10p.ini");
            try
            {
                var page = Show(form, "_PageBaseline");
                var mean = ProgramHarness.Find<AcquisitionInput>(page, "lblBaselineMean");

                // In histogram mode the X axis is energy in eV. The fitted mean must lie within
                // ±100 and the FWHM between 50 and 500.
                Click(page, typeof(PageBaseline), "cmdGetBaseline_Click");
                Assert.Equal("Baseline Energy (eV)", page.Spectrum.XCaption);
                Assert.InRange(mean.AcquisitionValue, -100, 100);
                Assert.InRange(ProgramHarness.Find<AcquisitionInput>(page, "lblBaselineFWHM").AcquisitionValue, 50, 500);

                // A histogram with no peak: the fit fails and shows a dash.
                ProgramHarness.Call(page, "UpdateBaselineStat", new uint[1024], 1.0, 512.0);
                Assert.Equal("-", mean.Text);

                ProgramHarness.Find<RadioButton>(page, "radioButtonHistory").Checked = true;
                // The click handler is run explicitly as well as setting Checked, so the switch to
                // history mode does not depend on which event setting Checked raises.
                Click(page, typeof(PageBaseline), "radioButtonHistory_Click");
                Assert.Equal("Time (ms)", page.Spectrum.XCaption);
                // History mode plots against time, and the history holds 1024 points.
                Assert.Equal(1024, page.Spectrum.MainSpectrum.Length);
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }

        /// <summary>
        /// From a fresh page: test spectra, then gain matching until every channel's peak is in the
        /// band; the configuration is offered for saving.
        /// </summary>
        [Theory]
        [InlineData("xmap.ini")]
        [InlineData("stj.ini")]
        public void GainMatchingAlignsTheChannelsPeaks(string sample)
        {
            // As at first use: no calibration energy kept from an earlier session.
            SysUtilities.RegStrWrite("FMain", "textBoxCalEnergy.Text", "");
            FMain form = ProgramHarness.Open(sample);
            // Each dialog's first label text is recorded, and every dialog is answered No.
            var dialogs = new List<string>();
            var answers = ProgramHarness.AnswerDialogs(dialog =>
            {
                dialogs.Add(dialog.Controls.OfType<Label>().Select(l => l.Text).FirstOrDefault());
                dialog.DialogResult = DialogResult.No;
                return true;
            });
            try
            {
                var page = Show(form, "_PageGainMatch");
                var log = ProgramHarness.Find<RichTextBox>(page, "richTextBoxOutput");
                // Each of the board's channels must log exactly one line starting with
                // "[CALIBRATED".
                int channels = HandelWrap.GetHandel().Channels.Count;
                ProgramHarness.Find<TextBox>(page, "textBoxAcquisistionTime").Text = "0.5";

                Assert.True(ProgramHarness.Find<Button>(page, "buttonGetTestSpectra").Enabled);
                Click(page, typeof(PageGainMatch), "buttonGetTestSpectra_Click");
                // Carriage returns are removed so the check does not depend on line endings. The
                // log must end with the acquisition message and a blank line.
                Assert.EndsWith("Acquired test MCA data\n\n", log.Text.Replace("\r", ""));

                Click(page, typeof(PageGainMatch), "buttonGainMatch_Click");
                Assert.Equal(channels, log.Text.Split('\n').Count(l => l.StartsWith("[CALIBRATED")));
                // Because every dialog is answered No, the offer shown after matching is declined.
                Assert.Contains(dialogs, d => d != null && d.StartsWith("A gain match has just completed"));

                // Fresh test spectra after matching give each channel's mean energy. All must lie
                // within 0.5% of 5.9, that is between 5.8705 and 5.9295.
                Click(page, typeof(PageGainMatch), "buttonGetTestSpectra_Click");
                var energies = (double[])typeof(PageGainMatch).GetField("_MeanEnergies", Private).GetValue(page);
                Assert.All(energies, e => Assert.InRange(e, 5.9 * 0.995, 5.9 * 1.005));
            }
            finally
            {
                answers.Dispose();
                ProgramHarness.Close(form);
            }
        }
    }
}
