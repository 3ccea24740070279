using System;
using System.Diagnostics;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace QUARONIX.Components
{
	public static class Win32API
	{
		private const int STRING_BUFFER_SIZE = 1024;

		[DllImport("user32.dll")]
		private static extern int LockWindowUpdate(IntPtr hwndLock);

		[DllImport("shell32.dll")]
		private static extern int FindExecutable(
			string lpFile,
			string lpDirectory,
			StringBuilder lpResult
			);

		/// <summary>
		/// The result is empty when no association exists. The native return code is ignored.
		/// </summary>
		private static string FindExecutable(string path)
		{
			StringBuilder sAppName = new StringBuilder(STRING_BUFFER_SIZE);

			string filename = Path.GetFileName(path);
			string folder = Path.GetDirectoryName(path);

			FindExecutable(filename, folder, sAppName);

			return sAppName.ToString();
		}

		/// <summary>
		/// Ask the system for the executable registered to handle a
		/// given file type, based upon the extension.
		/// </summary>
		/// <param name="path">Absolute path to file, name and extension used to
		/// find the registered application.</param>
		/// <returns>Returns true if an executable is registered for the file</returns>
		public static bool CanOpenFileType(string path)
		{

			// Get the execution path from the extension type
			string Executable = FindExecutable(path);

			// If no executable is registered, the file can't be opened
			if (Executable.Length == 0) return false;

			return true;
		}

		/// <summary>
		/// Opens a file or folder as the desktop does. Mono's shell-execute never reaches the
		/// desktop opener, so under Mono the path is handed to xdg-open.
		/// </summary>
		public static void OpenWithShell(string path)
		{
			if (Type.GetType("Mono.Runtime") != null)
				Process.Start("xdg-open", "\"" + path + "\"");
			else
				Process.Start(path);
		}

		public static void LockWindow(IntPtr handle)
		{
			// Only one window can be locked at a time. UnlockWindow must follow, or the window
			// stops repainting.
			LockWindowUpdate(handle);
		}

		public static void UnlockWindow()
		{
			LockWindowUpdate(IntPtr.Zero);
		}
	}
}
