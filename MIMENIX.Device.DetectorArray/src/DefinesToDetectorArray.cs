using MIMENIXDefinesTlb51;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Extension methods that convert shared defines values into detector-array values. Each switch
    /// falls back to an undefined or no-device value instead of throwing.
    /// </summary>
    public static class DefinesToDetectorArray
    {
        /// <summary>Obtain the detector key of the Detector.</summary>
        /// <param name="p_eDetector">Detector type.</param>
        /// <returns>Detector key</returns>
        public static mimenixDetectorKey GetDetectorKey(this mimenixDetector p_eDetector)
        {
            // This covers the same cases as GetDetectorKeyForDetector in a different order. The
            // results must stay identical.
            switch (p_eDetector)
            {
                case mimenixDetector.mimenixLA48:
                    return mimenixDetectorKey.LA48;
                case mimenixDetector.mimenix2D729:
                    return mimenixDetectorKey.TwoDArray;
                case mimenixDetector.mimenixSTCheck:
                    return mimenixDetectorKey.StarCheck;
                case mimenixDetector.mimenixQASTAR:
                    return mimenixDetectorKey.StarCheckMaxi;
                case mimenixDetector.mimenixEPIDdose1000SRDemo:
                    return mimenixDetectorKey.StarCheckMaxiMR;
                case mimenixDetector.mimenixOctavius1D:
                    return mimenixDetectorKey.Octavius_729;
                case mimenixDetector.mimenixOctavius1DX:
                    return mimenixDetectorKey.Octavius_729XDR;
                case mimenixDetector.mimenix2D729X:
                    return mimenixDetectorKey.TwoDArrayXDR;
                case mimenixDetector.mimenix2D729Demo:
                    return mimenixDetectorKey.TwoDArrayDemo;
                case mimenixDetector.mimenixOCTAVIUS_1000:
                    return mimenixDetectorKey.Octavius_1000;
                case mimenixDetector.mimenixOCTAVIUS_1000Demo:
                    return mimenixDetectorKey.Octavius_1000XDR;
                case mimenixDetector.mimenixSUN729:
                    return mimenixDetectorKey.Octavius_1500;
                case mimenixDetector.mimenixSUN1024:
                    return mimenixDetectorKey.Octavius_1500MR;
                case mimenixDetector.mimenixSUN977:
                    return mimenixDetectorKey.Octavius_1500XDR;
                case mimenixDetector.mimenixSUN1155:
                    return mimenixDetectorKey.Octavius_3000;
                // This is also reached for mimenixNoDetector, giving mimenixNoDevice.
                default:
                    return mimenixDetectorKey.None;
            }

        }

        /// <summary>Obtain the Detector array unit of the unit.</summary>
        /// <param name="p_eUnit">Unit.</param>
        /// <returns>DetectorArray unit.</returns>
        public static mimenixDetectorUnit GetDetectorUnit(this mimenixMeasUnit p_eUnit)
        {
            // This is the inverse of DetectorArrayToDefines.GetMeasUnit. mimenixUnit_NoUnit and
            // other unmapped units give UndefinedDetectorUnit.
            switch (p_eUnit)
            {
                case mimenixMeasUnit.mimenixUnit_Gy: return mimenixDetectorUnit.Gray;
                case mimenixMeasUnit.mimenixUnit_Volt: return mimenixDetectorUnit.Volt;
                case mimenixMeasUnit.mimenixUnit_AU: return mimenixDetectorUnit.ArbitraryUnit;
                case mimenixMeasUnit.mimenixUnit_A: return mimenixDetectorUnit.Ampere;
                default:
                    return mimenixDetectorUnit.Invalid;
            }
        }

        /// <summary> Obtain the inclinometer for Scan devices, the inclinometer is not part of the device defines anymore.
        /// It is only allowed for the Scan devices, not for the detectors </summary>
        /// <param name="p_oAccessories">The accessories</param>
        /// <param name="p_eScanDevice">The scan device</param>
        /// <returns> The Inclinometer belonging to the scan device, the accessories</returns>
        public static mimenixDetectorInclinometer GetInclinometerTypeNonDemo(this mimenixAccessories p_oAccessories, mimenixScanDevice p_eScanDevice)
        {

            // The rotation-unit accessory takes precedence over the scan device. For example,
            // mimenixScanOctavius1DX with a rotation unit gives mimenixBuiltInRotationUnit, not
            // a tank inclinometer.
            if (p_oAccessories == mimenixAccessories.mimenixScanAccessory_RotationUnit)
            {
                return mimenixDetectorInclinometer.RotationUnitModular5Planar;
            }
            else
            {
                // Only these three scan devices imply an internal inclinometer. They match the
                // inclinometer cases in DetectorArrayToDefines.GetScanDevice, so a round trip
                // returns the same device.
                switch (p_eScanDevice)
                {
                    case mimenixScanDevice.mimenixScanMP2DCurved:
                        return mimenixDetectorInclinometer.RotationUnit;

                    case mimenixScanDevice.mimenixScanOctavius1DX:
                        return mimenixDetectorInclinometer.Inclinometer;

                    case mimenixScanDevice.mimenixScanOctavius1DXDemo:
                        return mimenixDetectorInclinometer.InclinometerDemo;

                    default:
                        return mimenixDetectorInclinometer.None;
                }
            }
        }

        /// <summary> Obtain the Electrometer used </summary>
        /// <param name="p_oDetectorElectrometer">The electrometer.</param>
        /// <returns>The detector electrometer.</returns>
        public static mimenixDetectorElectrometer GetElectrometer(this mimenixElectrometer p_oDetectorElectrometer)
        {
            // Unmapped values, including mimenixElectrometer_NotAvailable, give
            // UndefinedElectrometer.
            switch (p_oDetectorElectrometer)
            {
                case mimenixElectrometer.mimenixElectrometer_Windstib: return mimenixDetectorElectrometer.Windstib;
                case mimenixElectrometer.mimenixElectrometer_Keithley: return mimenixDetectorElectrometer.Keithley;
                case mimenixElectrometer.mimenixElectrometer_MultiDos: return mimenixDetectorElectrometer.MultidosMe48;
                case mimenixElectrometer.mimenixElectrometer_Mephista: return mimenixDetectorElectrometer.Mephista;
                default:
                    return mimenixDetectorElectrometer.None;
            }
        }

        /// <summary>Obtain the detector preset of the MeasPreset.</summary>
        /// <param name="p_eMeasPreset">MeasPreset.</param>
        /// <returns>Detector preset.</returns>
        public static mimenixDetectorMeasPreset GetDetectorMeasPreset(this mimenixMeasPreset p_eMeasPreset)
        {
            // Preset names coincide across the two enums, but the types differ. Unmapped presets
            // give UndefinedBeamDataType.
            switch (p_eMeasPreset)
            {
                case mimenixMeasPreset.mimenixMeasPreset_Fast: return mimenixDetectorMeasPreset.Fast;
                case mimenixMeasPreset.mimenixMeasPreset_VeryFast: return mimenixDetectorMeasPreset.VeryFast;
                case mimenixMeasPreset.mimenixMeasPreset_Stat: return mimenixDetectorMeasPreset.Stat;
                default:
                    return mimenixDetectorMeasPreset.None;
            }
        }

        /// <summary>Gets the detector key for detector.</summary>
        /// <param name="p_eDetector">The detector.</param>
        /// <returns>Detector key for detector</returns>
        public static mimenixDetectorKey GetDetectorKeyForDetector(mimenixDetector p_eDetector)
        {
            // This is not an extension method, unlike GetDetectorKey, but it must return the same
            // keys for the same detectors.
            switch (p_eDetector)
            {
                case mimenixDetector.mimenixLA48:
                    return mimenixDetectorKey.LA48;
                case mimenixDetector.mimenix2D729:
                    return mimenixDetectorKey.TwoDArray;
                case mimenixDetector.mimenix2D729X:
                    return mimenixDetectorKey.TwoDArrayXDR;
                case mimenixDetector.mimenix2D729Demo:
                    return mimenixDetectorKey.TwoDArrayDemo;
                case mimenixDetector.mimenixSTCheck:
                    return mimenixDetectorKey.StarCheck;
                case mimenixDetector.mimenixQASTAR:
                    return mimenixDetectorKey.StarCheckMaxi;
                case mimenixDetector.mimenixEPIDdose1000SRDemo:
                    return mimenixDetectorKey.StarCheckMaxiMR;
                case mimenixDetector.mimenixOctavius1D:
                    return mimenixDetectorKey.Octavius_729;
                case mimenixDetector.mimenixOctavius1DX:
                    return mimenixDetectorKey.Octavius_729XDR;
                case mimenixDetector.mimenixOCTAVIUS_1000:
                    return mimenixDetectorKey.Octavius_1000;
                case mimenixDetector.mimenixOCTAVIUS_1000Demo:
                    return mimenixDetectorKey.Octavius_1000XDR;
                case mimenixDetector.mimenixSUN729:
                    return mimenixDetectorKey.Octavius_1500;
                case mimenixDetector.mimenixSUN977:
                    return mimenixDetectorKey.Octavius_1500XDR;
                case mimenixDetector.mimenixSUN1024:
                    return mimenixDetectorKey.Octavius_1500MR;
                case mimenixDetector.mimenixSUN1155:
                    return mimenixDetectorKey.Octavius_3000;
                default:
                    return mimenixDetectorKey.None;
            }
        }

        /// <summary>Gets the detector design type for detector.</summary>
        /// <param name="p_eDetector">The detector.</param>
        /// <returns>Detector design type for detector</returns>
        public static mimenixDetectorDesignType GetDesignTypeForDetector(mimenixDetector p_eDetector)
        {
            // Design type is looked up through the detector key, so a detector missing from the
            // key table gets whatever Conversion returns for mimenixNoDevice.
            return Conversion.GetDesignType(GetDetectorKeyForDetector(p_eDetector));
        }

        /// <summary>Gets the detector design type for scan device.</summary>
        /// <param name="p_eScanDevice">The scanDevice.</param>
        /// <returns>Detector design type for scanDevice</returns>
        public static mimenixDetectorDesignType GetDesignTypeForScanDevice(mimenixScanDevice p_eScanDevice)
        {
            // Several scan devices share one design type. For example, MP2DPlus, Octavius and
            // Octavius1D all give mimenixDDMatrix.
            switch (p_eScanDevice)
            {
                case mimenixScanDevice.mimenixScanMP1D:
                    return mimenixDetectorDesignType.LA48;
                case mimenixScanDevice.mimenixScanMP2DPlus:
                case mimenixScanDevice.mimenixScanOctavius:
                case mimenixScanDevice.mimenixScanOctavius1D:
                    return mimenixDetectorDesignType.TwoDArray;
                case mimenixScanDevice.mimenixScanQAPlus1000:
                    return mimenixDetectorDesignType.StarCheck;
                case mimenixScanDevice.mimenixScanQAPlusMaxi:
                case mimenixScanDevice.mimenixScanEpidDose1000SR:
                    return mimenixDetectorDesignType.StarCheckMaxi;
                case mimenixScanDevice.mimenixScanOctavius1D1000:
                case mimenixScanDevice.mimenixScanOctavius1D1000Demo:
                    return mimenixDetectorDesignType.Octavius_1000;
                case mimenixScanDevice.mimenixScanSUN729:
                case mimenixScanDevice.mimenixScanSUN1024:
                case mimenixScanDevice.mimenixScanSUN977:
                    return mimenixDetectorDesignType.Octavius_1500;
                case mimenixScanDevice.mimenixScanSUN1155:
                    return mimenixDetectorDesignType.Octavius_3000;
                default:
                    return mimenixDetectorDesignType.None;
            }
        }

        /// <summary>Gets the detector category for detector.</summary>
        /// <param name="p_eDetector">The detector.</param>
        /// <returns>Detector category for detector</returns>
        public static mimenixDetectorCategory GetCategoryForDetector(mimenixDetector p_eDetector)
        {
            // Category is likewise looked up through the detector key.
            return Conversion.GetCategory(GetDetectorKeyForDetector(p_eDetector));
        }
    } // end static class DefinesToDetectorArray

} // end namespace MIMENIX.Device.DetectorArray
