namespace MIMENIX.Device.DetectorArray
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    /// <summary>
    /// enum of all detector property ids (string)
    /// </summary>
    [ComVisible(false)]
    public enum mimenixDetectorPropertyString
    {
        /// <summary>
        /// Holds an invalid key which will not be displayed with the Properties method.
        /// </summary>
        InvalidDevicePropertyString = 0,
        
        /// <summary>
        /// Holds version info about the detector driver.
        /// </summary>
        Version,
        
        /// <summary>
        /// General Multiplicator. This number will be multiplicated with each Value of the detector, e.g. Parameter use are: Charge*Kan = Value 
        /// </summary>
        Multiplicator,
        
        /// <summary>
        /// Timestamp of latest zero adjust.
        /// </summary>
        ZeroTime,
        
        /// <summary>
        /// Intervaltime of measurement [ms].
        /// </summary>
        [Category("MeasurementParameterIn")]
        [Description("Lenght of a single meas interval [ms]. Value is set to detector.")]
        IntervalTime,
        
        /// <summary>
        /// Timestamp of latest measurement.
        /// </summary>
        [Category("MeasurementParameterOut")]
        [Description("Time elapsed since start of measurement [s].  Value is read from to detector.")]
        MeasurementTime,
        
        /// <summary>
        /// Max number of Channels.
        /// </summary>
        DemoMaxiChannelCount,
        
        /// <summary>
        /// Determines a unique serial number of the detector.
        /// </summary>
        DetectorSerialNumber,
        
        /// <summary>
        /// Timestamp of last zero measurement.
        /// </summary>
        LastZeroMeasurement,
        
        /// <summary>
        /// Demo mode for testing is active (if value larger 0 demo mode is on).
        /// </summary>
        [Category("TestingParameter")]
        [Description("Controls measurment simulation mode. If entry does not exist or value larger or equal 0 demo mode is off,  if value larger 0 demo mode is on.")]
        DemoMode,
        
        /// <summary>
        /// Determines a Current to value fatctor.
        /// </summary>
        GainFactor,
        
        /// <summary>
        /// length of cycle
        /// </summary>
        Capacity,
        
        /// <summary>
        /// No member from here on carries an explicit value; each is the previous one plus one,
        /// counting from InvalidDevicePropertyString = 0. Inserting, removing or reordering a
        /// member shifts the number of every later member.
        /// </summary>
        SerialNumber,
        
        /// <summary>
        /// delay time after integration.
        /// </summary>
        [Description("Integrator Ladezeit time in ms when not 0. Value 0 instructs the driver to use built in default.")]
        IntegrationTime,
        
        /// <summary>
        /// Read alongside ReferenceTemperature and AirPressure; all three are held as text in
        /// IProperties.
        /// </summary>
        Temperature,
        
        /// <summary>
        /// Counterpart of Temperature; keep the two in the same unit.
        /// </summary>
        ReferenceTemperature,
        
        /// <summary>
        /// Stored as a string, so the reader parses it into a number.
        /// </summary>
        AirPressure,
        
        /// <summary>
        /// A factor stored as text; callers parse it before use.
        /// </summary>
        CorrectionFactor,
        
        /// <summary>
        /// ApplicationPath is not used - for future use
        /// </summary>
        ApplicationPath,
        
        /// <summary>
        /// Set a default delay after Start()
        /// </summary>
        DelayAfterInitialization,
        
        /// <summary>
        /// try to set delta dose rate value for measurement start automatically
        /// </summary>
        DeltaDoserateThreshold,
        
        /// <summary>
        /// try to set dose rate value for measurement start automatically
        /// </summary>
        DoserateZeroThreshold,
        
        /// <summary>
        /// Numeric position matters; keep this member in its current order.
        /// </summary>
        SetBeep,
        
        /// <summary>
        /// The name is used as it stands; its numeric value depends on its position.
        /// </summary>
        NormalizationWith430,
        
        /// <summary>
        /// Holds a file name as text.
        /// </summary>
        LoggingFile,
        
        /// <summary>
        /// Value comes from position, like every member without an explicit number.
        /// </summary>
        FastProfileType,
        
        /// <summary>
        /// Holds a file name, like LoggingFile and RotationUnitCorrectionFile.
        /// </summary>
        MaxiCalibrationFile,
        
        /// <summary>
        /// Read together with DataLogMode.
        /// </summary>
        DataLoggCycles,
        
        /// <summary>
        /// Paired with DataLoggCycles.
        /// </summary>
        DataLogMode,
        
        /// <summary>
        /// deviations of the linearity of the channel preamplifiers
        /// </summary>
        LinearityCorrection,
        
        /// <summary>
        /// Enum-typed key; the value is still a string.
        /// </summary>
        WithReference,
        
        /// <summary>
        /// Stored as text; callers convert it themselves.
        /// </summary>
        ChamberOneOrientation,
        
        /// <summary>
        /// Returned as a string like any other entry.
        /// </summary>
        HVError,
        
        /// <summary>
        /// returns a list of error chamberChanndels.
        /// </summary>
        ErrorChambers,
        
        /// <summary>
        /// The name is kept as spelled, because string-keyed access may match on it.
        /// </summary>
        InterpolateBlackWholesMode,
        
        /// <summary>
        /// Lower bound paired with IntervalTimeMax for IntervalTime.
        /// </summary>
        IntervalTimeMin,
        
        /// <summary>
        /// Upper bound paired with IntervalTimeMin.
        /// </summary>
        IntervalTimeMax,
        
        /// <summary>
        /// Read together with AveragingThreshold.
        /// </summary>
        AveragingMode,
        
        /// <summary>
        /// Threshold companion of AveragingMode.
        /// </summary>
        AveragingThreshold,
        
        /// <summary>
        /// First of the StartUp group; the four members stay adjacent.
        /// </summary>
        StartUpMode,
        
        /// <summary>
        /// StartUp group: forward time.
        /// </summary>
        StartUpForwardTime,
        
        /// <summary>
        /// StartUp group: backward time.
        /// </summary>
        StartUpBackwardTime,
        
        /// <summary>
        /// StartUp group: threshold.
        /// </summary>
        StartUpThreshold,
        
        /// <summary>
        /// First of the Trigger group, together with TriggerErrorRepeater and TriggerTimeOut.
        /// </summary>
        TriggerMeasurementMode,
        
        /// <summary>
        /// Trigger group entry.
        /// </summary>
        TriggerErrorRepeater,
        
        /// <summary>
        /// Trigger group entry.
        /// </summary>
        TriggerTimeOut,
        
        /// <summary>
        /// Holds information about supported ranges.
        /// </summary>
        [Category("MeasurementParameterIn")]
        [Description("Holds information about the supported ranges. Entry does not exist: Device is single range. Value != -1: Device is multi range. Value == -1 (only for STARCHECK) may be single or multi range not yet sure because calibration file is not yet set.")]
        MeasRangeMode,
        
        /// <summary>
        /// Holds the high end value of the reference measurement range.
        /// </summary>
        MeasRangeCapacityLow,
        
        /// <summary>
        /// Holds the high end value of the measurement range.
        /// </summary>
        MeasRangeCapacityHigh,
        
        /// <summary>
        /// Low and high pair, matching the range split of MeasRangeCapacityLow and
        /// MeasRangeCapacityHigh.
        /// </summary>
        DriftSuppressionLow,
        
        /// <summary>
        /// High counterpart of DriftSuppressionLow.
        /// </summary>
        DriftSuppressionHigh,
        
        /// <summary>
        /// Value of interpolated data.
        /// </summary>
        [Category("MeasurementParameterOut")]
        [Description("Count of measurement intervals which have been interpolated due to communication errors.")]
        InterpolatedValues,
        
        /// <summary>
        /// The name is used as spelled and sits next to InterpolatedValues.
        /// </summary>
        InterpolatRepeater,
        
        /// <summary>
        /// The member name shadows nothing inside the enum, but any use of it must be qualified by
        /// the enum name.
        /// </summary>
        System,
        
        /// <summary>
        /// Stored as a string value.
        /// </summary>
        NoiseReduction,
        
        /// <summary>
        /// Stored as a string value.
        /// </summary>
        TriggerPulseIn,
        
        /// <summary>
        /// Holds information whether the Detector is a XDR Data type variant driver.
        /// </summary>
        Is2DArrayXDR,
        
        /// <summary>
        /// Distinct from the Low and High variants above; all three are separate keys.
        /// </summary>
        DriftSuppression,
        
        /// <summary>
        /// Holds information about the detector.
        /// </summary>
        DeviceSortOrderValue,
        
        /// <summary>
        /// The four MeasRange Min and Max members bound the low and high ranges; keep them in Low
        /// then High order.
        /// </summary>
        MeasRangeLowMinmGyMin,
        
        /// <summary>
        /// Upper bound of the low range.
        /// </summary>
        MeasRangeLowMaxmGyMin,
        
        /// <summary>
        /// Lower bound of the high range.
        /// </summary>
        MeasRangeHighMinmGyMin,
        
        /// <summary>
        /// Upper bound of the high range.
        /// </summary>
        MeasRangeHighMaxmGyMin,
        
        /// <summary>
        /// Returns a list of deactivated chambers.
        /// </summary>
        DeactivatedChambers,
        
        /// <summary>
        /// Holds the information whether the data of the device are corrected to air density or not.
        /// </summary>
        IsDataNotAirDensityCorrected,
        
        /// <summary>
        /// If set to 1, overload of channels will be ignored, values will be set to noise.
        /// </summary>
        [Category("MeasurementParameterIn")]
        [Description("If set to 1, overload of channels will be ignored, values will be set to noise.")]
        IgnoreOverload,
        
        /// <summary>
        /// Defines how the data will be processed (maskable).  1 = DoNotInterpolateDeactivatedChambers, 2 = DoNotSetDeactivatedChambersToNoise, 4 = DoNotCorrectSawTeeth 
        /// </summary>
        [Description("Defines how the data will be processed (maskable).  1 = DoNotInterpolateDeactivatedChambers, 2 = DoNotSetDeactivatedChambersToNoise, 4 = DoNotCorrectSawTeeth")]
        [Category("MeasurementParameterIn")]
        DataProcessing,

        /// <summary>
        /// Defines the number of seconds to save measurement values temporary to file (default=120).
        /// </summary>
        [Category("MeasurementParameterIn")]
        [Description("Defines the number of seconds to save measurement values temporary to file (default=120).")]
        SaveMeasEverySeconds,

        /// <summary>
        /// Defines the number of max lost angles at the start of measurement (default=1).
        /// </summary>
        [Description("Defines the number of max lost angles at the start of measurement (default=1).")]
        [Category("MeasurementParameterIn")]
        MaxLostAngles,

        /// <summary>
        /// Defines if measurement values will be saved temporary to file.
        /// </summary>
        [Category("MeasurementParameterOut")]
        [Description("Defines if measurement values will be saved temporary to file.")]
        SaveMeasTemp,

        /// <summary>
        /// Defines if measurement values has been saw teeth corrected.
        /// </summary>
        [Category("MeasurementParameterOut")]
        [Description("Defines if measurement values has been saw teeth corrected.")]
        CorrectSawTeeth,

        /// <summary>
        /// Specifies the method how offset currents are corrected.
        /// </summary>
        [Category("MeasurementParameterIn")]
        [Description("Specifies the method how offset currents are corrected.")]
        OffsetCurrentsCorrectionMethod,

        /// <summary>
        /// Specifies the base offset of adas values.
        /// </summary>
        [Category("MeasurementParameterIn")]
        [Description("Specifies the base offset of adas values.")]
        AdasBaseOffset,

        /// <summary>
        /// Specifies the active adas setting (profile).
        /// </summary>
        [Category("MeasurementParameterIn")]
        [Description("Specifies the active adas setting (profile).")]
        AdasSetting,

        /// <summary>
        /// Specifies the electrical calibration factor for adas values.
        /// </summary>
        [Category("MeasurementParameterIn")]
        [Description("Specifies the electrical calibration factor for adas values.")]
        AdasElectricalCalibrationFactor,

        /// <summary>
        /// For detector STARCHECK of type multi range this entry holds the date time of the last zero measurement performed in range low.
        /// </summary>
        [Description("For detector STARCHECK of type multi range this entry holds the date time of the last zero measurement performed in range low.")]
        LowLastZeroMeasurement,

        /// <summary>
        /// For detector STARCHECK of type multi range this entry holds the date time of the last zero measurement performed in range high.
        /// </summary>
        [Description("For detector STARCHECK of type multi range this entry holds the date time of the last zero measurement performed in range high.")]
        HighLastZeroMeasurement,

        /// <summary>
        /// Holds the name of the rotation unit correction file.
        /// </summary>
        [Description("Holds the name of the rotation unit correction file.")]
        RotationUnitCorrectionFile,

        /// <summary>
        /// If not set or of value 0 no saw no saw tooth correction is performed, otherwise correction is performed.
        /// </summary>
        [Description("If not set or of value 0 no saw no saw tooth correction is performed, otherwise correction is performed.")]
        IsSawToothCorrected,

        /// <summary>
        /// Turns interpolation of lost measurement intervals on (1) or off (0).
        /// </summary>
        [Description("Turns interpolation of lost measurement intervals on (1) or off (0).")]
        InterpolateLostValues,

        /// <summary>
        /// Holds the maximum count of measurement intervals which are interpolated if interpolation is on. Value -1 signals the driver to use its default.
        /// </summary>
        [Description("Holds the maximum count of measurement intervals which are interpolated if interpolation is on. Value -1 signals the driver to use its default.")]
        MaxLostValues,

        /// <summary>
        /// Specifies whether to keep measurement data for all measurement intervals or not.
        /// </summary>
        [Description("Specifies whether to keep measurement data for all measurement intervals or not.")]
        KeepDataForAllIntervalls
    }
}
