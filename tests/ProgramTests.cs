/*
 * Drives the main window end to end through ProgramHarness. Each test builds an FMain, starts it
 * on a configuration file and checks what the window or its dialogs show. It then closes the
 * window in a finally block, so the board wrapper's event hook and the working folder are reset
 * for the next test. The second test works on a private copy of the sample, so the reselect
 * dialog, answered by the harness's timer, has to report the copy's path rather than the sample's.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.ProSpect;
using Xunit;

namespace QUARONIX.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void SampleConfigurationReachesReadyWithThePagesOfTheBoard()
        {
            var form = new FMain();
            try
            {
                Assert.True(ProgramHarness.Start(form, ProgramHarness.Sample("xmap.ini")));

                Assert.Equal("Ready", ((StatusStrip)form.Controls.Find("stbStatus", true)[0]).Items["toolStripStatusLabelOpStatus"].Text);
                Assert.Equal(new[] { "Acquisition", "Detector", "System", "SCA" }, ProgramHarness.Tabs(form, "tabSS"));
                Assert.Equal(new[] { "MCA", "Trace", "Baseline", "Gain Match", "Mapping" }, ProgramHarness.Tabs(form, "tabGraph"));
            }
            finally
            {
                ProgramHarness.Close(form);
            }
        }

        [Fact]
        public void ConfigurationNamingAMissingFirmwareFileLeadsToTheReselectDialog()
        {
            // A random folder keeps the copy apart from the shared sample; it is deleted with its
            // contents at the end.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string iniFile = Path.Combine(dir, "xmap.ini");
            // Only the .ini is copied, not the files beside the sample, which leaves the firmware
            // it names missing in the new folder.
            File.Copy(ProgramHarness.Sample("xmap.ini"), iniFile);

            string shownFile = null;
            var form = new FMain();
            // The dialog is modal: it is answered with Exit from the message loop it runs.
            var answers = ProgramHarness.AnswerDialogs(dialog =>
            {
                if (!(dialog is ReselectIniFile)) return false;
                shownFile = dialog.Controls.OfType<TextBox>().First().Text;
                dialog.DialogResult = DialogResult.Cancel;
                return true;
            });
            try
            {
                // Start returns false because the dialog was answered with Cancel; shownFile holds
                // the text of the dialog's first text box.
                Assert.False(ProgramHarness.Start(form, iniFile));
                Assert.Equal(iniFile, shownFile);
            }
            finally
            {
                answers.Dispose();
                ProgramHarness.Close(form);
                Directory.Delete(dir, true);
            }
        }
    }
}
