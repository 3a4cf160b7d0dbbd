/*
 * Holds, as compile-time string constants, the names the code labels as node names for a beam dose
 * export. It starts with three names without the EXPORT_ prefix (the root name MIMENIX, Version
 * and Content) and continues with the EXPORT_ names for equipment, geometry, correction and
 * per-channel measurement fields. No methods or state are kept here; callers only read the values.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.BeamDoseToTrackIt
{
  /// <summary>
  /// Because these are public const fields, any assembly that uses them copies each value into its
  /// own build, so changing a string here only reaches those assemblies after they are rebuilt too.
  /// </summary>
  public static class BeamDoseConstants
  {
    #region Node Name Constants

    /// <summary>
    /// Each string, not the identifier, is the node name, so renaming a constant leaves the name
    /// unchanged while editing a string changes it.
    /// </summary>
    public const string NODE_MIMENIX = "MIMENIX";
    public const string NODE_VERSION = "Version";
    public const string NODE_CONTENT = "Content";
    /// <summary>
    /// Several identifiers differ from their values: this one adds nothing to the value, but
    /// WATERTANK_NAME maps to "Watertank" and VALUES to "MeasurementValues", so search by the
    /// string when tracing a node.
    /// </summary>
    public const string EXPORT_NODE_EQUIPMENT_PARAMETERS = "EquipmentParameters";
    public const string EXPORT_NODE_MEASUREMENTTIME = "MeasurementTime";
    public const string EXPORT_NODE_DATETIME = "DateTime";
    public const string EXPORT_NODE_ADDITIONAL_PARAMETERS = "AdditionalExportParameters";
    public const string EXPORT_NODE_WATERTANK_NAME = "Watertank";
    public const string EXPORT_NODE_WATERTANK_SERIAL = "WatertankSerial";
    public const string EXPORT_NODE_ELECTROMETER_NAME = "Electrometer";
    public const string EXPORT_NODE_ELECTROMETER_SERIAL = "ElectrometerSerial";
    /// <summary>
    /// Channel constants come in pairs whose identifiers end in _1/_2 or ONE/TWO, while every value
    /// ends in the words "One" or "Two"; a new channel field should keep that value pattern.
    /// </summary>
    public const string EXPORT_NODE_KUSERCHANNEL_1 = "KUserChannelOne";
    public const string EXPORT_NODE_KUSERCHANNEL_2 = "KUserChannelTwo";
    /// <summary>
    /// Three position names, A to C, are kept as separate nodes rather than one combined value.
    /// </summary>
    public const string EXPORT_NODE_POSITION_A = "PositionA";
    public const string EXPORT_NODE_POSITION_B = "PositionB";
    public const string EXPORT_NODE_POSITION_C = "PositionC";
    public const string EXPORT_NODE_TEMPERATURE = "Temperature";
    public const string EXPORT_NODE_PRESSURE = "Pressure";
    /// <summary>
    /// The second temperature and pressure nodes append "Two" with no "Channel" word, unlike most
    /// other paired names.
    /// </summary>
    public const string EXPORT_NODE_TEMPERATURETWO = "TemperatureTwo";
    public const string EXPORT_NODE_PRESSURETWO = "PressureTwo";
    public const string EXPORT_NODE_KAIRDENSITY_1 = "KAirDensityOne";
    public const string EXPORT_NODE_KAIRDENSITY_2 = "KAirDensityTwo";
    public const string EXPORT_NODE_HV_CHANNEL_ONE = "HighVoltageChannelOne";
    public const string EXPORT_NODE_HV_CHANNEL_TWO = "HighVoltageChannelTwo";
    public const string EXPORT_NODE_IS_POSITIONING_ON_CHAMBER_AXIS = "IsPositioningOnChamberAxis";
    /// <summary>
    /// The identifiers say only NAME and SERIAL, but the values carry the "Detector" prefix and,
    /// for the serial, "Number".
    /// </summary>
    public const string EXPORT_NODE_NAME_CHANNEL_ONE = "DetectorNameChannelOne";
    public const string EXPORT_NODE_NAME_CHANNEL_TWO = "DetectorNameChannelTwo";
    public const string EXPORT_NODE_SERIAL_CHANNEL_ONE = "DetectorSerialNumberChannelOne";
    public const string EXPORT_NODE_SERIAL_CHANNEL_TWO = "DetectorSerialNumberChannelTwo";
    public const string EXPORT_NODE_CALIBRATION_FACTOR_CHANNEL_ONE = "DetectorCalibrationFactorChannelOne";
    public const string EXPORT_NODE_CALIBRATION_FACTOR_CHANNEL_TWO = "DetectorCalibrationFactorChannelTwo";
    public const string EXPORT_NODE_POSITIONING = "Positioning";
    public const string EXPORT_NODE_MODALITY = "Modality";
    public const string EXPORT_NODE_ENERGY = "Energy";
    public const string EXPORT_NODE_DEPTH = "Depth";
    public const string EXPORT_NODE_FIELDSIZEDEFINITION = "FieldSizeDefinition";
    public const string EXPORT_NODE_FIELDSIZEDEFINITIONDEPTH = "FieldSizeDefinitionDepth";
    /// <summary>
    /// These three names stay in their short form, the same as their identifiers.
    /// </summary>
    public const string EXPORT_NODE_SSD = "SSD";
    public const string EXPORT_NODE_SDD = "SDD";
    public const string EXPORT_NODE_SAD = "SAD";
    public const string EXPORT_NODE_MEASUREMENTDEPTH = "MeasurementDepth";
    public const string EXPORT_NODE_RATIO = "Ratio";
    public const string EXPORT_NODE_MEASUREMENTOFFAXIS = "MeasurementOffaxis";
    public const string EXPORT_NODE_COLLIMATORANGLE = "CollimatorAngle";
    public const string EXPORT_NODE_FFF = "FFF";
    public const string EXPORT_NODE_GANTRYANGLE = "GantryAngle";
    public const string EXPORT_NODE_FIELDTYPE = "FieldType";
    public const string EXPORT_NODE_FIELDSIZE_INPLANE = "FieldSizeInplane";
    public const string EXPORT_NODE_FIELDSIZE_CROSSPLANE = "FieldSizeCrossplane";
    public const string EXPORT_NODE_WEDGETYPE = "WedgeType";
    public const string EXPORT_NODE_WEDGEANGLE = "WedgeAngle";
    public const string EXPORT_NODE_MOUNTING_DIRECTION = "MountingDirection";
    public const string EXPORT_NODE_POSITIONCORRECTION = "PositionCorrection";
    public const string EXPORT_NODE_APPLICATOR = "Applicator";
    public const string EXPORT_NODE_ACCELERATOR = "Accelerator";
    public const string EXPORT_NODE_CORRECTIONS = "Corrections";
    public const string EXPORT_NODE_COMMENT = "Comment";
    /// <summary>
    /// The identifier says only VALUES, but the value is the longer "MeasurementValues".
    /// </summary>
    public const string EXPORT_NODE_VALUES = "MeasurementValues";
    public const string EXPORT_NODE_RANGE_CHANNEL_ONE = "SelectedRangeChannelOne";
    public const string EXPORT_NODE_RANGE_CHANNEL_TWO = "SelectedRangeChannelTwo";
    public const string EXPORT_NODE_MONITORPRESET = "MonitorPreset";
    public const string EXPORT_NODE_REFERENCE_TEMPERATURE_CHANNEL_1 = "ReferenceTemperatureChannelOne";
    public const string EXPORT_NODE_REFERENCE_TEMPERATURE_CHANNEL_2 = "ReferenceTemperatureChannelTwo";
    public const string EXPORT_NODE_VALUE_CHANNEL_ONE = "ValueChannelOne";
    public const string EXPORT_NODE_VALUE_CHANNEL_TWO = "ValueChannelTwo";
    /// <summary>
    /// The electric values have their own node names, separate from ValueChannelOne and
    /// ValueChannelTwo.
    /// </summary>
    public const string EXPORT_NODE_ELECTRIC_VALUE_CHANNEL_ONE = "ElectricValueChannelOne";
    public const string EXPORT_NODE_ELECTRIC_VALUE_CHANNEL_TWO = "ElectricValueChannelTwo";
    public const string EXPORT_NODE_UNIT_CHANNEL_ONE = "UnitChannelOne";
    public const string EXPORT_NODE_UNIT_CHANNEL_TWO = "UnitChannelTwo";
    /// <summary>
    /// The last name in the list, it stands alone without a channel pair, as MonitorPreset does.
    /// </summary>
    public const string EXPORT_NODE_MONITORRATE = "MonitorRate";

    #endregion // Node Name Constants
  }

}
