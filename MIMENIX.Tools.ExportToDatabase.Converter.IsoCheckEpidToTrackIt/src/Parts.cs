/*
 * Reads the angle, image and analysis-result values of one measurement part from its XML element
 * into string properties. IsoCheckEpidMeasurement creates one instance per Parts element and calls
 * Load right away. The constructor only stores the element and sets every property to an empty
 * string. Load runs XPath queries relative to that element and stores each value as text without
 * parsing, so a property becomes null when its item is absent.
 */
using System.Xml.Linq;
using System.Xml.XPath;

namespace MIMENIX.Tools.ExportToDatabase.Converter.IsoCheckEpidToTrackIt
{
    internal class Parts
    {
        /// <summary>
        /// One logger shared by all instances, named after the declaring class.
        /// </summary>
        private static readonly log4net.ILog msro_oLogger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// The part's own XML subtree, kept after construction as the root for every relative XPath
        /// query in Load.
        /// </summary>
        private readonly XElement m_oPart;

        #region ctor
        public Parts(XElement p_oPart)
        {
            m_oPart = p_oPart;
            // No XML is read here. Until Load runs, every property is an empty string, which is
            // distinct from the null that Load stores for a missing item.
            Gantry = string.Empty;
            Collimator = string.Empty;
            Table = string.Empty;
            FileName = string.Empty;
            OriginalFileName = string.Empty;

            MarkerPositionInImageMmX = string.Empty;
            MarkerPositionInImageMmY = string.Empty;
            MarkerRadiusInImageMm = string.Empty;
            FieldPositionInImageMmX = string.Empty;
            FieldPositionInImageMmY = string.Empty;
            FieldRotationInImageMm = string.Empty;
            FieldSizeInImageMmX = string.Empty;
            FieldSizeInImageMmY = string.Empty;

            MarkerPositionInGlobalMmX = string.Empty;
            MarkerPositionInGlobalMmY = string.Empty;
            MarkerPositionInGlobalMmZ = string.Empty;
            FieldPositionInGlobalMmX = string.Empty;
            FieldPositionInGlobalMmY = string.Empty;
            FieldPositionInGlobalMmZ = string.Empty;

            PositionDeltaInImageMmX = string.Empty;
            PositionDeltaInImageMmY = string.Empty;

            DistanceGlobal = string.Empty;
            Status = string.Empty;
        }
        #endregion

        #region properties
        /// <summary>
        /// Angles are kept as the text read from the file; this class does no parsing or unit
        /// conversion.
        /// </summary>
        public string Gantry { get; private set; }

        public string Collimator { get; private set; }

        public string Table { get; private set; }

        public string FileName { get; private set; }

        public string OriginalFileName { get; private set; }

        /// <summary>
        /// The in-image and in-global values all come from the same AnalysisResult element and are
        /// told apart only by the name attribute.
        /// </summary>
        public string MarkerPositionInImageMmX { get; private set; }

        public string MarkerPositionInImageMmY { get; private set; }

        public string MarkerRadiusInImageMm { get; private set; }

        public string FieldPositionInImageMmX { get; private set; }

        public string FieldPositionInImageMmY { get; private set; }

        public string FieldRotationInImageMm { get; private set; }

        public string FieldSizeInImageMmX { get; private set; }

        public string FieldSizeInImageMmY { get; private set; }

        public string MarkerPositionInGlobalMmX { get; private set; }

        public string MarkerPositionInGlobalMmY { get; private set; }

        public string MarkerPositionInGlobalMmZ { get; private set; }

        public string FieldPositionInGlobalMmX { get; private set; }

        public string FieldPositionInGlobalMmY { get; private set; }

        public string FieldPositionInGlobalMmZ { get; private set; }

        public string PositionDeltaInImageMmX { get; private set; }

        public string PositionDeltaInImageMmY { get; private set; }

        public string DistanceGlobal { get; private set; }

        public string Status { get; private set; }
        #endregion

        #region public methods
        public void Load()
        {
            msro_oLogger.Debug("Loading part ...");

            // ?.Value turns a missing item into null and overwrites the empty-string default, so
            // callers reading these properties may see either null or empty.
            Gantry = m_oPart.XPathSelectElement("Angles/Item[@name='Gantry']")?.Value;
            Collimator = m_oPart.XPathSelectElement("Angles/Item[@name='Collimator']")?.Value;
            Table = m_oPart.XPathSelectElement("Angles/Item[@name='Table']")?.Value;
            FileName = m_oPart.XPathSelectElement("Image/Item[@name='FileName']")?.Value;
            OriginalFileName = m_oPart.XPathSelectElement("Image/Item[@name='OriginalFileName']")?.Value;

            // Each axis is a separate Item whose name ends in .X, .Y or .Z, so each axis is
            // queried and can be missing on its own.
            MarkerPositionInImageMmX = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='MarkerPositionInImageMm.X']")?.Value;
            MarkerPositionInImageMmY = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='MarkerPositionInImageMm.Y']")?.Value;
            MarkerRadiusInImageMm = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='MarkerRadiusInImageMm']")?.Value;

            FieldPositionInImageMmX = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='FieldPositionInImageMm.X']")?.Value;
            FieldPositionInImageMmY = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='FieldPositionInImageMm.Y']")?.Value;
            FieldRotationInImageMm = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='FieldRotationInImageMm']")?.Value;
            FieldSizeInImageMmX = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='FieldSizeInImageMm.X']")?.Value;
            FieldSizeInImageMmY = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='FieldSizeInImageMm.Y']")?.Value;

            MarkerPositionInGlobalMmX = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='MarkerPositionInGlobalMm.X']")?.Value;
            MarkerPositionInGlobalMmY = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='MarkerPositionInGlobalMm.Y']")?.Value;
            MarkerPositionInGlobalMmZ = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='MarkerPositionInGlobalMm.Z']")?.Value;

            FieldPositionInGlobalMmX = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='FieldPositionInGlobalMm.X']")?.Value;
            FieldPositionInGlobalMmY = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='FieldPositionInGlobalMm.Y']")?.Value;
            FieldPositionInGlobalMmZ = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='FieldPositionInGlobalMm.Z']")?.Value;

            // The deltas exist only for X and Y, matching the two in-image axes, while the global
            // positions above have three.
            PositionDeltaInImageMmX = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='PositionDeltaInImageMm.X']")?.Value;
            PositionDeltaInImageMmY = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='PositionDeltaInImageMm.Y']")?.Value;

            // DistanceGlobal and Status are stored as raw text just like the coordinates, with no
            // check of their content.
            DistanceGlobal = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='DistanceGlobal']")?.Value;
            Status = m_oPart.XPathSelectElement("AnalysisResult/Item[@name='Status']")?.Value;

            // Reached only if no query threw, so this message marks a complete read of the part.
            msro_oLogger.Debug("Loading part finished successfully.");
        }
        #endregion
    }
}
