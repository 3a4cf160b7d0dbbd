/*
 * Round-trips settings through MIMENIXApplicationData, used as ELLETRAConfiguration,
 * ELLETRAGeneralXML and ELLETRANetworkManager, and checks MIMENIXNetworkExchange and XMLTools
 * directly. Each test instance gets a fresh bundle name and temp folder from the two GUID fields,
 * so AppPath and BundleData differ per test and runs do not share stored files. Writers and
 * readers are separate instances opened on the same path, so a read only succeeds if the value
 * reached the file. Dispose removes the bundle data folder and the temp folder after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using MIMENIX.ApplicationData;
using MIMENIX.ApplicationData.XML;
using Xunit;

namespace MIMENIX.Tests.ApplicationData
{
    /// <summary>
    /// Settings library 013: configuration and general XML files (job 13), directory comparison
    /// and transfer of the network settings (job 14). Data goes to the common application data
    /// folder under a bundle of its own, removed afterwards.
    /// </summary>
    public class ApplicationDataTests : IDisposable
    {
        /// <summary>
        /// The N format gives 32 hex digits with no dashes, so the name works as a folder name; it
        /// also prefixes configuration keys so values written in any section stay apart from those
        /// of other runs.
        /// </summary>
        private readonly string m_strBundle = "Test" + Guid.NewGuid().ToString("N");
        private readonly string m_strTemp = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        /// <summary>
        /// The bundle name is taken from the folder above the application folder Viewer; the rules
        /// test shows GetBundleName returns an empty name when that folder is called MIMENIX.
        /// </summary>
        private string AppPath => Path.Combine(m_strTemp, m_strBundle, "Viewer");

        /// <summary>
        /// Computed anew on each access through a fresh instance; the network manager test compares
        /// against it and Dispose deletes it, so it must depend only on AppPath.
        /// </summary>
        private string BundleData => new MIMENIXApplicationData().GetBundleDataPath(AppPath);

        public void Dispose()
        {
            // Bundle data lies outside the temp folder and needs its own delete; the Exists checks
            // keep Dispose from throwing for tests that never wrote there.
            if (Directory.Exists(BundleData)) Directory.Delete(BundleData, true);
            if (Directory.Exists(m_strTemp)) Directory.Delete(m_strTemp, true);
        }

        /// <summary>
        /// With the default CommitImmediately each Set is expected to reach the file at once, which
        /// the round-trip test relies on when it reads through a second instance.
        /// </summary>
        private ELLETRAConfiguration Open(eConfigurationSection p_eSection, eTransactionMode p_eMode = eTransactionMode.CommitImmediately)
        {
            ELLETRAConfiguration oConfig = new MIMENIXApplicationData();
            oConfig.Initialize(AppPath, p_eSection, p_eMode);
            return oConfig;
        }

        [Theory]
        [InlineData(eConfigurationSection.SECTION_MIMENIX)]
        [InlineData(eConfigurationSection.SECTION_BUNDLE)]
        [InlineData(eConfigurationSection.SECTION_APPLICATION)]
        public void Configuration_GetSet_RoundTrip(eConfigurationSection p_eSection)
        {
            // The trailing slash closes the folder part of the key; the rules test shows how such
            // a path maps to nested Folder elements.
            string strKey = m_strBundle + "/Display/";
            ELLETRAConfiguration oWriter = Open(p_eSection);
            // The angle brackets check that the value survives being stored in the XML file.
            oWriter.SetString(strKey + "Title", "Viewer <1>");
            oWriter.SetInt32(strKey + "Width", 800);
            oWriter.SetDouble(strKey + "Factor", 1.25);
            oWriter.SetBool(strKey + "Grid", true);
            oWriter.SetList(strKey + "Recent", new List<string> { "a", "b" });

            // A second instance reads the file written by the first rather than sharing its
            // memory.
            ELLETRAConfiguration oReader = Open(p_eSection);
            Assert.Equal("Viewer <1>", oReader.GetString(strKey + "Title", null));
            Assert.Equal(800, oReader.GetInt32(strKey + "Width", 0));
            Assert.Equal(1.25, oReader.GetDouble(strKey + "Factor", 0));
            Assert.True(oReader.GetBool(strKey + "Grid", false));
            Assert.Equal(new[] { "a", "b" }, oReader.GetStringList(strKey + "Recent"));
            // A key never written returns the given default, here 7.
            Assert.Equal(7, oReader.GetInt32(strKey + "Missing", 7));
            // For every section the document lies under the general data path and exists after the
            // writes.
            Assert.StartsWith(new MIMENIXApplicationData().GetGeneralDataPath(), oReader.ConfigurationDocument);
            Assert.True(File.Exists(oReader.ConfigurationDocument));
        }

        [Fact]
        public void Configuration_DelayCommit_WritesOnCommit()
        {
            // Both instances use the same section file: the delayed one holds its change, so the
            // other still reads the default none until Commit writes it.
            ELLETRAConfiguration oDelayed = Open(eConfigurationSection.SECTION_APPLICATION, eTransactionMode.DelayCommit);
            ELLETRAConfiguration oOther = Open(eConfigurationSection.SECTION_APPLICATION);
            oDelayed.SetString("Mode", "delayed");
            Assert.Equal("none", oOther.GetString("Mode", "none"));
            oDelayed.Commit();
            Assert.Equal("delayed", oOther.GetString("Mode", "none"));
        }

        [Fact]
        public void GeneralXml_Initialize2_RoundTrip()
        {
            // The Project folder does not exist yet; Initialize2 takes a full file path and is
            // expected to create it.
            string strFile = Path.Combine(m_strTemp, "Project", "Plan1.xml");
            ELLETRAGeneralXML oWriter = new MIMENIXApplicationData();
            oWriter.Initialize2(strFile);
            oWriter.SetInt32("Beams/Count", 3);
            oWriter.SetSingle("Beams/Energy", 6.5f);

            ELLETRAGeneralXML oReader = new MIMENIXApplicationData();
            oReader.Initialize2(strFile);
            Assert.Equal(eXMLType.ARBITRARYPATHXML, oReader.XMLType);
            Assert.Equal(3, oReader.GetInt32("Beams/Count", 0));
            Assert.Equal(6.5f, oReader.GetSingle("Beams/Energy", 0f));
            // a copy keeps reading the same file
            ELLETRAGeneralXML oCopy = new MIMENIXApplicationData((ELLETRAApplicationData)oReader);
            Assert.Equal(3, oCopy.GetInt32("Beams/Count", 0));
            Assert.Equal(strFile, oCopy.GeneralXMLDocument);
            XmlDocument oDOM = new XmlDocument();
            oDOM.Load(strFile);
            // The Name element holds the file title without folder and extension: Plan1 for
            // Plan1.xml.
            Assert.Equal("Plan1", oDOM.SelectSingleNode("/MIMENIX/Content/Name").InnerText);
        }

        private const string c_strDSD =
            "<MIMENIX><Version>1.0.0.0</Version><Content><SettingsDirectoryStructure><Folder><Name>Settings</Name>" +
            "<Version>2.0.0.0</Version><FileExtension>xml</FileExtension></Folder></SettingsDirectoryStructure></Content></MIMENIX>";

        /// <summary>
        /// The Name element records the root folder, so the copy of each side can be told apart
        /// after a transfer.
        /// </summary>
        private void WriteSettingsFile(string p_strRoot, string p_strName, string p_strVersion, string p_strLastModified)
        {
            Directory.CreateDirectory(Path.Combine(p_strRoot, "Settings"));
            File.WriteAllText(Path.Combine(p_strRoot, "Settings", p_strName),
                "<MIMENIX><Version>" + p_strVersion + "</Version><LastModified>" + p_strLastModified +
                "</LastModified><Content><Name>" + p_strRoot + "</Name></Content></MIMENIX>");
        }

        [Fact]
        public void Directories_CompareAndTransfer_MissingNewerHigherVersion()
        {
            // Source and destination hold one file per case: only in the source, same version but
            // later LastModified, higher version within the limit, version above the limit, and
            // only in the destination.
            string strSource = Path.Combine(m_strTemp, "Work"), strDestination = Path.Combine(m_strTemp, "Global");
            WriteSettingsFile(strSource, "missing.xml", "1.0.0.0", "2020-01-01 10:00:00");
            WriteSettingsFile(strSource, "newer.xml", "1.0.0.0", "2020-01-02 10:00:00");
            WriteSettingsFile(strDestination, "newer.xml", "1.0.0.0", "2020-01-01 10:00:00");
            WriteSettingsFile(strSource, "higher.xml", "1.1.0.0", "2020-01-01 10:00:00");
            WriteSettingsFile(strDestination, "higher.xml", "1.0.0.0", "2020-01-01 10:00:00");
            WriteSettingsFile(strSource, "toohigh.xml", "3.0.0.0", "2020-01-01 10:00:00");
            WriteSettingsFile(strDestination, "toohigh.xml", "1.0.0.0", "2020-01-01 10:00:00");
            WriteSettingsFile(strDestination, "removed.xml", "1.0.0.0", "2020-01-01 10:00:00");
            XmlDocument oDOM = new XmlDocument();
            oDOM.LoadXml(c_strDSD);

            MIMENIXNetworkExchange.CompareDirectories(strSource, strDestination, oDOM, out IList<DirectoryDifference> colDifferences);
            // One DirectoryDifference is expected, for the single DSD folder, keyed by file name.
            Dictionary<string, mimenixFileDifference> colFiles = Assert.Single(colDifferences).GetDifferences();
            // A file present only in the source is reported as MissingSourceFile, one present only
            // in the destination as MissingDestinationFile.
            Assert.Equal(mimenixFileDifference.MissingSourceFile, colFiles["missing.xml"]);
            Assert.Equal(mimenixFileDifference.FileLastModifiedNewer, colFiles["newer.xml"]);
            Assert.Equal(mimenixFileDifference.FileVersionHigher, colFiles["higher.xml"]);
            Assert.Equal(mimenixFileDifference.FileVersionTooHigh, colFiles["toohigh.xml"]);
            Assert.Equal(mimenixFileDifference.MissingDestinationFile, colFiles["removed.xml"]);
            // The DSD document passed to CompareDirectories is expected to report the too-high
            // file afterwards.
            Assert.True(MIMENIXNetworkExchange.CheckDSDForAnyFileVersionsTooHigh(oDOM));

            MIMENIXNetworkExchange.TransferDirectory(strSource, strDestination, oDOM, 58);
            string strSettings = Path.Combine(strDestination, "Settings");
            Assert.True(File.Exists(Path.Combine(strSettings, "missing.xml")));
            Assert.Contains("2020-01-02", File.ReadAllText(Path.Combine(strSettings, "newer.xml")));
            Assert.Contains("1.1.0.0", File.ReadAllText(Path.Combine(strSettings, "higher.xml")));
            Assert.Contains("1.0.0.0", File.ReadAllText(Path.Combine(strSettings, "toohigh.xml")));
            Assert.False(File.Exists(Path.Combine(strSettings, "removed.xml")));
        }

        [Fact]
        public void NetworkManager_Paths_FromStoredSettingsAccess()
        {
            ELLETRAConfiguration oBundle = Open(eConfigurationSection.SECTION_BUNDLE);
            // The access settings are written to the bundle section before the manager is created,
            // because Initialize reads them from there.
            oBundle.SetInt32("SettingsAccess/Mode", (int)eMIMENIXSettingsAccessMode.GlobalReadWrite);
            oBundle.SetString("SettingsAccess/Current/Global", Path.Combine(m_strTemp, "Share"));

            ELLETRANetworkManager oManager = new MIMENIXNetworkManager();
            oManager.Initialize(AppPath);
            Assert.Equal(eMIMENIXSettingsAccessMode.GlobalReadWrite, oManager.AccessMode);
            // The global settings path is the share folder, then the bundle name, then Settings.
            Assert.Equal(Path.Combine(m_strTemp, "Share", m_strBundle, "Settings"),
                oManager.GetPath(eMIMENIXSettingsPath.Global, eMIMENIXSettingsAccessPathMode.Settings));
            Assert.Equal(BundleData, oManager.GetPath(eMIMENIXSettingsPath.Local, eMIMENIXSettingsAccessPathMode.Bundle));
            // The work path in bundle mode is the TemporarySettings folder inside the bundle data.
            Assert.Equal(Path.Combine(BundleData, "TemporarySettings"), oManager.GetPath(eMIMENIXSettingsPath.Work, eMIMENIXSettingsAccessPathMode.Bundle));
            Assert.True(oManager.GetStateChanges(oManager.Copy()));
        }

        [Fact]
        public void Rules_PathMapsToFoldersAndItem()
        {
            ELLETRAConfiguration oConfig = Open(eConfigurationSection.SECTION_APPLICATION);
            // Leading and trailing slashes are dropped: a and b become Folder elements with name
            // attributes, c the Item that holds the value.
            oConfig.SetString("/a/b/c/", "v");
            XmlDocument oDOM = new XmlDocument();
            oDOM.Load(oConfig.ConfigurationDocument);
            XmlNode oItem = oDOM.SelectSingleNode("/MIMENIX/Content/Configuration/Folder[@name='a']/Folder[@name='b']/Item[@name='c']");
            Assert.Equal("v", oItem.InnerText);
            // In the application section the document is Viewer.config in a Viewer folder, both
            // named after the application folder.
            Assert.Equal(Path.Combine(BundleData, "Viewer", "Viewer.config"), oConfig.ConfigurationDocument);
            // A folder named MIMENIX above the application folder yields an empty bundle name.
            Assert.Equal("", new MIMENIXApplicationData().GetBundleName(Path.Combine(m_strTemp, "MIMENIX", "Viewer")));
        }

        [Fact]
        public void Rules_FileTitleIsChecked()
        {
            ELLETRAGeneralXML oXml = new MIMENIXApplicationData();
            // A file title containing a dot is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => oXml.Initialize(AppPath, "Plan.1"));
        }

        [Fact]
        public void Rules_NewConfigurationIsSeededFromTemplate()
        {
            // The template must exist before the first Open of a section that has no file yet,
            // since it only seeds a new configuration.
            string strTemplate = Path.Combine(BundleData, "Administration", "ConfigurationTemplate.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(strTemplate));
            File.WriteAllText(strTemplate, "<MIMENIX><Version>1.2.0.0</Version><LastModified>x</LastModified><Content><Configuration>" +
                "<Name><![CDATA[]]></Name><Item name='Unit' datatype='System.String'><![CDATA[Gy]]></Item></Configuration></Content></MIMENIX>");

            ELLETRAConfiguration oConfig = Open(eConfigurationSection.SECTION_APPLICATION);
            Assert.Equal("Gy", oConfig.GetString("Unit", null));
            // The new document takes its version from the template, 1.2.0.0.
            Assert.Equal(new Version(1, 2, 0, 0), oConfig.Version);
        }

        [Fact]
        public void Rules_VersionComparison()
        {
            IXmlTools oTools = new XMLTools();
            XmlDocument oFirst = new XmlDocument(), oSecond = new XmlDocument();
            oFirst.LoadXml("<MIMENIX><Version>1.10.0.5</Version></MIMENIX>");
            oSecond.LoadXml("<MIMENIX><Version>1.10.0.0</Version></MIMENIX>");
            Assert.Equal(mimenixFileVersion.Higher, oTools.CompareVersionDOM(oFirst, oSecond, mimenixCompareVersionMode.Full));
            Assert.Equal(mimenixFileVersion.Equal, oTools.CompareVersionDOM(oFirst, oSecond, mimenixCompareVersionMode.MajMin1Min2));
            Assert.Equal(mimenixFileVersion.Higher, oTools.CheckVersionDOM(oFirst, "1.9.0.0", mimenixCompareVersionMode.Full));
            Assert.Equal(mimenixFileVersion.Equal, oTools.CheckVersionDOM(oFirst, string.Empty, mimenixCompareVersionMode.Full));
        }
    }
}
