using System;
using System.Runtime.InteropServices;
using MIMENIX.Device.DetectorArray;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Device.DetectorArray.COM
{
    /// <summary>
    /// COM-visible facade. Unlike the others, it also carries its own switch copies of the key and
    /// design-type tables.
    /// </summary>
    [Guid("BB84C868-18FB-4EF3-8345-8595DBBF1AD4")]
    [ComVisible(true)]
    [ProgId("MIMENIX.Device.DefinesToDetectorArray")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DefinesToDetectorArrayCOM : IDefinesToDetectorArrayCOM
    {
        /// <summary>Obtain the detector key of the Detector.</summary>
        /// <param name="p_eDetector">Detector type.</param>
        /// <returns>Detector key</returns>
        public mimenixDetectorKey GetDetectorKey(mimenixDetector p_eDetector)
        {
            return DefinesToDetectorArray.GetDetectorKey(p_eDetector);
        }

        /// <summary>Obtain the Detector array unit of the unit.</summary>
        /// <param name="p_eUnit">Unit.</param>
        /// <returns>DetectorArray unit.</returns>
        public mimenixDetectorUnit GetDetectorUnit(mimenixMeasUnit p_eUnit)
        {
            return DefinesToDetectorArray.GetDetectorUnit(p_eUnit);
        }

        /// <summary>Gets the Inclinometer used based on the accessories and the device type.</summary>
        /// <param name="p_oAccessories">The accessories.</param>
        /// <param name="p_eScanDevice">The device type.</param>
        /// <returns>The used Inclinometer.</returns>
        public mimenixDetectorInclinometer GetInclinometerTypeNonDemo(mimenixAccessories p_oAccessories, mimenixScanDevice p_eScanDevice)
        {
            return DefinesToDetectorArray.GetInclinometerTypeNonDemo(p_oAccessories, p_eScanDevice);
        }

        /// <summary> Obtain the Electrometer used </summary>
        /// <param name="p_oDetectorElectrometer">The electrometer.</param>
        /// <returns>The detector electrometer.</returns>
        public mimenixDetectorElectrometer GetElectrometer(mimenixElectrometer p_oDetectorElectrometer)
        {
            return DefinesToDetectorArray.GetElectrometer(p_oDetectorElectrometer);
        }

        /// <summary>Obtain the detector preset of the MeasPreset.</summary>
        /// <param name="p_eMeasPreset">MeasPreset.</param>
        /// <returns>Detector preset.</returns>
        public mimenixDetectorMeasPreset GetDetectorMeasPreset(mimenixMeasPreset p_eMeasPreset)
        {
            return DefinesToDetectorArray.GetDetectorMeasPreset(p_eMeasPreset);
        }

        /// <summary>Gets the detector key for detector.</summary>
        /// <param name="p_eDetector">The detector.</param>
        /// <returns>Detector key for detector</returns>
        public mimenixDetectorKey GetDetectorKeyForDetector(mimenixDetector p_eDetector)
        {
            // This duplicates DefinesToDetectorArray.GetDetectorKeyForDetector and GetDetectorKey,
            // so any detector added must be added to all three tables to stay consistent.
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
                // Unlisted detectors give mimenixNoDevice, which then feeds
                // Conversion.GetDesignType and GetCategory below.
                default:
                    return mimenixDetectorKey.None;
            }
        }

        /// <summary>Gets the detector design type for detector.</summary>
        /// <param name="p_eDetector">The detector.</param>
        /// <returns>Detector design type for detector</returns>
        public mimenixDetectorDesignType GetDesignTypeForDetector(mimenixDetector p_eDetector)
        {
            // This runs in two steps, detector to key and then key to design type. An unmapped
            // detector reaches Conversion as mimenixNoDevice.
            return Conversion.GetDesignType(GetDetectorKeyForDetector(p_eDetector));
        }

        /// <summary>Gets the detector design type for scan device.</summary>
        /// <param name="p_eScanDevice">The scanDevice.</param>
        /// <returns>Detector design type for scanDevice</returns>
        public mimenixDetectorDesignType GetDesignTypeForScanDevice(mimenixScanDevice p_eScanDevice)
        {
            // This duplicates DefinesToDetectorArray.GetDesignTypeForScanDevice, so both must
            // change together.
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
                // Scan devices not listed, such as mimenixScanMP2DCurved, mimenixScanOctavius1DX
                // and mimenixScanNone, give UndefinedDesignType.
                default:
                    return mimenixDetectorDesignType.None;
            }
        }

        /// <summary>Gets the detector category for detector.</summary>
        /// <param name="p_eDetector">The detector.</param>
        /// <returns>Detector category for detector</returns>
        public mimenixDetectorCategory GetCategoryForDetector(mimenixDetector p_eDetector)
        {
            // An unmapped detector reaches Conversion.GetCategory as mimenixNoDevice.
            return Conversion.GetCategory(GetDetectorKeyForDetector(p_eDetector));
        }

    } // end class DefinesToDetectorArrayCOM

} // end namespace MIMENIX.Device.DetectorArray.COM
