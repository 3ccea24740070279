using System;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;

namespace QUARONIX.Components
{
	// Includes registry load/save, form auto dimensioning, and some other utilities
	public static class SysUtilities
	{
		/// <summary>
		/// Filled lazily from the executable name the first time AppName is read.
		/// </summary>
		private static string _AppName = string.Empty;

		public static string RegistryRoot
		{
		  // Every registry helper below works under this HKCU path, with a trailing backslash so a
		  // section can be appended directly.
		  get { return @"Software\QUARONIX\" + AppName + @"\"; }
		}
	
		public static string AppName
		{
		  get {
			if (_AppName.Length == 0) {
			  _AppName = Path.GetFileNameWithoutExtension(Application.ExecutablePath);
			}
			return _AppName;
		  }
		}

		public static string AppFullName {
			get {
				System.Reflection.Assembly assy = System.Reflection.Assembly.GetEntryAssembly();
		
				// When there is no entry assembly then return the executing assembly info instead
				if (assy == null) {
					assy = System.Reflection.Assembly.GetExecutingAssembly();
				}

				Version ver = assy.GetName().Version;

				return string.Format("{0} - v{1}.{2}.{3}",
					assy.GetName().Name,
					ver.Major,
					ver.Minor,
					ver.Build);
			}
		}

		public static string Configuration {
			// Throws NullReferenceException when the assembly has no AssemblyConfiguration
			// attribute, because the helper then returns null.
			get { return GetAssemblyAttribute<System.Reflection.AssemblyConfigurationAttribute>().Configuration; }
		}

		private static T GetAssemblyAttribute<T>() where T : Attribute
		{
			// This falls back to the calling assembly, while AppFullName falls back to the
			// executing one.
			object[] attributes = (System.Reflection.Assembly.GetEntryAssembly() ?? System.Reflection.Assembly.GetCallingAssembly()).GetCustomAttributes(typeof(T), false);

			if (attributes.Length == 0) return default(T);

			return (T) attributes[0];
		}

		public static string AppCopyRight {
			get { return GetAssemblyAttribute<System.Reflection.AssemblyCopyrightAttribute>().Copyright; }
		}

		public static string AppPath {
			get { return Application.StartupPath; }
		}

		/// <summary>
		/// Current user's app path within application data
		/// </summary>
		public static string UserAppDataPath {
			get { return Application.UserAppDataPath; }
		}

		/// <summary>
		/// Current user's app path within application data, without a version number.
		/// The folder is created if it doesn't exist.
		/// </summary>
		public static string UserAppDataPathWithoutVersion {
			get {
				// Built from CompanyName and ProductName only, so all versions of the app share
				// this folder.
				string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\" + Application.CompanyName + @"\" + Application.ProductName;
				if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path);

				return path;
			}
		}

		public static void DeleteEmptyUserAppDataPaths() {
			// Only direct subfolders are checked. A folder that holds nothing but empty subfolders
			// counts as non-empty.
			foreach (string dir in System.IO.Directory.GetDirectories(UserAppDataPathWithoutVersion))
				if (System.IO.Directory.GetFileSystemEntries(dir).Length == 0)
					System.IO.Directory.Delete(dir);
		}

		//Return name of function that was just called
		public static string LastFunctionName {
			// Frame 0 is GetFunctionName and frame 1 is this getter, so frame 2 is the method that
			// read the property. Inlining can shift this.
			get { return GetFunctionName(new StackTrace(), 2);}
		}

		private static string GetFunctionName(StackTrace stackTrace, int frameNumber) {
			return stackTrace.GetFrame(frameNumber).GetMethod().Name;
		}

		#region Windows Registry Functions ----------------------------

		// Registry Read/Write handling
		// string
		public static string RegStrRead(string regSection, string regName) {
			// The key is opened read-only. A missing key or value gives an empty string, never
			// null.
			RegistryKey regKey = Registry.CurrentUser.OpenSubKey(RegistryRoot + regSection);
			string regValue = string.Empty;

			// If Key Exists
			if (regKey != null) {
				// Get value out of key
				object obj = regKey.GetValue(regName);
				if (obj != null) regValue = obj.ToString();

				// close the key
				regKey.Close();
			}
			return regValue;
		}
		public static string[] RegStrReadArray(string regSection, string regName, char separator) {
			string rawList = RegStrRead(regSection, regName);

			// An empty or missing value comes back as one empty element, not an empty array.
			return rawList.Split(separator);
		}

		// Deletes the section key and all its subkeys, if it exists
		public static void RegKeyDelete(string regSection) {
			// The key opened here is only tested and never closed. The delete is relative to
			// RegistryRoot.
			if (Registry.CurrentUser.OpenSubKey(RegistryRoot + regSection, true) != null) {
				Registry.CurrentUser.OpenSubKey(RegistryRoot, true).DeleteSubKeyTree(regSection);
			}
		}
		
		// Writes only if new or diff value, key/name are auto-created, does close key
		public static bool RegStrWrite(string regSection, string regName, string regValue) {
			// Only write if something has changed...
			string lastValue = RegStrRead(regSection, regName);
			// Compares against the stored text, so writing "" to a missing value is skipped
			// because the read also returns "".
			if (lastValue == null || !lastValue.Equals(regValue)) {
				// Create key if it doesn't exist (test on open inside outer open due to
				// likely expense of registry operations)
				RegistryKey regKey = Registry.CurrentUser.OpenSubKey(RegistryRoot + regSection, true);
				if (regKey == null) {
					// CreateSubKey also creates any missing parent keys, such as RegistryRoot
					// itself.
					Registry.CurrentUser.CreateSubKey(RegistryRoot + regSection);
					regKey = Registry.CurrentUser.OpenSubKey(RegistryRoot + regSection, true);
				}

				// Write reg value, close key
				regKey.SetValue(regName, regValue);
				regKey.Close();
			}
			// Always returns true. Registry failures surface as exceptions.
			return true;
		}

		public static bool RegStrWriteArray(string regSection, string regName, string[] regValue, char separator) {
			// Only write if something has changed...
			string rawList = String.Join(separator.ToString(), regValue);
			return RegStrWrite(regSection, regName, rawList);
		}

		#endregion

		#region Windows Form Utilities ----------------------------

		// -------------------------------------------------------------
		// For Automatic Form Resizing from Registry
		public static void FormLoad(object sender, EventArgs e) {
			// Meant to be wired to Form.Load and FormClosed. The sender must be a Form, or the
			// cast throws.
			FormSizeReset((Form)sender);
		}
		public static void FormClose(object sender, EventArgs e) {
			FormSizeSave((Form)sender);
		}

		// top,left,width,height,maximized
		public static void FormSizeSave(Form f) {
			string reg;
			if (f.WindowState == FormWindowState.Normal) {
				// The order is top,left,width,height. FormSizeReset reads the fields in this same
				// order.
				reg = string.Format("{0},{1},{2},{3}", f.Top, f.Left, f.Width, f.Height);
			} else {
				// Save normal or maximized WindowState... 
				// (will bring it up minimized if it was saved minimized...)
				reg = string.Format("{0},{1},{2},{3}", f.RestoreBounds.Top,
					f.RestoreBounds.Left,
					f.RestoreBounds.Width,
					f.RestoreBounds.Height
						);
				// A minimized form stores only its restore bounds, so it reopens as Normal.
				if (f.WindowState == FormWindowState.Maximized) {
					reg += "," + FormWindowState.Maximized.ToString();
				}
			}
			RegStrWrite(f.Name, "WndSize", reg);
		}

		// top,left,width,height, optionalMaximized
		private static void FormSizeReset(Form f) {
			// Don't reset unless it really opened, there seems to be quirk
			// where if there is an error when form loads, the form is not done
			// loading (disposing) but gets this event anyway.
			if (f.Disposing) return;

			// The section is the form's Name, so two forms with the same Name share one saved
			// size.
			string reg = RegStrRead(f.Name, "WndSize");

			// Assure there is something in the registry
			if (reg.Length == 0) return;

			// Assure at least a few characters for 4 numbers
			if (reg.IndexOf(",") <= 0) return;

			string[] wndSize = reg.Split(',');
			// Only set size for child sized windows
			if (f.FormBorderStyle == System.Windows.Forms.FormBorderStyle.Sizable ||
				f.FormBorderStyle == System.Windows.Forms.FormBorderStyle.SizableToolWindow)
			{
				// Width and height are applied only to sizable forms, so fixed dialogs keep their
				// designed size.
				f.Width = int.Parse(wndSize[2]);
				f.Height = int.Parse(wndSize[3]);
			}

			f.Top = int.Parse(wndSize[0]);
			f.Left = int.Parse(wndSize[1]);

			// Check to see if the form location is visible if not then open it on the
			// default monitor
			bool outofArea = true;
			Screen[] myScreens = Screen.AllScreens;
			foreach (Screen scrn in myScreens)
			{
				Rectangle wa = scrn.WorkingArea;
				// A form counts as visible if its top-left corner lies inside some screen's
				// working area. An edge exactly on the area's top or left counts as outside.
				outofArea = outofArea && (f.Top > wa.Top + wa.Height || f.Top <= wa.Top ||
					f.Left > wa.Left + wa.Width || f.Left <= wa.Left);
			}

			// If out of area then reset them to the designed area
			if (outofArea)
			{
				// Uses the working area of the screen that holds point (0,0), normally the primary
				// monitor.
				Rectangle rectangleDefault = (Screen.GetWorkingArea(new System.Drawing.Point(0, 0)));
				f.Location = rectangleDefault.Location;
			}

			// Maximize the window if needed
			if (reg.Contains(FormWindowState.Maximized.ToString()))
			{ f.WindowState = FormWindowState.Maximized; }
		}

		/// <summary>
		/// Adds an item to a combobox - first deleting any existing items that match if found. 
		/// Keeps a length of 10 items. 
		/// Note: comboBox.DropDownStyle must be set to DropDown to allow it to be editable. 
		/// </summary>
		/// <param name="comboBox">combobox to add item to</param>
		/// <param name="newItem">item to add </param>
		public static void ComboBoxAddIfNotExist(ComboBox comboBox, string newItem)
		{
			//  Don't allow the same item in twice (remove it first then add it back in)
			int count = comboBox.Items.Count;
			// Only the first match is removed, since the loop stops after one removal.
			for (int i = 0; i < count; i++)
			{
				if (comboBox.Items[i].ToString() == newItem)
				{
					comboBox.Items.RemoveAt(i);
					break;
				}
			}
		
			// restrict length
			if (comboBox.Items.Count >= 10) comboBox.Items.RemoveAt(0);

			// add to list 
			comboBox.Items.Add( newItem);
		}


		#endregion

		#region Miscellaneous -------------------------------

		// Numeric check
		public static bool IsNumeric(string val) {
			double result;
			// NumberStyles.Any with the current culture accepts currency symbols, thousands
			// separators and exponents, for example "$1,000".
			return double.TryParse(val, NumberStyles.Any, 
									CultureInfo.CurrentCulture, out result);
		}

		/// <summary>
		/// Provide a message box with user information including:
		/// application version, function, lineno, copyright, path to log file, etc
		/// </summary>
		/// <param name="e">unhandled exception object from unhandled exception event</param>
		public static void DisplayDebugMessage(ThreadExceptionEventArgs e) {
			// Passing true captures file and line info, which shows only when PDBs are available.
			StackTrace s = new StackTrace(e.Exception, true);
			StackFrame sf0 = s.GetFrame(0);

			MessageBox.Show(
				AppFullName + ":\r\nAn unhandled error occurred in " + sf0.GetMethod().ReflectedType.FullName + ":\r\n\r\n" +
				"[Exception]\r\n" + e.Exception.Message + "\r\n\r\n" +
				CustomStackTraceInfo(s) + "\r\n" +
				"\r\nPress CTRL+C to copy the text of this error message.",
			   Application.ProductName + " Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Gives simple stack information from the stack given a specific frame
		/// </summary>
		/// <param name="frame">stack frame to get info about</param>
		public static string GetFrameFileInfo(StackFrame frame) {
			// First simple information for function name
			string resultString = frame.GetMethod().Name;

			// Abort if there isn't any more refined information
			if (frame.GetFileName() == null) return resultString;

			// add File Name
			resultString += " in file " + Path.GetFileName(frame.GetFileName()) +
				" line " + frame.GetFileLineNumber();

			return resultString;
		}

		/// <summary>
		/// This function just supplies simple stack information from the current frame
		/// </summary>
		public static string SourceInfo() {

			// construct stackTrace
			StackFrame sourceFrame = new StackFrame(2, true);

			// gain line number/path.file from the frame
			return GetFrameFileInfo(sourceFrame);
		}

		// Format the full stack trace of a previously thrown exception
		public static string CustomStackTraceInfo(StackTrace stack) {
			string stackInfo = "[StackTrace]\r\n";

			foreach (StackFrame sf in stack.GetFrames()) {
				// Frames without file info, such as framework code, are left out of the trace.
				if (sf.GetFileName() != null) {
					stackInfo += GetFrameFileInfo(sf) + "\r\n";
				}
			}
			return stackInfo;
		}

		/// <summary>
		/// Resize an array while keeping old data in place
		/// </summary>
		/// <param name="oldArray"></param>
		/// <param name="newSize"></param>
		/// <returns></returns>
		public static Array ResizeArray(Array oldArray, int newSize) {
			// Elements past the old length are defaulted, and shrinking drops the tail. For
			// example, length 5 resized to 3 keeps items 0 to 2.
			int oldSize = oldArray.Length;
			Array newArray = Array.CreateInstance(oldArray.GetType().GetElementType(), newSize);
			int len = Math.Min(oldSize, newSize);
			if (len > 0) Array.Copy(oldArray, newArray, len);
			return newArray;
		}

		/// <summary>
		/// Sleep in ms but keep processing windows messages
		/// e.g. updating the graph, checking for redraw, etc
		/// </summary>
		/// <param name="ms"></param>
		public static void SleepWithDoEvents(int ms) {
			// Pumps messages about every millisecond so the UI stays responsive. Reentrant event
			// handlers can run during the wait.
			PerformanceTimer Timer = new PerformanceTimer();
			while (Timer.ElapsedMS < ms) {
				Thread.Sleep(1);
				Application.DoEvents();
			}
		}

		#region Simple File Open --------------------------------

		/// <summary>
		/// Simple Open Folder Dialog Box
		/// 
		/// Input: default path
		/// Returns the selected folder, or null if canceled
		/// </summary>
		public static string OpenFolder(string defaultPath) {
			FolderBrowserDialog OpenFolderDlg = new FolderBrowserDialog();

			// Open Then Display
			OpenFolderDlg.SelectedPath = defaultPath;

			if (OpenFolderDlg.ShowDialog() == DialogResult.OK) {
				return OpenFolderDlg.SelectedPath;
			}
			return null;
		}

		/// <summary>
		/// Simple Open File Dialog Box
		/// 
		/// Input: fileSuffix - user sees pick of: *.fileSuffix, and *.*, and then provided the string back
		/// to the calling routine
		/// 
		/// If SaveFile - gives prompt override warning if file exists
		/// Returns FileName, or null if canceled
		/// </summary>
		public static string OpenFile(string defaultPath) {
			// Here the path is passed as fileSuffix, and the default path is null.
			return FileDialog(defaultPath, null, true, true);
		}
		public static string SaveFile(string defaultPath) {
			return FileDialog(defaultPath, null, false, true);
		}
		public static string OpenFile(string fileSuffix, string defaultPath) {
			return FileDialog(fileSuffix, defaultPath, true, true);
		}
		public static string SaveFile(string fileSuffix, string defaultPath) {
			return FileDialog(fileSuffix, defaultPath, false, true);
		}
		public static string SaveFile(string fileSuffix, string defaultPath, bool promptOverwrite) {
			return FileDialog(fileSuffix, defaultPath, false, promptOverwrite);
		}

		private static string FileDialog(string fileSuffix, string defaultPath, bool openFile, bool promptOverwrite) {
			FileDialog fileDlg;
			if (!openFile) {
				fileDlg = new SaveFileDialog();
			} else {
				fileDlg = new OpenFileDialog();
			}

			// Setup File Dialog Box parameters
			fileDlg.Filter = fileSuffix + " files(*." + fileSuffix + ")|*." + fileSuffix + "|All Files|*.*";
			fileDlg.Title = AppName + " - ";
			fileDlg.Title += openFile ? "Open " : "Save ";
			fileDlg.Title += fileSuffix + " File";

			if (!openFile) {
				((SaveFileDialog)fileDlg).OverwritePrompt = promptOverwrite;
			}

			// Default folder is current project if one exists
			// otherwise it is a simple path, optionally combined with a filename
			if (defaultPath != null) {
				// An existing file preselects its name in its own folder. An existing folder
				// becomes the start folder. Any other text is used as the file name.
				if (File.Exists(defaultPath)) {
					fileDlg.FileName = Path.GetFileName(defaultPath);
					fileDlg.InitialDirectory = Path.GetDirectoryName(defaultPath);
				} else if (Directory.Exists(defaultPath)) {
					fileDlg.InitialDirectory = defaultPath;
				} else {
					fileDlg.FileName = defaultPath;
				}
			}

			// Open Then Display
			if (fileDlg.ShowDialog() == DialogResult.OK) {
				return fileDlg.FileName;
			}
			return null;
		}

		#endregion --------------------------------
		#endregion
	}
}
