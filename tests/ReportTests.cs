/*
 * Tests the error reporting client in three ways: a full submission to a local service host, the
 * suppression of a repeated error, and the trimming of a log file to its end. The submission test
 * binds the client to a free loopback port by writing a config file for a fresh AppDomain. It
 * passes inputs and results across the domain boundary with SetData and GetData, then inspects the
 * zip the host stored in the case's folder.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using QUARONIX.Components;
using ReportService;
using Xunit;

namespace QUARONIX.Tests
{
    public class ReportTests
    {
        private static string TempFolder()
        {
            // A GUID in the name keeps the folders of repeated or parallel runs apart.
            var folder = Path.Combine(Path.GetTempPath(), "ReportTests_" + Guid.NewGuid());
            Directory.CreateDirectory(folder);
            return folder;
        }

        [Fact]
        public void TransmitReportSubmitsCaseAndUploadsZip()
        {
            var folder = TempFolder();
            var log = Path.Combine(folder, "app.log");
            File.WriteAllText(log, "board error");

            // Port 0 lets the system pick a free port; the listener only serves to learn its
            // number and is stopped so the host can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // The client reads the service's address from its AppDomain's config: a domain of its own gets one
            // naming the stand-in.
            var configFile = Path.Combine(folder, "client.config");
            File.WriteAllText(configFile, "<configuration><appSettings><add key=\"FogBugzAddress\" value=\""
                + FogBugzService.Address(port) + "\" /></appSettings></configuration>");
            // ApplicationBase is the test's own folder, so the client domain loads the same
            // assemblies; ConfigurationFile is what makes the client's settings read the address
            // written above.
            var client = AppDomain.CreateDomain("client", null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = configFile });
            var host = FogBugzService.Start(port, Path.Combine(folder, "cases"));
            try
            {
                client.SetData("log", log);
                // DoCallBack runs Transmit inside the client domain; Transmit is static, so no
                // object has to cross the boundary, and its results come back only as domain data.
                client.DoCallBack(Transmit);
                Assert.True((bool)client.GetData("sent"));
                var caseNumber = (string)client.GetData("case");
                // The first case of a host started on an empty folder is expected to be numbered
                // 1, and that number names the folder its files go to.
                Assert.Equal("1", caseNumber);

                // Single fails the test unless exactly one zip was stored for the case; extracting
                // it must give back the log's text unchanged.
                var zip = Directory.GetFiles(Path.Combine(folder, "cases", caseNumber), "*.zip").Single();
                ZipFile.Extract(zip, Path.Combine(folder, "out"));
                Assert.Equal("board error", File.ReadAllText(Path.Combine(folder, "out", "app.log")));
            }
            finally
            {
                AppDomain.Unload(client);
                host.Close();
            }
        }

        /// <summary>
        /// Runs in the client domain: it reads the log path set by the test, submits that one file
        /// and stores the boolean result as "sent" and the out case number as "case".
        /// </summary>
        private static void Transmit()
        {
            var domain = AppDomain.CurrentDomain;
            string caseNumber;
            domain.SetData("sent", FogBugz.TransmitReport(true, "ProSpect", "Bug Report", "Board error", "user@localhost",
                new List<string> { (string)domain.GetData("log") }, out caseNumber));
            domain.SetData("case", caseNumber);
        }

        [Fact]
        public void SameErrorTwiceWithinTenSecondsIsSentOnce()
        {
            // A GUID in the message makes the error new to the client, so the first send cannot be
            // refused because of a report of the same text from another test.
            var error = new InvalidOperationException("board error " + Guid.NewGuid());
            int formsShown = 0;
            // SendReport shows a modal form and blocks; this timer closes each open GenericReport
            // from within that form's message loop and counts how many appeared.
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (var form in Application.OpenForms.OfType<GenericReport>().ToList())
                {
                    formsShown++;
                    form.Close();
                }
            };
            timer.Start();

            var first = FogBugz.SendReport("ProSpect", "Bug Report", error, new Rectangle(0, 0, 800, 600), null, null);
            var second = FogBugz.SendReport("ProSpect", "Bug Report", error, new Rectangle(0, 0, 800, 600), null, null);
            timer.Dispose();

            // Closing the form counts as a user cancel; the second call, made at once, is refused
            // before any form shows, which is why only one form is counted.
            Assert.Equal("User canceled reporting", first);
            Assert.Equal("Last occurrence for this error is too close, canceling error submission", second);
            Assert.Equal(1, formsShown);
        }

        [Fact]
        public void ShortenFileKeepsTheLogsTail()
        {
            var log = Path.Combine(TempFolder(), "handel.log");
            File.WriteAllText(log, "first line\nlast line\n");

            // With a limit of 10, only the last 10 characters of the 21-character file, "last
            // line\n", fit; they are written to a new file with "short_" before the extension.
            var shortened = FogBugz.ShortenFile(log, 10);

            Assert.Equal("handel.short_.log", Path.GetFileName(shortened));
            Assert.Equal("last line\n", File.ReadAllText(shortened));
        }
    }
}
