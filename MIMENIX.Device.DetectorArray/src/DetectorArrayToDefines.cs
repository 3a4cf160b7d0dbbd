using System;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Extension methods that convert detector-array values into shared defines values. Unmapped
    /// inputs return "NotAvailable", "None" or "NoUnit" style values and never throw.
    /// </summary>
    public static class DetectorArrayToDefines
    {
        /// <summary>Deprecated, scheduled to be removed in VersionA</summary>
        [Obsolete("Member assumes that no RotationUnit Modular is used. Use member GetScanDevice(mimenixDetectorKey, mimenixDetectorInclinometer) instead.")]
        public static mimenixScanDevice GetScanDevice(this mimenixDetectorKey p_oDetectorKey, bool p_bIsRotationUnitUsed)
        {
            // A true flag short-circuits to the curved 2D scan device regardless of the detector
            // key. The key is used only when the flag is false.
            if (p_bIsRotationUnitUsed)
            {
                return mimenixScanDevice.mimenixScanMP2DCurved;
            }
            return GetScanDevice(p_oDetectorKey);
        }

        /// <summary>Obtain the defines value of the scan device param based on the used inclinometer and the detector key.</summary>
        /// <param name="p_oDetectorKey">Detector type.</param>
        /// <param name="p_eInclinometer">Inclinometer information.</param>
        /// <returns>Scan device type based on the used detector and accessory</returns>
        public static mimenixScanDevice GetScanDevice(this mimenixDetectorKey p_oDetectorKey, mimenixDetectorInclinometer p_eInclinometer)
        {
            // The inclinometer decides first. Internal and external variants give the same scan
            // device, and only inclinometers not listed fall back to the key.
            switch (p_eInclinometer)
            {
                case mimenixDetectorInclinometer.RotationUnit:
                case mimenixDetectorInclinometer.RotationUnitModular17Diam:
                    return mimenixScanDevice.mimenixScanMP2DCurved;

                case mimenixDetectorInclinometer.Inclinometer:
                case mimenixDetectorInclinometer.InclinometerExternal:
                    return mimenixScanDevice.mimenixScanOctavius1DX;

                case mimenixDetectorInclinometer.InclinometerDemo:
                case mimenixDetectorInclinometer.InclinometerExternalDemo:
                    return mimenixScanDevice.mimenixScanOctavius1DXDemo;

                default:
                    // mimenixNoInclinometer and mimenixBuiltInRotationUnit end up here, so the
                    // scan device depends on the key alone.
                    return GetScanDevice(p_oDetectorKey);
            }
        }

        /// <summary>Obtain the defines value of the scan device based on the DetectorKey (obsolete in the future).</summary>
        /// <param name="p_eDetectorKey">Detector type.</param>
        /// <returns>Scan device type based on the used detector and accessory</returns>
        internal static mimenixScanDevice GetScanDevice(this mimenixDetectorKey p_eDetectorKey)
        {
            // Internal, so COM clients reach it only through the two public overloads.
            switch (p_eDetectorKey)
            {
                case mimenixDetectorKey.LA48:
                    return mimenixScanDevice.mimenixScanMP1D;
                case mimenixDetectorKey.StarCheck:
                    return mimenixScanDevice.mimenixScanQAPlus1000;
                case mimenixDetectorKey.StarCheckMaxi:
                    return mimenixScanDevice.mimenixScanQAPlusMaxi;
                case mimenixDetectorKey.StarCheckMaxiMR:
                    return mimenixScanDevice.mimenixScanEpidDose1000SR;
                case mimenixDetectorKey.TwoDArray:
                case mimenixDetectorKey.TwoDArrayXDR:
                // All three 2D array 729 variants, including XDR and Demo, collapse to
                // mimenixScanMP2DPlus, so this mapping cannot be reversed.
                case mimenixDetectorKey.TwoDArrayDemo:
                    return mimenixScanDevice.mimenixScanMP2DPlus;
                case mimenixDetectorKey.Octavius_729:
                    return mimenixScanDevice.mimenixScanOctavius;
                case mimenixDetectorKey.Octavius_729XDR:
                    return mimenixScanDevice.mimenixScanOctavius1D;
                case mimenixDetectorKey.Octavius_1000:
                    return mimenixScanDevice.mimenixScanOctavius1D1000;
                case mimenixDetectorKey.Octavius_1000XDR:
                    return mimenixScanDevice.mimenixScanOctavius1D1000Demo;
                case mimenixDetectorKey.Octavius_1500:
                    return mimenixScanDevice.mimenixScanSUN729;
                case mimenixDetectorKey.Octavius_1500XDR:
                    return mimenixScanDevice.mimenixScanSUN977;
                case mimenixDetectorKey.Octavius_1500MR:
                    return mimenixScanDevice.mimenixScanSUN1024;
                case mimenixDetectorKey.Octavius_3000:
                    return mimenixScanDevice.mimenixScanSUN1155;
                // mimenixNoDevice and unlisted keys give mimenixScanNone.
                default:
                    return mimenixScanDevice.mimenixScanNone;
            }
        }

        /// <summary>Obtain the defines value of the accessories based if the inclinometer is used.</summary>
        /// <param name="p_bIsInclinometerUsed">Flag which indicates whether an inclinometer is used.</param>
        /// <returns>Accessories based on the used inclinometer</returns>
        public static mimenixAccessories GetAccessories(bool p_bIsInclinometerUsed)
        {
            // This is the inverse of the rotation-unit check in
            // DefinesToDetectorArray.GetInclinometerTypeNonDemo.
            if (p_bIsInclinometerUsed == false)
            {
                return MIMENIXDefinesTlb51.mimenixAccessories.mimenixScanAccessories_None;
            }
            return MIMENIXDefinesTlb51.mimenixAccessories.mimenixScanAccessory_RotationUnit;
        }

        /// <summary>Obtain the defines value of the measurement preset based on the used unit.</summary>
        /// <param name="p_oDeviceUnit">Unit of the measured data sent by the detector.</param>
        /// <returns>Preset corresponding to the used unit.</returns>
        public static mimenixMeasPreset GetMeasPreset(this mimenixDetectorUnit p_oDeviceUnit)
        {
            // Only ampere data is treated as the Stat preset. For example, Gy, Volt and AU all
            // give Fast.
            if (p_oDeviceUnit == mimenixDetectorUnit.Ampere)
            {
                return mimenixMeasPreset.mimenixMeasPreset_Stat;
            }
            return mimenixMeasPreset.mimenixMeasPreset_Fast;
        }

        /// <summary>Obtain the defines value of the unit.</summary>
        /// <param name="p_eUnit">Unit of the measured data sent by the detector.</param>
        /// <returns>Defines Unit.</returns>
        public static mimenixMeasUnit GetMeasUnit(this mimenixDetectorUnit p_eUnit)
        {
            // The inverse of this is DefinesToDetectorArray.GetDetectorUnit. The four units
            // round-trip unchanged.
            switch (p_eUnit)
            {
                case mimenixDetectorUnit.Gray: return mimenixMeasUnit.mimenixUnit_Gy;
                case mimenixDetectorUnit.Volt: return mimenixMeasUnit.mimenixUnit_Volt;
                case mimenixDetectorUnit.ArbitraryUnit: return mimenixMeasUnit.mimenixUnit_AU;
                case mimenixDetectorUnit.Ampere: return mimenixMeasUnit.mimenixUnit_A;
                default:
                    return mimenixMeasUnit.mimenixUnit_NoUnit;
            }
        }

        /// <summary>Obtain the defines value of the electrometer.</summary>
        /// <param name="p_oDetectorElectrometer">Electrometer of the measured data sent by the detector.</param>
        /// <returns>Defines electrometer type.</returns>
        public static mimenixElectrometer GetElectrometer(this mimenixDetectorElectrometer p_oDetectorElectrometer)
        {
            // The inverse of this is DefinesToDetectorArray.GetElectrometer, and the four values
            // round-trip unchanged.
            switch (p_oDetectorElectrometer)
            {
                case mimenixDetectorElectrometer.Windstib: return mimenixElectrometer.mimenixElectrometer_Windstib;
                case mimenixDetectorElectrometer.Keithley: return mimenixElectrometer.mimenixElectrometer_Keithley;
                case mimenixDetectorElectrometer.MultidosMe48: return mimenixElectrometer.mimenixElectrometer_MultiDos;
                case mimenixDetectorElectrometer.Mephista: return mimenixElectrometer.mimenixElectrometer_Mephista;
                default:
                    return mimenixElectrometer.mimenixElectrometer_NotAvailable;
            }
        }

        /// <summary>Obtain the defines value of the detector.</summary>
        /// <param name="p_eDetectorKey">Detector type.</param>
        /// <returns>Detector in defines</returns>
        public static mimenixDetector GetDetector(this mimenixDetectorKey p_eDetectorKey)
        {
            // This inverts DefinesToDetectorArray.GetDetectorKey. Each listed key maps to a
            // distinct detector, so the two stay round-trip consistent.
            switch (p_eDetectorKey)
            {
                case mimenixDetectorKey.LA48: return mimenixDetector.mimenixLA48;
                case mimenixDetectorKey.StarCheck: return mimenixDetector.mimenixSTCheck; 
                case mimenixDetectorKey.StarCheckMaxi: return mimenixDetector.mimenixQASTAR; 
                case mimenixDetectorKey.StarCheckMaxiMR: return mimenixDetector.mimenixEPIDdose1000SRDemo;
                case mimenixDetectorKey.TwoDArrayDemo: return mimenixDetector.mimenix2D729Demo;
                case mimenixDetectorKey.TwoDArray: return mimenixDetector.mimenix2D729;
                case mimenixDetectorKey.TwoDArrayXDR: return mimenixDetector.mimenix2D729X;
                case mimenixDetectorKey.Octavius_729: return mimenixDetector.mimenixOctavius1D;
                case mimenixDetectorKey.Octavius_729XDR: return mimenixDetector.mimenixOctavius1DX;
                case mimenixDetectorKey.Octavius_1000: return mimenixDetector.mimenixOCTAVIUS_1000;
                case mimenixDetectorKey.Octavius_1000XDR: return mimenixDetector.mimenixOCTAVIUS_1000Demo;
                case mimenixDetectorKey.Octavius_1500: return mimenixDetector.mimenixSUN729;
                case mimenixDetectorKey.Octavius_1500XDR: return mimenixDetector.mimenixSUN977;
                case mimenixDetectorKey.Octavius_1500MR: return mimenixDetector.mimenixSUN1024;
                case mimenixDetectorKey.Octavius_3000: return mimenixDetector.mimenixSUN1155;

            }
            // Reached for any key not listed above, since the switch has no default.
            return mimenixDetector.mimenixNoDetector;
        }

        /// <summary>Obtain the defines value of the measurement preset based on the MeasPreset in the command 
        /// CmdGetDetectorArrayData</summary>
        /// <param name="p_eMeasPreset">MeasPreset of the detector data type.</param>
        /// <returns>Preset corresponding to the MeasPreset.</returns>
        public static mimenixMeasPreset GetMeasPreset(this mimenixDetectorMeasPreset p_eMeasPreset)
        {
            // VeryFast is kept distinct here, unlike the unit-based overload, which never yields
            // it.
            switch (p_eMeasPreset)
            {
                case mimenixDetectorMeasPreset.Fast: return mimenixMeasPreset.mimenixMeasPreset_Fast;
                case mimenixDetectorMeasPreset.VeryFast: return mimenixMeasPreset.mimenixMeasPreset_VeryFast;
                case mimenixDetectorMeasPreset.Stat: return mimenixMeasPreset.mimenixMeasPreset_Stat;
                default:
                    return mimenixMeasPreset.mimenixMeasPreset_NotAvailable;
            }
        }

        /// <summary>Obtain the defines value of the measurement type based on the MeasType in the command 
        /// CmdGetDetectorArrayData.</summary>
        /// <param name="p_eMeasType">MeasType of the detector data type.</param>
        /// <returns>Measurement mode corresponding to the MeasType.</returns>
        public static mimenixMeasMode GetMeasMode(this mimenixDetectorDataTypes p_eMeasType)
        {
            // Both profile data types count as scanning. Other data types give NotAvailable.
            switch (p_eMeasType)
            {
                case mimenixDetectorDataTypes.Dose:
                case mimenixDetectorDataTypes.DosePerInterval:
                    return mimenixMeasMode.mimenixMeasMode_Scanning;
                case mimenixDetectorDataTypes.Doserate:
                    return mimenixMeasMode.mimenixMeasMode_SingleMeas;
                default:
                    return mimenixMeasMode.mimenixMeasMode_NotAvailable;
            }
        }

        /// <summary>Retrieves the defines mimenixCurveType, mimenixCrossplaneAxisDir, mimenixInplaneAxisDir, mimenixProfileType, 
        /// mimenixScanDiagonal out of the detectorprofiletype.</summary>
        /// <param name="p_oDetectorProfileType">The detector profile type.</param>
        /// <param name="p_oCurveType">Defines mimenixCurveType.</param>
        /// <param name="p_oCrossplaneAxisDir">Defines mimenixCrossplaneAxisDir.</param>
        /// <param name="p_oInplaneAxisDir">Defines mimenixInplaneAxisDir.</param>
        /// <param name="p_oProfileType">Defines mimenixProfileType.</param>
        /// <param name="p_oScanDiagonal">Defines mimenixScanDiagonal.</param>
        /// <param name="p_fAngle">Defines angle.</param>
        public static void GetProfileType(this mimenixDetectorProfileDirections p_oDetectorProfileType, out mimenixCurveType p_oCurveType, out mimenixCrossplaneAxisDir p_oCrossplaneAxisDir, out mimenixInplaneAxisDir p_oInplaneAxisDir, out mimenixProfileType p_oProfileType, out mimenixScanDiagonal p_oScanDiagonal, out float p_fAngle)
        {
            // Curve type is always Profile, even for an unknown direction. Crossplane and angle
            // start at their defaults, and only the default branch overrides them.
            p_oCurveType = mimenixCurveType.mimenixCurveType_Profile;
            p_oCrossplaneAxisDir = mimenixCrossplaneAxisDir.mimenixOriginal;
            p_fAngle = 0;

            switch (p_oDetectorProfileType)
            {
                // An X (LR) profile is reported as crossline with diagonal Y. The Y (TG) profile also
                // uses diagonal Y and differs only in being inline.
                case mimenixDetectorProfileDirections.LR:
                    p_oInplaneAxisDir = mimenixInplaneAxisDir.mimenixOriginal;
                    p_oProfileType = mimenixProfileType.mimenixCrossline;
                    p_oScanDiagonal = mimenixScanDiagonal.mimenixScanDiagonal_Y;
                    break;
                case mimenixDetectorProfileDirections.TG:
                    p_oInplaneAxisDir = mimenixInplaneAxisDir.mimenixOriginal;
                    p_oProfileType = mimenixProfileType.mimenixInline;
                    p_oScanDiagonal = mimenixScanDiagonal.mimenixScanDiagonal_Y;
                    break;
                case mimenixDetectorProfileDirections.TL_GR:
                    p_oInplaneAxisDir = mimenixInplaneAxisDir.mimenixOriginal;
                    p_oProfileType = mimenixProfileType.mimenixCrossline;
                    p_oScanDiagonal = mimenixScanDiagonal.mimenixScanDiagonal_XminusY;
                    break;
                case mimenixDetectorProfileDirections.TR_GL:
                    // Only the X+Y diagonal flips the inplane axis to the opposite orientation.
                    // The other known directions keep it original.
                    p_oInplaneAxisDir = mimenixInplaneAxisDir.mimenixOppositeOrientation;
                    p_oProfileType = mimenixProfileType.mimenixCrossline;
                    p_oScanDiagonal = mimenixScanDiagonal.mimenixScanDiagonal_XplusY;
                    break;
                default:
                    // An unknown direction marks every direction output as undefined and sets the
                    // angle to -10000 as a sentinel, while curve type stays Profile.
                    p_oCrossplaneAxisDir = mimenixCrossplaneAxisDir.mimenixUndefinedCrossplaneAxisDir;
                    p_oInplaneAxisDir = mimenixInplaneAxisDir.mimenixUndefinedInplanAxisDir;
                    p_oProfileType = mimenixProfileType.mimenixUndefinedProfileType;
                    p_oScanDiagonal = mimenixScanDiagonal.mimenixUndefined;
                    p_fAngle = -10000f;
                    break;
            }
        }
    } // end static class DetectorArrayToDefines

} // end namespace MIMENIX.Device.DetectorArray
