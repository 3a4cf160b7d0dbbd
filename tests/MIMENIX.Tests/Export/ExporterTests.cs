/*
 * Drives the TrackIt exporter's command-line mode in-process against a local server on a free
 * port. Test XML is written to a temp file, and arguments are built as on a real command line.
 * CommandLine.Parse reads them and CommandLineInterface executes them. Stored credentials are
 * cleared before and after each test, because a token saved by one run authenticates the next.
 * Further tests cover argument errors, help, combined exit flags and XML validation.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using MIMENIX.Applications.TrackIt.Exporter;
using Xunit;
using Settings = MIMENIX.Applications.TrackIt.Exporter.Properties.Settings;

namespace MIMENIX.Tests.Export
{
    /// <summary>
    /// The TrackIt exporter (023) as its command line mode runs it (jobs 5 and 7): App parses with
    /// CommandLine.Parse (ArgumentException -> exit 2) and exits with CommandLineInterface.Execute.
    /// The stand-in server runs in the test on a free loopback port.
    /// </summary>
    [Collection("ExportConfiguration")] // one at a time with ExportServiceTests: same stored credentials
    public class ExporterTests : IDisposable
    {
        /// <summary>
        /// A unique XML path per test instance; Dispose deletes it.
        /// </summary>
        private readonly string m_strFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

        public ExporterTests()
        {
            UserCredentials.DeleteStoredCredentials();
        }

        public void Dispose()
        {
            File.Delete(m_strFile);
            UserCredentials.DeleteStoredCredentials();
        }

        internal static int FreePort()
        {
            // Port 0 lets the operating system choose a free loopback port; the listener is
            // stopped at once so the server can bind that port.
            var oListener = new TcpListener(IPAddress.Loopback, 0);
            oListener.Start();
            int iPort = ((IPEndPoint)oListener.LocalEndpoint).Port;
            oListener.Stop();
            return iPort;
        }

        internal static TrackItServer.TrackItServer StartServer(int p_iPort, string p_strVersion = "1.1.0.0")
        {
            var oServer = new TrackItServer.TrackItServer(p_iPort, "user", "secret", 60, p_strVersion);
            oServer.Start();
            return oServer;
        }

        /// <summary>
        /// Builds the minimal input: one Measurement per GUID, in the given order and with
        /// duplicates kept, each with the same date without a time zone.
        /// </summary>
        internal static XDocument TrackItXml(params string[] p_arrMeasurements)
        {
            var oMeasurements = new XElement("Measurements");
            foreach (string strGuid in p_arrMeasurements)
                oMeasurements.Add(new XElement("Measurement", new XAttribute("guid", strGuid), new XElement("AdminData", new XElement("Date", "2020-03-01T10:00:00"))));
            return new XDocument(new XElement("MIMENIX", new XElement("Content", oMeasurements)));
        }

        private ExitCodes Cli(int p_iPort, params string[] p_arrCredentials)
        {
            // Six fixed arguments (mode, input file and server address) come first, followed by
            // any credential options.
            var arrArguments = new string[6 + p_arrCredentials.Length];
            new[] { "-m", "Cli", "-i", m_strFile, "-o", $"127.0.0.1:{p_iPort}" }.CopyTo(arrArguments, 0);
            p_arrCredentials.CopyTo(arrArguments, 6);
            // The parsed parameters are disposed only after Execute has finished.
            using (InputParameters oParameters = CommandLine.Parse(arrArguments))
                return new CommandLineInterface(oParameters).Execute().Result;
        }

        [Fact]
        public void Job5_Cli_ImportsAndSkipsKnownMeasurements()
        {
            int iPort = FreePort();
            using (var oServer = StartServer(iPort))
            {
                TrackItXml("m-1", "m-2").Save(m_strFile);
                // The first run logs in with the user name and password that StartServer
                // configured.
                Assert.Equal(ExitCodes.Success, Cli(iPort, "-u", "user", "-p", "secret"));
                Assert.Equal(new[] { "m-1", "m-2" }, oServer.Measurements.Keys);
                // The date without a zone was sent as local time with its offset.
                Assert.Contains(DateTime.SpecifyKind(new DateTime(2020, 3, 1, 10, 0, 0), DateTimeKind.Local).ToString("o"), oServer.Measurements["m-1"]);

                // The stored token alone authenticates the second run; m-1 is skipped.
                TrackItXml("m-1", "m-3").Save(m_strFile);
                // No credentials are passed, so the token stored by the first run is used; m-1 is
                // skipped and m-3 added, giving 3 measurements.
                Assert.Equal(ExitCodes.Success, Cli(iPort));
                Assert.Equal(3, oServer.Measurements.Count);
            }
        }

        [Fact]
        public void Job5_Cli_WrongPasswordOrUnknownToken_AccessDeniedAndTokenDropped()
        {
            int iPort = FreePort();
            TrackItXml("m-1").Save(m_strFile);
            using (var oServer = StartServer(iPort))
            {
                Assert.Equal(ExitCodes.FailureAccessDenied, Cli(iPort, "-u", "user", "-p", "wrong"));
                // A failed login leaves no token behind.
                Assert.Null(Settings.Default.WebApiToken);
                Assert.Equal(ExitCodes.Success, Cli(iPort, "-u", "user", "-p", "secret"));
                Assert.NotNull(Settings.Default.WebApiToken);
            }

            // A new server does not know the stored token, as after its expiry: refused, the token
            // is dropped, the user name kept for the next login.
            using (var oServer = StartServer(iPort))
            {
                Assert.Equal(ExitCodes.FailureAccessDenied, Cli(iPort));
                Assert.Null(Settings.Default.WebApiToken);
                Assert.Equal("user", Settings.Default.UserName);
                // Nothing is imported after the refusal.
                Assert.Empty(oServer.Measurements);
            }
        }

        [Fact]
        public void Job7_HelpAndArgumentErrors()
        {
            // -h sets ShowHelp even when non-option arguments follow it.
            Assert.True(CommandLine.Parse(new[] { "-h", "odd", "count" }).ShowHelp);
            // -o as the last argument has no value.
            Assert.Throws<ArgumentException>(() => CommandLine.Parse(new[] { "-i", "a.xml", "-o" }));
            // An argument without an option prefix is rejected.
            Assert.Throws<ArgumentException>(() => CommandLine.Parse(new[] { "i", "a.xml" }));
            // /i counts as the same option as -i, so the input is given twice.
            Assert.Throws<ArgumentException>(() => CommandLine.Parse(new[] { "-i", "a.xml", "/i", "b.xml" }));
            // Without input and server the exit code carries both flags.
            Assert.Equal(ExitCodes.FailureInputMissing | ExitCodes.FailureOutputMissing,
                new CommandLineInterface(CommandLine.Parse(new[] { "-m", "Cli" })).Execute().Result);
        }

        [Fact]
        public void XmlChecks_DuplicateGuidOrBadDate_FailureXmlRead()
        {
            // The check runs in the XmlInteraction constructor; the third GUID repeats the first.
            var oDuplicate = Assert.Throws<ExporterException>(() => new XmlInteraction(TrackItXml("m-1", "m-2", "m-1")));
            Assert.Equal(ExitCodes.FailureXmlRead, oDuplicate.ExitCodes);

            XDocument oBadDate = TrackItXml("m-1");
            oBadDate.Root.Element("Content").Element("Measurements").Element("Measurement").Element("AdminData").Element("Date").Value = "yesterday";
            oBadDate.Save(m_strFile);
            // No server is started on this port, yet the run ends with FailureXmlRead, so the bad
            // date is reported as a read failure.
            Assert.Equal(ExitCodes.FailureXmlRead, Cli(FreePort(), "-u", "user", "-p", "secret"));
        }
    }
}
