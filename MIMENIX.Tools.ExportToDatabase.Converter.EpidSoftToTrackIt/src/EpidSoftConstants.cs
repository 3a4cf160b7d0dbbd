/*
 * Holds the string constants for one input structure: ATTR_ entries name attributes, NODE_ entries
 * name nodes, NODE_ROOT holds the outermost name, and EPIDSOFT_DEVICE holds a device text. All are
 * public const fields, so C# copies each value into every assembly that uses it at compile time. A
 * changed value therefore only reaches those callers once they are rebuilt.
 */
using System;

namespace MIMENIX.Tools.ExportToDatabase.Converter.EpidSoftToTrackIt
{
    public static class EpidSoftConstants
    {
        public const string ATTR_CREATED = "created";
        public const string ATTR_DEVICE = "device";
        public const string ATTR_MTF_LEVEL = "level";
        public const string ATTR_NAME = "name";
        public const string ATTR_NOISE = "noise";
        public const string ATTR_NOISE_RELATIVE = "noiserelative";
        public const string ATTR_PATH = "path";
        public const string ATTR_STATISTICSVALUE = "statistics-value";
        /// <summary>
        /// Same text as NODE_VALUE. Only the prefix tells the attribute use from the node use, so
        /// editing one leaves the other unchanged.
        /// </summary>
        public const string ATTR_VALUE = "value";
        public const string ATTR_X = "x";
        public const string ATTR_Y = "y";
        /// <summary>
        /// Unlike its neighbours, this is a value to match, not a node or attribute name, so its
        /// spacing and case must stay exactly as written.
        /// </summary>
        public const string EPIDSOFT_DEVICE = "EPID QC Phantom";
        public const string NODE_COMMENT = "comment";
        public const string NODE_CONTRAST = "contrast";
        /// <summary>
        /// The five distortion-factor names keep their slash, parentheses and asterisk as literal
        /// characters. Each has a DATA_TYPE_DISTFACT_ counterpart with the same suffix in
        /// EpidSoftConverterConstants.
        /// </summary>
        public const string NODE_DISTFACT_A1_A2 = "a1/a2";
        public const string NODE_DISTFACT_A2_A3 = "a2/a3";
        public const string NODE_DISTFACT_A3_A4 = "a3/a4";
        public const string NODE_DISTFACT_D1_D2 = "d1/d2";
        public const string NODE_DISTFACT_SQRT = "(Sqrt(2)*a1)/d1";
        public const string NODE_DISTORTION = "distortion";
        public const string NODE_DISTORTION_FACTORS = "distortionfactors";
        public const string NODE_EPID = "epid";
        public const string NODE_HOMOGENEITY = "homogeneity";
        public const string NODE_IMAGE = "image";
        public const string NODE_IMAGE_ROTATION = "imageRotation";
        public const string NODE_IMAGEHOMOGENEITY = "imagehomogenity";
        public const string NODE_ITEM = "item";
        public const string NODE_LINEARITY = "linearity";
        public const string NODE_MIN_CONTRAST_VISIBLE_BORE_HOLES = "minContrastVisibleBoreHoles";
        public const string NODE_MTF = "modulationTransferFunction";
        public const string NODE_MTF_HIGHCONTRAST = "highcontrast";
        public const string NODE_MTF_HORIZONTAL = "horizontal";
        public const string NODE_MTF_VERTICAL = "vertical";
        public const string NODE_NUMBER = "number";
        public const string NODE_NUMBER_VISIBLE_BORE_HOLES = "numberVisibleBoreHoles";
        public const string NODE_OFFSETPOSITION = "offsetPosition";
        public const string NODE_POINT_LINEARITY = "pointLinearity";
        /// <summary>
        /// The outermost node name. Every other NODE_ entry sits somewhere below it.
        /// </summary>
        public const string NODE_ROOT = "epid-eval";
        public const string NODE_SCALINGDISCREPANCY = "scalingdiscrepancy";
        public const string NODE_SCALINGDISCREPANCY_HORIZ = "scalingdiscrepancyHoriz";
        public const string NODE_SCALINGDISCREPANCY_VERT = "scalingdiscrepancyVert";
        public const string NODE_SIGNAL_TO_NOISE_RATIO = "signalToNoiseRatio";
        public const string NODE_VALUE = "value";
        public const string NODE_VALUES = "values";
    }
}
