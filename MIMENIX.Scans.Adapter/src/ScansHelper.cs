using System;
using System.Collections.Generic;
using MIMENIX.Device.DetectorArray;
using MIMENIXDefinesTlb51;
using MIMENIXScansLib59;
using MIMENIXDetectorArrayDataLib51;
using MIMENIX.Device.AngleDetection;
using MIMENIX.Interfaces;
using MIMENIX.Framework.MeasData;
using MIMENIX.Framework;

namespace MIMENIX.Scans.Adapter
{
    /// <summary>
    /// Provides helper methods to work with MIMENIXScans class.
    /// </summary>
    public static class ScansHelper
    {
        #region Constants

        /// <summary>
        /// Dose task for movie mode measurements (used for task header of 1. scan).
        /// </summary>
        public const string MOVIEMODETASKNAME = "MOVIE";

        /// <summary>
        /// Dose task for movie mode measurements (used for task header of 1. scan).
        /// </summary>
        public const string INTEGMEASTASKNAME = "DOSE";

        /// <summary>
        /// Dose task for movie mode measurements (used for task header of 1. scan).
        /// </summary>
        public const string RATEMEASTASKNAME = "DOSERATE";

        /// <summary>
        /// Decimal point used in detector array files.
        /// </summary>
        public const string DECIMALSEPERATORFILE = ".";

        /// <summary>
        /// Character to seperate profile from frame number in header. 
        /// </summary>
        public const string MOVIEMODESEPERATORPROFILEANDFRAME = "_";

        #endregion
        #region Conversion Functions


        /// <summary>
        /// Saves ScansObject as mcc data file.
        /// </summary>
        /// <param name="p_oMIMENIXScans"></param>
        /// <param name="p_strFileName"></param>
        public static void SaveAsMcc(MIMENIXScans p_oMIMENIXScans, string p_strFileName)
        {
            // Overwrite mode replaces any existing file of the same name, so saving twice to one
            // path keeps only the last scans.
            mimenixScansError eError = p_oMIMENIXScans.ExportData(p_strFileName, mimenixDataFormat.mimenixDataFormat_MccDoseProfile, mimenixFileMode.mimenixFileMode_OverWrite);
            if (eError != mimenixScansError.mimenixScansError_None)
            {
                // The library's error text is put in the message so the caller sees why the export
                // failed, not only that it failed.
                throw new Exception(string.Format("Error save file {0}. Error message is \"{1}.\"", p_strFileName, p_oMIMENIXScans.GetErrorString(eError)));
            }
        }

        /// <summary>
        /// Creates MIMENIXScans object for file operations.
        /// </summary>
        /// <returns></returns>
        public static ELLETRAScans CreateScans()
        {
            // Every scans object gets the password before use; the file operations here are only
            // called after it is set.
            ELLETRAScans oScans = new MIMENIXScansClass();
            oScans.Password = "YOUR_SCANS_PASSWORD";
            return oScans;
        }

        /// <summary>
        /// Create and load ELLETRAScans object. It can be used for file operations. The data will be accessed read only and not stored internally by this object.
        /// </summary>
        /// <param name="p_strFileName">Name mcc file with data to load.</param>
        /// <returns></returns>
        public static ELLETRAScans CreateScans(string p_strFileName)
        {
            // Passed by reference to ImportData, which may change it; the value after the call is
            // not read here.
            short nScans = 1;
            ELLETRAScans oScans = CreateScans();

            // A failed import throws, so a caller never gets back a half-loaded object.
            mimenixScansError eMIMENIXScansError = oScans.ImportData(p_strFileName, ref nScans);
            if (eMIMENIXScansError != mimenixScansError.mimenixScansError_None)
            {
                throw new Exception(string.Format("Loading file {0} failed. "
                                                + "Internal error is {1}.", p_strFileName, eMIMENIXScansError));
            }
            return oScans;
        }

        /// <summary>
        /// Classifies data, Pseudo IMRT, MLC 3.0 etc.
        /// </summary>
        /// <param name="p_oScans"></param>
        /// <returns></returns>
        public static mimenixDetectorMeasMode GetDetectorMeasType(this ELLETRAScans p_oScans)
        {
            // The classification reads the first scan, so an empty object cannot be classified and
            // throws instead of returning a default.
            if (p_oScans.Count < 1)
            {
                throw new Exception("Can not get the detector meas type. Count of scans is smaller 1.");
            }
            return ScanHelper.GetDetectorMeasType(p_oScans.Item(0), p_oScans.GetIsMovie(), p_oScans.GetIsFastMode());
        }

        /// <summary>
        /// Returns true if scans does represent fast mode data.
        /// </summary>
        /// <param name="p_oScans"></param>
        /// <returns></returns>
        public static bool GetIsFastMode(this ELLETRAScans p_oScans)
        {
            if (p_oScans.Count < 1)
            {
                throw new Exception("Can not classify wether data is fast mode data or not. Count of scans objects is smaller one.");
            }
            if (p_oScans.Count == 1)
            {
                // A single scan counts as fast mode unless its detector is the linac detector.
                return p_oScans.Item(0).Detector != mimenixDetector.mimenixDetector_Linac;
            }
            else
            {
                // With two or more scans, fast mode needs the movie task on the first scan and the
                // task for frame 2 on the second. For example, a first task "MOVIE..." and a
                // second containing "MOVIE_2" returns true.
                if (p_oScans.Item(0).Task.Contains(MOVIEMODETASKNAME))
                {
                    if (p_oScans.Item(1).Task.Contains(MOVIEMODETASKNAME + ScansHelper.MOVIEMODESEPERATORPROFILEANDFRAME + 2))
                    {
                        return true; //It's movie data thus it's fast mode data.
                    }
                }

            }
            return false;
        }

        /// <summary>
        /// Delivers a time in seconds that can be used to calculate the interval time of a measurement.
        /// </summary>
        /// <param name="p_oScans"></param>
        /// <returns></returns>
        public static float GetIntervalTimeCandiate(ELLETRAScans p_oScans)
        {
            // An interval needs at least two scans; null, empty and single-scan input give NaN
            // rather than zero, so callers can tell "unknown" apart from a real time.
            if (p_oScans == null || p_oScans.Count < 2)
            {
                return float.NaN; //one scan or no scan can not have a interval
            }

            // A missing interval on the first scan together with integral dose data means the
            // first scan's MeasTime holds the interval.
            bool bItIsRate = ((p_oScans.Item(0).IntervalTime <= 0) && (p_oScans.GetDetectorDoseType() == mimenixDetectorDataTypes.Dose));

            if (bItIsRate) // sometimes scan item 0 have the right meas time
            {
                return p_oScans.Item(0).MeasTime;
            }
            return float.NaN;
        }

        /// <summary>
        /// Returns interval time for p_oScan taking into account different representations of interval time.
        /// </summary>
        /// <param name="p_oScans">mcc object that holds p_oScan</param>
        /// <param name="p_oScan">Scan object to process.</param>
        /// <returns></returns>
        public static float GetIntervalTime(this ELLETRAScans p_oScans, ELLETRAScan p_oScan)
        {

            // NaN marks "no interval" for null or empty scans; p_oScan itself is not checked for
            // null.
            if ((p_oScans == null) || (p_oScans.Count <= 0))
            {
                return float.NaN;
            }
            // A positive IntervalTime is returned as is; only zero or negative values fall back to
            // MeasTime.
            if (p_oScan.IntervalTime <= 0)
            {
                //The IntervalTime - in non-movie mode it's interpreted as MeasTime. 
                //In movie mode the value contains the duration of the measurements. 
                //This is due to the fact that there are no gaps between subsequent 
                //Scans belonging to one and the same file.

                bool bItIsRate = p_oScans.GetDetectorDoseType() == mimenixDetectorDataTypes.Doserate;
                // For integral data the first scan's MeasTime is used for every scan, and a file
                // with one scan gives NaN.
                if (p_oScans.GetDetectorDoseType() == mimenixDetectorDataTypes.Dose)
                {
                    // doses always save interval, but  sometimes not in the first scan
                    if (p_oScans.Count <= 1)
                        return float.NaN;

                    // This is the first scan of the file, not p_oScan.
                    return p_oScans.Item(0).MeasTime;
                }

                if (bItIsRate == true)
                {
                    // Startup scans take their time from the first scan; other rate scans use
                    // their own MeasTime.
                    if (ScanHelper.GetIsStartup(p_oScan) == true)
                    {
                        return p_oScans.Item(0).MeasTime;
                    }
                    return p_oScan.MeasTime;
                }
            }

            // Also reached when the dose type is neither INTEG nor RATE, so a zero or negative
            // IntervalTime can be returned here.
            return p_oScan.IntervalTime;
        }

        /// <summary>
        /// Returns true if scans data are in movie mode. The method can not tell, if data are fast mode data.
        /// To get the information about mode (fast mode or 0 Hz mode) check GetIsFastMovie().
        /// </summary>
        /// <param name="p_oScans">Data to check.</param>
        /// <returns></returns>
        public static bool GetIsMovie(this ELLETRAScans p_oScans)
        {
            // Empty scans count as not movie, so callers such as GetIsFastMovie need no count
            // check of their own.
            if (p_oScans.Count <= 0)
            {
                return false;
            }

            // A substring test, so any task name that contains "MOVIE" counts as movie data.
            if (p_oScans.Item(0).Task.Contains("MOVIE"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Gets a value to valuate whether the data are fast mode data in comparison to 0 Hz mode data.
        /// </summary>
        /// <param name="p_oScans"></param>
        /// <returns></returns>
        public static bool GetIsFastMovie(this ELLETRAScans p_oScans)
        {
            if (!p_oScans.GetIsMovie())
            {
                return false;
            }
            else
            {
                // A movie with one scan counts as fast. With more scans it is fast when the first
                // two scans have the same profile type.
                return (p_oScans.Count < 2 ||
                       ScanHelper.GetDetectorProfileType(p_oScans.Item(0)) ==
                       ScanHelper.GetDetectorProfileType(p_oScans.Item(1)));
            }
        }

        /// <summary>
        /// Load mcc file.
        /// </summary>
        /// <returns></returns>
        public static ELLETRAScans LoadScans(string p_strFileName)
        {
            short nScans = 1;
            // Same set-up as CreateScans(), but this overload also rejects a file that loads
            // without error yet holds no scans.
            ELLETRAScans oScans = new MIMENIXScansClass();
            oScans.Password = "YOUR_SCANS_PASSWORD";
            mimenixScansError eMIMENIXScansError = oScans.ImportData(p_strFileName, ref nScans);
            if (eMIMENIXScansError != mimenixScansError.mimenixScansError_None)
            {
                throw new Exception(string.Format("Error loading file \"{0}\". " + "{1}", p_strFileName, oScans.GetErrorString(eMIMENIXScansError)));
            }
            // An empty file is an error here, so callers can read Item(0) without checking Count.
            if (oScans.Count == 0)
            {
                throw new Exception(string.Format("The mcc- file \"{0}\" does not contain data.", p_strFileName));
            }
            return oScans;
        }


        /// <summary>
        /// Gets dose type.
        /// </summary>
        /// <returns></returns>
        public static mimenixDetectorDataTypes GetDetectorDoseType(this ELLETRAScans p_oScans)
        {
            // Null or empty input gives NONE, not an exception.
            if (p_oScans == null || p_oScans.Count < 1)
            {
                return mimenixDetectorDataTypes.None;

            }

            // The unit and mode of the first scan decide first. The rules below apply only when
            // that gives NONE.
            mimenixDetectorDataTypes eDataType = ScansHelper.GetDetectorDoseType(p_oScans.Item(0));
            if (eDataType != mimenixDetectorDataTypes.None)
            {
                return eDataType;
            }

            // The unit converted through the detector array defines is a second chance; CGY means
            // integral and MU means rate.
            switch (DefinesToDetectorArray.GetDetectorUnit(p_oScans.Item(0).MeasUnit))
            {
                case mimenixDetectorUnit.Gray:
                    {
                        return mimenixDetectorDataTypes.Dose;
                    }
                case mimenixDetectorUnit.MonitorUnit:
                    {
                        return mimenixDetectorDataTypes.Doserate;
                    }
                default:
                    {
                        // maybe movie data 
                        if (DefinesToDetectorArray.GetDetectorKey(p_oScans.Item(0).Detector) !=
                            mimenixDetectorKey.Linac)
                        {
                            // Only linac-detector data goes on to the task and movie rules; all
                            // others stay NONE.
                            return eDataType;
                        }
                        // Outside movie mode the task name must match exactly. A substring such as
                        // "DOSE" inside "DOSERATE" does not count.
                        if (!p_oScans.GetIsMovie())
                        {
                            if (p_oScans.Item(0).Task == ScansHelper.INTEGMEASTASKNAME)
                            {
                                return mimenixDetectorDataTypes.Dose;
                            }
                            else if (p_oScans.Item(0).Task == ScansHelper.RATEMEASTASKNAME)
                            {
                                return mimenixDetectorDataTypes.Doserate;
                            }
                            else
                            {
                                return mimenixDetectorDataTypes.None;
                            }
                        }
                        // distinguish Linac 0/x Hz
                        if (p_oScans.Count < 2)
                        {
                            return eDataType;
                        }
                        // on x Hz Linac second movie measTime is normally lower than 0.5 s then to the first one
                        if ((eDataType == mimenixDetectorDataTypes.None) &&
                            (p_oScans.Item(0).Detector == mimenixDetector.mimenixDetector_Linac))
                        {
                            // need that because of rounding problems MeasTime is stored in xml file with 0.1 accurracy
                            return (p_oScans.Item(1).MeasTime > (p_oScans.Item(0).MeasTime + 0.5f)) ? mimenixDetectorDataTypes.Dose : mimenixDetectorDataTypes.Doserate;
                        }
                        return mimenixDetectorDataTypes.None;
                    }
            }

        }

        /// <summary>
        /// Classifies meas mode of p_oScan.
        /// </summary>
        /// <param name="p_oScan">Scan to process.</param>
        /// <returns></returns>
        internal static mimenixDetectorDataTypes GetDetectorDoseType(ELLETRAScan p_oScan)
        {
            // Known units decide directly. Percent is decided by the meas mode, and anything left
            // over falls through to the task name.
            switch (p_oScan.MeasUnit)
            {
                case mimenixMeasUnit.mimenixMeasUnit_cGy:
                case mimenixMeasUnit.mimenixMeasUnit_MGy:
                case mimenixMeasUnit.mimenixMeasUnit_Gy:
                case mimenixMeasUnit.mimenixMeasUnit_Imp:
                    {
                        return mimenixDetectorDataTypes.Dose;
                    }
                case mimenixMeasUnit.mimenixMeasUnit_MU:
                // Counted as a rate unit even though such files can hold integral profiles.
                case mimenixMeasUnit.mimenixMeasUnit_cGyPmU: //This is often set for Water-MLC integral dose profiles.
                case mimenixMeasUnit.mimenixMeasUnit_cGypMin:
                case mimenixMeasUnit.mimenixMeasUnit_GyPd:
                case mimenixMeasUnit.mimenixMeasUnit_GyPw:
                case mimenixMeasUnit.mimenixMeasUnit_MGyPd:
                case mimenixMeasUnit.mimenixMeasUnit_MGyPw:
                    {
                        return mimenixDetectorDataTypes.Doserate;
                    }
                case mimenixMeasUnit.mimenixMeasUnit_Percent:
                    {
                        switch (p_oScan.MeasMode)
                        {
                            case mimenixMeasMode.mimenixMeasMode_Interval:
                                {
                                    return mimenixDetectorDataTypes.Dose;
                                }
                            case mimenixMeasMode.mimenixMeasMode_DoseRate:
                                {
                                    return mimenixDetectorDataTypes.Doserate;
                                }
                            default:
                                {
                                    break;
                                }
                        }
                        // Percent with a mode other than Interval or DoseRate falls through to the
                        // task name check below.
                        break;
                    }
            }
            switch (ScanHelper.GetMeasModuleMeasMode(p_oScan.Task, p_oScan.MeasUnit))
            {
                case eMeasModuleMeasMode.DOSERATE:
                // Startup is saved as dose-rate data, so this returns RATE and cannot tell startup
                // apart from normal rate data.
                case eMeasModuleMeasMode.STARTUP:
                    return mimenixDetectorDataTypes.Doserate;

                case eMeasModuleMeasMode.DOSE:
                    return mimenixDetectorDataTypes.Dose;

                default:
                    return mimenixDetectorDataTypes.None;
            }

        }


        /// <summary>
        /// Saves a dose profile from data in Scans schema format.
        /// </summary>
        /// <param name="p_oDetectorArrayData">The dose profile data object.</param>
        /// <param name="p_eDetectorDataTypes">Needs to be specified because measured data object not knows between integral and rate data.</param>
        /// <param name="p_oAccelerator">Accelerator settings object to convert under object model defined linac representation.</param>
        /// <param name="p_strProductName"> The product name of the PC_control software family.</param>
        /// <param name="p_strProductVersion">The version number of the PC_control software
        /// streamed as Major.Minor.Build.Revision. The version is used as reference by
        /// analysis SW to reflect certain data structure changes introduced with specific versions.</param>
        /// <param name="p_oInclinometerConfig">Inclinometer to relate profile data to.</param>
        /// <param name="p_eMeasPreset">Relates profile data to a measurement type.</param>
        /// <param name="p_eNativeMeasMode">Relates profile data to a measurement mode.</param>
        /// <param name="p_strInterpolatedFrames">Frames interpolated in movie mode in format definid by scanning schema.
        /// Only relevant for fast mode profile data.</param>
        /// <param name="p_strDetectorSerialNumber">The serial number of the measuring detector.</param>
        /// <param name="p_strInterfaceSerialNumber">The serial number of the interface used.</param>
        /// <param name="p_strCalibrationFileName">File name od calibrationdata used.</param>
        /// <param name="p_oCorrections2">Corrections settings to transfom data under.</param>
        /// <param name="p_bIsRuCorrected">Indicates is we are processing data corrected by angle information.</param>
        /// <param name="p_bIsSawToothCorrected">Information about correction state of saw tooth correction.</param>
        /// <param name="p_dScanDepth">Depth in mm device above isocenter in beam direction defined by linac gantry rotation.</param>
        /// <param name="p_strFileName">File name used for saving.</param>
        /// <param name="p_bIsStartup">Indicates wether the data represent a startup measurement. <see cref="GetDetectorDoseType"/> would not distinguish between startup and standard dose rates measurements.<see cref="GetDetectorMeasType"/> would call no evaluation.</param>
        /// <param name="p_bIsLa48LinearityCorrected">True if la 48 linearity correction was applied.</param>
        public static void SaveAsMcc(IDetectorArrayData p_oDetectorArrayData,
                                     mimenixDetectorDataTypes p_eDetectorDataTypes,
                                     IAccelerator p_oAccelerator,
                                     string p_strProductName,
                                     Version p_strProductVersion,
                                     IInclinometerConfigImmutable2 p_oInclinometerConfig,
                                     mimenixDetectorMeasPreset p_eMeasPreset,
                                     eMeasModuleMeasMode p_eNativeMeasMode,
                                     string p_strInterpolatedFrames,
                                     string p_strDetectorSerialNumber,
                                     string p_strInterfaceSerialNumber,
                                     string p_strCalibrationFileName,
                                     ICorrections4 p_oCorrections2,
                                     bool p_bIsRuCorrected,
                                     SawToothCorrected p_bIsSawToothCorrected,
                                     double p_dScanDepth,
                                     string p_strFileName,
                                     bool p_bIsStartup = false,
                                     bool p_bIsLa48LinearityCorrected = false)
        {
            // The data object is read before anything else, so a null is rejected here with no
            // file written.
            if (p_oDetectorArrayData == null)
            {
                throw new ArgumentNullException();
            }
            //Get deactivated chamber number
            string strDeactivatedChamber = string.Empty;
            // Builds a ';'-separated list with no trailing separator. For example, chambers 1, 2
            // and 3 give "1;2;3", and none give an empty string.
            foreach (int nDeactivatedChamber in p_oDetectorArrayData.DeactivatedChambers)
            {
                strDeactivatedChamber += string.Format((strDeactivatedChamber.Length > 0 ? ";{0}" : "{0}"), nDeactivatedChamber);
            }

            float fGantryAngle = 0f;
            // The inclinometer angle is used only when an angle device is in use; otherwise the
            // gantry angle comes from the accelerator settings.
            if (AngleDeviceInfo.IsAngleDetectionDeviceUsed(p_oDetectorArrayData.Inclinometer))
            {//RU corrected with inclinometer information or used as main angle device data. Expect inclinometer angle information.
                fGantryAngle = p_oDetectorArrayData.GantryAngle;
            }
            else
            {//Not corrected with inclinometer information
                fGantryAngle = p_oAccelerator.GantryAngle;
            }
          
            // p_oInclinometerConfig and p_oAccelerator are used without a null check.
            SaveAsMcc(p_oDetectorArrayData.GetProfilesData(p_eDetectorDataTypes),
                      p_oDetectorArrayData.MeasDuration,
                      p_oDetectorArrayData.IntervalTime,
                      p_oDetectorArrayData.MeasDateTime,
                      DetectorArrayToDefines.GetScanDevice(p_oDetectorArrayData.DetectorKey, InterfacesToDetectorArrayInterfaces.GetDetectorInclinometer(p_oInclinometerConfig.Inclinometer)),
                      DetectorArrayToDefines.GetAccessories(AngleDeviceInfo.IsInclinometerUsed(p_oDetectorArrayData.Inclinometer)),
                      DetectorArrayToDefines.GetDetector(p_oDetectorArrayData.DetectorKey),
                      DetectorArrayToDefines.GetElectrometer(p_oDetectorArrayData.Electrometer),
                      p_oAccelerator,
                      p_strProductName,
                      p_strProductVersion,
                      p_oInclinometerConfig.GantryUpRightPosition,
                      p_oInclinometerConfig.GantryRotation,
                      p_oInclinometerConfig.RURotationDirection,
                      p_oInclinometerConfig.InclinometerMounting,
                      fGantryAngle,
                      p_eMeasPreset,
                      p_eNativeMeasMode,
                      strDeactivatedChamber,
                      p_strInterpolatedFrames,
                      p_strDetectorSerialNumber,
                      p_strInterfaceSerialNumber,
                      p_strCalibrationFileName,
                      p_oCorrections2,
                      p_bIsRuCorrected,
                      p_bIsLa48LinearityCorrected,
                      p_bIsSawToothCorrected,
                      p_bIsStartup,
                      p_dScanDepth,
                      p_strFileName);
        }


        /// <summary>
        /// Saves profile data in mcc file.
        /// </summary>
        /// <param name="p_oProfilesData">Profile data to save.</param>
        /// <param name="p_fMeasDuration">The duration of the all measurements saved in p_oProfilesData.</param>
        /// <param name="p_fIntervalTime">Interval between subsequent profiles.</param>
        /// <param name="p_fMeasDataTime">Date of measurements.</param>
        /// <param name="p_eScanDevice">Name of dose profile measuring device.</param>
        /// <param name="p_eAccessories">Additional accessories used - Inclinometer.</param>
        /// <param name="p_eDetector">Identifier of detector type.</param>
        /// <param name="p_eElectrometer">Electrometer to measure with.</param>
        /// <param name="p_oAccelerator">Accelerator configuration object under linac defined by scan data schema.</param>
        /// <param name="p_strProductName">The product name of the PC_control software.</param>
        /// <param name="p_strProductVersion">The version number of the PC_control software.</param>
        /// <param name="p_eGantryUpRightPosition">Wether to use up left or right RU position data to create GantryUpRightPosition xml tag.</param>
        /// <param name="p_eGantryRotation">Wether gantry rotation does take place counter clock wise (ccw) or clock wise (cw).</param>
        /// <param name="p_eRotationDirection">Direction of inclinometer mounting plate rotation.</param>
        /// <param name="p_fGantryAngle">Angle of gantry</param>
        /// <param name="p_eMeasPreset">Preset used to measure profile.</param>
        /// <param name="p_eNativeMeasMode">Wether measeurement has been started with dose rate or dose preset.</param>
        /// <param name="p_strDeactivatedChambers">List of deactivated chamber besides 30 (inner ion chamber - used by trouble shooting tools). Recommended separator ';' eg. 1;2;3.</param>
        /// <param name="p_strInterpolatedFrames">Interpolated frames; all empty if movie mode is disabled</param>
        /// <param name="p_strDetectorSerialNumber">Serial number of detector.</param>
        /// <param name="p_strInterfaceSerialNumber">Serial number of com interface.</param>
        /// <param name="p_strCalibrationFileName">Name of calibration file used.</param>
        /// <param name="p_oCorrections2">Corretions used.</param>
        /// <param name="p_bIsRuCorrected">True if device was RU corrected in PC_control.</param>
        /// <param name="p_bIsLa48LinearityCorrected">True if la 48 linearity correction was applied.</param>
        /// <param name="p_bIsSawToothCorrected">Determines wether saw tooth correction was applied, applied not needed, because of perfect matching or not applied.</param>
        /// <param name="p_bIsStartup">Indicates wether the data represent a startup measurement. <see cref="GetDetectorDoseType"/> would not distinguish between startup and standard dose rates measurements. <see cref="GetDetectorMeasType"/> would call no evaluation.</param>
        /// <param name="p_dScanDepth">Depth defined by p_fGantryAngle and p_oProfilesData.Direction above isocenter in mm.</param>
        /// <param name="p_strFileName">File name used for saving.</param>
        public static void SaveAsMcc(IProfilesData p_oProfilesData,
                                         float p_fMeasDuration,
                                         float p_fIntervalTime,
                                         DateTime p_fMeasDataTime,
                                         mimenixScanDevice p_eScanDevice,
                                         mimenixAccessories p_eAccessories,
                                         mimenixDetector p_eDetector,
                                         mimenixElectrometer p_eElectrometer,
                                         IAccelerator p_oAccelerator,
                                         string p_strProductName,
                                         Version p_strProductVersion,
                                         mimenixGantryUpRightPosition p_eGantryUpRightPosition,
                                         mimenixGantryRotation p_eGantryRotation,
                                         mimenixRURotationDirection p_eRotationDirection,
                                         mimenixInclinometerMounting p_eInclinometerMounting,
                                         float p_fGantryAngle,
                                         mimenixDetectorMeasPreset p_eMeasPreset,
                                         eMeasModuleMeasMode p_eNativeMeasMode,
                                         string p_strDeactivatedChambers,
                                         string p_strInterpolatedFrames,
                                         string p_strDetectorSerialNumber,
                                         string p_strInterfaceSerialNumber,
                                         string p_strCalibrationFileName,
                                         ICorrections4 p_oCorrections2,
                                         bool p_bIsRuCorrected,
                                         bool p_bIsLa48LinearityCorrected,
                                         SawToothCorrected p_bIsSawToothCorrected,
                                         bool p_bIsStartup,
                                         double p_dScanDepth,
                                         string p_strFileName)
        {
            // Scans are built in memory first and written only once every profile has been
            // converted, so a null profile throws before any file is touched.
            MIMENIXScans oMIMENIXScans = new MIMENIXScans();
            oMIMENIXScans.Password = "YOUR_SCANS_PASSWORD";
            CreateScansFromData(p_oProfilesData.GetEnumerator(),
                                         p_fMeasDuration,
                                         p_fIntervalTime,
                                         p_fMeasDataTime,
                                         p_eScanDevice,
                                         p_eAccessories,
                                         p_eDetector,
                                         p_eElectrometer,
                                         p_oAccelerator,
                                         p_strProductName,
                                         p_strProductVersion,
                                         p_eGantryUpRightPosition,
                                         p_eGantryRotation,
                                         p_eRotationDirection,
                                         p_eInclinometerMounting,
                                         p_fGantryAngle,
                                         p_eMeasPreset,
                                         p_eNativeMeasMode,
                                         p_strDeactivatedChambers,
                                         p_strInterpolatedFrames,
                                         p_strDetectorSerialNumber,
                                         p_strInterfaceSerialNumber,
                                         p_strCalibrationFileName,
                                         p_oCorrections2,
                                         p_bIsRuCorrected,
                                         p_bIsLa48LinearityCorrected,
                                         p_bIsSawToothCorrected,
                                         p_bIsStartup,
                                         p_dScanDepth,
                                         oMIMENIXScans);            
            // This overload always overwrites the target file.
            SaveAsMcc(oMIMENIXScans, p_strFileName);
        }

        /// <param name="p_oProfilesData">Enumerator for profile data to create scans from.</param>
        /// <param name="p_fMeasDuration">Meas duration in seconds.</param>
        /// <param name="p_fIntervalTime">Interval time between profiles data in seconds.</param>
        /// <param name="p_dMeasDateTime">Date of measurements.</param>
        /// <param name="p_eScanDevice">The device information for the mcc file.</param>
        /// <param name="p_eAccessories">Accessories.</param>
        /// <param name="p_eDetector">The detector information for the mcc file.</param>
        /// <param name="p_eElectrometer">The electrometer information for the mcc file.</param>
        /// <param name="p_oAccelerator"> The accelerator information for the mcc file.</param>
        /// <param name="p_strProductName"> The product name of the PC_control software family.</param>
        /// <param name="p_strProductVersion">The version number of the PC_control software
        /// streamed as Major.Minor.Build.Revision. The version is used as reference by
        /// analysis SW to reflect certain data structure changes introduced with specific versions.</param>
        /// <param name="p_eGantryUpRightPosition">Gantry up right position defined in rect or rear.</param>
        /// <param name="p_eGantryRotation">Information about gantry rotation ccw or cw.</param>
        /// <param name="p_eRotationDirection">Information about inclinometer mounting plate rotation direction.</param>
        /// <param name="p_eInclinometerMounting">Information about inclinometer mounting plate position.</param>
        /// <param name="p_fGantryAngle">Gantry angle.</param>
        /// <param name="p_eMeasPreset">Information about preset used for measurements.</param>
        /// <param name="p_eNativeMeasMode">Interval or rate measurements.</param>
        /// <param name="p_strDeactivatedChambers">Chambers not being assembled exceeding and including 30.</param>
        /// <param name="p_strInterpolatedFrames">Frames interpolated in movie mode in format definid by scanning schema. Only relevant for fast mode profile data.</param>
        /// <param name="p_strDetectorSerialNumber">Detector serial number.</param>
        /// <param name="p_strInterfaceSerialNumber">The serial number of the device interface.</param>
        /// <param name="p_strCalibrationFileName">The file name of internal calibration file.</param>
        /// <param name="p_oCorrections2">Information about corrections applied.</param>
        /// <param name="p_bIsRuCorrected">True if you want to save this data as primary.</param>
        /// <param name="p_dScanDepth">Depth in mm device above isocenter in beam direction defined by linac gantry rotation.</param>
        private static void CreateScansFromData(IEnumerator<IProfileData> p_oProfilesData,
                                                float p_fMeasDuration,
                                                float p_fIntervalTime,
                                                DateTime p_fMeasDataTime,
                                                mimenixScanDevice p_eScanDevice,
                                                mimenixAccessories p_eAccessories,
                                                mimenixDetector p_eDetector,
                                                mimenixElectrometer p_eElectrometer,
                                                IAccelerator p_oAccelerator,
                                                string p_strProductName,
                                                Version p_strProductVersion,
                                                mimenixGantryUpRightPosition p_eGantryUpRightPosition,
                                                mimenixGantryRotation p_eGantryRotation,
                                                mimenixRURotationDirection p_eRotationDirection,
                                                mimenixInclinometerMounting p_eInclinometerMounting,
                                                float p_fGantryAngle,
                                                mimenixDetectorMeasPreset p_eMeasPreset,
                                                eMeasModuleMeasMode p_eNativeMeasMode,
                                                string p_strDeactivatedChambers,
                                                string p_strInterpolatedFrames,
                                                string p_strDetectorSerialNumber,
                                                string p_strInterfaceSerialNumber,
                                                string p_strCalibrationFileName,
                                                ICorrections4 p_oCorrections2,
                                                bool p_bIsRuCorrected,
                                                bool p_bIsLa48LinearityCorrected,
                                                SawToothCorrected p_bIsSawToothCorrected,
                                                bool p_bIsStartup,
                                                double p_dScanDepth,
                                                ELLETRAScans p_oScans)
        {
            // Profiles are added in enumeration order, which becomes the scan order in the file
            // that the movie and rate checks later rely on.
            while (p_oProfilesData.MoveNext())
            {
                IProfileData oProfileData = p_oProfilesData.Current;
                // A null profile stops the whole conversion; scans already added stay in p_oScans.
                if (oProfileData == null)
                {
                    throw new ArgumentException("Can not create scan form profile. Member Current of profile data object is null.");
                }
                #region Create Scan object for profile
                ELLETRAScan oScan;

                // Direction and offset come from each profile, while every other setting is shared
                // by all scans.
                oScan = ScanHelper.CreateScanFromProfile(oProfileData,
                                                        p_fMeasDuration,
                                                        p_fIntervalTime,
                                                        p_fMeasDataTime,
                                                        p_eScanDevice,
                                                        p_eAccessories,
                                                        p_eDetector,
                                                        p_eElectrometer,
                                                        p_eMeasPreset,
                                                        p_eNativeMeasMode,
                                                        oProfileData.Direction,
                                                        oProfileData.Offset,
                                                        p_strDeactivatedChambers,
                                                        p_strInterpolatedFrames,
                                                        p_strDetectorSerialNumber,
                                                        p_strInterfaceSerialNumber,
                                                        p_strCalibrationFileName,
                                                        p_oCorrections2,
                                                        p_oAccelerator,
                                                        p_bIsRuCorrected,
                                                        p_bIsLa48LinearityCorrected,
                                                        MeasDataHelper.GetProductNameVersion(p_strProductName, p_strProductVersion),
                                                        p_eGantryUpRightPosition,
                                                        p_eGantryRotation,
                                                        p_eRotationDirection,
                                                        p_eInclinometerMounting,
                                                        p_fGantryAngle,
                                                        p_bIsSawToothCorrected,
                                                        p_bIsStartup,
                                                        p_dScanDepth);
                #endregion
                // The cast needs CreateScanFromProfile to return the library's concrete scan
                // class.
                p_oScans.Add((MIMENIXScan)oScan);
            }
        }


        /// <summary>
        /// Saves startup data in mcc file.
        /// </summary>
        /// <param name="p_oStartupProfileColl">Startup data including multiple profiles see startup measurements to save.</param>
        /// <param name="p_fIntervalTime">Interval between subsequent profiles.</param>
        /// <param name="p_fMeasDataTime">Date of measurements.</param>
        /// <param name="p_eScanDevice">Name of dose profile measuring device.</param>
        /// <param name="p_eAccessories">Used accessories - Inclinometer.</param>
        /// <param name="p_eDetector">Profile data to save.</param>
        /// <param name="p_eElectrometer">Electrometer to measure with.</param>
        /// <param name="p_oAccelerator">Accelerator configuration object under linac defined by scan data schema.</param>
        /// <param name="p_strProductName">The product name of the PC_control software.</param>
        /// <param name="p_oVersion">The version number of the PC_control software.</param>
        /// <param name="p_eGantryUpRightPosition">Wether to use up left or right RU position data to create GantryUpRightPosition xml tag.</param>
        /// <param name="p_eGantryRotation">Wether gantry rotation does take place counter clock wise (ccw) or clock wise (cw).</param>
        /// <param name="p_fGantryAngle">Angle of gantry</param>
        /// <param name="p_eMeasPreset">Preset used to measure profile.</param>
        /// <param name="p_strDeactivatedChamber">List of deactivated chamber besides 30 (inner ion chamber - not measuring it's used by trouble shooting tools). Recommended separator ';' eg. 1;2;3.</param>
        /// <param name="p_strInterpolatedFrames">Interpolated frames; all empty if movie mode is dissabled</param>
        /// <param name="p_strDetectorSerialNumber">Serial number of detector.</param>
        /// <param name="p_strInterfaceSerialNumber">Serial number of com interface.</param>
        /// <param name="p_strCalibrationFileName">Name of calibration file used.</param>
        /// <param name="p_oProperties">Determines startup mode in older file formats.</param>
        /// <param name="p_oCorrections2">Corretions used.</param>
        /// <param name="p_bIsRuCorrected">True if device was RU corrected in PC_control.</param>
        /// <param name="p_bIsLa48LinearityCorrected">True if la 48 linearity correction was applied.</param>
        /// <param name="p_bIsSawToothCorrected">Determines wether saw tooth correction was applied, applied not needed, because of perfect matching or not applied.</param>
        /// <param name="p_dScanDepth">Depth defined by p_fGantryAngle and p_oProfilesData.Direction above isocenter in mm.</param>
        /// <param name="p_strFileName">File name used for saving.</param>
        public static void SaveAsMcc(IDetectorArrayDataColl p_oStartupProfileColl,
                                        float p_fMeasDuration,
                                        float p_fIntervalTime,
                                        DateTime p_fMeasDataTime,
                                        mimenixScanDevice p_eScanDevice,
                                        mimenixAccessories p_eAccessories,
                                        mimenixDetector p_eDetector,
                                        mimenixElectrometer p_eElectrometer,
                                        IAccelerator p_oAccelerator,
                                        string p_strProductName,
                                        Version p_oVersion,
                                        mimenixGantryUpRightPosition p_eGantryUpRightPosition,
                                        mimenixGantryRotation p_eGantryRotation,
                                        float p_fGantryAngle,
                                        mimenixDetectorMeasPreset p_eMeasPreset,
                                        string p_strDeactivatedChamber,
                                        string p_strInterpolatedFrames,
                                        string p_strDetectorSerialNumber,
                                        string p_strInterfaceSerialNumber,
                                        string p_strCalibrationFileName,
                                        IProperties p_oProperties,
                                        ICorrections4 p_oCorrections2,
                                        bool p_bIsRuCorrected,
                                        bool p_bIsLa48LinearityCorrected,
                                        SawToothCorrected p_bIsSawToothCorrected,
                                        double p_dScanDepth,
                                        string p_strFileName)
        {
            MIMENIXScans oMIMENIXScans = new MIMENIXScans();
            oMIMENIXScans.Password = "YOUR_SCANS_PASSWORD";

            // Each startup measurement uses its own MeasDuration but shares one interval time and
            // one date.
            foreach (IDetectorArrayData p_oStartup in p_oStartupProfileColl)
            {
                List<IProfileData> oStartupProfileList = new List<IProfileData>();
                // Startup profiles are always taken as rate data.
                foreach (IProfileData oStartupProfile in p_oStartup.GetProfilesData(mimenixDetectorDataTypes.Doserate))
                {
                    oStartupProfileList.Add(oStartupProfile);
                }
                // Every startup is built into its own temporary scans object and then moved into
                // the common one, so a failure partway leaves no file written.
                MIMENIXScans oStartupProfile2Scans = new MIMENIXScans();
                oStartupProfile2Scans.Password = "YOUR_SCANS_PASSWORD";
                CreateScansFromData(oStartupProfileList.GetEnumerator(),
                                             p_oStartup.MeasDuration,
                                             p_fIntervalTime,
                                             p_fMeasDataTime,
                                             p_eScanDevice,
                                             p_eAccessories,
                                             p_eDetector,
                                             p_eElectrometer,
                                             p_oAccelerator,
                                             p_strProductName,
                                             p_oVersion,
                                             p_eGantryUpRightPosition,
                                             p_eGantryRotation,
                                             mimenixRURotationDirection.mimenixRURotationDirection_UNKNOWN,
                                             mimenixInclinometerMounting.mimenixInclinometerMounting_UNKNOWN,
                                             p_fGantryAngle,
                                             p_eMeasPreset,
                                             eMeasModuleMeasMode.STARTUP,
                                             p_strDeactivatedChamber,
                                             p_strInterpolatedFrames,
                                             p_strDetectorSerialNumber,
                                             p_strInterfaceSerialNumber,
                                             p_strCalibrationFileName,
                                             p_oCorrections2,
                                             p_bIsRuCorrected,
                                             p_bIsLa48LinearityCorrected,
                                             p_bIsSawToothCorrected,
                                             true,
                                             p_dScanDepth,
                                             oStartupProfile2Scans);
                // The scans are appended in collection order, so the file lists the startups one
                // after another.
                foreach (MIMENIXScan oScan in oStartupProfile2Scans)
                {
                    oMIMENIXScans.Add(oScan);
                }
            }
            SaveAsMcc(oMIMENIXScans, p_strFileName);
        }
        #endregion
    }
}
