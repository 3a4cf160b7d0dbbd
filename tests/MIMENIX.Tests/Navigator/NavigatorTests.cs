/*
 * Runs the navigator configuration classes without their window. ParDefFileMgr loads Navigator.xml
 * from the folder PathFinder names, merges module snippets from its config subfolder, falls back
 * to the Navigator.xml.bak backup, and saves both on demand and when finalized. Merger combines a
 * navigator file with that backup, and Helper resolves placeholders, links and HTML text. The
 * constructor points the static PathFinder at a fresh temporary folder before each test, which is
 * why the tests share one class. Each test writes its files, builds a manager or merger, and
 * checks the resulting settings, sections, groups and modules.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Xml.Linq;
using MIMENIX.Applications.Navigator;
using MIMENIX.Applications.Navigator.Data;
using Xunit;

namespace MIMENIX.Tests.Navigator
{
    /// <summary>
    /// The navigator below its window: Navigator.xml, snippets, backup. PathFinder is
    /// static, so all of it stays in this one class (one test at a time).
    /// </summary>
    public class NavigatorTests
    {
        /// <summary>
        /// Module identifier shared by module Old and the update snippet, which lets the snippet
        /// replace that module.
        /// </summary>
        private const string GUID = "{6F9619FF-8B86-D011-B42D-00C04FC964FF}";
        /// <summary>
        /// Smallest navigator file: version 1.0, a Favorites section with group Fav, and an
        /// Applications section whose group Data holds hidden module Old with the GUID and visible
        /// module Free flagged with ignorelicensecheck.
        /// </summary>
        private const string BASE = "<mephysto-navigator><settings><version>1.0</version><textOk>OK</textOk></settings>"
            + "<section><name>Favorites</name><group><group><name>Fav</name><visible>1</visible></group></group></section>"
            + "<section><name>Applications</name><group><group type='SingleSelection'><name>Data</name><visible>1</visible>"
            + "<modul><name>Old</name><guid>" + GUID + "</guid><program>old.exe</program><param/><visible>0</visible></modul>"
            + "<modul ignorelicensecheck='1'><name>Free</name><program>free.exe</program><param/><visible>1</visible></modul>"
            + "</group></group></section></mephysto-navigator>";

        /// <summary>
        /// A new folder per test, because xUnit creates one class instance for each test.
        /// </summary>
        private readonly string m_strDir = Path.Combine(Path.GetTempPath(), "MIMENIX.Tests.Navigator", Guid.NewGuid().ToString("N"));

        public NavigatorTests()
        {
            // The folders are kept: a ParDefFileMgr writes its file again when it is finalized.
            Directory.CreateDirectory(Path.Combine(m_strDir, "data", "config"));
            Directory.CreateDirectory(Path.Combine(m_strDir, "install"));
            // Both PathFinder paths are static and must be set before any ParDefFileMgr or Merger
            // is built.
            PathFinder.SetCommonAppDataPath(Path.Combine(m_strDir, "data"));
            PathFinder.SetInstallationPath(Path.Combine(m_strDir, "install"));
        }

        /// <summary>
        /// Returns the path of a file inside the common data folder.
        /// </summary>
        private string Data(string p_strName) => Path.Combine(m_strDir, "data", p_strName);

        /// <summary>
        /// Writes a snippet file into data/config, wrapping the given modul element in a snippet
        /// root.
        /// </summary>
        private void WriteSnippet(string p_strName, string p_strModul) =>
            File.WriteAllText(Data(Path.Combine("config", p_strName)), "<snippet>" + p_strModul + "</snippet>");

        [Fact]
        public void LoadMergesSnippets()
        {
            File.WriteAllText(Data("Navigator.xml"), BASE);
            // This snippet has the same GUID as Old, so it updates that module instead of adding
            // one.
            WriteSnippet("update.xml", "<modul section='Applications' group='Data'><name>Renamed</name><guid>" + GUID + "</guid><program>new.exe</program><visible>1</visible></modul>");
            // This snippet has no GUID, so it is appended as a new module, and favorite='1' also
            // copies it into Favorites.
            WriteSnippet("add.xml", "<modul section='Applications' group='Data' favorite='1'><name>Added</name><program>added.exe</program><param>-x</param></modul>");

            var oManager = new ParDefFileMgr(Data("Navigator.xml"));

            var aModuls = oManager.GetSection(Sections.Applications).GetSubgroup(0).modul;
            // The updated module keeps its place, takes the new name and program, and the added
            // one comes last.
            Assert.Equal(new[] { "Renamed", "Free", "Added" }, aModuls.Select(m => m.name));
            Assert.Equal("new.exe", aModuls[0].program);
            // Old was hidden in the base file and stays hidden, although the snippet says visible
            // 1.
            Assert.Equal((byte)0, aModuls[0].visible);
            // The flag that lets a module start without the licence check.
            Assert.Equal(new byte[] { 0, 1, 0 }, aModuls.Select(m => m.ignorelicensecheck));
            Assert.Equal("added.exe", oManager.GetSection(Sections.Favorites).GetSubgroup(0).modul.Single().program);
            // The favourite is taken over once: the snippet no longer asks for it.
            Assert.Equal("0", XElement.Load(Data("config/add.xml")).Element("modul").Attribute("favorite").Value);
        }

        [Fact]
        public void LoadMergesSnippets_FavouriteWithoutFavoritesSection()
        {
            // Removes the whole Favorites section.
            File.WriteAllText(Data("Navigator.xml"), BASE.Replace("<section><name>Favorites</name><group><group><name>Fav</name><visible>1</visible></group></group></section>", ""));
            WriteSnippet("a.xml", "<modul section='Applications' group='Data' favorite='1'><name>Favourite</name><program>fav.exe</program><param/></modul>");
            WriteSnippet("b.xml", "<modul section='Applications' group='Data'><name>Added</name><program>added.exe</program><param/></modul>");

            var oManager = new ParDefFileMgr(Data("Navigator.xml"));

            // The names are sorted, so only the set of names is checked: a favourite without a
            // Favorites section still lands in its own group.
            Assert.Equal(new[] { "Added", "Favourite", "Free", "Old" }, oManager.GetSection(Sections.Applications).GetSubgroup(0).modul.Select(m => m.name).OrderBy(x => x));
        }

        [Fact]
        public void NewerNavigatorXmlKeepsChoicesOfBackup()
        {
            // A newer file with version 2.0, where Old's program becomes v2.exe.
            File.WriteAllText(Data("Navigator.xml"), BASE.Replace("<version>1.0", "<version>2.0").Replace("old.exe", "v2.exe"));
            XElement oBackup = XElement.Parse(BASE);
            // The backup holds user choices: a module Mine of the user's own in Fav, and Free
            // hidden.
            oBackup.Descendants("group").First(g => (string)g.Element("name") == "Fav").Add(XElement.Parse("<modul><name>Mine</name><program>mine.exe</program><param/></modul>"));
            oBackup.Descendants("modul").First(m => (string)m.Element("name") == "Free").Element("visible").Value = "0";
            oBackup.Save(Data("config/Navigator.xml.bak"));

            XElement oMerged = new Merger(Data("Navigator.xml")).Merge();

            Assert.Equal("2.0", oMerged.Descendants("version").Single().Value);
            Assert.Contains(oMerged.Descendants("program"), p => p.Value == "v2.exe");
            Assert.Contains(oMerged.Descendants("program"), p => p.Value == "mine.exe");
            // The merge keeps the new version and program together with both choices from the
            // backup.
            Assert.Equal("0", oMerged.Descendants("modul").First(m => (string)m.Element("name") == "Free").Element("visible").Value);
        }

        /// <summary>
        /// NoInlining keeps the manager a local of this method, so once it returns nothing roots
        /// the object and the collector can finalize it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void HideGroupAndLeave()
        {
            var oManager = new ParDefFileMgr(Data("Navigator.xml"));
            oManager.GetSection(Sections.Applications).GetSubgroup(0).visible = 0;
            oManager.Save();
        }

        [Fact]
        public void SavedChoiceSurvivesRestart()
        {
            File.WriteAllText(Data("Navigator.xml"), BASE);
            HideGroupAndLeave();
            // On leaving, the manager is finalized: it saves and makes the file the new backup.
            GC.Collect();
            GC.WaitForPendingFinalizers();

            var oManager = new ParDefFileMgr(Data("Navigator.xml"));

            mephystonavigatorSectionGroupGroup oGroup = oManager.GetSection(Sections.Applications).GetSubgroup(0);
            // The hidden group, the module GUID and the base file's version are all read back.
            Assert.Equal((byte)0, oGroup.visible);
            Assert.Equal(GUID, oGroup.modul[0].guid);
            Assert.Equal("1.0", oManager.Settings.version);
        }

        [Fact]
        public void FinalizingWhenTheFileCanNotBeWrittenKeepsTheProcess()
        {
            File.WriteAllText(Data("Navigator.xml"), BASE);
            var oManager = new ParDefFileMgr(Data("Navigator.xml"));
            // A directory in the file's place makes any write to that path fail.
            File.Delete(Data("Navigator.xml"));
            Directory.CreateDirectory(Data("Navigator.xml"));
            // Keeps the finalizer thread from running the finalizer later; the reflection call
            // below runs it on this thread instead. The test passes only if no exception comes
            // out, which reflection would wrap in a TargetInvocationException.
            GC.SuppressFinalize(oManager);

            // What the finalizer thread runs; an exception there would end the process.
            typeof(ParDefFileMgr).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oManager, null);
        }

        [Fact]
        public void FirstStartInstallsShippedNavigatorXml()
        {
            // Only the install folder holds a Navigator.xml, copied from the test output folder.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Navigator.xml"), Path.Combine(m_strDir, "install", "Navigator.xml"));

            // The given path points nowhere, yet the file is expected to appear in the common data
            // folder.
            var oManager = new ParDefFileMgr(Path.Combine(m_strDir, "nowhere", "Navigator.xml"));

            Assert.True(File.Exists(Data("Navigator.xml")));
            Assert.NotNull(oManager.GetSection(Sections.Favorites).GetSubgroup(0));
            Assert.Equal("SingleSelection", oManager.GetSection(Sections.Applications).GetSubgroup(0).type);
            // The installed file must provide Favorites, Applications and Toolbox sections and a
            // non-empty configuration question.
            Assert.Equal(1, oManager.GetSection(Sections.Toolbox).GetSubgroupCount());
            Assert.False(string.IsNullOrEmpty(oManager.Settings.questionEnterConfig));
        }

        [Fact]
        public void BrokenNavigatorXmlIsRestoredFromBackup()
        {
            // A valid backup, next to a Navigator.xml whose root element is never closed.
            File.WriteAllText(Data("config/Navigator.xml.bak"), BASE);
            File.WriteAllText(Data("Navigator.xml"), "<mephysto-navigator>");

            var oManager = new ParDefFileMgr(Data("Navigator.xml"));

            // The load falls back to the backup, whose first module is Old.
            Assert.Equal("Old", oManager.GetSection(Sections.Applications).GetSubgroup(0).modul[0].name);
            File.Delete(Data("config/Navigator.xml.bak"));
            File.WriteAllText(Data("Navigator.xml"), "<mephysto-navigator>");
            // Without a backup, Merger throws an XmlException or a derived type, either of which
            // ThrowsAny accepts.
            Assert.ThrowsAny<XmlException>(() => new Merger(Data("Navigator.xml")));
        }

        [Fact]
        public void PlaceholdersAndLinks()
        {
            Environment.SetEnvironmentVariable("NAVIGATOR_TEST", "/opt/x");
            // %NAME% is replaced by the value of that environment variable.
            Assert.Equal("/opt/x/a.exe", Helper.ResolvePlaceholders("%NAVIGATOR_TEST%/a.exe"));
            // A URL counts as a web link, while a Windows file path does not.
            Assert.True(Helper.IsWebLink("https://example.org/help"));
            Assert.False(Helper.IsWebLink("C:\\Programs\\a.exe"));
            // <br/> becomes a line feed and &amp; becomes &.
            Assert.Equal("a\nb & c", Helper.HtmlConvert("a<br/>b &amp; c"));
        }
    }
}
