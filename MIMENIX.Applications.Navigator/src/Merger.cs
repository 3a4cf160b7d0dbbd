using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MIMENIX.Applications.Navigator
{
	/// <summary>
	/// Merger loads and merges the Navigator config XML files,
	/// that are located in the ProgramData folder
	/// </summary>
	[SuppressMessage("Microsoft.Usage", "CA2213", Justification = "We are not responsible to dispose the given configuration file.")]
	public class Merger
	{
		private const string NAVIGATOR_BAK = "Navigator.xml.bak";
		private const string CONFIG_FOLDER = "config";

		/// <summary>
		/// Load the Navigator.xml file that resides under ProgramData
		/// </summary>
		private readonly XElement m_oNavigatorDocument;

		/// <summary>
		/// Path to the original navigator.xml
		/// </summary>
		private readonly string m_strNavigatorPath;

		/// <summary>
		/// The loaded Navigator.xml.bak. This backup file can be used to restore
		/// the Navigator.xml in case when it got broken.
		/// </summary>
		private readonly XElement m_oBackupDocument;

		/// <summary>
		/// Path to backup of the Navigator.xml
		/// </summary>
		private readonly string m_strNavigatorBackupPath;

		/// <summary>
		/// The queue of the snippet files that should be merged.
		/// </summary>
		private IEnumerable<Snippet> m_oSnippets = new List<Snippet>();

		/// <summary>
		/// True when Navigator.xml has a higher version than the backup, so Merge takes the new
		/// file and keeps only user choices from the backup.
		/// </summary>
		private readonly bool m_bOutdatedBackup;

        public Merger(string p_strConfigFileName, string p_strBackupFileName = null)
        {
            if (string.IsNullOrWhiteSpace(p_strConfigFileName))
            {
                throw new ArgumentException("File name is invalid.");
            }

            string strConfigFolder = Path.Combine(PathFinder.CommonAppDataPath, CONFIG_FOLDER);
            m_strNavigatorPath = p_strConfigFileName;
            // Without an explicit backup path, Navigator.xml.bak in the config folder is used.
            m_strNavigatorBackupPath = p_strBackupFileName ?? Path.Combine(strConfigFolder, NAVIGATOR_BAK);

            if (!Directory.Exists(strConfigFolder))
            {
                Directory.CreateDirectory(strConfigFolder);
            }

			if (File.Exists(m_strNavigatorBackupPath))
			{
				try
				{
					// An unreadable backup leaves m_oBackupDocument null, as if there were no
					// backup.
					m_oBackupDocument = XElement.Load(m_strNavigatorBackupPath);
				}
				catch { /* XML is carrupt */ }
			}

			try
			{
				m_oNavigatorDocument = XElement.Load(m_strNavigatorPath);
			}
			catch
			{
				if (File.Exists(m_strNavigatorBackupPath))
				{
					// A broken Navigator.xml is overwritten with the backup and reloaded; a broken
					// backup still throws here.
					File.Copy(m_strNavigatorBackupPath, m_strNavigatorPath, true);
					m_oNavigatorDocument = XElement.Load(m_strNavigatorPath);
				}
				else
				{
					// Without a backup the load error reaches the caller.
					throw;
				}
			}

			if (m_oBackupDocument != null)
			{
				var oNavigatorConfig = new Configuration(m_oNavigatorDocument);
				var oBackupConfig = new Configuration(m_oBackupDocument);
				Version oNavigatorVersion = oNavigatorConfig.Version;
				Version oBackupVersion = oBackupConfig.Version;
				if (oNavigatorVersion > oBackupVersion)
				{
					m_bOutdatedBackup = true;
				}
			}
		}

		/// <summary>
		/// Loads the snippets under ProgramData/config directory to this configuration
		/// that can then be used as data source for a merge.
		/// </summary>
		public void LoadSnippets()
		{
			// Prepare the paths
			string strConfigFolder = Path.Combine(PathFinder.CommonAppDataPath, CONFIG_FOLDER);

			// If the config folder does not exist return, because there is nothing to load
			if (!Directory.Exists(strConfigFolder))
			{
				return;
			}

			// Lazy query: files are read only when the snippets are enumerated during the merge.
			// Files that fail to parse are skipped.
			IEnumerable<Snippet> snippets =
				Directory.EnumerateFiles(strConfigFolder, "*.xml")
					.Select(f => new Snippet(f))
					.Where(s => s.Xml != null);

			SetSnippets(snippets);
		}

        /// <summary>
        /// Null is refused so Merge always has a sequence; an empty one merges nothing.
        /// </summary>
        public void SetSnippets(IEnumerable<Snippet> p_oSnippets)
        {
            if(p_oSnippets == null)
            {
                throw new ArgumentNullException();
            }

            this.m_oSnippets = p_oSnippets;
        }

		/// <summary>
		/// Merges the Navigator.xml with the snippets
		/// </summary>
		public XElement Merge()
		{
			Configuration oConfiguration;
			// Newer Navigator.xml: it is the base, and favorites, module visibilities, group
			// visibilities and selected choices come from the backup.
			if (m_bOutdatedBackup)
			{
				// Overwrite old backup with new Navigator.xml
				oConfiguration = new Configuration(m_oNavigatorDocument);
				// Ensure that the backup is not ignored
				oConfiguration.ReplaceFavorites(m_oBackupDocument);
			}
			else if (m_oBackupDocument != null)
			{
				// load backup first
				oConfiguration = new Configuration(m_oBackupDocument);
			}
			else
			{
				oConfiguration = new Configuration(m_oNavigatorDocument);
			}
			oConfiguration.MergeSnippets(m_oSnippets);
			// Visibilities are applied after the snippet merge so snippet modules get them too.
			if (m_bOutdatedBackup)
			{
				// preserve visibilities from backup after merging new Navigator.xml and snippets
				oConfiguration.MergeModuleVisibilities(m_oBackupDocument);
				oConfiguration.MergeGroupVisibilities(m_oBackupDocument);
				oConfiguration.MergeGroupSelectedChoice(m_oBackupDocument);
			}

            // Save the merged Navigator.xml as backup
            oConfiguration.Document.Save(m_strNavigatorBackupPath);
			// The file sits in shared program data, so every user must be able to rewrite it.
			Helper.GiveAccessToAllUsers(m_strNavigatorBackupPath);
			return oConfiguration.Document;
		}

		/// <summary>
		/// Copies the Navigator.xml to our backup in order to be able
		/// to recover the Navigator.xml if it gets broken.
		/// This should only be called if there were no issues with the
		/// Navigator.xml and the backup should be updated.
		/// </summary>
		public void CopyNavigatorXmlToBackup()
		{
			// Both paths are normally set by the constructor; this guard only skips the copy.
			if (string.IsNullOrWhiteSpace(m_strNavigatorPath) ||
				string.IsNullOrWhiteSpace(m_strNavigatorBackupPath))
			{
				return;
			}

			try
			{
				File.Copy(m_strNavigatorPath, m_strNavigatorBackupPath, true);
				Helper.GiveAccessToAllUsers(m_strNavigatorBackupPath);
			}
			// We tried to copy, but if this fails there is nothing
			// we can do to recover from this.
			// In the next run the code will copy the backup to its destination
			// path again, so we do not need to log it or inform the user.
			catch (IOException) { /* do nothing here */ }
			catch (UnauthorizedAccessException) { /* do nothing here */ }
		}
	}
}
