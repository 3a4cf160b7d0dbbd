/*
 * Converts between detector-array profiles and scan objects in both directions: it copies profile
 * points into a scan, writes measurement, accelerator, orientation and correction metadata onto
 * it, and reads such metadata back as detector-side values. CreateScanFromProfile and
 * GetProfileAsMIMENIXScan both start from GetProfileDataAsMIMENIXScan, then hand the scan to
 * SaveParameters, which calls SaveParametersAccelerator, SaveOrientationAndOffset and
 * SaveCorrections in turn. Several getters read back what these writers store:
 * GetMeasModuleMeasMode parses the Task string, GetTimeFromGroupname parses the Groupname, and
 * GetDetectorProfileType and GetOffset reverse the orientation mapping. ProcssBeforeAnalyze and
 * ProcssAfterAnalyze are meant to bracket an analysis, with the caller carrying the saved offsets
 * from the first call to the second.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

using MIMENIX.Device.DetectorArray;
using MIMENIX.Framework;
using MIMENIX.Framework.Conversion;
using MIMENIX.Framework.MeasData;
using MIMENIX.Interfaces;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Scans.Adapter
{
    public static class ScanHelper
    {
        /// <summary>
        /// Maps a measurement mode to the kind of detector data it yields: DOSERATE and STARTUP
        /// both give Doserate, DOSE gives Dose, and every other mode falls through to None.
        /// </summary>
        public static mimenixDetectorDataTypes GetDoseType(this eMeasModuleMeasMode p_oMeasMode)
        {
            switch (p_oMeasMode)
            {
                case eMeasModuleMeasMode.DOSERATE:
                case eMeasModuleMeasMode.STARTUP:
                    return mimenixDetectorDataTypes.Doserate;

                case eMeasModuleMeasMode.DOSE:
                    return mimenixDetectorDataTypes.Dose;
            }
            return mimenixDetectorDataTypes.None;
        }


        /// <summary>
        /// Fills a scan with one point per profile point, reusing p_cScanRet when possible. A new
        /// scan is created whenever either argument is null, so a non-null p_cScanRet is ignored if
        /// the profile is null. If the scan already holds exactly as many points as the profile,
        /// those points are overwritten in place; otherwise all points are removed and fresh ones
        /// appended. For example, a scan with 5 points and a profile of 7 is cleared and gets 7 new
        /// points, while a scan with 7 points keeps its point objects.
        /// </summary>
        public static MIMENIXScansLib59.ELLETRAScan GetProfileDataAsMIMENIXScan(MIMENIX.Device.DetectorArray.IProfileData p_cProfile, MIMENIXScansLib59.ELLETRAScan p_cScanRet)
        {
            int profileCount = 0;

            // Starts as true only when a new scan must be built; it is also forced true below when
            // the existing point count does not match.
            bool bIsAdd = ((p_cProfile == null) || (p_cScanRet == null));

            if (p_cProfile != null)
            {
                profileCount = p_cProfile.Count;
            }

            MIMENIXScansLib59.ELLETRAScan scan = bIsAdd ? new MIMENIXScansLib59.MIMENIXScanClass() : p_cScanRet;

            MIMENIXScansLib59.ELLETRAPoints scanPoints = scan.Points;

            // An empty or null profile leaves the returned scan with no points at all, clearing
            // any it had.
            if (profileCount == 0)
            {
                if (scanPoints.Count > 0)
                {
                    scanPoints.RemoveAll();
                }

                return scan;
            }

            // A count mismatch cannot be patched point by point, so the list is rebuilt from
            // scratch and every point is appended.
            if (scanPoints.Count != profileCount)
            {
                if (scanPoints.Count > 0)
                {
                    scanPoints.RemoveAll();
                }

                bIsAdd = true;
            }

            if (p_cProfile == null)
            {
                throw new Exception("Can not get copy scan object from profile object. profile object is empty.");
            }
            for (int i = 0; i < profileCount; i++)
            {
                MIMENIX.Device.DetectorArray.IPointData profilePoint = p_cProfile[i];

                // In add mode a new point object is created; otherwise the existing point at the
                // same index is reused, which relies on the counts matching.
                MIMENIXScansLib59.MIMENIXPoint scanPoint = bIsAdd ? new MIMENIXScansLib59.MIMENIXPointClass() : scanPoints.Item(i);

                PointHelper.CopyPoint(profilePoint, scanPoint);

                if (bIsAdd)
                {
                    scanPoints.Add(scanPoint);
                }
            }

            return scan;
        }

        #region Saving
        /// <summary>
        /// Replaces the scan's whole Correction array with the codes for the set flags, in the
        /// order smoothed, RU-corrected, LA48 linearity; with all three false the scan gets an
        /// empty array. p_bIsDetectorLa48 does not add a code here and is only passed on to the
        /// corrections serializer.
        /// </summary>
        public static void SaveCorrections(MIMENIXScansLib59.ELLETRAScan p_cScan, ICorrections4 p_cCorrections, bool p_bSmoothed, bool p_bIsRUCorrected, bool p_bIsDetectorLa48, bool p_bIsLa48LinearityCorrected)
        {
            List<short> correctionList = new List<short>();
            if (p_bSmoothed)
            {
                correctionList.Add((short)mimenixScanCorrection.eScanSmoothed);
            }
            if (p_bIsRUCorrected)
            {
                correctionList.Add((short)mimenixScanCorrection.eScanRUCorrected);
            }
            if (p_bIsLa48LinearityCorrected)
            {
                correctionList.Add((short)mimenixScanCorrection.eScanLinearityLA48);
            }

            p_cScan.Correction = correctionList.ToArray();

            CorrectionsHelper.Serialize(p_cCorrections, p_bIsDetectorLa48, p_cScan);
        }

        /// <summary>
        /// Returns without touching the scan if either argument is null; otherwise reads direction
        /// and offset from the profile.
        /// </summary>
        public static void SaveOrientationAndOffset(MIMENIXScansLib59.ELLETRAScan p_cScan, MIMENIX.Device.DetectorArray.IProfileData p_cProfile)
        {
            if (p_cScan == null || p_cProfile == null)
            {
                return;
            }

            SaveOrientationAndOffset(p_cScan, p_cProfile.Direction, p_cProfile.Offset);
        }

        /// <summary>
        /// Writes curve type, axis directions, profile type, angle and diagonal derived from the
        /// detector direction, then stores the offset. TG stores it as in-plane off-axis, while LR
        /// and both diagonals store it as cross-plane off-axis; any other direction, such as None,
        /// stores no offset. GetDetectorProfileType and GetOffset read these fields back.
        /// </summary>
        public static void SaveOrientationAndOffset(MIMENIXScansLib59.ELLETRAScan p_cScan, MIMENIX.Device.DetectorArray.mimenixDetectorProfileDirections p_eProfileType, float p_fOffset)
        {
            #region local
            mimenixCurveType curveType;
            mimenixCrossplaneAxisDir crossplaneAxisDir;
            mimenixInplaneAxisDir inplaneAxisDir;
            mimenixProfileType profileType;
            mimenixScanDiagonal scanDiagonal;
            float angle;
            #endregion

            DetectorArrayToDefines.GetProfileType(p_eProfileType, out curveType, out crossplaneAxisDir, out inplaneAxisDir, out profileType, out scanDiagonal, out angle);

            p_cScan.CurveType = curveType;
            p_cScan.CrossplaneAxisDirection = crossplaneAxisDir;
            p_cScan.InplaneAxisDirection = inplaneAxisDir;
            p_cScan.ProfileType = profileType;
            p_cScan.SetAngleAndDiagonal(angle, scanDiagonal);
            switch (p_eProfileType)
            {
                case mimenixDetectorProfileDirections.TG:
                    {
                        p_cScan.ScanOffaxisInplane = p_fOffset;
                        break;
                    }
                case mimenixDetectorProfileDirections.LR:
                    {
                        p_cScan.ScanOffaxisCrossplane = p_fOffset;
                        break;
                    }
                case mimenixDetectorProfileDirections.TL_GR:
                    {
                        p_cScan.ScanOffaxisCrossplane = p_fOffset;
                        break;
                    }
                case mimenixDetectorProfileDirections.TR_GL:
                    {
                        p_cScan.ScanOffaxisCrossplane = p_fOffset;
                        break;
                    }
            }
        }
        #endregion

        #region overloads

        /// <remarks>
        /// Value will be <paramref name="p_strName"/> will be string.Empty and<paramref name="p_strVersion"/> will be string.Empty,
        /// if p_strProductNameVersion does not match expected pattern PRODUCT NAME VERSION NUMBER (e.g HALCYON 1.0.0).
        /// Instead <paramref name="p_strName"/> will hold p_strProductNameVersion if p_strProductNameVersion was valid.
        /// </remarks>
        public static void SetProductNameAndVersion(string p_strProductNameVersion, out string p_strName, out string p_strVersion)
        {
            // Splits on single spaces only, so a double space produces an empty part and counts as
            // an extra part.
            string[] tParts = p_strProductNameVersion.Split(new[] { ' ' });
            // Examples: "HALCYON 1.0.0" gives name HALCYON and version 1.0.0; "HALCYON" gives name
            // HALCYON and empty version; "1.0.0" or "A B C" give empty name and version.
            if (tParts.Length != 2)
            {
                // A single word with no dot is treated as a bare product name; a single word
                // containing a dot looks like a version alone and is rejected.
                if (tParts.Length == 1
                    && p_strProductNameVersion.Contains(".") == false)
                {
                    p_strName = p_strProductNameVersion.Trim();
                }
                else
                {
                    p_strName = string.Empty;
                }

                p_strVersion = string.Empty;
            }
            else
            {
                p_strName = tParts[0].Trim();
                p_strVersion = tParts[1].Trim();
            }
        }

        /// <remarks>
        /// Value will be <paramref name="p_strName"/> will be string.Empty and<paramref name="p_strVersion"/> will be (0.0.0.0),
        /// if p_strProductNameVersion does not match expected pattern PRODUCT NAME VERSION NUMBER (e.g HALCYON 1.0.0).
        /// Instead <paramref name="p_strName"/> will hold p_strProductNameVersion if p_strProductNameVersion was valid.
        /// </remarks>
        [Obsolete("Use MIMENIX.Framework.MeasData.MeasDataHelper.GetProductNameAndVersion instead.")]
        public static void SetProductNameAndVersion(string p_strProductNameVersion, out string p_strName, out Version p_oVersion)
        {
            string strVersion;
            // Reuses the string overload for splitting, then turns its version text into a Version
            // object.
            ScanHelper.SetProductNameAndVersion(p_strProductNameVersion, out p_strName, out strVersion);

            if (string.IsNullOrEmpty(strVersion))
            {
                p_oVersion = new Version(0, 0, 0, 0);
                return;
            }

            try
            {
                p_oVersion = new Version(strVersion);
            }
            catch (Exception)
            {
                p_oVersion = new Version(0, 0, 0, 0);
            }
        }
        #endregion

        #region Getter
        /// <summary>
        /// Throws when the scan is null; otherwise true only when the scan's stored preset maps
        /// back to the MonitorTrigger detector preset.
        /// </summary>
        public static bool GetIsTriggerMode(this MIMENIXScansLib59.ELLETRAScan p_oScan)
        {
            if (p_oScan == null)
            {
                throw new Exception("Can not get information from scan whether scan holds data of trigger meas or not. Object is null.");
            }

            return (DefinesToDetectorArray.GetDetectorMeasPreset(p_oScan.MeasPreset) == mimenixDetectorMeasPreset.MonitorTrigger);
        }

        /// <summary>
        /// Decides startup from the Task string first and the measurement unit second, using the
        /// same rules as GetMeasModuleMeasMode.
        /// </summary>
        public static bool GetIsStartup(this MIMENIXScansLib59.ELLETRAScan p_oScan)
        {
            return eMeasModuleMeasMode.STARTUP == ScanHelper.GetMeasModuleMeasMode(p_oScan.Task, p_oScan.MeasUnit);
        }

        /// <summary>
        /// Checks run in a fixed priority: startup wins over movie, movie over fast, and standard
        /// is the fallback when none apply.
        /// </summary>
        public static mimenixDetectorMeasMode GetDetectorMeasType(this MIMENIXScansLib59.ELLETRAScan p_oScan, bool p_bIsMovie, bool p_bIsFastMode)
        {
            if (GetIsStartup(p_oScan))
            {
                return mimenixDetectorMeasMode.Startup;
            }

            if (p_bIsMovie)
            {
                return mimenixDetectorMeasMode.Movie;
            }

            if (p_bIsFastMode)
            {
                return mimenixDetectorMeasMode.Fast;
            }

            return mimenixDetectorMeasMode.Standard;
        }

        /// <summary>
        /// Throws when the scan is null or its Correction value is not a short array; otherwise
        /// true when any entry equals the RU-corrected code.
        /// </summary>
        public static bool GetIsRUCorrected(MIMENIXScansLib59.ELLETRAScan p_oScan)
        {
            bool isRUCorrected = false;

            if (p_oScan == null)
            {
                throw new Exception("Can not get information whether RotationUnit correction is performed or not. Scans object is null.");
            }

            short[] corrections = p_oScan.Correction as short[];
            if (corrections == null)
            {
                throw new Exception("Can not get information whether RotationUnit correction is performed or not. Scans object is invalid.");
            }
            for (int j = 0; j < corrections.Length; j++)
            {
                if (corrections[j] == (short)mimenixScanCorrection.eScanRUCorrected)
                {
                    isRUCorrected = true;
                }
            }

            return isRUCorrected;
        }

        /// <summary>
        /// Reverses the orientation written by SaveOrientationAndOffset. Each diagonal and profile
        /// type pair accepts only one axis direction; any other combination returns None. For
        /// example, diagonal X with a cross-plane profile and in-plane axis Right gives LR, and
        /// TR_GL and TL_GR can each be reached from two different combinations.
        /// </summary>
        public static mimenixDetectorProfileDirections GetDetectorProfileType(this MIMENIXScansLib59.ELLETRAScan p_oScan)
        {
            mimenixScanDiagonal scanDiagonal = p_oScan.ScanDiagonal;

            switch (scanDiagonal)
            {
                case mimenixScanDiagonal.eMIMENIX_Scan_X:
                    switch (p_oScan.ProfileType)
                    {
                        case mimenixProfileType.eMIMENIX_Profile_Crossplane:
                            if (p_oScan.InplaneAxisDirection != mimenixInplaneAxisDir.eMIMENIX_Inplane_Axis_Right)
                            {
                                return mimenixDetectorProfileDirections.None;
                            }
                            return mimenixDetectorProfileDirections.LR;
                        case mimenixProfileType.eMIMENIX_Profile_Inplane:
                            if (p_oScan.CrossplaneAxisDirection != mimenixCrossplaneAxisDir.eMIMENIX_Crossplane_Axis_Down)
                            {
                                return mimenixDetectorProfileDirections.None;
                            }
                            return mimenixDetectorProfileDirections.TG;
                        default:
                            return mimenixDetectorProfileDirections.None;
                    }
                case mimenixScanDiagonal.eMIMENIX_Scan_DiagonalN_:
                    switch (p_oScan.ProfileType)
                    {
                        case mimenixProfileType.eMIMENIX_Profile_Crossplane:
                            if (p_oScan.InplaneAxisDirection != mimenixInplaneAxisDir.eMIMENIX_Inplane_Axis_Right)
                            {
                                return mimenixDetectorProfileDirections.None;
                            }
                            return mimenixDetectorProfileDirections.TL_GR;
                        case mimenixProfileType.eMIMENIX_Profile_Inplane:
                            if (p_oScan.CrossplaneAxisDirection != mimenixCrossplaneAxisDir.eMIMENIX_Crossplane_Axis_Up)
                            {
                                return mimenixDetectorProfileDirections.None;
                            }
                            return mimenixDetectorProfileDirections.TR_GL;
                        default:
                            return mimenixDetectorProfileDirections.None;
                    }
                case mimenixScanDiagonal.eMIMENIX_Scan_DiagonalP_:
                    switch (p_oScan.ProfileType)
                    {
                        case mimenixProfileType.eMIMENIX_Profile_Crossplane:
                            if (p_oScan.InplaneAxisDirection != mimenixInplaneAxisDir.eMIMENIX_Inplane_Axis_Up)
                            {
                                return mimenixDetectorProfileDirections.None;
                            }
                            return mimenixDetectorProfileDirections.TR_GL;
                        case mimenixProfileType.eMIMENIX_Profile_Inplane:
                            if (p_oScan.CrossplaneAxisDirection != mimenixCrossplaneAxisDir.eMIMENIX_Crossplane_Axis_Up)
                            {
                                return mimenixDetectorProfileDirections.None;
                            }
                            return mimenixDetectorProfileDirections.TL_GR;
                        default:
                            return mimenixDetectorProfileDirections.None;
                    }
            }
            return mimenixDetectorProfileDirections.None;
        }

        /// <summary>
        /// Reads the off-axis value matching the profile type: cross-plane for cross-plane
        /// profiles, in-plane for in-plane ones, and NaN for any other type.
        /// </summary>
        public static float GetOffset(this MIMENIXScansLib59.ELLETRAScan p_oScan)
        {
            switch (p_oScan.ProfileType)
            {
                case MIMENIXDefinesTlb51.mimenixProfileType.eMIMENIX_Profile_Crossplane:
                    return p_oScan.ScanOffaxisCrossplane;
                case MIMENIXDefinesTlb51.mimenixProfileType.eMIMENIX_Profile_Inplane:
                    return p_oScan.ScanOffaxisInplane;
                default:
                    return float.NaN;
            }
        }

        /// <summary>
        /// Finds the first underscore followed by digits, a dot and digits, and converts that
        /// number. For example, "TG_12.5" gives 12.5, while "TG_12" without a decimal part gives
        /// NaN. CreateScanFromProfile writes group names in this form, so this reads back the
        /// measurement duration.
        /// </summary>
        public static float GetTimeFromGroupname(string p_strGroupname)
        {
            Regex oRegEx = new Regex(@"(_)(\d+\.\d+)");
            Match oMatch = oRegEx.Match(p_strGroupname);

            // No match means the group name holds no time.
            if (!oMatch.Success)
            {
                return float.NaN;
            }

            return BaseTypes.ToFloat(oMatch.Groups[2].ToString());
        }

        /// <summary>
        /// Parses task string to eMeasModuleMeasMode. If task can not be handled then device unit will be parsed.
        /// </summary>
        public static eMeasModuleMeasMode GetMeasModuleMeasMode(string p_strTask, MIMENIXDefinesTlb51.mimenixMeasUnit p_eDeviceUnit)
        {
            // DOSERATE must be checked before DOSE because the text DOSERATE contains DOSE as a
            // substring; reversing the order would classify dose-rate tasks as dose.
            if (p_strTask.Contains(eMeasModuleMeasMode.DOSERATE.ToString()))
            {
                return eMeasModuleMeasMode.DOSERATE;
            }

            if (p_strTask.Contains(eMeasModuleMeasMode.DOSE.ToString()))
            {
                return eMeasModuleMeasMode.DOSE;
            }

            if (p_strTask.Contains(eMeasModuleMeasMode.STARTUP.ToString()))
            {
                return eMeasModuleMeasMode.STARTUP;
            }

            // Legacy task names are mapped as well: continuous mode counts as dose rate and
            // interval mode as dose.
            if (p_strTask.Contains(MeasModeOld.MODE_CONTINUOUS.ToString()))
            {
                return eMeasModuleMeasMode.DOSERATE;
            }

            if (p_strTask.Contains(MeasModeOld.MODE_INTERVAL.ToString()))
            {
                return eMeasModuleMeasMode.DOSE;
            }

            // The measurement unit is used only when no known name appears in the task string: a
            // relative unit means dose, per-minute or per-second units mean dose rate, and
            // anything else gives NONE.
            switch (p_eDeviceUnit)
            {
                case MIMENIXDefinesTlb51.mimenixMeasUnit.eMIMENIX_Rel:
                    return eMeasModuleMeasMode.DOSE;
                
                case MIMENIXDefinesTlb51.mimenixMeasUnit.eMIMENIX_Gy_p_min:
                case MIMENIXDefinesTlb51.mimenixMeasUnit.eMIMENIX_Gy_p_sec:
                    return eMeasModuleMeasMode.DOSERATE;

                default:
                    return eMeasModuleMeasMode.NONE;
            }
        }

        /// <summary>
        /// If p_cScan.XCollimatorOffset is set to -10000 then it will be set to 0.0f December 2010: PCC160-49924.
        /// Null as reference for MatrixScan has been revoked in SWD-3519.
        /// This method will be used in association with <see cref="ScanHelper.ProcssAfterAnalyze"/>.
        /// </summary>
        /// <param name="p_cScan">Scan which X-Collimator information will be processed.</param>
        /// <param name="p_fXCollimatorOffset">Init variable to process corresponding param.</param>
        /// <param name="p_fYCollimatorOffset">Init variable to process corresponding param.</param>
        public static void ProcssBeforeAnalyze(MIMENIXScansLib59.ELLETRAScan p_cScan, out float p_fXCollimatorOffset, out float p_fYCollimatorOffset)
        {
            // The original values are passed out unchanged, so the caller can give them to
            // ProcssAfterAnalyze, which writes them back after analysis.
            p_fXCollimatorOffset = p_cScan.XCollimatorOffset;
            p_fYCollimatorOffset = p_cScan.YCollimatorOffset;

            // The tolerance of float.Epsilon makes this an exact-equality test in practice; only a
            // value of exactly -10000 is replaced with 0.
            if (Math.Abs(p_fXCollimatorOffset - -10000f) <= float.Epsilon)
            {
                p_cScan.XCollimatorOffset = 0.0f;
            }

            if (Math.Abs(p_fYCollimatorOffset - -10000f) <= float.Epsilon)
            {
                p_cScan.YCollimatorOffset = 0.0f;
            }
        }

        /// <summary>
        /// If p_cScan.XCollimatorOffset is set to mimenixCollimatorOffset.CollimatorOffsetInvalidValue before analysis/>
        /// then it will be reseted to mimenixCollimatorOffset.CollimatorOffsetInvalidValue</>. If p_cScan.XCollimatorOffset
        /// was not set to mimenixCollimatorOffset.CollimatorOffsetInvalidValue if will not be changed.
        /// December 2010: PCC160-49924.
        /// The setter is required, because during analassociation the collimator position will be added ("add_xray_offset")
        /// to the collimator offset. If this function would not take place, MatrixScan would lose the possibility to
        /// differ that the analysis should not take an external reference but the beam axis.
        /// Null as reference for MatrixScan has been revoked in SWD-3519.
        /// This method will be used in association with <see cref="ScanHelper.ProcssBeforeAnalyze"/>.
        /// </summary>
        public static void ProcssAfterAnalyze(MIMENIXScansLib59.ELLETRAScan p_cScan, float p_fXCollimatorOffset, float p_fYCollimatorOffset)
        {
            //reset collimator offset
            p_cScan.XCollimatorOffset = p_fXCollimatorOffset;
            // Writes back whatever the caller passes, normally the values received from
            // ProcssBeforeAnalyze, including -10000 where that was stored.
            p_cScan.YCollimatorOffset = p_fYCollimatorOffset;
        }

        /// <summary>
        /// True only for the three rotation-unit scan devices listed; every other device gives
        /// false.
        /// </summary>
        public static bool GetIsRotationUnitUsed(MIMENIXScansLib59.ELLETRAScan p_oScan)
        {
            switch (p_oScan.ScanDevice)
            {
                case mimenixScanDevice.mimenixClinicalMP3_RU:
                case mimenixScanDevice.mimenixMatriXXScannerRU:
                case mimenixScanDevice.mimenixMatriXXScannerICMRU:
                    {
                        return true;
                    }
            }

            return false;
        }

        /// <summary>
        /// Returns Yes when the inclinometer accessory is recorded on the scan. Otherwise it
        /// returns MayBe for scans written by certain programs and versions, and No for all others.
        /// Product names are compared in upper case, so matching ignores case.
        /// </summary>
        public static DataWasMeasWithInclinometer GetIsInclinometerUsed(MIMENIXScansLib59.ELLETRAScan p_oScan)
        {
            DataWasMeasWithInclinometer inclinometerUsage = DataWasMeasWithInclinometer.No;

            string strProductName;
            Version version;
            // The product name and version are parsed from the scan's ProgramName before the
            // accessory check, although they are only needed when that check fails.
            MeasDataHelper.GetProductNameAndVersion(p_oScan.ProgramName, out strProductName, out version);

            if (p_oScan.Accessories == mimenixAccessories.mimenixInclinom)
            {
                return DataWasMeasWithInclinometer.Yes;
            }

            //Fix for enaling DepthDose measurements with RU-INC made with MS and BA

            if ((strProductName.ToUpper() == "MATRIXSCAN") ||
                (strProductName.ToUpper() == "BEAMADJUST" && version < new Version(1, 7, 0, 56)) ||
                (strProductName.ToUpper() == "VERISOFT" && version < new Version(5, 2, 0, 0)))
            {
                inclinometerUsage = DataWasMeasWithInclinometer.MayBe;
            }

            return inclinometerUsage;
        }

        /// <summary>
        /// Single measurements show the measured time; movie measurements show the time of the
        /// frame, which is the frame index times the interval. For example, index 3 with interval
        /// 0.5 gives 1.5 before formatting.
        /// </summary>
        public static string GetMeasTime(bool p_bIsMovieMeas, float p_fMeasTime, float p_fIntervalTime, int p_fFamesIndex)
        {
            if (p_bIsMovieMeas == false)
            {
                return BaseTypes.ToString(p_fMeasTime, ".", 1);
            }

            return BaseTypes.ToString(p_fFamesIndex * p_fIntervalTime, ".", 1);
        }

        /// <summary>
        /// Always false for detectors other than LA48, and false when the Correction array is null
        /// or empty; otherwise true when it holds the LA48 linearity code.
        /// </summary>
        public static bool GetIsLa48LinearityCorrected(this MIMENIXScansLib59.ELLETRAScan p_oScan)
        {
            if (p_oScan.Detector != MIMENIXDefinesTlb51.mimenixDetector.eptwDetectorLA48)
            {
                return false;
            }
            short[] mimenixDefinesCorrectionArr = (short[])p_oScan.Correction;
            if (mimenixDefinesCorrectionArr == null || mimenixDefinesCorrectionArr.Length == 0)
            {
                return false;
            }
            return mimenixDefinesCorrectionArr.ToList<short>().Contains((short)MIMENIXDefinesTlb51.mimenixScanCorrection.eScanLinearityLA48);
        }

        /// <summary>
        /// Copies accelerator settings onto the scan, skipping values that are invalid or absent so
        /// that existing scan values stay. The settings object must also implement
        /// IAcceleratorData, or the method throws before writing anything. Curve type, data type,
        /// modality and filter are always written.
        /// </summary>
        public static void SaveParametersAccelerator(MIMENIXScansLib59.ELLETRAScan p_cScan, IAcceleratorSettingsImmutable p_oAccelleratorDataAndParams, double p_dScanDepthMm, string p_strComment)
        {
            var acceleratorData = p_oAccelleratorDataAndParams as IAcceleratorData;
            if (acceleratorData == null)
            {
                throw new ArgumentException("Can not save accelerator parameters. Accelerator data and parameter object does not implement expected interface.");
            }

            p_cScan.CurveType = MIMENIXDefinesTlb51.mimenixCurveType.eMIMENIX_Curve_Photon;
            p_cScan.DataType = (short)MIMENIXDefinesTlb51.mimenixScanDataType.eMIMENIX_Scan_Radiation;

            // PCC160-53591: For all devices
            p_cScan.ScanDepth = !(double.IsNaN(p_dScanDepthMm) || p_dScanDepthMm < 0) ? (float)p_dScanDepthMm : -10000;

            if (p_oAccelleratorDataAndParams.SSD >= 0)
            {
                p_cScan.SSD = p_oAccelleratorDataAndParams.SSD;
            }

            if (MathExtended.IsValid(p_oAccelleratorDataAndParams.GantryAngle))
            {
                p_cScan.Gantry = p_oAccelleratorDataAndParams.GantryAngle;
            }

            if (MathExtended.IsValid(p_oAccelleratorDataAndParams.CollimatorAngle))
            {
                p_cScan.Collimator = p_oAccelleratorDataAndParams.CollimatorAngle;
            }

            if (p_oAccelleratorDataAndParams.Wedge != null)
            {
                p_cScan.Wedge = p_oAccelleratorDataAndParams.Wedge;
            }
            if (acceleratorData.Linac != null)
            {
                p_cScan.Linac = acceleratorData.Linac;
            }

            p_cScan.Modality = acceleratorData.Modality;
            if (MathExtended.IsValid(p_oAccelleratorDataAndParams.Energy))
            {
                // In the FFF photon modality a fixed energy of 1.2 is stored instead of the
                // settings' energy.
                p_cScan.Energy = p_cScan.Modality == MIMENIXDefinesTlb51.mimenixModality.ePhotonFFFMode ? 1.2f : p_oAccelleratorDataAndParams.Energy;
            }

            // Field size is written only when both sides are valid and non-zero;
            // SetFieldSizeAndType takes the in-plane size first.
            if (MathExtended.IsValid(p_oAccelleratorDataAndParams.FieldCrossplane) && MathExtended.IsValid(p_oAccelleratorDataAndParams.FieldInplane) &&
                !CompareTools.IsEqual(p_oAccelleratorDataAndParams.FieldCrossplane, 0.0f) && !CompareTools.IsEqual(p_oAccelleratorDataAndParams.FieldInplane, 0.0f))
            {
                p_cScan.SetFieldSizeAndType(p_oAccelleratorDataAndParams.FieldInplane, p_oAccelleratorDataAndParams.FieldCrossplane, MIMENIXDefinesTlb51.mimenixFieldType.eMIMENIX_Field_Geometry);
            }

            p_cScan.Filter = p_oAccelleratorDataAndParams.Filter;

            // A null or empty comment leaves any existing scan comment in place.
            if (!string.IsNullOrEmpty(p_strComment))
            {
                p_cScan.Comment = p_strComment;
            }
        }

        /// <summary>
        /// Writes the full metadata set onto a scan in a fixed order: measurement date, program
        /// name, accelerator values, serial numbers, calibration file, orientation and offset, then
        /// corrections. Smoothing is always recorded as off here. When p_oCorrections is null the
        /// correction step is skipped and the scan's existing Correction array is left unchanged.
        /// </summary>
        public static void SaveParameters(DateTime? p_oMeasurementDate, MIMENIXScansLib59.ELLETRAScan p_oTargetScan, string p_strDetectorSerialNumber,
            string p_strInterfaceSerialNumber, string p_strCalibrationFileName,
            ICorrections4 p_oCorrections, bool p_bIsRuCorrectionsActivated, bool p_bIsDetectorLa48, bool p_bIsLa48Corr,

            mimenixDetectorProfileDirections p_oProfileType, float p_fProfileOffset,
            IAcceleratorSettingsImmutable p_oAccelleratorDataAndParams, double p_dScanDepthMm, string p_strComment, string p_strProgramName)
        {
            // A failed date conversion is rethrown with the date in invariant culture in the
            // message and the original exception as the inner exception.
            try
            {
                if (p_oMeasurementDate.HasValue)
                {
                    p_oTargetScan.MeasDateTime = p_oMeasurementDate.Value.ToTime();
                }
            }
            catch (Exception oException)
            {
                throw new Exception(string.Format("Can not write measurement date {0} to scans object. {1}", (p_oMeasurementDate.HasValue ? p_oMeasurementDate.Value.ToString(CultureInfo.InvariantCulture) : string.Empty), oException.Message), oException);
            }

            // This check runs after the date has been written, so a failure here can leave the
            // date already stored.
            if (!(p_oAccelleratorDataAndParams is IAcceleratorData))
            {
                throw new ArgumentException("Can not save parameters. Accelerator data and parameter object does not implement expected interface.");
            }

            p_oTargetScan.ProgramName = p_strProgramName;
            SaveParametersAccelerator(p_oTargetScan, p_oAccelleratorDataAndParams, p_dScanDepthMm, p_strComment);

            p_oTargetScan.DetectorSN = p_strDetectorSerialNumber;
            p_oTargetScan.ElectrometerSN = p_strInterfaceSerialNumber;

            if (!string.IsNullOrEmpty(p_strCalibrationFileName))
            {
                p_oTargetScan.CalibrationFile = p_strCalibrationFileName;
            }

            // Orientation is written after the accelerator values because
            // SaveParametersAccelerator sets the curve type to photon, which this call then
            // replaces with the type derived from the direction.
            SaveOrientationAndOffset(p_oTargetScan, p_oProfileType, p_fProfileOffset);

            if (p_oCorrections == null)
            {
                return;
            }

            SaveCorrections(p_oTargetScan, p_oCorrections, false, p_bIsRuCorrectionsActivated, p_bIsDetectorLa48, p_bIsLa48Corr);
        }

        /// <summary>
        /// Builds a fresh scan from the profile, since the null second argument always creates a
        /// new one, and then writes all metadata. With a null profile the scan has no points, LA48
        /// is false and the direction is None. Because None stores no offset, the -10000 offset
        /// passed in that case is not written.
        /// </summary>
        public static MIMENIXScansLib59.ELLETRAScan GetProfileAsMIMENIXScan(DateTime? p_oMeasurementDate, IAcceleratorSettingsImmutable p_oAcceleratorSettings, double p_dScanDepthMm,
                                                                string p_strDetectorSerialNumber, string p_strInterfaceSerialNumber, string p_strCalibrationFileName,
                                                                ICorrections4 p_oCorrections, bool p_bIsRuCorrectionsActivated, bool p_bIsLa48LinearityCorrected, IProfileData p_oProfileData, string p_strComment, string p_strProgramName)
        {
            MIMENIXScansLib59.ELLETRAScan newScan = GetProfileDataAsMIMENIXScan(p_oProfileData, null);

            SaveParameters(p_oMeasurementDate, newScan, p_strDetectorSerialNumber, p_strInterfaceSerialNumber, p_strCalibrationFileName,
              p_oCorrections, p_bIsRuCorrectionsActivated, (p_oProfileData == null) ? false : (p_oProfileData.DetectorKey == mimenixDetectorKey.LA48), p_bIsLa48LinearityCorrected,
              (p_oProfileData == null) ? mimenixDetectorProfileDirections.None : p_oProfileData.Direction, (p_oProfileData == null) ? -10000 : p_oProfileData.Offset,
              p_oAcceleratorSettings, p_dScanDepthMm, p_strComment, p_strProgramName);

            return newScan;
        }

        /// <summary>
        /// Negative stored depths, including the -10000 written for missing depths, are returned as
        /// NaN.
        /// </summary>
        public static double GetScanDepthMm(this MIMENIXScansLib59.ELLETRAScan p_oScan)
        {
            float depth = p_oScan.ScanDepth;
            return depth >= 0.0f ? depth : double.NaN;
        }

        /// <summary>
        /// Builds a complete scan from a measured profile: points first, then device fields, time,
        /// task and group name, then the shared SaveParameters step, followed by SFD, gantry,
        /// rotation-unit and frame annotations. The profile must not be null, since its unit, data
        /// type and direction are read directly. The accelerator is passed on as the settings
        /// object, so SaveParameters throws unless it also implements IAcceleratorData.
        /// </summary>
        internal static MIMENIXScansLib59.ELLETRAScan CreateScanFromProfile(IProfileData p_oProfileData, float p_fMeasDuration, float p_fIntervalTime, DateTime p_fMeasDataTime,
                                                                      mimenixScanDevice p_eScanDevice, mimenixAccessories p_eAccessories, mimenixDetector p_eDetector, mimenixElectrometer p_eElectrometer, mimenixDetectorMeasPreset p_oMeasPreset,
                                                                      eMeasModuleMeasMode p_eNativeMeasMode,
                                                                      mimenixDetectorProfileDirections p_oDetectorProfileType, float p_fOffset,
                                                                      string p_strDeactivatedChambers, string p_strInterpolatedFrames,

                                                                      string p_strDetectorSerialNumber, string p_strInterfaceSerialNumber, string p_strCalibrationFileName,
                                                                      ICorrections4 p_oCorrections, IAccelerator p_oAccelerator, bool p_bIsRuCorrectionActivated, bool p_bIsLa48LinearityCorrected, string p_strProgramName,
                                                                      mimenixGantryUpRightPosition p_eGantryUpRightPosition, mimenixGantryRotation p_eGantryRotation, mimenixRURotationDirection p_eRotationDirection, mimenixInclinometerMounting p_eInclinometerMounting, float p_fGantryAngle, SawToothCorrected p_bIsSawToothCorrected,
                                                                      bool p_bIsStartup, double p_dScanDepth)
        {
            MIMENIXScansLib59.ELLETRAScan newScan = GetProfileDataAsMIMENIXScan(p_oProfileData, null);

            newScan.ScanDevice = p_eScanDevice;
            newScan.Accessories = p_eAccessories;
            newScan.Detector = p_eDetector;
            newScan.Electrometer = p_eElectrometer;

            // The unit depends on whether the preset is monitor trigger, so trigger measurements
            // can be stored with a different unit than normal ones.
            newScan.MeasUnit = Conversion.GetMeasUnit(p_oProfileData.Unit, p_oMeasPreset == mimenixDetectorMeasPreset.MonitorTrigger);

            // The OR test is true when the data type has no bits outside Dose, for example when it
            // equals Dose. Dose data and startup use the total measurement duration; other data,
            // such as dose rate, uses the interval time.
            float time = ((((uint)p_oProfileData.DataType | (uint)mimenixDetectorDataTypes.Dose) == (uint)mimenixDetectorDataTypes.Dose) || p_bIsStartup) ? p_fMeasDuration : p_fIntervalTime;
            newScan.MeasTime = time;
            newScan.MeasDateTime = p_fMeasDataTime.ToTime();

            newScan.MeasPreset = DetectorArrayToDefines.GetMeasPreset(p_oMeasPreset);
            // The task is the mode's name, so GetMeasModuleMeasMode can read it back directly from
            // this string.
            newScan.Task = p_eNativeMeasMode.ToString();
            // For example, direction TG with a duration of 12.5 gives a group name like "TG_12.5",
            // which GetTimeFromGroupname reads back.
            newScan.Groupname = string.Format("{0}_{1}", p_oProfileData.Direction, BaseTypes.ToString(p_fMeasDuration, ".", 1));
            // This throws for startup mode with a zero interval time, and runs only after
            // MeasTime, Task and Groupname have already been written to the new scan.
            if (p_eNativeMeasMode == eMeasModuleMeasMode.STARTUP && CompareTools.IsEqual(p_fIntervalTime, 0.0f))
            {
                throw new Exception("Can not save startup mode data. Interval time is zero.");
            }

            ScanHelper.SaveParameters(p_fMeasDataTime, newScan, p_strDetectorSerialNumber, p_strInterfaceSerialNumber, p_strCalibrationFileName,
                                        p_oCorrections, p_bIsRuCorrectionActivated, p_eDetector == mimenixDetector.eptwDetectorLA48, p_bIsLa48LinearityCorrected, 
                                        p_oDetectorProfileType, p_eNativeMeasMode != eMeasModuleMeasMode.STARTUP ? p_fOffset : (p_fMeasDuration - p_fIntervalTime) / p_fIntervalTime, p_oAccelerator, 
                                        p_dScanDepth, p_oAccelerator.Comment, p_strProgramName);

            // For SFD detectors the SFD correction code is appended once to whatever
            // SaveParameters stored. CrossCalibration is set to 1.0 only when that code is newly
            // added.
            if (p_oProfileData.DetectorKey == mimenixDetectorKey.SFD)
            {
                List<short> tCorrectionList = (newScan.Correction != null) ? new List<short>((short[])newScan.Correction) : new List<short>();
                if (!tCorrectionList.Contains((short)mimenixScanCorrection.eScanSFDmV2cGy))
                {
                    tCorrectionList.Add((short)mimenixScanCorrection.eScanSFDmV2cGy);
                    newScan.Correction = tCorrectionList.ToArray();
                    newScan.CrossCalibration = 1.0f;
                }
            }

            // Unlike SaveParametersAccelerator, this writes the comment unconditionally, so an
            // empty comment replaces any comment already on the scan.
            newScan.Comment = p_oAccelerator.Comment;

            // When a gantry angle is given, unknown up-right position and rotation values are
            // replaced with UR and clockwise, so the scan never stores them as unknown alongside
            // an angle.
            if (MathExtended.IsValid(p_fGantryAngle))
            {
                newScan.Gantry = !float.IsNaN(p_fGantryAngle) ? p_fGantryAngle : -10000;
                newScan.GantryUpRightPosition = p_eGantryUpRightPosition != mimenixGantryUpRightPosition.mimenixGantryUnknown ? p_eGantryUpRightPosition : mimenixGantryUpRightPosition.mimenixGantryUR;
                newScan.GantryRotation = p_eGantryRotation != mimenixGantryRotation.mimenixGR_Unknown ? p_eGantryRotation : mimenixGantryRotation.mimenixGR_Clockwise;
            }

            // Rotation direction and inclinometer mounting are written only without the
            // inclinometer accessory, and only when they differ from None and Degree respectively.
            if (p_eAccessories != mimenixAccessories.mimenixInclinom)
            {
                if (p_eRotationDirection != mimenixRURotationDirection.mimenixRUROT_None)
                {
                    newScan.RURotationDirection = p_eRotationDirection;
                }
                if (p_eInclinometerMounting != mimenixInclinometerMounting.mimenixInclinomDegree)
                {
                    newScan.InclinometerMounting = p_eInclinometerMounting;
                }
            }

            #region progress correction
            List<short> correctionList = new List<short>();
            short[] correctionArray = (short[])newScan.Correction;
            foreach (short correction in correctionArray)
            {
                correctionList.Add(correction);
            }
            #endregion

            // Deactivated chambers are copied as given, including null or empty values.
            newScan.DeactivatedChambers = p_strDeactivatedChambers;

            string strHoldingFrames = p_strInterpolatedFrames;
            if (p_bIsSawToothCorrected == SawToothCorrected.Corrected)
            {
                // "NSTC" is appended after any interpolated-frame text, separated by "; ".
                // MIMENIXSystem is written only when the result is non-empty.
                strHoldingFrames += (strHoldingFrames.Length > 0 ? "; " : "") + "NSTC";
            }
            if (strHoldingFrames.Length > 0)
            {
                newScan.MIMENIXSystem = strHoldingFrames;
            }

            return newScan;
        }
        #endregion
    }
}
