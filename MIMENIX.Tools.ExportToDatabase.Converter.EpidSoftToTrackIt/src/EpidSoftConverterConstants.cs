/*
 * Holds the output data-type names as public string constants, mostly one per input quantity,
 * named to pair by suffix with entries in EpidSoftConstants. Like those, the values are compiled
 * into callers, so any edit needs the callers rebuilt.
 */
using System;

namespace MIMENIX.Tools.ExportToDatabase.Converter.EpidSoftToTrackIt
{
    public static class EpidSoftConverterConstants
    {
        /// <summary>
        /// Lowercase, punctuation-free forms of the NODE_DISTFACT_ names. For example, "a1/a2"
        /// pairs with "distortionfactor_a1a2".
        /// </summary>
        public const string DATA_TYPE_DISTFACT_A1_A2 = "distortionfactor_a1a2";
        public const string DATA_TYPE_DISTFACT_A2_A3 = "distortionfactor_a2a3";
        public const string DATA_TYPE_DISTFACT_A3_A4 = "distortionfactor_a3a4";
        public const string DATA_TYPE_DISTFACT_D1_D2 = "distortionfactor_d1d2";
        public const string DATA_TYPE_DISTFACT_SQRT = "distortionfactor_Sqrt2a1d1";
        public const string DATA_TYPE_DISTORTION = "distortion";
        /// <summary>
        /// There are four MTF names, horizontal and vertical at 25 and 50. The 25 and 50 appear
        /// only here, not in any input name constant.
        /// </summary>
        public const string DATA_TYPE_HORIZONTAL_HIGHCONTRAST25 = "epidmtf25horizontal";
        public const string DATA_TYPE_HORIZONTAL_HIGHCONTRAST50 = "epidmtf50horizontal";
        public const string DATA_TYPE_LINEARITY = "epidmaximaldeviationlinearity";
        public const string DATA_TYPE_MIN_CONTRAST_VISIBLE_BORE_HOLES = "mincontrastvisibleboreholes";
        public const string DATA_TYPE_NUMBER_VISIBLE_BORE_HOLES = "epidvisibleboreholes";
        /// <summary>
        /// Two names for the single NODE_OFFSETPOSITION, one per axis.
        /// </summary>
        public const string DATA_TYPE_OFSETPOS_X = "offsetpositionx";
        public const string DATA_TYPE_OFSETPOS_Y = "offsetpositiony";
        public const string DATA_TYPE_POINT_LINEARITY = "localdependencyloflinearity";
        public const string DATA_TYPE_SCALINGDISCREPANCY = "epidscalingdiscrepancy";
        /// <summary>
        /// These keep mixed case as written, unlike most values here, so an exact comparison must
        /// use this case.
        /// </summary>
        public const string DATA_TYPE_SCALINGDISCREPANCY_HORIZ = "epidscalingdiscrepancyHoriz";
        public const string DATA_TYPE_SCALINGDISCREPANCY_VERT = "epidscalingdiscrepancyVert";
        public const string DATA_TYPE_SIGNAL_TO_NOISE_RATIO = "signaltonoiseratio";
        public const string DATA_TYPE_VERTICAL_HIGHCONTRAST25 = "epidmtf25vertical";
        public const string DATA_TYPE_VERTICAL_HIGHCONTRAST50 = "epidmtfF50vertical";
    }
}
