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
    /// <summary>The main window, created as Program creates it.</summary>
    public class ProgramTests
    {
        /// <summary>
        /// The log paths come from the entry assembly, which the test domain lacks: the program is
        /// run in it as a second instance, which finds the first (this mutex) and returns.
        /// </summary>
        static ProgramTests()
        {
            if (Assembly.GetEntryAssembly() == null)
                using (new Mutex(true, "ProSpect"))
                    AppDomain.CurrentDomain.ExecuteAssembly(typeof(FMain).Assembly.Location);
        }

        private readonly string _currentDirectory = Environment.CurrentDirectory;

        private static string Sample(string name)
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ProgramTests).Assembly.Location),
                "..", "..", "..", "..", "stubs", "handel", "samples", name));
        }

        /// <summary>
        /// FMain_Load takes the configuration from the command line (here the runner's): the window
        /// is shown without it, and its steps are called with the given file.
        /// </summary>
        private static bool Start(FMain form, string iniFile)
        {
            form.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "FMain_Load");
            form.Show();
            Func<string, object[], object> call = (name, args) =>
                typeof(FMain).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);

            Assert.True((bool)call("InitHandel", new object[0]));
            return (bool)call("StartSysemWithRetry", new object[] { iniFile });
        }

        /// <summary>
        /// The board wrapper outlives the window: it is unhooked before the window goes. Loading a
        /// configuration moves into its folder: the test's folder is restored.
        /// </summary>
        private void Close(FMain form)
        {
            Environment.CurrentDirectory = _currentDirectory;
            SplashScreen.CloseForm();
            HandelWrap.GetHandel().StatusChanged -= (EventHandler<HandelStatusChangeEventArgs>)Delegate.CreateDelegate(
                typeof(EventHandler<HandelStatusChangeEventArgs>), form, "_Handel_StatusChanged");
            form.Dispose();
        }

        private static string[] Tabs(FMain form, string name)
        {
            return ((TabControl)form.Controls.Find(name, true)[0]).TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();
        }

        [Fact]
        public void SampleConfigurationReachesReadyWithThePagesOfTheBoard()
        {
            var form = new FMain();
            try
            {
                Assert.True(Start(form, Sample("xmap.ini")));

                Assert.Equal("Ready", ((StatusStrip)form.Controls.Find("stbStatus", true)[0]).Items["toolStripStatusLabelOpStatus"].Text);
                Assert.Equal(new[] { "Acquisition", "Detector", "System", "SCA" }, Tabs(form, "tabSS"));
                Assert.Equal(new[] { "MCA", "Trace", "Baseline", "Gain Match", "Mapping" }, Tabs(form, "tabGraph"));
            }
            finally
            {
                Close(form);
            }
        }

        [Fact]
        public void ConfigurationNamingAMissingFirmwareFileLeadsToTheReselectDialog()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string iniFile = Path.Combine(dir, "xmap.ini");
            File.Copy(Sample("xmap.ini"), iniFile);

            string shownFile = null;
            var form = new FMain();
            // The dialog is modal: it is answered with Exit from the message loop it runs.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                var dialog = Application.OpenForms.OfType<ReselectIniFile>().FirstOrDefault();
                if (dialog == null) return;
                shownFile = dialog.Controls.OfType<TextBox>().First().Text;
                dialog.DialogResult = DialogResult.Cancel;
            };
            try
            {
                timer.Start();
                Assert.False(Start(form, iniFile));
                Assert.Equal(iniFile, shownFile);
            }
            finally
            {
                timer.Dispose();
                Close(form);
                Directory.Delete(dir, true);
            }
        }
    }
}
