/*
 * Entry point that allows one running instance per product name. A named mutex owned by the first
 * process decides the path. The first process configures logging, installs the UI-thread exception
 * handler and runs the main form. Any later process restores and raises the window of the process
 * that matches the product name, then exits.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Skybound.VisualStyles;
using QUARONIX.Components;

namespace QUARONIX.ProSpect
{
	internal static class Program
	{
		#region Prevent multiple instances
		[DllImport("user32.dll")]
		private static extern int SetForegroundWindow(IntPtr hwnd);

		[DllImport("user32.dll")]
		private static extern int ShowWindow(IntPtr hwnd, int cmndShow);

		private const int SW_RESTORE = 9;
		#endregion

		[STAThread]
		private static void Main()
		{
			// If instance is already running, bring app to foreground and restore
			// If minimized and exit
			bool instanceMutexCreated;

			// The mutex is held for the whole of Application.Run, so a second launch during that
			// time sees instanceMutexCreated as false.
			using (new Mutex(true, Application.ProductName, out instanceMutexCreated))
			{
				if (instanceMutexCreated)
				{
					// Main process is first so create mutex and proceed
					Log.ConfigureAppConfig();
					ILog log = Log.GetLogger(typeof(Program));
					log.Debugf("Starting {0} v{1}", AssemblyHelpers.Product, AssemblyHelpers.Version);

					// Attached before the form is created, so unhandled UI-thread exceptions go to
					// DisplayDebugMessage from the start.
					Application.ThreadException += Application_ThreadException;
					Application.EnableVisualStyles();
					Application.SetCompatibleTextRenderingDefault(false);

					using (VisualStyleContext ctx = VisualStyleContext.Create())
					{
						Application.Run(new FMain());
					}
				}
				else
				{
					// This process causes the other process to take to the forefront
					Process[] processes = Process.GetProcesses();

					foreach (Process process in processes)
					{
						// Both the process name and the window title must contain the product
						// name; every process that matches is restored.
						if (process.MainWindowTitle.Contains(Application.ProductName) && process.ProcessName.Contains(Application.ProductName))
						{
							IntPtr handle = process.MainWindowHandle;

							ShowWindow(handle, SW_RESTORE);
							SetForegroundWindow(handle);
						}
					}
				}
			}
		}

		private static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			SysUtilities.DisplayDebugMessage(e);
		}
	}
}
