/*
 * Reads comparison settings from the Items under Results/Settings/Data: a passing criterion, green
 * and yellow thresholds, and a unit, each picked by its name attribute. Numbers are parsed with a
 * fixed '.' decimal separator and stay null when absent or unparsable, while the unit stays empty
 * when absent. ToString lists the values that are set, and GetHashCode combines them.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using System.Xml.Linq;
    using log4net;
    using MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter.Properties;

    internal class Settings
    {
        private static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Starts with null numbers and an empty unit; GetHashCode relies on Unit not being null.
        /// </summary>
        public Settings()
        {
            this.PassingCriteria = default(float?);
            this.ThresholdGreen = default(float?);
            this.ThresholdYellow = default(float?);
            this.Unit = string.Empty;
        }

        public float? PassingCriteria { get; set; }

        public float? ThresholdGreen { get; set; }

        public float? ThresholdYellow { get; set; }

        public string Unit { get; set; }

        public void Read(XElement p_oVerifSoftOutputContent)
        {
            // A fixed '.' separator makes "0.5" parse as 0.5 under any current culture; "0,5"
            // fails, because NumberStyles.Float does not allow group separators, and the value
            // stays null.
            NumberFormatInfo nfi = new NumberFormatInfo();
            nfi.NumberDecimalSeparator = ".";

            msro_oLogger.Debug("Reading settings...");
            var relevantXElement = p_oVerifSoftOutputContent.Element("Results")?.Element("Settings")?.Element("Data")?.Elements("Item").ToList();

            // With no Items an error is logged and all settings keep their constructor values.
            if (relevantXElement == null || !relevantXElement.Any())
            {
                msro_oLogger.Error(Resource.LOGERROR_ReadingCompareParameters);
                return;
            }

            // The first Item named exactly "PassingCriteria" is used; an unparsable value leaves
            // the property null instead of throwing.
            XElement passingTolerance = relevantXElement.FirstOrDefault(x => x.Attribute("name")?.Value == "PassingCriteria");
            if (!string.IsNullOrWhiteSpace(passingTolerance?.Value))
            {
                if (float.TryParse(passingTolerance.Value, NumberStyles.Float, nfi, out float value))
                {
                    this.PassingCriteria = value;
                }
            }

            XElement thresholdGreen = relevantXElement.FirstOrDefault(x => x.Attribute("name")?.Value == "ThresholdGreen");
            if (!string.IsNullOrWhiteSpace(thresholdGreen?.Value))
            {
                if (float.TryParse(thresholdGreen.Value, NumberStyles.Float, nfi, out float value))
                {
                    this.ThresholdGreen = value;
                }
            }

            XElement thresholdYellow = relevantXElement.FirstOrDefault(x => x.Attribute("name")?.Value == "ThresholdYellow");
            if (!string.IsNullOrWhiteSpace(thresholdYellow?.Value))
            {
                if (float.TryParse(thresholdYellow.Value, NumberStyles.Float, nfi, out float value))
                {
                    this.ThresholdYellow = value;
                }
            }

            // The unit is stored as text without parsing; a blank value keeps the empty default.
            XElement unit = relevantXElement.FirstOrDefault(x => x.Attribute("name")?.Value == "Unit");
            if (!string.IsNullOrWhiteSpace(unit?.Value))
            {
                this.Unit = unit.Value;
            }

            msro_oLogger.Debug("Reading settings completed successfully.");
        }

        /// <summary>
        /// Writes PassingCriteria, ThresholdYellow, ThresholdGreen and Unit in that order, skipping
        /// null or blank ones.
        /// </summary>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();

            result.Append("Settings: ");
            if (this.PassingCriteria != null)
            {
                result.Append(String.Format("PassingCriteria = {0}; ", MIMENIX.Framework.Conversion.BaseTypes.ToStoreString((float) this.PassingCriteria)));
            }

            if (this.ThresholdYellow != null)
            {
                result.Append(String.Format("ThresholdYellow = {0}; ", MIMENIX.Framework.Conversion.BaseTypes.ToStoreString((float)this.ThresholdYellow)));
            }

            if (this.ThresholdGreen != null)
            {
                result.Append(String.Format("ThresholdGreen = {0}; ", MIMENIX.Framework.Conversion.BaseTypes.ToStoreString((float)this.ThresholdGreen)));
            }

            if (!string.IsNullOrWhiteSpace(this.Unit))
            {
                result.Append(String.Format("Unit = {0}", this.Unit));
            }

            // TrimEnd strips the trailing "; " left by the last number when Unit is blank.
            // Example: with only ThresholdGreen set, the text ends right after its value. With
            // nothing set the result is "Settings:", because the space after the colon is trimmed
            // too.
            return result.ToString().TrimEnd(new char[] { ';', ' ' });
        }

        /// <summary>
        /// XOR of the non-null numbers and the unit's hash; Unit must be non-null.
        /// </summary>
        public override int GetHashCode()
        {
            int result = 0;
            if (this.PassingCriteria != null)
            {
                result = result ^ this.PassingCriteria.GetHashCode();
            }

            if (this.ThresholdGreen != null)
            {
                result = result ^ this.ThresholdGreen.GetHashCode();
            }

            if (this.ThresholdYellow != null)
            {
                result = result ^ this.ThresholdYellow.GetHashCode();
            }

            return result ^ this.Unit.GetHashCode();
        }
    }
}
