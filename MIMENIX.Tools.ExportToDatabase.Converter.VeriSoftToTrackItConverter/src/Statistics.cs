using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using log4net;
using MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter.Properties;

namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    /// <summary>
    /// Pass/fail dose-point statistics; any value that is missing, blank or unparsable stays null.
    /// </summary>
    class Statistics
    {
        private static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="Statistics"/> class.
        /// </summary>
        public Statistics()
        {
            EvaluatedDosePointsAbs = null;
            EvaluatedDosePointsRel = null;
            FailedAbs = null;
            FailedRel = null;
            PassedAbs = null;
            PassedRel = null;
            NumberOfDosePoints = null;
            Result = null;
        }

        /// <summary>
        /// Gets or sets the value for evaluated dose points. (absolute)
        /// </summary>
        /// <value>
        /// The evaluated dose points abs.
        /// </value>
        public int? EvaluatedDosePointsAbs { get; set; }

        /// <summary>
        /// Gets or sets the value for evaluated dose points. (relative)
        /// </summary>
        /// <value>
        /// The evaluated dose points rel.
        /// </value>
        public float? EvaluatedDosePointsRel { get; set; }

        /// <summary>
        /// Gets or sets the value for failed. (absolute)
        /// </summary>
        /// <value>
        /// The failed abs.
        /// </value>
        public int? FailedAbs { get; set; }

        /// <summary>
        /// Gets or sets the value for failed. (relative)
        /// </summary>
        /// <value>
        /// The failed rel.
        /// </value>
        public float? FailedRel { get; set; }

        /// <summary>
        /// Gets or sets the value for passed. (absolute)
        /// </summary>
        /// <value>
        /// The passed abs.
        /// </value>
        public int? PassedAbs { get; set; }

        /// <summary>
        /// Gets or sets the value for passed. (relative)
        /// </summary>
        /// <value>
        /// The passed rel.
        /// </value>
        public float? PassedRel { get; set; }

        /// <summary>
        /// Gets or sets the value for number of dose points
        /// </summary>
        /// <value>
        /// The number of dose points.
        /// </value>
        public int? NumberOfDosePoints { get; set; }

        /// <summary>
        /// Gets or sets the value for result.
        /// </summary>
        /// <value>
        /// The result.
        /// </value>
        public float? Result { get; set; }

        /// <summary>
        /// Reads the specified p_o XML document.
        /// </summary>
        /// <param name="p_oVerifSoftOutputContent">Content of the p_o verif soft output.</param>
        public void Read(XElement p_oVerifSoftOutputContent)
        {
            // Relative values are parsed with "." as the decimal separator regardless of the
            // machine culture; e.g. "97.5" reads as 97.5 even under a comma-decimal culture.
            NumberFormatInfo numberFormatInfo = new NumberFormatInfo
            {
                NumberDecimalSeparator = "."
            };

            msro_oLogger.Debug("Reading statistics...");

            // Expects Results/Statistics/Data/Item elements; if any step is missing, an error is
            // logged and every property keeps its previous value.
            var results = p_oVerifSoftOutputContent.Element("Results")?.Element("Statistics")?.Element("Data")?.Elements("Item");

            if (results == null)
            {
                msro_oLogger.Error(Resource.LOGERROR_ReadingStatistics);
                return;
            }
            // Materialised once so the eight lookups below do not re-enumerate the query.
            IList<XElement> xElements = results as IList<XElement> ?? results.ToList();

            // The first item with a matching "name" attribute wins; later duplicates are ignored.
            var oEvaluatedDosePointsAbs = xElements.FirstOrDefault(x => x.Attribute("name")?.Value == "EvaluatedDosePointsAbsAsInt");
            if (!string.IsNullOrWhiteSpace(oEvaluatedDosePointsAbs?.Value))
            {
                int nEvaluatedDosePointsAbs;
                // The integer values are parsed with the current culture, unlike the float values.
                if (int.TryParse(oEvaluatedDosePointsAbs.Value, out nEvaluatedDosePointsAbs))
                {
                    EvaluatedDosePointsAbs = nEvaluatedDosePointsAbs;
                }
            }

            var oEvaluatedDosePointsRel = xElements.FirstOrDefault(x => x.Attribute("name")?.Value == "EvaluatedDosePointsRel");
            if (!string.IsNullOrWhiteSpace(oEvaluatedDosePointsRel?.Value))
            {
                float nEvaluatedDosePointsRel;
                if (float.TryParse(oEvaluatedDosePointsRel.Value, NumberStyles.Float, numberFormatInfo, out nEvaluatedDosePointsRel))
                {
                    EvaluatedDosePointsRel = nEvaluatedDosePointsRel;
                }
            }

            var oFailedAbs = xElements.FirstOrDefault(x => x.Attribute("name")?.Value == "FailedAbsInt");
            if (!string.IsNullOrWhiteSpace(oFailedAbs?.Value))
            {
                int nFailedAbsInt;
                if (int.TryParse(oFailedAbs.Value, out nFailedAbsInt))
                {
                    FailedAbs = nFailedAbsInt;
                }
            }

            var oFailedRel = xElements.FirstOrDefault(x => x.Attribute("name")?.Value == "FailedRel");
            if (!string.IsNullOrWhiteSpace(oFailedRel?.Value))
            {
                float nFailedRel;
                if (float.TryParse(oFailedRel.Value, NumberStyles.Float, numberFormatInfo, out nFailedRel))
                {
                    FailedRel = nFailedRel;
                }
            }

            var oPassedAbs = xElements.FirstOrDefault(x => x.Attribute("name")?.Value == "PassedAbsInt");
            if (!string.IsNullOrWhiteSpace(oPassedAbs?.Value))
            {
                int nPassedAbs;
                if (int.TryParse(oPassedAbs.Value, out nPassedAbs))
                {
                    PassedAbs = nPassedAbs;
                }
            }

            var oPassedRel = xElements.FirstOrDefault(x => x.Attribute("name")?.Value == "PassedRel");
            if (!string.IsNullOrWhiteSpace(oPassedRel?.Value))
            {
                float nPassedRel;
                if (float.TryParse(oPassedRel.Value, NumberStyles.Float, numberFormatInfo, out nPassedRel))
                {
                    PassedRel = nPassedRel;
                }
            }

            var oNumberOfDosePoints = xElements.FirstOrDefault(x => x.Attribute("name")?.Value == "NumberOfDosePointsAsInt");
            if (!string.IsNullOrWhiteSpace(oNumberOfDosePoints?.Value))
            {
                int noNumberOfDosePoints;
                // Dots are stripped before parsing, so "1.234" becomes 1234; a value with decimals
                // such as "12.5" would become 125.
                if (int.TryParse(oNumberOfDosePoints.Value.Replace(".",string.Empty), out noNumberOfDosePoints))//'.' might be from localized number format
                {
                    NumberOfDosePoints = noNumberOfDosePoints;
                }
            }

            var oResult = xElements.FirstOrDefault(x => x.Attribute("name")?.Value == "Result");
            if (!string.IsNullOrWhiteSpace(oResult?.Value))
            {
                float noResult;
                if (float.TryParse(oResult.Value, NumberStyles.Float, numberFormatInfo, out noResult))
                {
                    Result = noResult;
                }
            }

            msro_oLogger.Debug("Reading statistics completed successfully.");
        }

        /// <summary>
        /// Null properties are skipped; XOR means two equal values cancel out, and swapping values
        /// between fields leaves the hash unchanged.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = 0; 

            if ( EvaluatedDosePointsAbs.HasValue)
            {
                hashCode ^= EvaluatedDosePointsAbs.GetHashCode();
            }

            if (EvaluatedDosePointsRel.HasValue)
            {
                hashCode ^= EvaluatedDosePointsRel.GetHashCode();
            }

            if (FailedAbs.HasValue)
            {
                hashCode ^= FailedAbs.GetHashCode();
            }

            if (FailedRel.HasValue)
            {
                hashCode ^= FailedRel.GetHashCode();
            }

            if (PassedAbs.HasValue)
            {
                hashCode ^= PassedAbs.GetHashCode();
            }

            if (PassedRel.HasValue)
            {
                hashCode ^= PassedRel.GetHashCode();
            }

            if (NumberOfDosePoints.HasValue)
            {
                hashCode ^= NumberOfDosePoints.GetHashCode();
            }

            if (Result.HasValue)
            {
                hashCode ^= Result.GetHashCode();
            }

            return hashCode;
        }
    }
}
