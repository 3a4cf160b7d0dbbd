using System;
using System.Runtime.InteropServices;
using MIMENIX.Device.DetectorArray;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Device.DetectorArray.COM
{
    /// <summary>
    /// COM-visible facade over DetectorArrayToDefines. With ClassInterfaceType.None, COM clients
    /// reach these methods only through IDetectorArrayToDefinesCOM, so a public method added here
    /// without an interface member is not visible to them.
    /// </summary>
    [Guid("DE8363B8-A7B0-44F4-90F7-48C42FF62C28")]
    [ComVisible(true)]
    [ProgId("MIMENIX.Device.DetectorArrayToDefines")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DetectorArrayToDefinesCOM : IDetectorArrayToDefinesCOM
    {
        /// <summary>Deprecated, scheduled to be removed in VersionA</summary>
        public mimenixScanDevice GetScanDevice(mimenixDetectorKey p_oDetectorKey, bool p_bIsRotationUnitUsed)
        {
            // This calls the obsolete overload, so a true flag always yields
            // mimenixScanMP2DCurved whatever the key is. The inclinometer-based overload is not
            // exposed through this class.
            return DetectorArrayToDefines.GetScanDevice(p_oDetectorKey, p_bIsRotationUnitUsed);
        }

        /// <summary>Obtain the defines value of the accessories based on whether the inclinometer is used.</summary>
        /// <param name="p_bIsInclinometerUsed">Flag which indicates whether an inclinometer is used.</param>
        /// <returns>Accessories based on the used inclinometer</returns>
        public mimenixAccessories GetAccessories(bool p_bIsInclinometerUsed)
        {
            // true maps to mimenixScanAccessory_RotationUnit and false to
            // mimenixScanAccessories_None. There is no other outcome.
            return DetectorArrayToDefines.GetAccessories(p_bIsInclinometerUsed);
        }

        /// <summary>Obtain the defines value of the measurement preset based on the used unit.</summary>
        /// <param name="p_oDeviceUnit">Unit of the measured data sent by the detector.</param>
        /// <returns>Preset corresponding to the used unit.</returns>
        public mimenixMeasPreset GetMeasPreset(mimenixDetectorUnit p_oDeviceUnit)
        {
            // Only mimenixDetectorUnit_A gives mimenixMeasPreset_Stat. Every other unit,
            // including undefined ones, gives mimenixMeasPreset_Fast.
            return DetectorArrayToDefines.GetMeasPreset(p_oDeviceUnit);
        }

        /// <summary>Obtain the defines value of the unit.</summary>
        /// <param name="p_eUnit">Unit of the measured data sent by the detector.</param>
        /// <returns>Defines Unit.</returns>
        public mimenixMeasUnit GetMeasUnit(mimenixDetectorUnit p_eUnit)
        {
            // Units that are not mapped come back as mimenixUnit_NoUnit rather than raising an
            // error.
            return DetectorArrayToDefines.GetMeasUnit(p_eUnit);
        }

        /// <summary>Obtain the defines value of the electrometer.</summary>
        /// <param name="p_oDetectorElectrometer">Electrometer of the measured data sent by the detector.</param>
        /// <returns>Defines electrometer type.</returns>
        public mimenixElectrometer GetElectrometer(mimenixDetectorElectrometer p_oDetectorElectrometer)
        {
            // Electrometers that are not mapped come back as mimenixElectrometer_NotAvailable.
            return DetectorArrayToDefines.GetElectrometer(p_oDetectorElectrometer);
        }

        /// <summary>Obtain the defines value of the detector.</summary>
        /// <param name="p_eDetectorKey">Detector type.</param>
        /// <returns>Detector in defines</returns>
        public mimenixDetector GetDetector(mimenixDetectorKey p_eDetectorKey)
        {
            // Keys that are not mapped, including mimenixNoDevice, come back as
            // mimenixNoDetector.
            return DetectorArrayToDefines.GetDetector(p_eDetectorKey);
        }

        /// <summary>Obtain the defines value of the measurement preset based on the measpreset from the command detector array CmdGetDetectorData.</summary>
        /// <param name="p_eMeasPreset">MeasPreset of the detector data type.</param>
        /// <returns>Preset corresponding to the MeasPreset.</returns>
        public mimenixMeasPreset GetMeasPreset(mimenixDetectorMeasPreset p_eMeasPreset)
        {
            // This overload is picked by parameter type, mimenixDetectorMeasPreset rather than
            // mimenixDetectorUnit. Unmapped presets give mimenixMeasPreset_NotAvailable, not
            // Fast.
            return DetectorArrayToDefines.GetMeasPreset(p_eMeasPreset);
        }

        /// <summary>Obtain the defines value of the measurement type based on the meastype from the command detector array CmdGetDetectorData.</summary>
        /// <param name="p_eMeasType">MeasType of the detector data type.</param>
        /// <returns>Measurement mode corresponding to the MeasType.</returns>
        public mimenixMeasMode GetMeasMode(mimenixDetectorDataTypes p_eMeasType)
        {
            // Profile and cross-profile data both map to Scanning, and point data maps to
            // SingleMeas.
            return DetectorArrayToDefines.GetMeasMode(p_eMeasType);
        }

        /// <summary>Retrieves the defines mimenixCurveType, mimenixCrossplaneAxisDir, mimenixInplaneAxisDir, mimenixProfileType, mimenixScanDiagonal out of the detectorprofiletype.</summary>
        /// <param name="p_oDetectorProfileType">The detector profile type.</param>
        /// <param name="p_oCurveType">Defines mimenixCurveType.</param>
        /// <param name="p_oCrossplaneAxisDir">Defines mimenixCrossplaneAxisDir.</param>
        /// <param name="p_oInplaneAxisDir">Defines mimenixInplaneAxisDir.</param>
        /// <param name="p_oProfileType">Defines mimenixProfileType.</param>
        /// <param name="p_oScanDiagonal">Defines mimenixScanDiagonal.</param>
        /// <param name="p_fAngle">Defines angle.</param>
        public void GetProfileType(mimenixDetectorProfileDirections p_oDetectorProfileType, out mimenixCurveType p_oCurveType, out mimenixCrossplaneAxisDir p_oCrossplaneAxisDir, out mimenixInplaneAxisDir p_oInplaneAxisDir, out mimenixProfileType p_oProfileType, out mimenixScanDiagonal p_oScanDiagonal, out float p_fAngle)
        {
            // Every out value is always assigned. An unknown direction gives undefined enums and
            // an angle of -10000, so callers should check for that sentinel.
            DetectorArrayToDefines.GetProfileType(p_oDetectorProfileType, out p_oCurveType, out p_oCrossplaneAxisDir, out p_oInplaneAxisDir, out p_oProfileType, out p_oScanDiagonal, out p_fAngle);
        }

    } // end class DetectorArrayToDefinesCOM

} // end namespace MIMENIX.Device.DetectorArray.COM
