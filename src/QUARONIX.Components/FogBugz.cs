/*
 * Builds error reports from exceptions or text and either shows a GenericReport dialog, saves a
 * zip archive, or submits a case through a web service. ExceptionMessage flattens the
 * inner-exception chain into a subject line followed by each message and stack trace. The
 * exception overload of SendReport drops a repeat of the same subject seen within ten seconds,
 * using a static table. TransmitReport zips attachments to a temp file, checks size limits with
 * message boxes, submits the case, then uploads and deletes the zip.
 */
namespace QUARONIX.Components {
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Diagnostics;
  using System.Drawing;
  using System.Linq;
  using System.ServiceModel;
  using System.Text;
  using System.Windows.Forms;
  using Components.proxy;
  using System.IO;

  using MessageBox = System.Windows.Forms.MessageBox;
  using File = System.IO.File;

  public class FogBugz {
    private const long WARNING_FILE_SIZE = 2 * 1024 * 1024;
    private const long MAX_FILE_SIZE = 100 * 1024 * 1024;

    /// <summary>
    /// Copies the last newLength bytes of file into a sibling file and returns its name; "app.log"
    /// becomes "app.short_.log", and a name without an extension gets ".short" added.
    /// FileShare.ReadWrite lets a file that another writer holds open still be read.
    /// </summary>
    public static string ShortenFile(string file, long newLength) {
      string newFileName;
      if (Path.HasExtension(file)) {
        newFileName = Path.ChangeExtension(file, "short_" + Path.GetExtension(file));
      }
      else {
        newFileName = file + ".short";
      }

      using (var sourceStream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
        // For a 5,000-byte file and newLength 1,000, reading starts at byte 4,000; a file shorter
        // than newLength clamps to 0 and is copied whole.
        var offet = Math.Max(0, sourceStream.Length - newLength);
        sourceStream.Seek(offet, SeekOrigin.Begin);

        byte[] bytes;
        
        // we were getting GC exception trying to read the whole file into
        // a byte array, so do the copying chunks at a time into a memory stream.
        using (var intermediateStream = new MemoryStream()) {
          sourceStream.CopyTo(intermediateStream);

          bytes = intermediateStream.ToArray();
        }

        // FileMode.Create replaces an earlier shortened copy of the same name.
        using (var targetFile = new FileStream(newFileName, FileMode.Create)) {
          targetFile.Write(bytes, 0, bytes.Length);
        }
      }

      return newFileName;
    }

    /// <summary>
    /// Returns the exception followed by each InnerException, outermost first.
    /// </summary>
    private static List<Exception> ExceptionChain(Exception ex) {
      var exceptions = new List<Exception>();
      for (var ex1 = ex; ex1 != null; ex1 = ex1.InnerException) {
        exceptions.Add(ex1);
      }
      return exceptions;
    }

    private static string ExceptionMessage(Exception ex) {
      // For "A" wrapping "B" the result starts "A | B - " plus the app name, then
      // blank-line-separated blocks, each a message with its stack trace.
      var messages = string.Join(" | ", ExceptionChain(ex).Select(ex1 => ex1.Message));
      var subject = string.Format("{0} - {1}", messages, SysUtilities.AppFullName);

      var message = ExceptionChain(ex).Select(ex2 => ex2.Message + Environment.NewLine + ex2.StackTrace);

      var result = string.Join(Environment.NewLine + Environment.NewLine, (new[] { subject }).Concat(message));

      return result;
    }

    public static string SendReport(string projectName, string projectArea, Exception exception, Rectangle window, List<string> filesToAttach, IWin32Window owner) {

      var message = ExceptionMessage(exception);

      if (SentRecently(message)) {
        return "Last occurrence for this error is too close, canceling error submission";
      }

      return SendReport(projectName, projectArea, message, window, filesToAttach, true, owner); // true for isBug
    }

    /// <summary>
    /// Maps a report's first line to when it was last let through; it is static, so every call
    /// shares it, and entries are never removed.
    /// </summary>
    private static Hashtable _errors = new Hashtable();
    private static int MinimumSecondsToWait = 10;

    private static bool SentRecently(string message) {
      string key;
      // The key is the text before the first newline, so for ExceptionMessage output it is the
      // subject line: the same message chain counts as a repeat even when the stack traces differ.
      key = message.Contains('\n') ? message.Split('\n')[0] : message;

      var lastOccurrence = new DateTime ();

      if (_errors.ContainsKey(key)) {
        lastOccurrence = (DateTime) _errors[key];
        // A repeat within 10 seconds returns true without updating the stored time, so the window
        // counts from the last report that was let through.
        if (DateTime.Now.Subtract(lastOccurrence).TotalSeconds <= MinimumSecondsToWait) return true;
      }
      _errors[key] = DateTime.Now;

      return false;
    }

    public static string SendReport(string projectName, string projectArea, string message, Rectangle window, List<string> filesToAttach, bool isBug = false, IWin32Window owner = null) {
      var report = new GenericReport(window, projectName, projectArea, message, filesToAttach, isBug);

      // Only an OK result returns the dialog's ReportResult; any other result counts as a cancel.
      if (report.ShowDialog(owner) != DialogResult.OK) {
        return "User canceled reporting";
      }

      return report.ReportResult;
    }

    public static bool SaveReport(string projectName, Exception exception, List<string> attachments, string path) {
      var message = ExceptionMessage(exception);

      return SaveReport(projectName, message, attachments, path);
    }

    public static bool SaveReport(string projectName, string message, List<string> attachments, string reportFileName) {
      try {
        using (var messageFile = TempFile.AtTempPath("Report.txt")) {

          File.WriteAllText(messageFile.File, message);

          // The message file is added to the caller's list only for zipping and is removed
          // afterwards.
          attachments.Add(messageFile.File);

          ZipFile.Create(reportFileName, attachments);

          attachments.Remove(messageFile.File);
        }
      }
      catch (Exception exc) {
        // Failures reach the user only through this message box; the caller just receives false.
        MessageBox.Show(string.Format("Could not create QUARONIX application report. Details: {0}{1}{2}", exc.Message, Environment.NewLine, exc.StackTrace));
        return false;
      }
      return true;
    }

    public FogBugz() {

    }

    /// <summary>
    /// Returns true once the case is submitted, even if the attachment upload then fails, since
    /// that only shows a message box. It returns false with caseNumber "-" when the zip is too
    /// large or the user declines a large upload, and false with caseNumber "" on any other
    /// exception.
    /// </summary>
    internal static bool TransmitReport(bool isBug, string projectName, string projectArea, string message, string fromEmail, List<string> attachments, out string caseNumber) {
      try {
        caseNumber = "-";

        FileInfo report = null;
        if (attachments != null) {
          // The GUID gives each report its own name in the temp folder, so separate reports don't
          // overwrite each other.
          var reportZipFileName = Path.Combine(Path.GetTempPath(), "QUARONIX_REPORT_" + Guid.NewGuid() + ".zip");
          ZipFile.Create(reportZipFileName, attachments);
          report = new FileInfo(reportZipFileName);

          // Above 104,857,600 bytes (100 MiB) the report is refused; between 2,097,152 bytes (2
          // MiB) and that limit the user is asked whether to continue.
          if (report.Length > MAX_FILE_SIZE) {
            MessageBox.Show("The report file is larger than the allowed size of 100MB. Please modify your attachment selection(s) or save the file to your computer instead.", "Max File Size Exceeded", MessageBoxButtons.OK);
            return false;
          }
          else if (report.Length > WARNING_FILE_SIZE) {
            if (MessageBox.Show("The report file is large and could take a long time to send to QUARONIX. Do you want to continue anyway?", "Large File Upload Warning", MessageBoxButtons.YesNo) == DialogResult.No) {
              return false;
            }
          }
        }

        var title = ExtractTitle(message);

        var service = CreateWebServiceInstance();
        caseNumber = service.SubmitCase(isBug, projectName, projectArea, title, message, fromEmail);

        var theCase = caseNumber;

        // An empty zip is neither uploaded nor deleted.
        if (report != null && report.Length > 0) {

          var service2 = CreateWebServiceInstance();
          try {
            // The whole zip is read into memory and sent as one array, which the Int32.MaxValue
            // quotas in CreateWebServiceInstance allow.
            service2.UploadFile(theCase, report.Name, File.ReadAllBytes(report.FullName));
          }
          catch (Exception exc) {
            MessageBox.Show(string.Format("Could not attach file {0}. Details: {1}", report.Name, exc.Message));
          }

          // Remove temporary .zip file if it was created
          try {
            if (report.Extension == ".zip") {
              File.Delete(report.FullName);
            }
          }
          catch { }
        }
      }
      catch (Exception exc) {
        MessageBox.Show(string.Format("Could not connect to QUARONIX support site at this time. Details: {0}", exc.Message));
        caseNumber = "";
        return false;
      }
      return true;
    }

    /// <summary>
    /// Takes the text up to the first Environment.NewLine. If that line has more than 80
    /// characters, the first 80 characters of the message are used instead, which are the same as
    /// the line's first 80, so a 120-character first line gives 80 characters and a 30-character
    /// one is returned whole.
    /// </summary>
    public static string ExtractTitle(string message) {

      var title = message.Split(new[] { Environment.NewLine }, StringSplitOptions.None).First();

      if (title.Length > 80) title = message.Substring(0, 80);

      return title;
    }

    /// <summary>
    /// Each call builds a new client. Sends and receives may take up to 10 minutes, and buffer and
    /// reader quotas are raised to Int32.MaxValue. The endpoint comes from the FogBugzAddress app
    /// setting, or from a built-in default when that setting is absent.
    /// </summary>
    internal static FogBugzClient CreateWebServiceInstance() {

      var result = new BasicHttpBinding()
        {
          SendTimeout = TimeSpan.FromMinutes(10),
          OpenTimeout = TimeSpan.FromMinutes(1),
          CloseTimeout = TimeSpan.FromMinutes(1),
          ReceiveTimeout = TimeSpan.FromMinutes(10)
        };
      
      result.AllowCookies = false;
      result.BypassProxyOnLocal = false;
      result.HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
      result.MessageEncoding = WSMessageEncoding.Text;
      result.TextEncoding = Encoding.UTF8;
      result.TransferMode = TransferMode.Buffered;
      result.UseDefaultWebProxy = true;
      result.MaxBufferSize = Int32.MaxValue;
      result.MaxReceivedMessageSize = Int32.MaxValue;
      result.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
      result.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;

      return new FogBugzClient(result, new EndpointAddress(System.Configuration.ConfigurationManager.AppSettings["FogBugzAddress"] ?? "http://support.example/webservices/fogbugz.svc"));
    }
  }
}
