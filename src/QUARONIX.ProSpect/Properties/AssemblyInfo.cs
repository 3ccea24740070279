using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("ProSpect")]
[assembly: AssemblyDescription("Set-up and read-out of QUARONIX X-ray detector boards")]
[assembly: AssemblyCompany("QUARONIX")]
[assembly: AssemblyProduct("ProSpect")]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCopyright("Copyright © QUARONIX")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: AssemblySupportInfo("support@localhost", "http://localhost/")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("QUARONIX.Tests")]
