using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QUARONIX.Components;
using QUARONIX.ProSpect;

namespace QUARONIX.Tests
{
    /// <summary>
    /// Runs the main window as Program creates it. FMain_Load takes its configuration from the
    /// command line (here the runner's), so its steps InitHandel and StartSysemWithRetry are called
    /// by name.
    /// </summary>
    public static class ProgramHarness
    {
        /// <summary>
        /// The log paths come from the entry assembly, which the test domain lacks: the program is
        /// run in it as a second instance, which finds the first (this mutex) and returns.
        /// </summary>
        static ProgramHarness()
        {
            if (Assembly.GetEntryAssembly() == null)
                using (new Mutex(true, "ProSpect"))
                    AppDomain.CurrentDomain.ExecuteAssembly(typeof(FMain).Assembly.Location);
        }

        private static readonly string TestDirectory = Environment.CurrentDirectory;

        public static string Sample(string name)
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ProgramHarness).Assembly.Location),
                "..", "..", "..", "..", "stubs", "handel", "samples", name));
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(target, args);
        }

        /// <summary>
        /// Shows a new main window (without FMain_Load, which reads the command line) and connects
        /// it to a configuration; false when the start failed.
        /// </summary>
        public static bool Start(FMain form, string iniFile)
        {
            form.Load -= (EventHandler)Delegate.CreateDelegate(typeof(EventHandler), form, "FMain_Load");
            form.Show();
            if (!(bool)Call(form, "InitHandel"))
                throw new InvalidOperationException("No board library");
            return (bool)Call(form, "StartSysemWithRetry", iniFile);
        }

        /// <summary>A private field of the target, as the code behind a window keeps its controls.</summary>
        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>A main window connected to the sample configuration of that name.</summary>
        public static FMain Open(string sample)
        {
            var form = new FMain();
            if (!Start(form, Sample(sample)))
                throw new InvalidOperationException("Could not start " + sample);
            return form;
        }

        /// <summary>
        /// The board wrapper outlives the window: it is unhooked before the window goes. Loading a
        /// configuration moves into its folder: the test's folder is restored.
        /// </summary>
        public static void Close(FMain form)
        {
            Environment.CurrentDirectory = TestDirectory;
            SplashScreen.CloseForm();
            HandelWrap.GetHandel().StatusChanged -= (EventHandler<HandelStatusChangeEventArgs>)Delegate.CreateDelegate(
                typeof(EventHandler<HandelStatusChangeEventArgs>), form, "_Handel_StatusChanged");
            form.Dispose();
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
        }

        public static string[] Tabs(FMain form, string name)
        {
            return Find<TabControl>(form, name).TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();
        }

        /// <summary>
        /// Answers each modal form that opens while it lives (message boxes included) through
        /// answer, which sets the form's DialogResult or returns false to leave it.
        /// </summary>
        public static IDisposable AnswerDialogs(Func<Form, bool> answer)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                    answer(dialog);
            };
            timer.Start();
            return timer;
        }

        /// <summary>Pumps until the condition holds or the time is up; whether it holds.</summary>
        public static bool PumpUntil(Func<bool> done, int milliseconds)
        {
            for (int waited = 0; !done() && waited < milliseconds; waited += 50)
                Pump(50);
            return done();
        }

        /// <summary>Lets the window's timers and queued work run for a while.</summary>
        public static void Pump(int milliseconds)
        {
            var end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }
    }
}
