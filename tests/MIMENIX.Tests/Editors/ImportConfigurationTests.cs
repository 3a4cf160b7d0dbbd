/*
 * Saves host, port, activation and language through TrackItImportConfigurationModel, reloads them
 * through a second model and checks the navigator snippet SaveSettings writes. The stored export
 * configuration is loaded when the class is constructed and saved back in Dispose. The navigator
 * folder is removed afterwards only if it did not exist before the test. The Collection attribute
 * puts the class in the xUnit collection ExportConfiguration, so its tests do not run in parallel
 * with other classes in that collection.
 */
using System;
using System.IO;
using System.Xml.Linq;
using MIMENIX.Tools.ExportToDatabase.TrackItImportConfiguration.Models;
using Xunit;
using ExportConfiguration = MIMENIX.Tools.ExportToDatabase.Converter.Interface.Configuration;

namespace MIMENIX.Tests.Editors
{
    /// <summary>
    /// Job 8: the import configuration (024) through its model, which saves with 008's
    /// Configuration and writes the navigator snippet; the stored configuration is put back after.
    /// </summary>
    [Collection("ExportConfiguration")]
    public class ImportConfigurationTests : IDisposable
    {
        private readonly ExportConfiguration m_oBefore = ExportConfiguration.Load();

        /// <summary>
        /// The folder lies under the common application data path, shared by all users of the
        /// machine.
        /// </summary>
        private readonly string m_strNavigator = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "MIMENIX", "MEPHYSTO Navigator");

        private readonly bool m_bNavigatorInstalled;

        public ImportConfigurationTests()
        {
            // Recorded before the test creates the folder, so Dispose can tell whether to remove
            // it.
            m_bNavigatorInstalled = Directory.Exists(m_strNavigator);
        }

        public void Dispose()
        {
            ExportConfiguration.Save(m_oBefore);
            if (!m_bNavigatorInstalled && Directory.Exists(m_strNavigator))
            {
                Directory.Delete(m_strNavigator, true);
            }
        }

        [Fact]
        public void ConfigureImport_SaveHostPortActivationLanguage_WritesNavigatorSnippet()
        {
            string strNavigator = m_strNavigator;
            // The config folder is created first, because the snippet is expected at
            // config/TrackIt.xml.
            Directory.CreateDirectory(Path.Combine(strNavigator, "config"));
            Directory.CreateDirectory(Path.Combine(strNavigator, "icons"));
            // The program finds its Track-it templates in its working folder (here the test output).

            var oModel = new TrackItImportConfigurationModel();
            oModel.TrackItIPAdress = "trackit-host";
            oModel.TrackItPort = 8123;
            // Inverting the stored value guarantees a change, so HasChanges turns true whatever
            // the machine's setting is.
            oModel.IsTrackItActivated = !m_oBefore.IsTrackItActivated;
            oModel.ExportConfiguration.Language = "de";
            Assert.True(oModel.HasChanges);
            oModel.SaveSettings();
            Assert.False(oModel.HasChanges);

            var oReloaded = new TrackItImportConfigurationModel();
            Assert.Equal("trackit-host", oReloaded.TrackItIPAdress);
            Assert.Equal(8123, oReloaded.TrackItPort);
            Assert.Equal(!m_oBefore.IsTrackItActivated, oReloaded.IsTrackItActivated);
            Assert.Equal("de", oReloaded.ExportConfiguration.Language);
            // TrackitUrl joins host and port with a colon.
            Assert.Equal("trackit-host:8123", oReloaded.ExportConfiguration.TrackitUrl);

            XElement oModul = XDocument.Load(Path.Combine(strNavigator, "config", "TrackIt.xml")).Root.Element("modul");
            Assert.Equal("http://trackit-host:8123/web/index.html", oModul.Element("program").Value);
            // Backslashes in the stored icon path are turned into forward slashes before the
            // existence check.
            Assert.True(File.Exists(oModul.Element("icon").Value.Replace('\\', '/')));
        }
    }
}
