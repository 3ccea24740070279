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
        private static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        private static void Click(Control control, string handler)
        {
            ProgramHarness.Call(control, handler, control, EventArgs.Empty);
        }

        private static string Temp()
        {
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
                var page = Field<PageMCA>(form, "_PageMCA");
                var start = ProgramHarness.Find<Button>(page, "cmdStartRun");

                // A change not yet applied is offered before the run; Yes applies it.
                var peakingTime = ProgramHarness.Find<AcquisitionInput>(Field<Control>(form, "_PageAcquisition"), "acqPeakingTime");
                peakingTime.Controls.OfType<TextBox>().Single().Text = "2";
                string asked = null;
                using (ProgramHarness.AnswerDialogs(dialog =>
                {
                    asked = dialog.Controls.OfType<Label>().First().Text;
                    dialog.DialogResult = DialogResult.Yes;
                    return true;
                }))
                {
                    Click(page, "cmdStartRun_Click");
                }
                Assert.Contains("apply", asked);
                Assert.Equal(2.0, HandelWrap.GetHandel().GetAcquisitionValue("peaking_time"));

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
                Assert.Equal(stats[(int)HandelStatistics.Events].ToString("0"), ProgramHarness.Find<AcquisitionInput>(page, "lblStatisticsEvents").Text);
                Assert.Equal(stats[(int)HandelStatistics.Realtime], page.Spectrum.RealTime);
                double deadTime = Math.Round(100 - 100 * stats[(int)HandelStatistics.Ocr] / stats[(int)HandelStatistics.Icr], 1);
                Assert.Equal(deadTime, ProgramHarness.Find<QUARONIX.UI.ProgressBar>(page, "prgDeadTime").Value);

                // Real time preset of 0.3 s started by Enter in the value box.
                var type = ProgramHarness.Find<ComboBox>(page, "cboPresetRunType");
                type.SelectedIndex = Array.IndexOf(HandelWrap.GetHandel().Board.SupportedPresetTypes, PresetType.RealTime);
                ProgramHarness.Find<MaskedTextBox>(page, "txtPresetVal").Text = "0.3";
                ProgramHarness.Call(page, "txtPresetVal_KeyPress", null, new KeyPressEventArgs('\r'));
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
    }
}
