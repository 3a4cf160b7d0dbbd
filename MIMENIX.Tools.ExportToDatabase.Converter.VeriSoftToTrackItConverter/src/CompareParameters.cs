/*
 * Holds the comparison settings read from the CompareParameters section of an XML output document,
 * and computes a hash over them. The constructor sets CompareMode to an empty string and every
 * other setting to null, which means "not read". Read then takes each setting from a named Item
 * under CompareParameters/CompareMode/Data. It overwrites a setting only when its item is present
 * and usable, except for CompareMode and GammaCalculationAlgorithm, which it can also set when
 * their source is missing. GetHashCode combines only the settings that hold a value, so call it
 * after Read to reflect the parsed state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using log4net;
using MIMENIX.Framework.Conversion;
using MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter.Properties;

namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    /// <summary>
    /// Organizes the compare parameter information read from a VeriSoft output file.
    /// </summary>
    internal class CompareParameters
    {
        #region private fields

        // logger
        protected static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region c'tor

        /// <summary>
        /// Constructor to initialize the compare parameter attributes with default values.
        /// </summary>
        public CompareParameters()
        {
            // CompareMode is the only setting that starts non-null, but Read replaces it with null
            // when the CompareMode element or its name attribute is missing.
            this.CompareMode = String.Empty;
            // A null setting means no usable item was found for it; Read leaves these nulls in
            // place when the matching item is absent, blank or unparsable.
            this.SuppressDoseBelowThreshold = null;
            this.UseSuppressDoseBelow = null;
            this.GammaIndexCalculation = null;
            this.GammaCalculationAlgorithm = null;
            this.DistanceToAgreement = null;
            this.DoseDifference = null;
            this.UseIncreasedDoseDifference = null;
            this.IncreasedThreshold = null;
            this.DoseMaximumMode = null;
            this.DoseMaximumValue = null;
            this.IncreasedDoseDifference = null;
            this.IsVolumeCompare = null;
        }

        #endregion

        #region Properties

        #region IsVolumeCompare

        /// <summary>
        ///  Gets or sets wheter the measurment is compared wiith reference as volume measurment.
        /// </summary>
        public int? IsVolumeCompare { get; set; }
        #endregion

        #region CompareMode

        /// <summary>
        ///  Gets or sets the compare mode.
        /// </summary>
        public String CompareMode { get; set; }

        #endregion

        #region SuppressDoseBelowThreshold

        /// <summary>
        /// Gets or sets the value of the supress dose below threshold parameter.
        /// </summary>
        public float? SuppressDoseBelowThreshold { get; set; }

        #endregion

        #region UseSuppressDoseBelow

        /// <summary>
        /// Gets or sets the value which states wheter the suppress dose below flag is used.
        /// </summary>
        public bool? UseSuppressDoseBelow { get; set; }

        #endregion

        #region GammaIndexCalculation

        /// <summary>
        /// Gets or sets wheter the gamma index will be used with global or local normalization.
        /// </summary>
        public int? GammaIndexCalculation { get; set; }

        #endregion

        #region GammaCalculationAlgorithm

        /// <summary>
        /// Gets or sets the type of gamma index calculation.
        /// </summary>
        public int? GammaCalculationAlgorithm { get; set; }

        #endregion

        #region DistanceToAgreement

        /// <summary>
        /// Gets or sets the distance to agreement.
        /// </summary>
        public float? DistanceToAgreement { get; set; }

        #endregion

        #region DoseDifference

        /// <summary>
        /// Gets or sets the dose difference value.
        /// </summary>
        public float? DoseDifference { get; set; }

        #endregion

        #region UseIncreasedDoseDifference

        /// <summary>
        /// Gets or sets the value which determines if the increased dose difference check is active.
        /// </summary>
        public bool? UseIncreasedDoseDifference { get; set; }

        #endregion

        #region IncreasedThreshold

        /// <summary>
        /// Gets or sets the increased threshold value.
        /// </summary>
        public float? IncreasedThreshold { get; set; }

        #endregion

        #region IncreasedDoseDifference

        /// <summary>
        /// Gets or sets the increased dose difference value.
        /// </summary>
        public float? IncreasedDoseDifference { get; set; }

        #endregion

        #region DoseMaximumMode

        /// <summary>
        /// Gets or sets the dose maximum mode.
        /// </summary>
        public int? DoseMaximumMode { get; set; }

        #endregion

        #region DoseMaximumValue

        /// <summary>
        ///  Gets or sets the dose maximum value.
        /// </summary>
        public float? DoseMaximumValue { get; set; }

        #endregion

        #endregion

        /// <summary>
        /// Reads from an element that must contain a CompareParameters child. Each setting is found
        /// by the name attribute of an Item and parsed from that Item's text. When names are
        /// duplicated, only the first match counts. Because most settings are assigned only on
        /// success, calling Read again keeps the earlier values for items that are now missing.
        /// </summary>
        public void Read(XElement p_oVeriSoftOutputContent)
        {
            // Floats are parsed with "." as the decimal point whatever the thread culture, so the
            // text "2.5" yields 2.5f even under a culture that uses a comma.
            NumberFormatInfo l_oNumberFormatInfo = new NumberFormatInfo { NumberDecimalSeparator = "." };

            msro_oLogger.Debug("Reading compare parameters...");
            // The null-conditional chain produces null as soon as any element or attribute in the
            // path is missing, so CompareMode can end up null instead of empty.
            this.CompareMode = p_oVeriSoftOutputContent.Element("CompareParameters")?.Element("CompareMode")?.Attribute("name")?.Value;
            // This is null when any element in the path is missing, and empty when Data has no
            // Item children.
            IEnumerable<XElement> l_enumParameterItems = p_oVeriSoftOutputContent.Element("CompareParameters")?.Element("CompareMode")?.Element("Data")?.Elements("Item");
            // Elements returns a lazy query, so it is copied into a list once; the thirteen
            // FirstOrDefault lookups below then scan the list rather than re-running the query
            // each time.
            l_enumParameterItems = l_enumParameterItems as IList<XElement> ?? l_enumParameterItems?.ToList();
            // With no items, Read logs the error and stops. CompareMode has already been assigned,
            // but every other setting keeps its previous value, and the completion message is not
            // logged.
            if (l_enumParameterItems == null || !l_enumParameterItems.Any())
            {
                msro_oLogger.Error(Resource.LOGERROR_ReadingCompareParameters);
                return;
            }

            // Every float setting follows the same pattern: an Item whose text is "3" yields 3f,
            // while blank or non-numeric text leaves the property as it was. NumberStyles.Float
            // accepts a sign, an exponent and surrounding white space, but not a thousands
            // separator.
            var l_oSuppressDoseBelowThreshold = l_enumParameterItems.FirstOrDefault(x => x.Attribute("name")?.Value == "SuppressDoseBelowThreshold");
            if (!String.IsNullOrWhiteSpace(l_oSuppressDoseBelowThreshold?.Value) && float.TryParse(l_oSuppressDoseBelowThreshold.Value, NumberStyles.Float, l_oNumberFormatInfo, out float l_fSuppressDoseBelowThreshold))
            {
                this.SuppressDoseBelowThreshold = l_fSuppressDoseBelowThreshold;
            }

            // The distance-to-agreement setting is parsed with the same rules.
            var l_oDistanceToAgreement = l_enumParameterItems.FirstOrDefault(x => x.Attribute("name")?.Value == "DistanceToAgreement");
            if (!String.IsNullOrWhiteSpace(l_oDistanceToAgreement?.Value) && float.TryParse(l_oDistanceToAgreement.Value, NumberStyles.Float, l_oNumberFormatInfo, out float l_fDistanceToAgreement))
            {
                this.DistanceToAgreement = l_fDistanceToAgreement;
            }

            var l_oDoseDifference = l_enumParameterItems.FirstOrDefault(x => x.Attribute("name")?.Value == "DoseDifference");
            if (!String.IsNullOrWhiteSpace(l_oDoseDifference?.Value) && float.TryParse(l_oDoseDifference.Value, NumberStyles.Float, l_oNumberFormatInfo, out float l_fDoseDifference))
            {
                this.DoseDifference = l_fDoseDifference;
            }

            // The dose maximum value is parsed here; its mode comes from a separate Item further
            // down.
            var l_oDoseMaximumValue = l_enumParameterItems.FirstOrDefault(x => x.Attribute("name")?.Value == "DoseMaximumValue");
            if (!String.IsNullOrWhiteSpace(l_oDoseMaximumValue?.Value) && float.TryParse(l_oDoseMaximumValue.Value, NumberStyles.Float, l_oNumberFormatInfo, out float l_fDoseMaximumValue))
            {
                this.DoseMaximumValue = l_fDoseMaximumValue;
            }

            var l_oUseSuppressDoseBelow = l_enumParameterItems.FirstOrDefault(x => x.Attribute("name")?.Value == "UseSuppressDoseBelow");
            // Any non-blank text is passed to the ToBool extension, which alone decides how the
            // text maps to true or false.
            if (!String.IsNullOrWhiteSpace(l_oUseSuppressDoseBelow?.Value))
            {
                this.UseSuppressDoseBelow = l_oUseSuppressDoseBelow.Value.ToBool();
            }

            // The increased dose difference and its threshold are read as two separate items;
            // nothing here requires the UseIncreasedDoseDifference flag to be set for them to be
            // parsed.
            var l_oIncreasedDoseDifference = l_enumParameterItems.FirstOrDefault(x => x.Attribute("name")?.Value == "IncreasedDoseDifference");
            if (!String.IsNullOrWhiteSpace(l_oIncreasedDoseDifference?.Value) && float.TryParse(l_oIncreasedDoseDifference.Value, NumberStyles.Float, l_oNumberFormatInfo, out float l_fIncreasedDoseDifference))
            {
                this.IncreasedDoseDifference = l_fIncreasedDoseDifference;
            }

            var l_oIncreasedThreshold = l_enumParameterItems.FirstOrDefault(x => x.Attribute("name")?.Value == "IncreasedThreshold");
            if (!String.IsNullOrWhiteSpace(l_oIncreasedThreshold?.Value) && float.TryParse(l_oIncreasedThreshold.Value, NumberStyles.Float, l_oNumberFormatInfo, out float l_fIncreasedThreshold))
            {
                this.IncreasedThreshold = l_fIncreasedThreshold;
            }

            var l_oUseIncreasedDoseDifference = l_enumParameterItems.FirstOrDefault(x => x.Attribute("name")?.Value == "UseIncreasedDoseDifference");
            if (!String.IsNullOrWhiteSpace(l_oUseIncreasedDoseDifference?.Value))
            {
                this.UseIncreasedDoseDifference = l_oUseIncreasedDoseDifference.Value.ToBool();
            }

            var l_oDoseMaximumMode = l_enumParameterItems.FirstOrDefault(x => x.Attribute("name")?.Value == "DoseMaximumMode");
            // Unlike the floats, this uses int.TryParse with the current culture and integer style
            // only. For example, "2" yields 2, while "2.0" fails and leaves DoseMaximumMode
            // unchanged.
            if (!String.IsNullOrWhiteSpace(l_oDoseMaximumMode?.Value) &&
                int.TryParse(l_oDoseMaximumMode.Value, out int l_iDoseMaximumMode))
            {
                this.DoseMaximumMode = l_iDoseMaximumMode;
            }

            // The Item named UseGammaPasses feeds GammaIndexCalculation. Convert.ToInt32 throws
            // FormatException on non-integer text such as "1.5" instead of skipping it, so such
            // text ends Read with that exception.
            var l_oUseGammaPasses = l_enumParameterItems.FirstOrDefault(x => x.Attribute("name")?.Value == "UseGammaPasses");
            if (!String.IsNullOrWhiteSpace(l_oUseGammaPasses?.Value))
            {
                this.GammaIndexCalculation = Convert.ToInt32(l_oUseGammaPasses.Value);
            }

            var l_oGammaAlgorithm = l_enumParameterItems.FirstOrDefault(x => x.Attribute("name")?.Value == "GammaAlgorithm");
            // Three cases apply: if the Item is absent, the algorithm becomes 0; if it is present
            // but blank, the current value is kept; if it holds an integer, that integer is used.
            if (l_oGammaAlgorithm != null) // for compatibility - set default value if the parameter doesnt exist
            {
                if (!String.IsNullOrWhiteSpace(l_oGammaAlgorithm.Value))
                {
                    this.GammaCalculationAlgorithm = Convert.ToInt32(l_oGammaAlgorithm.Value);
                }
            }
            else
            {
                this.GammaCalculationAlgorithm = 0;
            }

            var l_oIsVolumeCompare = l_enumParameterItems.FirstOrDefault(x => x.Attribute("name")?.Value == "IsVolumeCompare");
            if (!String.IsNullOrWhiteSpace(l_oIsVolumeCompare?.Value))
            {
                // As with UseGammaPasses, non-integer text here throws from Convert.ToInt32 rather
                // than being ignored.
                this.IsVolumeCompare = Convert.ToInt32(l_oIsVolumeCompare.Value);
            }
            // This is reached only when items were found and none of the Convert.ToInt32 calls
            // threw.
            msro_oLogger.Debug("Reading compare parameters completed successfully.");
        }

        /// <summary>
        /// Starts at 0 and XORs in the hash of each setting that holds a value, so an object with
        /// an empty CompareMode and all other settings null hashes to 0. XOR ignores order, and
        /// equal contributions cancel out. For example, if GammaIndexCalculation and
        /// DoseMaximumMode are both 1, each contributes 1, and the result matches the case where
        /// both are null. The properties are settable, so the hash changes whenever a setting
        /// changes.
        /// </summary>
        public override int GetHashCode()
        {
            int l_intHash = 0;
            // A CompareMode that is null, empty or only white space contributes nothing, just as a
            // null setting does below.
            if ( !String.IsNullOrWhiteSpace(CompareMode) )
            {
                l_intHash ^= CompareMode.GetHashCode();
            }
            if (SuppressDoseBelowThreshold.HasValue)
            {
                // For a nullable value with HasValue set, GetHashCode returns the hash of the
                // underlying value, so 2.5f contributes the same bits as the plain float 2.5f.
                l_intHash ^= SuppressDoseBelowThreshold.GetHashCode();
            }
            if (UseSuppressDoseBelow.HasValue)
            {
                l_intHash ^= UseSuppressDoseBelow.GetHashCode();
            }
            if (GammaIndexCalculation.HasValue)
            {
                l_intHash ^= GammaIndexCalculation.GetHashCode();
            }
            if (GammaCalculationAlgorithm.HasValue)
            {
                l_intHash ^= GammaCalculationAlgorithm.GetHashCode();
            }
            if (DistanceToAgreement.HasValue)
            {
                l_intHash ^= DistanceToAgreement.GetHashCode();
            }
            if (DoseDifference.HasValue)
            {
                l_intHash ^= DoseDifference.GetHashCode();
            }
            if (UseIncreasedDoseDifference.HasValue)
            {
                l_intHash ^= UseIncreasedDoseDifference.GetHashCode();
            }
            if (IncreasedThreshold.HasValue)
            {
                l_intHash ^= IncreasedThreshold.GetHashCode();
            }
            if (DoseMaximumMode.HasValue)
            {
                l_intHash ^= DoseMaximumMode.GetHashCode();
            }
            if (DoseMaximumValue.HasValue)
            {
                l_intHash ^= DoseMaximumValue.GetHashCode();
            }
            if (IsVolumeCompare.HasValue)
            {
                l_intHash ^= IsVolumeCompare.GetHashCode();
            }
            if (IncreasedDoseDifference.HasValue)
            {
                l_intHash ^= IncreasedDoseDifference.GetHashCode();
            }

            // The result depends only on which settings hold a value and what those values are.
            return l_intHash;
        }
    }
}
