/*
 * Runs the export service the way its command-line entry does without a window. A request XML
 * names a converter ID, an input file and an export folder; the service reads and converts the
 * input, then exports to the stored TrackIt address. Each test starts and ends without stored
 * credentials, points the stored address at a local test server on a free port, and restores the
 * address on disposal. Run returns the read result alone when it is non-zero and both results
 * otherwise, so each assert shows which step failed.
 */
using System;
using System.IO;
using System.Xml.Linq;
using MIMENIX.Applications.TrackIt.Exporter;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using Xunit;
using Settings = MIMENIX.Applications.TrackIt.Exporter.Properties.Settings;

namespace MIMENIX.Tests.Export
{
    /// <summary>
    /// ExportService (004) along the headless path of its Main (/f request /l): constructed as Main
    /// does, ReadAndConvertToTrackItDataModel, then ExportTrackItDataModel (jobs 1, 3, 4). Main itself
    /// names the WPF log window and cannot be compiled on Mono. The server address is the stored
    /// configuration's DatabaseUrlTrackIt, pointed at the stand-in server for the test.
    /// </summary>
    [Collection("ExportConfiguration")] // shares the stored export configuration with the editors' tests
    public class ExportServiceTests : IDisposable
    {
        /// <summary>
        /// A folder per instance; the constructor creates its export subfolder and Dispose deletes
        /// the whole tree.
        /// </summary>
        private readonly string m_strTemp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured at construction, before any test changes it, so Dispose can restore the
        /// address.
        /// </summary>
        private readonly string m_strTrackitUrl = Configuration.Load().TrackitUrl;

        public ExportServiceTests()
        {
            Directory.CreateDirectory(Path.Combine(m_strTemp, "export"));
            // Starting without a token keeps one test's login from authenticating another test.
            UserCredentials.DeleteStoredCredentials();
        }

        public void Dispose()
        {
            SetTrackitUrl(m_strTrackitUrl);
            UserCredentials.DeleteStoredCredentials();
            Directory.Delete(m_strTemp, true);
        }

        private static void SetTrackitUrl(string p_strUrl)
        {
            Configuration oConfiguration = Configuration.Load();
            oConfiguration.TrackitUrl = p_strUrl;
            Configuration.Save(oConfiguration);
        }

        private string Request(string p_strId, string p_strDataFile)
        {
            // The data file is copied into the temp folder so the request refers to a file owned
            // by this test.
            string strInput = Path.Combine(m_strTemp, Path.GetFileName(p_strDataFile));
            File.Copy(p_strDataFile, strInput, true);
            string strRequest = Path.Combine(m_strTemp, "request.xml");
            new XElement("MIMENIX", new XElement("Version", "1.0"),
                new XElement("Content", new XElement("Request",
                    new XElement("Source", new XElement("ID", p_strId)),
                    new XElement("Files", new XElement("File", strInput)),
                    new XElement("ExportDataPath", Path.Combine(m_strTemp, "export"))))).Save(strRequest);
            return strRequest;
        }

        private static int[] Run(string p_strRequest)
        {
            using (var oService = new Tools.ExportToDatabase.ExportService.ExportService(p_strRequest))
            {
                int iRead = oService.ReadAndConvertToTrackItDataModel().Result;
                // Export runs only when reading returned 0: a read result of 8 gives { 8 }, and a
                // successful read followed by 256 from export gives { 0, 256 }.
                return iRead != 0 ? new[] { iRead } : new[] { iRead, oService.ExportTrackItDataModel().Result };
            }
        }

        // An earlier login (the credentials dialog) stored the user name and the encrypted token.
        private static void Login(int p_iPort)
        {
            using (UserCredentials oCredentials = UserCredentials.LoadFromSettings())
            {
                oCredentials.UserName = "user";
                oCredentials.Password = Encryption.ConvertToSecureString("secret");
                Assert.True(new ServerInteraction(new Uri($"http://127.0.0.1:{p_iPort}/")).CheckCredentialsAsync(oCredentials).Result);
                // Saved only after the server accepted the credentials, so later runs can
                // authenticate from settings alone.
                oCredentials.SaveToSettings();
            }
        }

        [Fact]
        public void Job1_Headless_ConvertsWritesAndImports()
        {
            int iPort = ExporterTests.FreePort();
            // The stored address is host and port only; Login builds its own http URI for the same
            // port.
            SetTrackitUrl($"127.0.0.1:{iPort}");
            string strRequest = Request("BEAMADJUST", Converters.ConverterDiscovery.DataFile("BeamAdjust.xml"));
            using (var oServer = ExporterTests.StartServer(iPort))
            {
                Login(iPort);
                // Reading and exporting both returned 0, and the server afterwards holds the
                // measurement ba-1.
                Assert.Equal(new[] { 0, 0 }, Run(strRequest));
                Assert.Equal(new[] { "ba-1" }, oServer.Measurements.Keys);
                // The same data again: skipped by the server, still a success.
                Assert.Equal(new[] { 0, 0 }, Run(strRequest));
                Assert.Single(oServer.Measurements);
            }
        }

        [Fact]
        public void Job3_Reset_ForgetsStoredCredentials()
        {
            int iPort = ExporterTests.FreePort();
            using (ExporterTests.StartServer(iPort))
                Login(iPort);
            // The login stored a token in settings, which the reset below must clear.
            Assert.NotNull(Settings.Default.WebApiToken);

            // What Main does for /r.
            UserCredentials.DeleteStoredCredentials();
            Assert.Null(Settings.Default.WebApiToken);
            Assert.Null(Settings.Default.UserName);
        }

        [Fact]
        public void Job4_UnknownId_NoServer_ServerTooOld()
        {
            int iPort = ExporterTests.FreePort();
            string strData = Converters.ConverterDiscovery.DataFile("BeamAdjust.xml");
            SetTrackitUrl(string.Empty);
            // With an empty server address the read step already returns 4, so export is not
            // attempted.
            Assert.Equal(new[] { 4 }, Run(Request("BEAMADJUST", strData)));

            SetTrackitUrl($"127.0.0.1:{iPort}");
            // An unknown converter ID returns 8 from the read step, even before any server is
            // started.
            Assert.Equal(new[] { 8 }, Run(Request("NO-SUCH-CONVERTER", strData)));
            using (var oServer = ExporterTests.StartServer(iPort, "1.0.9.0"))
            {
                Assert.Equal(new[] { 0, 256 }, Run(Request("BEAMADJUST", strData)));
                Assert.Empty(oServer.Measurements);
            }
        }
    }
}
