/*
 * Loads a radiation unit from disk, given either a unit directory whose subdirectories are series
 * or a single measurement file two levels below the unit directory. Both paths first set the unit
 * directory path and read name, manufacturer and model from an .xlin file named after that
 * directory. They then create Series objects that receive this unit and fill SeriesList.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.XPath;

using log4net;

using MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties;

namespace MIMENIX.Tools.ExportToDatabase.Converter.IsoCheckEpidToTrackIt
{
    internal class RadiationUnit
    {
        #region Fields

        /// <summary>
        /// Holds the unit directory path; Load must set it before ReadRadiationUnitInfo, which
        /// builds the .xlin path from it.
        /// </summary>
        private string m_strRadiationUnitPath;
        private static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Defaults are empty strings, but ReadRadiationUnitInfo can replace them with null when an
        /// item is missing from the .xlin file.
        /// </summary>
        public RadiationUnit()
        {
            m_strRadiationUnitPath = string.Empty;
            SeriesList = new List<Series>();
            Name = string.Empty;
            Manufacturer = string.Empty;
            Model = string.Empty;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The list reference is fixed but its contents are appended by Load, so calling Load twice
        /// accumulates series.
        /// </summary>
        public IList<Series> SeriesList { get; }
        public string Name { get; private set; }
        public string Manufacturer { get; private set; }
        public string Model { get; private set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Loads the specified RU path.
        /// </summary>
        public void Load(string p_strPath)
        {
            DirectoryInfo l_oDirectoryInfo;
            // For a file path the layout is unit/series/file. For example, Units\L1\S1\m.xml gives
            // series directory S1 and unit directory L1.
            if (File.Exists(p_strPath))
            {
                // Load single file
                FileInfo l_oFileInfo = new FileInfo(p_strPath);
                DirectoryInfo l_oDirectoryInfoParent = l_oFileInfo.Directory?.Parent;
                DirectoryInfo l_oDirectoryInfoParentParent = l_oFileInfo.Directory?.Parent?.Parent;
                l_oDirectoryInfo = l_oDirectoryInfoParentParent;
                m_strRadiationUnitPath = l_oDirectoryInfoParentParent?.FullName;
                // If either ancestor directory is missing, an error is logged and no unit info or
                // series is loaded.
                if (l_oDirectoryInfoParentParent == null || l_oDirectoryInfoParent == null)
                {
                    msro_oLogger.Error(string.Format(Resource.LOGERROR_MissingRadiationUnit));
                    return;
                }

                msro_oLogger.Debug(string.Format("Loading radiation unit '{0}' ...", l_oDirectoryInfoParentParent.Name));

                ReadRadiationUnitInfo();

                Series l_oSeries = new Series(this, l_oDirectoryInfoParent.FullName);
                l_oSeries.Load(p_strPath);
                SeriesList.Add(l_oSeries);
            }
            else
            {
                // Load directory with series
                // Load management record of radiation unit
                m_strRadiationUnitPath = p_strPath;
                // For a directory path every immediate subdirectory is loaded as a series, with no
                // filtering.
                l_oDirectoryInfo = new DirectoryInfo(m_strRadiationUnitPath);
                IEnumerable<DirectoryInfo> l_oDirectoryInfoChildren = l_oDirectoryInfo.EnumerateDirectories();

                msro_oLogger.Debug(string.Format("Loading radiation unit '{0}' ...", l_oDirectoryInfo.Name));

                ReadRadiationUnitInfo();

                foreach (var l_oDirInfo in l_oDirectoryInfoChildren)
                {
                    Series l_oSeries = new Series(this, l_oDirInfo.FullName);
                    l_oSeries.Load();
                    SeriesList.Add(l_oSeries);
                }
            }

            msro_oLogger.Debug(string.Format("Loading radiation unit '{0}' finished successfully.",
                l_oDirectoryInfo.Name));
        }

        /// <summary>
        /// Reads the radiation unit information.
        /// </summary>
        private void ReadRadiationUnitInfo()
        {
            DirectoryInfo l_oRuDirInfo = new DirectoryInfo(m_strRadiationUnitPath);
            // The unit file is expected as <directory name>.xlin inside the unit directory, for
            // example L1\L1.xlin. A missing Item element makes the matching property null rather
            // than throwing.
            XDocument l_oRuDoc = XDocument.Load(Path.Combine(m_strRadiationUnitPath, l_oRuDirInfo.Name + ".xlin"));
            Name = l_oRuDoc.XPathSelectElement("/MIMENIX/Content/Linac/Item[@name='Name']")?.Value;
            Manufacturer =
                l_oRuDoc.XPathSelectElement("/MIMENIX/Content/Linac/Item[@name='Manufacturer']")?.Value;
            Model = l_oRuDoc.XPathSelectElement("/MIMENIX/Content/Linac/Item[@name='Model']")?.Value;
        }

        #endregion Methods
    }
}
