// Stand-in for the bug report web service (SOAP, contract IFogBugz) that FogBugz.TransmitReport calls:
// hosts the program's IFogBugz on 127.0.0.1 with a BasicHttpBinding, numbers each case and keeps its
// text and uploaded files in a folder of its own (<folder>/<case number>/).
// Usage: mono ReportService.exe <port> <folder>
namespace ReportService {
  using System;
  using System.IO;
  using System.Linq;
  using System.ServiceModel;
  using QUARONIX.Components.proxy;

  [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
  public class FogBugzService : IFogBugz {
    private readonly string _folder;
    private int _lastCase;

    public FogBugzService(string folder) {
      _folder = folder;
      Directory.CreateDirectory(folder);
      // Numbers go on from the cases already in the folder.
      _lastCase = Directory.GetDirectories(folder).Select(Path.GetFileName).Select(name => { int n; return int.TryParse(name, out n) ? n : 0; }).DefaultIfEmpty(0).Max();
    }

    public string SubmitCase(bool isBug, string project, string area, string title, string details, string customerEmail) {
      var caseId = (++_lastCase).ToString();
      var caseFolder = Directory.CreateDirectory(Path.Combine(_folder, caseId)).FullName;
      File.WriteAllText(Path.Combine(caseFolder, "case.txt"), string.Format(
        "Case: {0}\r\nBug: {1}\r\nProject: {2}\r\nArea: {3}\r\nE-mail: {4}\r\nTitle: {5}\r\n\r\n{6}",
        caseId, isBug, project, area, customerEmail, title, details));
      Console.WriteLine("Case {0}: {1}", caseId, title);
      return caseId;
    }

    public bool UploadFile(string caseId, string filename, byte[] file) {
      var caseFolder = Path.Combine(_folder, caseId ?? "");
      if (string.IsNullOrEmpty(caseId) || !Directory.Exists(caseFolder)) return false;

      File.WriteAllBytes(Path.Combine(caseFolder, Path.GetFileName(filename)), file);
      Console.WriteLine("Case {0}: file {1} ({2} bytes)", caseId, filename, file.Length);
      return true;
    }

    /// <summary>Opens the service at http://127.0.0.1:port/fogbugz.svc; the caller closes the host.</summary>
    public static ServiceHost Start(int port, string folder) {
      var binding = new BasicHttpBinding {
        MaxBufferSize = Int32.MaxValue,
        MaxReceivedMessageSize = Int32.MaxValue
      };
      binding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
      binding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;

      var host = new ServiceHost(new FogBugzService(folder));
      host.AddServiceEndpoint(typeof(IFogBugz), binding, Address(port));
      host.Open();
      return host;
    }

    public static string Address(int port) {
      return string.Format("http://127.0.0.1:{0}/fogbugz.svc", port);
    }

    public static void Main(string[] args) {
      if (args.Length != 2) {
        Console.WriteLine("Usage: ReportService.exe <port> <folder>");
        return;
      }

      var host = Start(int.Parse(args[0]), args[1]);
      Console.WriteLine("Report service at {0}, cases in {1}. Press Enter to stop.", Address(int.Parse(args[0])), Path.GetFullPath(args[1]));
      Console.ReadLine();
      host.Close();
    }
  }
}
