/*
 * Lists, as public string constants, the exact text labels of measured and evaluated quantities,
 * such as doses, field sizes, flatness, symmetry, spot sizes and gamma statistics. Each constant
 * is a compile-time const, so its value is copied into every assembly that references it when that
 * assembly is built. A changed value therefore takes effect elsewhere only after those assemblies
 * are rebuilt. Most labels are fixed text, while some carry angle-bracket tokens like <x> or
 * <xi>_<yi> that nothing here fills in. Several values also appear, with identical text, in
 * ConverterMeasData.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    /// <summary>
    /// Holds only const fields and no instance state or methods, so members are read as
    /// ConverterDataPoints.NAME and an instance would expose nothing. Values are compared as exact
    /// strings: C# string == is ordinal and case-sensitive, so spacing, parentheses, periods and
    /// case in each value all count.
    /// </summary>
    public class ConverterDataPoints
    {
        public const string ABSORBED_DOSE_TO_WATER = "Absorbed dose to water";
        public const string AMBIENT_DOSE_EQUIVALENT = "Ambient dose equivalent";
        public const string AMBIENT_DOSE_EQUIVALENT_RATE = "Ambient dose equivalent rate";
        /// <summary>
        /// BQF, BQF (relative) and BQF deviation (relative) are three distinct labels; the suffix
        /// is written with a space and parentheses, so text such as BQF relative would match none
        /// of them.
        /// </summary>
        public const string BQF = "BQF";
        public const string BQF_RELATIVE = "BQF (relative)";
        public const string BQF_DEVIATION_RELATIVE = "BQF deviation (relative)";
        public const string CAX_DEVIATION = "CAX deviation";
        public const string CAX_DOSE_RELATIVE = "CAX dose (relative)";
        public const string CAX_DOSE_DEVIATION_RELATIVE = "CAX dose deviation (relative)";
        public const string CHARGE = "Charge";
        /// <summary>
        /// Same text as ConverterMeasData.CHARGE_CHANNEL_2, and CURRENT_CHANNEL_2 below likewise
        /// equals its namesake there; a bare string value cannot show which of the two classes it
        /// came from.
        /// </summary>
        public const string CHARGE_CHANNEL_2 = "Charge channel 2";
        public const string CHARGE_PER_PULSE = "Charge per pulse";
        public const string CHARGE_RATIO = "Charge ratio";
        public const string CONDITION_NUMBER_OF_OPTIMIZATION_ALGORITHM = "Condition number of optimization algorithm";
        public const string CURRENT = "Current";
        public const string CURRENT_CHANNEL_2 = "Current channel 2";
        public const string CURRENT_RATIO = "Current ratio";
        /// <summary>
        /// The value keeps lower case after the underscore (D_avg), unlike the upper-case name, and
        /// the same holds for D_MAX, D_MIN and R_MAX; a case-sensitive match against the text D_AVG
        /// would fail.
        /// </summary>
        public const string D_AVG = "D_avg";
        public const string D_MAX = "D_max";
        public const string D_MIN = "D_min";
        /// <summary>
        /// The &lt;x&gt; token is literal text: string.Format only acts on braces and leaves it
        /// unchanged, so filling it means replacing the token itself. Replacing &lt;x&gt; with 100
        /// gives D100, the same text as the D100 constant below, so a filled label and a fixed one
        /// can collide.
        /// </summary>
        public const string DX = "D<x>";
        public const string D100 = "D100";
        public const string D200 = "D200";
        public const string DISTANCE_ISOCENTER_POSITION_TO_ORIGIN = "Distance isocenter position to origin";
        public const string DISTORTION = "Distortion";
        /// <summary>
        /// The name drops the parentheses, asterisk and slashes that the value keeps; the other
        /// distortion ratios below likewise keep their slash only in the text.
        /// </summary>
        public const string DISTORTION_SQRT2A1D1 = "Distortion (sqrt(2)*a1)/d1";
        public const string DISTORTION_A1A2 = "Distortion a1/a2";
        public const string DISTORTION_A2A3 = "Distortion a2/a3";
        public const string DISTORTION_A3A4 = "Distortion a3/a4";
        public const string DISTORTION_D1D2 = "Distortion d1/d2";
        public const string DOSE = "Dose";
        public const string DOSE_CHANNEL_2 = "Dose channel 2";
        public const string DOSE_PER_PULSE = "Dose per pulse";
        /// <summary>
        /// Same text as ConverterMeasData.DOSE_RATE; EXPOSURE_TIME and IMAGE_ROTATION are shared
        /// with that class in the same way.
        /// </summary>
        public const string DOSE_RATE = "Dose rate";
        public const string DOSE_RATE_CHANNEL_2 = "Dose rate channel 2";
        public const string DOSE_RATE_RATIO = "Dose rate ratio";
        public const string DOSE_RATE_UNCORRECTED = "Dose rate uncorrected";
        public const string DOSE_RATE_UNCORRECTED_CHANNEL_2 = "Dose rate uncorrected channel 2";
        public const string DOSE_RATIO = "Dose ratio";
        public const string DOSE_UNCORRECTED = "Dose uncorrected";
        public const string DOSE_UNCORRECTED_CHANNEL_2 = "Dose uncorrected channel 2";
        public const string E0_MEAN = "E0 (mean)";
        public const string ENERGY_CHECK = "Energy check";
        public const string EP0 = "Ep0";
        public const string EXPOSURE_TIME = "Exposure time";
        public const string F80 = "F80";
        public const string F90 = "F90";
        public const string FIELD_ASYMMETRY_CROSSPLANE = "Field asymmetry crossplane";
        public const string FIELD_ASYMMETRY_INPLANE = "Field asymmetry inplane";
        /// <summary>
        /// The names spell the hyphen in TL-GR and TR-GL as MINUS, while ConverterMeasData spells
        /// the same hyphen as MIN (TLMINGR_PROFILE), so a search by name has to try both spellings.
        /// </summary>
        public const string FIELD_ASYMMETRY_TLMINUSGR = "Field asymmetry TL-GR";
        public const string FIELD_ASYMMETRY_TRMINUSGL = "Field asymmetry TR-GL";
        public const string FIELD_SIZE = "Field size";
        public const string FIELD_SIZE_AT_SAD = "Field size at SAD";
        public const string FIELD_SIZE_CROSSPLANE = "Field size crossplane";
        public const string FIELD_SIZE_INPLANE = "Field size inplane";
        public const string FLATNESS = "Flatness";
        public const string FLATNESS_2D = "Flatness 2D";
        public const string FLATNESS_2D_RELATIVE = "Flatness 2D (relative)";
        public const string FLATNESS_CROSSPLANE = "Flatness crossplane";
        public const string FLATNESS_INPLANE = "Flatness inplane";
        public const string GAMMA_PASSING_RATE = "Gamma passing rate";
        public const string HALF_VALUE_LAYER = "Half value layer";
        public const string IMAGE_FLATNESS = "Image flatness";
        public const string IMAGE_NOISE = "Image noise";
        public const string IMAGE_NOISE_RELATIVE = "Image noise (relative)";
        public const string IMAGE_ROTATION = "Image rotation";
        public const string ISOCENTER_BALL_DIAMETER = "Isocenter ball diameter";
        public const string ISOCENTER_POSITION_X = "Isocenter position X";
        public const string ISOCENTER_POSITION_Y = "Isocenter position Y";
        public const string ISOCENTER_POSITION_Z = "Isocenter position Z";
        public const string J2J1_RATIO = "J2/J1 Ratio";
        /// <summary>
        /// Both the &lt;x&gt; token and the following percent sign are literal; percent has no
        /// meaning to string.Format, so only the token would need replacing, e.g. &lt;x&gt; by 50
        /// gives Lateral width at 50% dose level.
        /// </summary>
        public const string LATERAL_WIDTH_AT_X_DOSE_LEVEL = "Lateral width at <x>% dose level";
        public const string LIGHT_FIELD_ASYMMETRY_CROSSPLANE = "Light field asymmetry crossplane";
        public const string LIGHT_FIELD_ASYMMETRY_INPLANE = "Light field asymmetry inplane";
        public const string LIGHT_FIELD_ASYMMETRY_TLMINUSGR = "Light field asymmetry TL-GR";
        public const string LIGHT_FIELD_ASYMMETRY_TRMINUSGL = "Light field asymmetry TR-GL";
        public const string LIGHT_FIELD_SIZE_CROSSPLANE = "Light field size crossplane";
        public const string LIGHT_FIELD_SIZE_INPLANE = "Light field size inplane";
        public const string LOCAL_DEPENDENCY_OF_LINEARITY = "Local dependency of linearity";
        /// <summary>
        /// The abbreviations end in a period (Max., Min., norm.), which is part of the value and
        /// must be kept for an exact match; the Mean, Median and Min. groups below differ from this
        /// one only in their first word.
        /// </summary>
        public const string MAX_ABSOLUTE_DOSE_DIFFERENCE = "Max. absolute dose difference";
        public const string MAX_DIFFERENCE_OF_NORM_VALUE = "Max. difference of norm. value";
        public const string MAX_GAMMA_VALUE = "Max. gamma value";
        public const string MAX_KVP = "Max. kVp";
        public const string MAX_LOCAL_DIFFERENCE = "Max. local difference";
        public const string MAXIMUM_DEVIATION_LINEARITY = "Maximum deviation linearity";
        public const string MAXIMUM_DOSE_RATIO = "Maximum dose ratio";
        public const string MEAN_ABSOLUTE_DOSE_DIFFERENCE = "Mean absolute dose difference";
        public const string MEAN_DIFFERENCE_OF_NORM_VALUE = "Mean difference of norm. value";
        public const string MEAN_DISTANCE_OF_CAX_RAYS_TO_ISOCENTER = "Mean distance of CAX rays to isocenter";
        public const string MEAN_GAMMA_VALUE = "Mean gamma value";
        public const string MEAN_KVP = "Mean kVp";
        public const string MEAN_LOCAL_DIFFERENCE = "Mean local difference";
        public const string MEASUREMENT_TIME = "Measurement time";
        public const string MEDIAN_ABSOLUTE_DOSE_DIFFERENCE = "Median absolute dose difference";
        public const string MEDIAN_DIFFERENCE_OF_NORM_VALUE = "Median difference of norm. value";
        public const string MEDIAN_GAMMA_VALUE = "Median gamma value";
        public const string MEDIAN_LOCAL_DIFFERENCE = "Median local difference";
        public const string MIN_ABSOLUTE_DOSE_DIFFERENCE = "Min. absolute dose difference";
        public const string MIN_CONTRAST_OF_VISIBLE_BORE_HOLES = "Min. contrast of visible bore holes";
        public const string MIN_DIFFERENCE_OF_NORM_VALUE = "Min. difference of norm. value";
        public const string MIN_GAMMA_VALUE = "Min. gamma value";
        public const string MIN_LOCAL_DIFFERENCE = "Min. local difference";
        public const string MTF25_HORIZONTAL = "MTF25 horizontal";
        public const string MTF25_VERTICAL = "MTF25 vertical";
        public const string MTF50_HORIZONTAL = "MTF50 horizontal";
        public const string MTF50_VERTICAL = "MTF50 vertical";
        public const string NAP = "NAP";
        public const string NORMALIZED_DOSE_GRADIENT = "Normalized dose gradient";
        /// <summary>
        /// Holds a sign pair and an angle-bracket token in one label: replacing &lt;x&gt; with 10
        /// gives Off axis ratio (-/+10 cm); the name turns -/+ into MINUSPLUS.
        /// </summary>
        public const string OFF_AXIS_RATIO_MINUSPLUSX_CM = "Off axis ratio (-/+<x> cm)";
        public const string OFFSET_POSITION_X = "Offset position X";
        public const string OFFSET_POSITION_Y = "Offset position Y";
        public const string PASSING_RATE = "Passing rate";
        public const string PEAK_POSITION = "Peak position";
        /// <summary>
        /// The &lt;xi&gt;_&lt;yi&gt; token pair also appears in R_RES_XI_YI, RA_XI_YI, RB_XI_YI and
        /// Z_REF_XI_YI; each token is separate, so both must be replaced to get a concrete label.
        /// </summary>
        public const string PEAK_WIDTH_XI_YI = "Peak width_<xi>_<yi>";
        public const string PENUMBRA_LEFT = "Penumbra left";
        public const string PENUMBRA_RIGHT = "Penumbra right";
        public const string PLATEAU_LEVEL = "Plateau level";
        public const string POINT_DISTANCE_LEFT = "Point distance left";
        public const string POINT_DISTANCE_RIGHT = "Point distance right";
        public const string PRACTICAL_PEAK_VOLTAGE = "Practical peak voltage";
        public const string PULSES = "Pulses";
        public const string QI = "Qi";
        public const string R_MAX = "R_max";
        public const string R_RES_XI_YI = "R_res_<xi>_<yi>";
        /// <summary>
        /// Like D&lt;x&gt;, filling R&lt;x&gt; can yield the text of a fixed constant: &lt;x&gt;
        /// set to 50 gives R50, identical to the R50 constant, and 80, 90 or 100 behave the same.
        /// </summary>
        public const string RX = "R<x>";
        public const string R100 = "R100";
        public const string R50 = "R50";
        public const string R80 = "R80";
        public const string R90 = "R90";
        public const string RA_XI_YI = "Ra_<xi>_<yi>";
        public const string RB_XI_YI = "Rb_<xi>_<yi>";
        public const string RENORMALIZATION_VALUE = "Renormalization value";
        public const string RP = "Rp";
        public const string RQ = "Rq";
        public const string RT = "Rt";
        public const string SCALING_DISCREPANCY = "Scaling discrepancy";
        public const string SCALING_DISCREPANCY_HORIZONTAL = "Scaling discrepancy horizontal";
        public const string SCALING_DISCREPANCY_VERTICAL = "Scaling discrepancy vertical";
        public const string SEM_OF_DISTANCE_ISOCENTER_POSITION_TO_ORIGIN = "SEM of distance isocenter position to origin";
        public const string SLOPE_LEFT = "Slope left";
        public const string SLOPE_RIGHT = "Slope right";
        public const string SNR = "SNR";
        public const string SPOT_POSITION_X = "Spot position X";
        public const string SPOT_POSITION_Y = "Spot position Y";
        public const string SPOT_SHAPE_AB = "Spot shape A/B";
        public const string SPOT_SHAPE_XY = "Spot shape X/Y";
        public const string SPOT_SIZE_A = "Spot size A";
        public const string SPOT_SIZE_B = "Spot size B";
        public const string SPOT_SIZE_X = "Spot size X";
        public const string SPOT_SIZE_Y = "Spot size Y";
        public const string SURFACE_DOSE = "Surface dose";
        public const string SYMMETRY = "Symmetry";
        public const string SYMMETRY_CROSSPLANE = "Symmetry crossplane";
        public const string SYMMETRY_CROSSPLANE_RELATIVE = "Symmetry crossplane (relative)";
        public const string SYMMETRY_INPLANE = "Symmetry inplane";
        public const string SYMMETRY_INPLANE_RELATIVE = "Symmetry inplane (relative)";
        public const string TOTAL_FILTRATION = "Total filtration";
        public const string UNFLATNESS = "Unflatness";
        public const string UNFLATNESS_CROSSPLANE = "Unflatness crossplane";
        public const string UNFLATNESS_INPLANE = "Unflatness inplane";
        public const string VISIBLE_BORE_HOLES = "Visible bore holes";
        public const string VOLUME_GAMMA_PASSING_RATE = "Volume gamma passing rate";
        public const string WEDGE_ANGLE = "Wedge angle";
        public const string WEDGE_ANGLE_RELATIVE = "Wedge angle (relative)";
        /// <summary>
        /// The X-ray names spell the hyphen as MINUS; the value itself keeps X-ray with a hyphen
        /// and lower-case ray.
        /// </summary>
        public const string XMINUSRAY_BACKGROUND = "X-ray background";
        public const string XMINUSRAY_DOSE = "X-ray dose";
        public const string XMINUSRAY_DOSE_LENGTH_PRODUCT = "X-ray dose length product";
        public const string XMINUSRAY_DOSE_LENGTH_PRODUCT_RATE = "X-ray dose length product rate";
        public const string XMINUSRAY_DOSE_RATE = "X-ray dose rate";
        public const string XMINUSRAY_PULSE_FREQUENCY = "X-ray pulse frequency";
        public const string XMINUSRAY_TUBE_CHARGE_MEASURED = "X-ray tube charge measured";
        public const string XMINUSRAY_TUBE_CHARGE_PER_PULSE_MEASURED = "X-ray tube charge per pulse measured";
        public const string XMINUSRAY_TUBE_CURRENT_MEASURED = "X-ray tube current measured";
        public const string Z_REF_XI_YI = "Z_ref_<xi>_<yi>";
        /// <summary>
        /// The value starts with the Greek letter σ, the only non-ASCII character in this class;
        /// any file, database or comparison handling it must keep that exact character, since a
        /// spelled-out substitute would not be equal.
        /// </summary>
        public const string SIGMA_OF_ISOCENTER_POSITION = "σ of isocenter position";
    }
}
