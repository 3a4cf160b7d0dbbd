namespace MIMENIX.Device.DetectorArrayCOM
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interface for getting conversions from detector properties.
    /// </summary>
    [Guid("8322785B-C536-4DCD-A8E0-CF000AC3D5AB")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDetectorArrayConversionCOM
    {
        /// <summary>
        /// Gets the detector design type
        /// for the given DetectorKey.
        /// </summary>
        /// <param name="p_eDetectorKey">The detector key.</param>
        /// <returns>The detector design type.</returns>
        MIMENIX.Device.DetectorArray.mimenixDetectorDesignType GetDesignTypeForDetectorKey(MIMENIX.Device.DetectorArray.mimenixDetectorKey p_eDetectorKey);

        /// <summary>
        /// Gets the display name for the given DetectorKey.
        /// </summary>
        /// <param name="p_eDetectorKey">The detector key.</param>
        /// <returns>The display name of the detector component.</returns>
        string GetDisplayNameForDetectorKey(MIMENIX.Device.DetectorArray.mimenixDetectorKey p_eDetectorKey);

        /// <summary>
        /// Gets the display name for the given detector inclinometer.
        /// </summary>
        /// <param name="p_eDetectorInclinometer">The detector inclinometer.</param>
        /// <returns>The display name of the inclinometer component.</returns>
        string GetDisplayNameForDetectorInclinometer(MIMENIX.Device.DetectorArray.mimenixDetectorInclinometer p_eDetectorInclinometer);

        /// <summary>
        /// Gets the detector category for the given detector key.
        /// </summary>
        /// <param name="p_eDetectorKey">The detector key.</param>
        /// <returns>The detector category.</returns>
        MIMENIX.Device.DetectorArray.mimenixDetectorCategory GetCategoryForDetectorKey(MIMENIX.Device.DetectorArray.mimenixDetectorKey p_eDetectorKey);

        /// <summary>
        /// Gets the mimenixDetectorKey for detector key string.
        /// </summary>
        /// <param name="p_strDetectorKey">The detector key string.</param>
        /// <returns>The detector key the detector item specified by the detector key string.</returns>
        MIMENIX.Device.DetectorArray.mimenixDetectorKey GetDetectorKeyForDetectorKeyString(string p_strDetectorKey);

        /// <summary>
        /// Gets the detector unit for given detector data type and detector meas preset. 
        /// If the measurement mode is ReferenceDosemeter the device uses charge mode,
        /// therefore the unit is in the device not gray. 
        /// The MIMENIX DataTracker output is always in Gray. 
        /// To determine the correct unit, you can use this method.
        /// </summary>
        /// <param name="p_eDataType">Detector data type.</param>
        /// <param name="p_eMeasPreset">The detector metas preset.</param>
        /// <returns>The detector unit.</returns>
        MIMENIX.Device.DetectorArray.mimenixDetectorUnit GetDetectorUnitForDetectorDataTypesAndDetectorMeasPreset(
         MIMENIX.Device.DetectorArray.mimenixDetectorDataTypes p_eDataType,
         MIMENIX.Device.DetectorArray.mimenixDetectorMeasPreset p_eMeasPreset);

        /// <summary>
        /// Gets the detector key for detector.
        /// </summary>
        /// <param name="p_eDetector">The detector.</param>
        /// <returns>The detector key.</returns>
        MIMENIX.Device.DetectorArray.mimenixDetectorKey GetDetectorKeyForDetector(MIMENIXDefinesTlb51.mimenixDetector p_eDetector);

        /// <summary>
        /// Gets the detector design type for OIS_Detector type.
        /// </summary>
        /// <param name="p_eDetector">The detector.</param>
        /// <returns>The detector design type.</returns>
        MIMENIX.Device.DetectorArray.mimenixDetectorDesignType GetDesignTypeForDetector(MIMENIXDefinesTlb51.mimenixDetector p_eDetector);

        /// <summary>
        /// Gets the design type for scan device.
        /// </summary>
        /// <param name="p_eScanDevice">The scan device.</param>
        /// <returns>The detector design type.</returns>
        MIMENIX.Device.DetectorArray.mimenixDetectorDesignType GetDesignTypeForScanDevice(MIMENIXDefinesTlb51.mimenixScanDevice p_eScanDevice);

        /// <summary>
        /// Gets the detector category for OIS_detector type.
        /// </summary>
        /// <param name="p_eDetector">The detector.</param>
        /// <returns>The detector category.</returns>
        MIMENIX.Device.DetectorArray.mimenixDetectorCategory GetCategoryForDetector(MIMENIXDefinesTlb51.mimenixDetector p_eDetector);
    }
}
