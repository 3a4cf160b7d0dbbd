/*
 * Defines public string constants whose values are readable labels for measurement settings: gamma
 * and dose-difference analysis, beam and field geometry, X-ray tube settings, and task-list names.
 * The class holds no state and no methods, so code can refer to these constants instead of
 * repeating the literal text.
 */
using System;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
  /// <summary>
  /// Because these are const, each value is copied into every assembly that uses it at compile
  /// time, so a changed value reaches those assemblies only after they are rebuilt.
  /// </summary>
  public class ConverterMeasParams
  {
    /// <summary>
    /// Each value is the exact text, including spaces and capitals, so a case-sensitive comparison
    /// treats "analysis field" as a different key.
    /// </summary>
    public const string ANALYSIS_FIELD = "Analysis field";

    public const string DISTANCE_TO_AGREEMENT_CRITERIA = "Distance to agreement criteria";

    public const string DOSE_DIFFERENCE_CRITERIA = "Dose difference criteria";

    public const string DOSE_DIFFERENCE_REFERRAL = "Dose difference referral";

    public const string DOSE_DIFFERENCE_REFERRAL_VALUE = "Dose difference referral value";

    public const string DOSE_EVALUATION_THRESHOLD = "Dose evaluation threshold";

    public const string DOSE_LEVEL_SELECTION = "Dose level selection";

    public const string GAMMA_CALCULATION_ALGORITHM = "Gamma calculation algorithm";

    public const string INCREASED_DOSE_CRITERIA_THRESHOLD = "Increased dose criteria threshold";

    public const string INCREASED_DOSE_DIFFERENCE_CRITERIA = "Increased dose difference criteria";
    /// <summary>
    /// The text differs from GAMMA_CALCULATION_ALGORITHM above, so the two constants cannot stand
    /// in for each other.
    /// </summary>
    public const string GAMMA_INDEX_CALCULATION = "Gamma index calculation";

    public const string ACCESSORY = "Accessory";

    public const string APPLICATOR = "Applicator";

    public const string BLOCK = "Block";

    public const string CLASS_NAME = "Class name";

    public const string COLLIMATOR_ANGLE = "Collimator angle";

    public const string COLLIMATOR_OFFSET_X = "Collimator offset X";

    public const string COLLIMATOR_OFFSET_Y = "Collimator offset Y";

    public const string DEPTH = "Depth";

    public const string ENERGY = "Energy";

    public const string EXPOSURE_TIME = "Exposure time";

    public const string FIELD_SHAPE = "Field shape";
    public const string FIELD_SIZE = "Field size";

    public const string FIELD_SIZE_DEFINITION = "Field size definition";

    public const string FIELD_SIZE_DEFINITION_DEPTH = "Field size definition depth";

    public const string MODALITY = "Modality";

    public const string GANTRY_ANGLE = "Gantry angle";

    public const string IMAGER = "Imager";

    public const string FFF = "FFF";

    public const string MARKER_DIAMETER = "Marker diameter";

    public const string MEASUREMENT_INCLINATION = "Measurement inclination";

    public const string MEASUREMENT_MODE = "Measurement mode";

    public const string MEASUREMENT_OFFAXIS = "Measurement offaxis";

    public const string MEASUREMENT_ROTATION_IN_BEV = "Measurement rotation in BEV";

    public const string MONITOR_PRESET = "Monitor preset";

    public const string MONITOR_RATE = "Monitor rate";

    public const string PARTICLE_ENERGY = "Particle energy";

    public const string SCAN_TYPE = "Scan type";

    /// <summary>
    /// The value is just the abbreviation, and SSD below differs from it by one letter, so a typo
    /// silently swaps one key for the other.
    /// </summary>
    public const string SDD = "SDD";

    public const string TOTAL_FILTRATION = "Total filtration";

    public const string WEDGE_ANGLE = "Wedge angle";

    public const string WEDGE_TYPE = "Wedge type";

    public const string SSD = "SSD";

    public const string SOURCE_IMAGER_DISTANCE = "Source imager distance";
    public const string MEASUREMENT_SERIES = "Measurement series";
    public const string ISOCENTER_ANALYSIS_MODE = "Isocenter analysis mode";
    public const string X1 = "X1";

    public const string X2 = "X2";

    /// <summary>
    /// The identifier spells the hyphen as MINRAY, but the value keeps it, as in "X-ray beam
    /// quality", so any text match must use the value.
    /// </summary>
    public const string XMINRAY_BEAM_QUALITY = "X-ray beam quality";

    public const string XMINRAY_PULSE_FREQUENCY = "X-ray pulse frequency";

    public const string XMINRAY_TUBE_CHARGE = "X-ray tube charge";

    public const string XMINRAY_TUBE_CURRENT = "X-ray tube current";

    public const string XMINRAY_TUBE_VOLTAGE = "X-ray tube voltage";

    public const string Y1 = "Y1";

    public const string Y2 = "Y2";

    public const string MATRIX_COMPARE_MODE = "Matrix compare mode";

    public const string PDI_TO_PDD_CONVERSION = "PDI to PDD conversion";

    #region Tasklist Parameters

    /// <summary>
    /// The constants in this region name a task list and a task rather than a measurement setting.
    /// </summary>
    public const string TASK_LIST_NAME = "Task list name";
    public const string TASK_NAME = "Task name";

    #endregion
  }
}
