/*
 * Lists, as public string constants, the text labels of measurement settings and metadata, such as
 * detector, calibration and correction factors, environmental readings, patient and operator
 * fields, plus the names of attached result files. Labels come in three forms: plain text,
 * composite format strings holding {0} for string.Format, and text with angle-bracket tokens that
 * string.Format leaves untouched. The constants are compile-time const, so their values are copied
 * into referencing assemblies at build time and edits reach those only after a rebuild. Names
 * mostly mirror the text, with punctuation spelled as MIN, PLUS or dropped.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    /// <summary>
    /// Contains only const fields; there is no instance data or method, so members are used as
    /// ConverterMeasData.NAME. Matching against these values is exact: spacing, case, parentheses
    /// and trailing periods all count.
    /// </summary>
    public class ConverterMeasData
    {
        /// <summary>
        /// A file-name pattern rather than a label: &lt;Radiation unit&gt;, &lt;Date+Time ISO 8601
        /// with hh, mm and ss&gt; and &lt;xx&gt; are literal tokens that string.Format does not
        /// touch. Because &lt; and &gt; are not allowed in Windows file names, the text can serve
        /// as a file name only after every token is replaced; the .mcc extension is part of the
        /// value.
        /// </summary>
        public const string RADIATION_UNIT_DATEPLUSTIME_ISO_8601_WITH_HH_MM_AND_SS_SCAN_IDXXMCC = "<Radiation unit>_<Date+Time ISO 8601 with hh, mm and ss>_Scan ID<xx>.mcc";
        public const string ACCESSORY_DATA_SET_A = "Accessory data set A";
        public const string ACCESSORY_DATA_SET_B = "Accessory data set B";
        public const string ADC_RANGE = "ADC range";
        public const string AIR_DENSITY_CORRECTION_FACTOR = "Air density correction factor";
        /// <summary>
        /// Each quantity may come as an unnumbered label plus channel 1 and channel 2 variants; all
        /// three are distinct strings, and the same triple recurs for detector calibration factor,
        /// high voltage, pressure, temperature, reference temperature and user correction factor.
        /// </summary>
        public const string AIR_DENSITY_CORRECTION_FACTOR_CHANNEL_1 = "Air density correction factor channel 1";
        public const string AIR_DENSITY_CORRECTION_FACTOR_CHANNEL_2 = "Air density correction factor channel 2";
        public const string ANALYZED_FILE_NAME = "Analyzed file name";
        public const string BEAM_QUALITY_CONVERSION_FACTOR = "Beam quality conversion factor";
        public const string BEAM_QUALITY_CORRECTION_FACTOR = "Beam quality correction factor";
        /// <summary>
        /// The percent sign and parentheses are literal; string.Format gives no meaning to %, so
        /// passing this value through it would return it unchanged. The name spells the hyphen in
        /// Beam-quality as MIN.
        /// </summary>
        public const string BEAMMINQUALITY_SPECIFICATION_DD10_PB = "Beam-quality specification %dd(10)_Pb";
        public const string BEAMMINQUALITY_SPECIFICATION_DD10_X = "Beam-quality specification %dd(10)_x";
        public const string BEAMMINQUALITY_SPECIFICATION_TYPE = "Beam-quality specification type";
        public const string CALIBRATION_ANODE = "Calibration anode";
        public const string CALIBRATION_DUE_DATE = "Calibration due date";
        public const string CALIBRATION_FACTOR_AIR_KERMA = "Calibration factor air kerma";
        public const string CALIBRATION_FACTOR_AMBIENT_DOSE_EQUIVALENT = "Calibration factor ambient dose equivalent";
        public const string CALIBRATION_FACTOR_DETECTOR = "Calibration factor detector";
        public const string CALIBRATION_FACTOR_DETECTOR_CHANNEL_1 = "Calibration factor detector channel 1";
        public const string CALIBRATION_FACTOR_DETECTOR_CHANNEL_2 = "Calibration factor detector channel 2";
        public const string CALIBRATION_FACTOR_DOSE_LENGTH_PRODUCT = "Calibration factor dose length product";
        public const string CALIBRATION_FACTOR_EXPOSURE = "Calibration factor exposure";
        public const string CALIBRATION_FACTOR_EXPOSURE_LENGTH_PRODUCT = "Calibration factor exposure length product";
        public const string CALIBRATION_HALFMINVALUE_LAYER = "Calibration half-value layer";
        public const string CALIBRATION_RADIATION_QUALITY = "Calibration radiation quality";
        public const string CALIBRATION_TOTAL_FILTRATION = "Calibration total filtration";
        public const string CALIBRATION_XMINRAY_TUBE_VOLTAGE = "Calibration X-ray tube voltage";
        public const string CAX_DOSE = "CAX dose";
        public const string CHARGE_CHANNEL_1 = "Charge channel 1";
        /// <summary>
        /// Same text as ConverterDataPoints.CHARGE_CHANNEL_2; CURRENT_CHANNEL_2, DOSE_RATE,
        /// EXPOSURE_TIME and IMAGE_ROTATION are likewise shared, so a bare value does not tell
        /// which class it belongs to.
        /// </summary>
        public const string CHARGE_CHANNEL_2 = "Charge channel 2";
        public const string CODE_OF_PRACTICE = "Code of practice";
        public const string COLLECTION_INEFFICIENCY_CORRECTION_FACTOR = "Collection inefficiency correction factor";
        /// <summary>
        /// M_H_raw, M_L_raw, V_H and V_L keep their underscores and mixed case inside the value, so
        /// only an exact, case-sensitive comparison will match.
        /// </summary>
        public const string COLLECTION_INEFFICIENCY_CORRECTION_M_H_RAW = "Collection inefficiency correction M_H_raw";
        public const string COLLECTION_INEFFICIENCY_CORRECTION_M_L_RAW = "Collection inefficiency correction M_L_raw";
        public const string COLLECTION_INEFFICIENCY_CORRECTION_V_H = "Collection inefficiency correction V_H";
        public const string COLLECTION_INEFFICIENCY_CORRECTION_V_L = "Collection inefficiency correction V_L";
        /// <summary>
        /// Names of attached files carry their extension inside the value (.jpg here, .csv and .vsp
        /// further down), while the constant name merges the extension into its last word, as in
        /// RESULTJPG.
        /// </summary>
        public const string COMPARISON_RESULTJPG = "Comparison result.jpg";
        public const string COMPOSE_OFFSET_DATA_SET_A = "Compose offset data set A";
        public const string COMPOSE_OFFSET_DATA_SET_B = "Compose offset data set B";
        public const string CORRECTION_FACTOR = "Correction factor";
        /// <summary>
        /// Composite format string: string.Format(COUCH_ANGLE_DATA_SET_A_X, 2) gives Couch angle
        /// data set A 2; used without formatting, the braces stay in the text. Every name ending in
        /// _X in this class pairs with such a {0}.
        /// </summary>
        public const string COUCH_ANGLE_DATA_SET_A_X = "Couch angle data set A {0}";
        public const string COUCH_ANGLE_DATA_SET_B_X = "Couch angle data set B {0}";
        public const string CROSSPLANE_PROFILE = "Crossplane profile";
        public const string CURRENT_CHANNEL_1 = "Current channel 1";
        public const string CURRENT_CHANNEL_2 = "Current channel 2";
        public const string CURRENT_CLAMP = "Current clamp";
        /// <summary>
        /// Data set A and B labels come in pairs that differ only in that letter; with {0} filled
        /// by 1, this one reads Data set A file 1.
        /// </summary>
        public const string DATA_SET_A_FILE_X = "Data set A file {0}";
        public const string DATA_SET_B_FILE_X = "Data set B file {0}";
        public const string DEMO_MODE = "Demo mode";
        /// <summary>
        /// The percent sign in 50% is literal text, not a format item.
        /// </summary>
        public const string DEPTH_OF_50_DOSE = "Depth of 50% dose";
        public const string DEPTH_OF_50_IONIZATION = "Depth of 50% ionization";
        public const string DETECTOR = "Detector";
        public const string DETECTOR_CHANNEL_1 = "Detector channel 1";
        public const string DETECTOR_CHANNEL_2 = "Detector channel 2";
        /// <summary>
        /// string.Format(DEVICE_ID_X, 3) yields Device ID 3; SOFTWARE_ID_X and PROCESSING_STEP_X
        /// below are built the same way.
        /// </summary>
        public const string DEVICE_ID_X = "Device ID {0}";
        /// <summary>
        /// Combines an angle-bracket token with a file extension; &lt;slice orientation&gt; is not
        /// filled by string.Format and so stays in the text unless replaced.
        /// </summary>
        public const string DOSE_DISTRIBUTION_SLICE_ORIENTATION_SLICE_DATA_SET_AJPG = "Dose distribution <slice orientation> slice data set A.jpg";
        public const string DOSE_DISTRIBUTION_SLICE_ORIENTATION_SLICE_DATA_SET_BJPG = "Dose distribution <slice orientation> slice data set B.jpg";
        public const string DOSE_RATE = "Dose rate";
        public const string DOSEMETER = "Dosemeter";
        public const string E1_DOSE = "E1 dose";
        public const string E2_DOSE = "E2 dose";
        public const string E3_DOSE = "E3 dose";
        public const string E4_DOSE = "E4 dose";
        public const string ELECTROMETER_CALIBRATION_FACTOR = "Electrometer calibration factor";
        public const string ELECTROMETER_CORRECTED_READING = "Electrometer corrected reading";
        public const string ELECTROMETER_CORRECTION_FACTOR = "Electrometer correction factor";
        public const string ELECTROMETER_RAW_READING = "Electrometer raw reading";
        public const string ELECTRON_QUALITY_CONVERSION_FACTOR = "Electron quality conversion factor";
        public const string EPOM_MODE = "EPOM mode";
        public const string EPOM_SHIFT = "EPOM shift";
        public const string ERROR = "Error";
        public const string ERROR_MAS_DETECTOR = "Error mAs detector";
        public const string EVALUATED_DOSE_POINTS = "Evaluated dose points";
        /// <summary>
        /// The (relative) suffix makes this a separate label from EVALUATED_DOSE_POINTS; matching
        /// is exact, so the space and parentheses must be present.
        /// </summary>
        public const string EVALUATED_DOSE_POINTS_RELATIVE = "Evaluated dose points (relative)";
        public const string EXPOSURE_TIME = "Exposure time";
        public const string FFF_EVALUATION_METHOD = "FFF evaluation method";
        public const string G10_DOSE = "G10 dose";
        public const string G20_DOSE = "G20 dose";
        public const string GAMMA_2D3D_HISTOGRAMJPG = "Gamma 2D/3D histogram.jpg";
        public const string GAMMA_3D_VOLUME_HISTOGRAMJPG = "Gamma 3D volume histogram.jpg";
        public const string GANTRY_ROTATION = "Gantry rotation";
        public const string GANTRY_UPRIGHT_POSITION = "Gantry upright position";
        public const string GRADIENT_EFFECTS_CORRECTION_FACTOR = "Gradient effects correction factor";
        /// <summary>
        /// The name spells + as PLUS and 0.5 as 05; the value keeps d_ref + 0.5 x r_cav in
        /// parentheses, with a lower-case x as plain text.
        /// </summary>
        public const string GRADIENT_EFFECTS_CORRECTION_M_RAW_D_REF_PLUS_05_X_R_CAV = "Gradient effects correction M_raw (d_ref + 0.5 x r_cav)";
        public const string GRADIENT_EFFECTS_CORRECTION_M_RAW_D_REF = "Gradient effects correction M_raw (d_ref)";
        /// <summary>
        /// HALFMINVALUE spells the hyphen of Half-value as MIN, matching
        /// CALIBRATION_HALFMINVALUE_LAYER above.
        /// </summary>
        public const string HALFMINVALUE_DEPTH_IN_WATER = "Half-value depth in water";
        public const string HALFMINVALUE_OF_THE_DEPTH_IONIZATION_DISTRIBUTION_IN_WATER = "Half-value of the depth ionization distribution in water";
        public const string HIGH_VOLTAGE = "High voltage";
        public const string HIGH_VOLTAGE_CHANNEL_1 = "High voltage channel 1";
        public const string HIGH_VOLTAGE_CHANNEL_2 = "High voltage channel 2";
        public const string HUMIDITY_CORRECTION = "Humidity correction";
        public const string HUMIDITY_CORRECTION_FACTOR = "Humidity correction factor";
        public const string IMAGE_ROTATION = "Image rotation";
        public const string INPLANE_DIAGONAL_PROFILE = "Inplane diagonal profile";
        public const string INPLANE_DIAGONAL2_PROFILE = "Inplane diagonal2 profile";
        public const string INPLANE_PROFILE = "Inplane profile";
        public const string INSTITUTION = "Institution";
        public const string INTEGRATION_TIME = "Integration time";
        public const string ISOCENTER_ANALYSIS_METHOD = "Isocenter analysis method";
        public const string L10_DOSE = "L10 dose";
        public const string L20_DOSE = "L20 dose";
        public const string LINEAR_ABSORPTION_COEFFICIENT = "Linear absorption coefficient";
        public const string LOCATION_OF_MAX_ABSOLUTE_DOSE_DIFFERENCE = "Location of max. absolute dose difference";
        public const string LOCATION_OF_MAX_DIFFERENCE_OF_NORM_VALUE = "Location of max. difference of norm. value";
        public const string LOCATION_OF_MAX_GAMMA_VALUE = "Location of max. gamma value";
        public const string LOCATION_OF_MAX_LOCAL_DIFFERENCE = "Location of max. local difference";
        public const string LOCATION_OF_MIN_ABSOLUTE_DOSE_DIFFERENCE = "Location of min. absolute dose difference";
        public const string LOCATION_OF_MIN_DIFFERENCE_OF_NORM_VALUE = "Location of min. difference of norm. value";
        public const string LOCATION_OF_MIN_GAMMA_VALUE = "Location of min. gamma value";
        public const string LOCATION_OF_MIN_LOCAL_DIFFERENCE = "Location of min. local difference";
        public const string MEASUREMENT_DEPTH = "Measurement depth";
        public const string MEASUREMENT_DIRECTION = "Measurement direction";
        public const string MEASUREMENT_NAME = "Measurement name";
        public const string MEASUREMENT_OPERATOR = "Measurement operator";
        public const string MEASURING_DEVICE_DATA_SET_A = "Measuring device data set A";
        public const string MEASURING_DEVICE_DATA_SET_B = "Measuring device data set B";
        public const string MEDIAN_FILTER = "Median filter";
        public const string MOUNTING_DIRECTION_DETECTOR_CHANNEL_1 = "Mounting direction detector channel 1";
        public const string NOISE_TRUNCATION = "Noise truncation";
        public const string OFFMINAXIS_SHIFT_DATA_SET_A = "Off-axis shift data set A";
        public const string OFFMINAXIS_SHIFT_DATA_SET_B = "Off-axis shift data set B";
        /// <summary>
        /// Contains the non-ASCII sign ≤ and ends there with no number; the name replaces the sign
        /// with a trailing underscore. Storage and comparison must keep ≤ as that exact character
        /// for the text to match.
        /// </summary>
        public const string PASSING_CRITERIA_DON_ = "Passing criteria: DoN ≤";
        public const string PASSING_CRITERIA_GAMMA_ = "Passing criteria: Gamma ≤";
        /// <summary>
        /// Local%Diff has no spaces around the percent sign, and that sign is literal, not a format
        /// item.
        /// </summary>
        public const string PASSING_CRITERIA_LOCALDIFF_ = "Passing criteria: Local%Diff ≤";
        public const string PATIENT_ID = "Patient ID";
        public const string PATIENT_NAME = "Patient name";
        /// <summary>
        /// Here {0} sits mid-text: string.Format(PDD_FILE_X_DATA_SET_A, 4) gives PDD file 4 data
        /// set A; the name places its X at the same spot.
        /// </summary>
        public const string PDD_FILE_X_DATA_SET_A = "PDD file {0} data set A";
        public const string PDD_FILE_X_DATA_SET_B = "PDD file {0} data set B";
        public const string PHANTOM_LENGTH_DATA_SET_A = "Phantom length data set A";
        public const string PHANTOM_LENGTH_DATA_SET_B = "Phantom length data set B";
        public const string PHOTONMINELECTRON_CONVERSION_FACTOR = "Photon-electron conversion factor";
        public const string PHYSICIST = "Physicist";
        public const string POLARITY_CORRECTION_FACTOR = "Polarity correction factor";
        /// <summary>
        /// MMIN and MPLUS stand for the literal M- and M+ in the values; the _RAW variants add _raw
        /// directly after the sign, as in M-_raw.
        /// </summary>
        public const string POLARITY_CORRECTION_MMIN = "Polarity correction M-";
        public const string POLARITY_CORRECTION_MMIN_RAW = "Polarity correction M-_raw";
        public const string POLARITY_CORRECTION_MPLUS = "Polarity correction M+";
        public const string POLARITY_CORRECTION_MPLUS_RAW = "Polarity correction M+_raw";
        public const string POLARITY_CORRECTION_TYPE = "Polarity correction type";
        public const string POSITION_A = "Position A";
        public const string POSITION_B = "Position B";
        public const string POSITION_C = "Position C";
        public const string POSITION_CORRECTION = "Position correction";
        public const string POSITIONING_ON_CHAMBER_AXIS = "Positioning on chamber axis";
        public const string PRESSURE = "Pressure";
        public const string PRESSURE_CHANNEL_1 = "Pressure channel 1";
        public const string PRESSURE_CHANNEL_2 = "Pressure channel 2";
        public const string PROCESSING_STEP_X = "Processing step {0}";
        public const string R10_DOSE = "R10 dose";
        public const string R20_DOSE = "R20 dose";
        public const string RADIATION_UNIT_MANUFACTURER = "Radiation unit manufacturer";
        public const string RADIATION_UNIT_TYPE = "Radiation unit type";
        public const string RANGE_CHANNEL_1 = "Range channel 1";
        public const string RANGE_CHANNEL_2 = "Range channel 2";
        public const string RANGE_KV = "Range kV";
        public const string RANGE_TF = "Range TF";
        public const string RECOMBINATION_CORRECTION_FACTOR = "Recombination correction factor";
        public const string RECOMBINATION_CORRECTION_M_1 = "Recombination correction M_1";
        public const string RECOMBINATION_CORRECTION_M_2 = "Recombination correction M_2";
        public const string RECOMBINATION_CORRECTION_TYPE = "Recombination correction type";
        public const string RECOMBINATION_CORRECTION_V_1 = "Recombination correction V_1";
        public const string RECOMBINATION_CORRECTION_V_2 = "Recombination correction V_2";
        public const string REFERENCE_DEPTH = "Reference depth";
        /// <summary>
        /// Differs from REFERENCE_DEPTH only by the _1 suffix inside the text, so the two are
        /// separate labels.
        /// </summary>
        public const string REFERENCE_DEPTH_1 = "Reference depth_1";
        public const string REFERENCE_DETECTOR = "Reference detector";
        public const string REFERENCE_PRESSURE = "Reference pressure";
        public const string REFERENCE_TEMPERATURE = "Reference temperature";
        public const string REFERENCE_TEMPERATURE_CHANNEL_1 = "Reference temperature channel 1";
        public const string REFERENCE_TEMPERATURE_CHANNEL_2 = "Reference temperature channel 2";
        /// <summary>
        /// The abbreviation reconst. in parentheses, including its period, is part of the value;
        /// the name drops the punctuation.
        /// </summary>
        public const string RELATIVE_ELECTRON_DENSITY_RECONST_DATA_SET_A = "Relative electron density (reconst.) data set A";
        public const string RELATIVE_ELECTRON_DENSITY_RECONST_DATA_SET_B = "Relative electron density (reconst.) data set B";
        public const string SAD = "SAD";
        public const string SAMPLING_RATE = "Sampling rate";
        public const string SCD = "SCD";
        public const string SDD_DATA_SET_A = "SDD data set A";
        public const string SDD_DATA_SET_B = "SDD data set B";
        public const string SENSITIVITY_MODE = "Sensitivity mode";
        public const string SLICE_ORIENTATION_DATA_SET_A = "Slice orientation data set A";
        public const string SLICE_ORIENTATION_DATA_SET_B = "Slice orientation data set B";
        public const string SLICE_POSITION_DATA_SET_A = "Slice position data set A";
        public const string SLICE_POSITION_DATA_SET_B = "Slice position data set B";
        public const string SOFTWARE_ID_X = "Software ID {0}";
        public const string SP_MODE = "SP mode";
        public const string START_DELAY_KV = "Start delay kV";
        /// <summary>
        /// The slash in Start/stop is dropped from the name but kept in the value.
        /// </summary>
        public const string STARTSTOP = "Start/stop";
        public const string STOP_DELAY = "Stop delay";
        public const string T10_DOSE = "T10 dose";
        public const string T20_DOSE = "T20 dose";
        public const string TEMPERATURE = "Temperature";
        public const string TEMPERATURE_CHANNEL_1 = "Temperature channel 1";
        public const string TEMPERATURE_CHANNEL_2 = "Temperature channel 2";
        /// <summary>
        /// The value contains a comma (20,10), so in any comma-separated output it has to be quoted
        /// to stay one field; the name drops the comma.
        /// </summary>
        public const string TISSUE_PHANTOM_RATIO_IN_WATER_2010 = "Tissue phantom ratio in water 20,10";
        public const string TISSUE_PHANTOM_RATIO_M_10 = "Tissue phantom ratio M_10";
        public const string TISSUE_PHANTOM_RATIO_M_20 = "Tissue phantom ratio M_20";
        public const string TISSUE_PHANTOM_RATIO_TYPE = "Tissue phantom ratio type";
        /// <summary>
        /// TL-GR and TR-GL are spelled TLMINGR and TRMINGL here, whereas ConverterDataPoints uses
        /// MINUS for the same hyphen.
        /// </summary>
        public const string TLMINGR_PROFILE = "TL-GR profile";
        public const string TOTAL_DOSE_POINTS = "Total dose points";
        public const string TOTAL_NUMBER_OF_ANALYZED_IMAGES = "Total number of analyzed images";
        public const string TRMINGL_PROFILE = "TR-GL profile";
        public const string USER_CORRECTION_FACTOR = "User correction factor";
        public const string USER_CORRECTION_FACTOR_CHANNEL_1 = "User correction factor channel 1";
        public const string USER_CORRECTION_FACTOR_CHANNEL_2 = "User correction factor channel 2";
        /// <summary>
        /// A file name with its extension, like the .csv constant that follows; the name again
        /// fuses the extension into the last word.
        /// </summary>
        public const string VERISOFT_PROJECTVSP = "VeriSoft project.vsp";
        public const string VOLUME_COMPARE_ISODOSE_LEVELSCSV = "Volume compare isodose levels.csv";
        public const string VOXEL_SIDE_LENGTH_RECONST_DATA_SET_A = "Voxel side length (reconst.) data set A";
        public const string VOXEL_SIDE_LENGTH_RECONST_DATA_SET_B = "Voxel side length (reconst.) data set B";
        public const string WATER_TANK_TYPE = "Water tank type";
        public const string WORKLIST = "Worklist";
    }
}
