/*
 * Loads one measurement series from a folder. ReadSeriesInfo fills the series settings and limit
 * values from an XML file named after the folder. Each Load overload calls it first and then
 * builds IsoCheckEpidMeasurement objects from subfolders: every subfolder, or only the one holding
 * a given file. Every property starts null or empty and gets values only from ReadSeriesInfo.
 * MeasurementList is never cleared, so each call to Load adds to what earlier calls added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using System.Xml.XPath;
using log4net;
using MIMENIX.Framework.Conversion;
using MIMENIX.Tools.ExportToDatabase.Converter.IsoCheckEpidToTrackIt.Properties;

namespace MIMENIX.Tools.ExportToDatabase.Converter.IsoCheckEpidToTrackIt
{
    internal class Series
    {
        /// <summary>
        /// Only stores the path and unit and touches no disk. Until a Load call, every value stays
        /// at the defaults set below.
        /// </summary>
        public Series(RadiationUnit p_oRadiationUnit, string p_strSeriesPath)
        {
            m_strSeriesPath = p_strSeriesPath;
            RadiationUnit = p_oRadiationUnit;
            MeasurementList = new List<IsoCheckEpidMeasurement>();

            // Numbers start as null and text as empty. After reading, Name, IsocenterAnalysisMode
            // and Comment become null if their item is absent, while FieldShape and
            // IsocenterAnalysisMethod keep the empty string.
            SourceImagerDistance = null;
            Name = string.Empty;
            Energy = null;
            MarkerDiameter = null;
            IsocenterAnalysisMode = string.Empty;
            FieldSize = null;
            Comment = string.Empty;
            DiameterIsocenterBallWarning = null;
            DiameterIsocenterBallError = null;
            ErrorOnIsocenterPositionWarning = null;
            ErrorOnIsocenterPositionError = null;
            FieldShape = string.Empty;
            IsocenterAnalysisMethod = string.Empty;
            MinRoiBoundaryX = null;
            MinRoiBoundaryY = null;
            MaxRoiBoundaryX = null;
            MaxRoiBoundaryY = null;
        }

        public RadiationUnit RadiationUnit { get; }

        /// <summary>
        /// Filled in the order that EnumerateDirectories returns the subfolders.
        /// </summary>
        public IList<IsoCheckEpidMeasurement> MeasurementList { get; }

        public double? SourceImagerDistance { get; private set; }
        public string Name { get; private set; }
        public double? Energy { get; private set; }
        public double? MarkerDiameter { get; private set; }
        public string IsocenterAnalysisMode { get; private set; }
        public double? FieldSize { get; private set; }
        public string FieldShape { get; private set; }
        public string Comment { get; private set; }
        public string IsocenterAnalysisMethod { get; private set; }
        public double? MinRoiBoundaryX { get; private set; }
        public double? MinRoiBoundaryY { get; private set; }
        public double? MaxRoiBoundaryX { get; private set; }
        public double? MaxRoiBoundaryY { get; private set; }
        public double? DiameterIsocenterBallWarning { get; private set; }
        public double? DiameterIsocenterBallError { get; private set; }
        public double? ErrorOnIsocenterPositionWarning { get; private set; }
        public double? ErrorOnIsocenterPositionError { get; private set; }

        public void Load()
        {
            var l_oSeriesDirectoryInfo = new DirectoryInfo(m_strSeriesPath);
            // The series file is read before any subfolder, so a missing or malformed .xser throws
            // before any measurement is added.
            ReadSeriesInfo();

            // Every direct subfolder counts as a measurement whatever it holds, and files lying in
            // the series folder itself are ignored.
            foreach (var l_oMeasurementDirectoryInfo in l_oSeriesDirectoryInfo.EnumerateDirectories())
            {
                var l_oMeasurement = new IsoCheckEpidMeasurement(l_oMeasurementDirectoryInfo.FullName);
                l_oMeasurement.Load();
                MeasurementList.Add(l_oMeasurement);
            }

            msro_oLogger.Debug($"Loading series '{l_oSeriesDirectoryInfo.Name}' finished successfully.");
        }

        /// <summary>
        /// Takes a file path, not a folder. Its parent folder is compared as an exact string with
        /// the full paths of the direct subfolders. Example: series "C:\S" and file "C:\S\M1\a.xml"
        /// give "C:\S\M1", which matches subfolder M1. A file in "C:\S\M1\x" matches nothing, the
        /// list stays empty, and success is still logged.
        /// </summary>
        public void Load(string p_strMeasurementPath)
        {
            var l_oSeriesDirectoryInfo = new DirectoryInfo(m_strSeriesPath);
            ReadSeriesInfo();

            var l_oFile = new FileInfo(p_strMeasurementPath);
            var l_oMeasurementDirectoryInfo =
                l_oSeriesDirectoryInfo.GetDirectories().FirstOrDefault(x => x.FullName == l_oFile.Directory?.FullName);
            if (l_oMeasurementDirectoryInfo != null)
            {
                var l_oMeasurement = new IsoCheckEpidMeasurement(l_oMeasurementDirectoryInfo.FullName);
                l_oMeasurement.Load();
                MeasurementList.Add(l_oMeasurement);
            }

            msro_oLogger.Debug($"Loading series '{l_oSeriesDirectoryInfo.Name}' finished successfully.");
        }

        private void ReadSeriesInfo()
        {
            var l_oSeriesDirectoryInfo = new DirectoryInfo(m_strSeriesPath);

            msro_oLogger.Debug($"Loading series '{l_oSeriesDirectoryInfo.Name}' ...");

            // For folder "C:\D\Series7" this gives "C:\D\Series7\Series7.xser". The path is
            // relative only if the series path itself is relative.
            string l_strRelativeSeriesFilePath = Path.Combine(m_strSeriesPath, l_oSeriesDirectoryInfo.Name + ".xser");
            XDocument l_oXElements = XDocument.Load(l_strRelativeSeriesFilePath);

            // Items sit under /MIMENIX/Content/Series and are keyed by their name attribute.
            // XPathSelectElement returns the first match, so with duplicate items the first one
            // wins.
            Name = l_oXElements.XPathSelectElement("/MIMENIX/Content/Series/Item[@name='Name']")?.Value;

            XElement l_oTreatmentMachineEnergy = l_oXElements.XPathSelectElement("/MIMENIX/Content/Series/Item[@name='BeamQuality']");
            XElement l_oDistanceSourceToImager = l_oXElements.XPathSelectElement("/MIMENIX/Content/Series/Item[@name='EPIDPosition']");

            SourceImagerDistance = l_oDistanceSourceToImager?.Value.ToDouble();
            Energy = l_oTreatmentMachineEnergy?.Value.ToDouble();
            XElement l_oFieldSize = l_oXElements.XPathSelectElement("/MIMENIX/Content/Series/Item[@name='FieldSize']");
            FieldSize = l_oFieldSize?.Value.ToDouble();
            XElement l_oMarkerDiameter = l_oXElements.XPathSelectElement("/MIMENIX/Content/Series/Item[@name='MarkerDiameter']");
            MarkerDiameter = l_oMarkerDiameter?.Value.ToDouble();
            // RotationMode is stored as IsocenterAnalysisMode.
            IsocenterAnalysisMode = l_oXElements.XPathSelectElement("/MIMENIX/Content/Series/Item[@name='RotationMode']")?.Value;
            Comment = l_oXElements.XPathSelectElement("/MIMENIX/Content/Series/Item[@name='Comment']")?.Value;

            XElement l_oPropertyElement = l_oXElements.XPathSelectElement("/MIMENIX/Content/Series/Item[@name='FieldShape']");
            // The null check keeps the constructor's empty string when the item is absent, unlike
            // the ?.Value reads above, which store null.
            if (l_oPropertyElement != null)
            {
                FieldShape = l_oPropertyElement.Value;
            }

            l_oPropertyElement = l_oXElements.XPathSelectElement("/MIMENIX/Content/Series/Item[@name='AnalysisMethod']");
            if (l_oPropertyElement != null)
            {
                IsocenterAnalysisMethod = l_oPropertyElement.Value;
            }

            l_oPropertyElement = l_oXElements.XPathSelectElement("/MIMENIX/Content/Series/Item[@name='MinRoiBoundaryX']");
            if (l_oPropertyElement != null)
            {
                MinRoiBoundaryX = BaseTypes.ToDouble(l_oPropertyElement.Value);
            }

            l_oPropertyElement = l_oXElements.XPathSelectElement("/MIMENIX/Content/Series/Item[@name='MinRoiBoundaryY']");
            if (l_oPropertyElement != null)
            {
                MinRoiBoundaryY = BaseTypes.ToDouble(l_oPropertyElement.Value);
            }

            l_oPropertyElement = l_oXElements.XPathSelectElement("/MIMENIX/Content/Series/Item[@name='MaxRoiBoundaryX']");
            if (l_oPropertyElement != null)
            {
                MaxRoiBoundaryX = BaseTypes.ToDouble(l_oPropertyElement.Value);
            }

            l_oPropertyElement = l_oXElements.XPathSelectElement("/MIMENIX/Content/Series/Item[@name='MaxRoiBoundaryY']");
            if (l_oPropertyElement != null)
            {
                MaxRoiBoundaryY = BaseTypes.ToDouble(l_oPropertyElement.Value);
            }

            // Warning and error limits come from a nested Limits element, not from the Series
            // items. Each missing limit stays null.
            XElement l_oDiameterIsocenterBallWarningElement =
                l_oXElements.XPathSelectElement(
                    "/MIMENIX/Content/Series/Limits/Item[@name='DiameterIsocenterBallWarning']");
            DiameterIsocenterBallWarning = l_oDiameterIsocenterBallWarningElement?.Value.ToDouble();

            XElement l_oDiameterIsocenterBallErrorElement =
                l_oXElements.XPathSelectElement(
                    "/MIMENIX/Content/Series/Limits/Item[@name='DiameterIsocenterBallError']");
            DiameterIsocenterBallError = l_oDiameterIsocenterBallErrorElement?.Value.ToDouble();

            XElement l_oErrorOnIsocenterPositionWarningElement =
                l_oXElements.XPathSelectElement(
                    "/MIMENIX/Content/Series/Limits/Item[@name='ErrorOnIsocenterPositionWarning']");
            ErrorOnIsocenterPositionWarning = l_oErrorOnIsocenterPositionWarningElement?.Value.ToDouble();

            XElement l_oErrorOnIsocenterPositionErrorElement =
                l_oXElements.XPathSelectElement(
                    "/MIMENIX/Content/Series/Limits/Item[@name='ErrorOnIsocenterPositionError']");
            ErrorOnIsocenterPositionError = l_oErrorOnIsocenterPositionErrorElement?.Value.ToDouble();
        }

        /// <summary>
        /// A single logger named after the declaring type is shared by all instances.
        /// </summary>
        private static readonly ILog msro_oLogger =
            LogManager.GetLogger(MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Set once in the constructor. Each method builds a new DirectoryInfo from it instead of
        /// sharing one.
        /// </summary>
        private readonly string m_strSeriesPath;
    }
}
