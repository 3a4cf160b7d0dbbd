/*
 * Reads one measurement's XML description from disk and exposes its general data, its per-image
 * parts and its combined analysis results as properties. The constructor only records the folder
 * path and sets defaults, so Load must be called before any property holds data from the file.
 * Load reads the .xmea file and builds one Parts object per Parts element, letting each parse its
 * own subtree. It then reads the analysis items both as raw strings and as parsed nullable
 * doubles. CalculateMeasurementHashCode combines the date and the raw analysis strings into an MD5
 * text hash, so it depends on Load having run first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using MIMENIX.Framework.Conversion;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;

namespace MIMENIX.Tools.ExportToDatabase.Converter.IsoCheckEpidToTrackIt
{
    internal class IsoCheckEpidMeasurement
    {
        /// <summary>
        /// One logger shared by all instances, named after the declaring class.
        /// </summary>
        private static readonly log4net.ILog msro_oLogger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Folder of one measurement. The folder's own name is also the base name of the .xmea file
        /// that Load reads inside it.
        /// </summary>
        private readonly string m_strMeasurementPath;

        #region ctor
        /// <summary>
        /// No file access happens here. Until Load runs, the text properties are empty strings and
        /// the numeric results are null.
        /// </summary>
        public IsoCheckEpidMeasurement(string p_strMeasurementPath)
        {
            m_strMeasurementPath = p_strMeasurementPath;
            PartsList = new List<Parts>();
            MeasurementDate = string.Empty;
            Name = string.Empty;
            Operator = string.Empty;
            Comment = string.Empty;
            ApplyVoiLutTransformation = string.Empty;

            // Null stands for "not present". MeanDistanceOfCaxRaysToIsocenter and
            // ConditionNumberOfOptimizationAlgorithm are not set here, so they also start as null
            // by default.
            DistanceIsocenterPositionToOrigin = null;
            DiameterOfIsocenterBall = null;
            IsocenterPositionX = null;
            IsocenterPositionY = null;
            IsocenterPositionZ = null;
            StandardDeviation = null;
            StandardErrorOfTheMean = null;
            LimitState = string.Empty;
        }
        #endregion
        
        #region properties
        /// <summary>
        /// Load fills this list with one entry per Parts element, in document order. Load appends
        /// without clearing, so a second call adds the parts again.
        /// </summary>
        public IList<Parts> PartsList { get; }

        public string MeasurementDate { get; private set; }

        public string Name { get; private set; }

        public string Operator { get; private set; }

        public string Comment { get; private set; }

        public string ApplyVoiLutTransformation { get; private set; }

        public double? DistanceIsocenterPositionToOrigin { get; private set; }

        public double? DiameterOfIsocenterBall { get; private set; }

        public double? IsocenterPositionX { get; private set; }

        public double? IsocenterPositionY { get; private set; }

        public double? IsocenterPositionZ { get; private set; }

        public double? StandardDeviation { get; private set; }

        public double? StandardErrorOfTheMean { get; private set; }

        public string LimitState { get; private set; }

        /// <summary>
        /// Stays null unless Load finds its item. Whether this or
        /// ConditionNumberOfOptimizationAlgorithm is non-null decides which key
        /// CalculateMeasurementHashCode hashes.
        /// </summary>
        public double? MeanDistanceOfCaxRaysToIsocenter { get; private set; }

        public double? ConditionNumberOfOptimizationAlgorithm { get; private set; }

        /// <summary>
        /// The ...Str properties keep the text exactly as read, and the hash is built from them
        /// rather than from the parsed doubles. So "1.5" and "1.50" give different hashes.
        /// </summary>
        public string DistanceIsocenterPositionToOriginStr { get; private set; }

        public string DiameterOfIsocenterBallStr { get; private set; }

        public string IsocenterPositionXStr { get; private set; }

        public string IsocenterPositionYStr { get; private set; }

        public string IsocenterPositionZStr { get; private set; }

        public string StandardDeviationStr { get; private set; }

        public string StandardErrorOfTheMeanStr { get; private set; }

        public string MeanDistanceOfCaxRaysToIsocenterStr { get; private set; }

        public string ConditionNumberOfOptimizationAlgorithmStr { get; private set; }
        #endregion

        #region public methods
        public void Load()
        {
            // Load measurement metadata
            var oDirInfoMeasurementPath = new DirectoryInfo(m_strMeasurementPath);
            msro_oLogger.Debug($"Loading measurement '{oDirInfoMeasurementPath.Name}' ...");

            // For a folder named M1, this reads M1.xmea inside that folder. A missing file or
            // malformed XML throws here, before any property has been changed.
            var xDocument = XDocument.Load(Path.Combine(m_strMeasurementPath, oDirInfoMeasurementPath.Name + ".xmea"));

            // Retrieve measurement general properties
            Name = xDocument.XPathSelectElement("/MIMENIX/Content/Measurement/Item[@name='Name']")?.Value;
            // A missing item yields null through ?.Value, which replaces the empty-string default
            // set by the constructor.
            MeasurementDate = xDocument.XPathSelectElement("/MIMENIX/Content/Measurement/Item[@name='MeasurementDate']")?.Value;
            Operator = xDocument.XPathSelectElement("/MIMENIX/Content/Measurement/Item[@name='Operator']")?.Value;
            Comment = xDocument.XPathSelectElement("/MIMENIX/Content/Measurement/Item[@name='Comment']")?.Value;

            // Unlike the items above, this one keeps its empty-string default when the item is
            // absent, because it is only assigned when found.
            XElement xeApplyVoiLut = xDocument.XPathSelectElement("/MIMENIX/Content/Measurement/Item[@name='ApplyVoiLutTransformation']");
            if (xeApplyVoiLut != null)
            {
                ApplyVoiLutTransformation = xeApplyVoiLut.Value;
            }

            // Retrieve measurement image properties from measurement parts
            var xeMeasurementPartsElements = xDocument.Document?.Element("MIMENIX")?.Element("Content")?.Element("Measurement")?.Elements("Parts");
            // The element chain uses ?. at every step, so a missing MIMENIX, Content or
            // Measurement element yields null and no parts. The null check guards the loop against
            // that case.
            if (xeMeasurementPartsElements != null)
            {
                foreach (var xePart in xeMeasurementPartsElements)
                {
                    // Each part is loaded before it is added, so the list only holds parts whose
                    // values have already been read.
                    var oMeasurementPart = new Parts(xePart);
                    oMeasurementPart.Load();

                    PartsList.Add(oMeasurementPart);
                }
            }

            // Retrieve analysis properties from the measurement CombinedAnalysis
            DiameterOfIsocenterBallStr = xDocument.XPathSelectElement("/MIMENIX/Content/Measurement/CombinedAnalysis/Item[@name='DiameterOfIsocenterBall']")?.Value;
            IsocenterPositionXStr = xDocument.XPathSelectElement("/MIMENIX/Content/Measurement/CombinedAnalysis/Item[@name='IsocenterPosition.X']")?.Value;
            IsocenterPositionYStr = xDocument.XPathSelectElement("/MIMENIX/Content/Measurement/CombinedAnalysis/Item[@name='IsocenterPosition.Y']")?.Value;
            IsocenterPositionZStr = xDocument.XPathSelectElement("/MIMENIX/Content/Measurement/CombinedAnalysis/Item[@name='IsocenterPosition.Z']")?.Value;
            // The property name differs from the XML item name: distance to origin is read from
            // the item named ErrorOnIsocenterPosition.
            DistanceIsocenterPositionToOriginStr = xDocument.XPathSelectElement("/MIMENIX/Content/Measurement/CombinedAnalysis/Item[@name='ErrorOnIsocenterPosition']")?.Value;
            StandardDeviationStr = xDocument.XPathSelectElement("/MIMENIX/Content/Measurement/CombinedAnalysis/Item[@name='StandardDeviation']")?.Value;
            StandardErrorOfTheMeanStr = xDocument.XPathSelectElement("/MIMENIX/Content/Measurement/CombinedAnalysis/Item[@name='StandardErrorOfTheMean']")?.Value;
            // Here too the names differ: the mean distance comes from the item named
            // MeanDistanceToCenter.
            MeanDistanceOfCaxRaysToIsocenterStr = xDocument.XPathSelectElement("/MIMENIX/Content/Measurement/CombinedAnalysis/Item[@name='MeanDistanceToCenter']")?.Value;
            ConditionNumberOfOptimizationAlgorithmStr = xDocument.XPathSelectElement("/MIMENIX/Content/Measurement/CombinedAnalysis/Item[@name='ConditionNumber']")?.Value;
            DiameterOfIsocenterBall = DiameterOfIsocenterBallStr == null ? null : DiameterOfIsocenterBallStr.ToDouble();
            IsocenterPositionX = IsocenterPositionXStr == null ? null : IsocenterPositionXStr.ToDouble();
            IsocenterPositionY = IsocenterPositionYStr == null ? null : IsocenterPositionYStr.ToDouble();
            IsocenterPositionZ = IsocenterPositionZStr == null ? null : IsocenterPositionZStr.ToDouble();
            DistanceIsocenterPositionToOrigin = DistanceIsocenterPositionToOriginStr == null ? null : DistanceIsocenterPositionToOriginStr.ToDouble();
            StandardErrorOfTheMean = StandardErrorOfTheMeanStr == null ? null : StandardErrorOfTheMeanStr.ToDouble();
            StandardDeviation = StandardDeviationStr == null ? null : StandardDeviationStr.ToDouble();
            // LimitState is kept only as text and, like the other reads, becomes null when its
            // item is absent.
            LimitState = xDocument.XPathSelectElement("/MIMENIX/Content/Measurement/CombinedAnalysis/Item[@name='LimitState']")?.Value;
            MeanDistanceOfCaxRaysToIsocenter = MeanDistanceOfCaxRaysToIsocenterStr == null ? null : MeanDistanceOfCaxRaysToIsocenterStr.ToDouble();
            ConditionNumberOfOptimizationAlgorithm = ConditionNumberOfOptimizationAlgorithmStr == null ? null : ConditionNumberOfOptimizationAlgorithmStr.ToDouble();

            msro_oLogger.Debug($"Loading measurement '{oDirInfoMeasurementPath.Name}' finished successfully.");
            Interface.ConverterUtilities.UiInvoke();
        }
        #endregion

        /// <summary>
        /// Calculates the measurement's hash code based on "general information"
        /// </summary>
        /// <returns>Hash value as string</returns>
        public string CalculateMeasurementHashCode()
        {
            // When both optional values are null, the shorter nine-field key is used. A null
            // string adds nothing between separators: a date text D with diameter "2.1" and no
            // other values hashes "D_2.1_______".
            if (MeanDistanceOfCaxRaysToIsocenter != null || ConditionNumberOfOptimizationAlgorithm != null)
            {
                // The field order fixes the hash, so reordering, adding or dropping a field
                // changes the hash of every measurement.
                return ConverterBase.CalculateMd5StringHash(ConverterUtilities.GetDateTimeAsISO8601String(MeasurementDate) + "_" +
                                                 DiameterOfIsocenterBallStr + "_" +
                                                 IsocenterPositionXStr + "_" +
                                                 IsocenterPositionYStr + "_" +
                                                 IsocenterPositionZStr + "_" +
                                                 DistanceIsocenterPositionToOriginStr + "_" +
                                                 StandardDeviationStr + "_" +
                                                 StandardErrorOfTheMeanStr + "_" +
                                                 LimitState + "_" +
                                                 MeanDistanceOfCaxRaysToIsocenterStr + "_" +
                                                 ConditionNumberOfOptimizationAlgorithmStr);
            }
            else
            {
                // These nine fields match, in the same order, the first nine of the longer key
                // above.
                return ConverterBase.CalculateMd5StringHash(ConverterUtilities.GetDateTimeAsISO8601String(MeasurementDate) + "_" +
                                                 DiameterOfIsocenterBallStr + "_" +
                                                 IsocenterPositionXStr + "_" +
                                                 IsocenterPositionYStr + "_" +
                                                 IsocenterPositionZStr + "_" +
                                                 DistanceIsocenterPositionToOriginStr + "_" +
                                                 StandardDeviationStr + "_" +
                                                 StandardErrorOfTheMeanStr + "_" +
                                                 LimitState);
            }
        }
    }
}
