using System;
using System.Collections.Generic;
using MIMENIX.Device.DetectorArray.Layouts;
using MIMENIX.Device.DetectorArray.Mutable.Profile;

namespace MIMENIX.Device.DetectorArray.DetectorSpecific
{
    /// <summary>
    /// Profiles of the STARCHECK: the four profiles through the centre as the layout gives them (chamber
    /// CenterProfileStartChamber + i at PositionStart + i * PositionOffset). Only profiles with offset 0 exist.
    /// </summary>
    static class StarCheckProfilesExtractor
    {
        private static readonly mimenixDetectorProfileDirections[] msro_eDirections =
        {
            mimenixDetectorProfileDirections.LR, mimenixDetectorProfileDirections.TG,
            mimenixDetectorProfileDirections.TL_GR, mimenixDetectorProfileDirections.TR_GL
        };

        public static IList<IProfileData> GetProfiles(IDataSource p_oSource, mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfilesType p_eProfilesType,
                                                      float? p_fCenterChamberInterpolationThresholdInPercent)
        {
            var oList = new List<IProfileData>();
            foreach (var eDirection in msro_eDirections)
            {
                if (p_oSource.DataSubSet.ContainsProfile(eDirection))
                {
                    oList.Add(GetProfile(p_oSource, p_eDoseType, eDirection, 0f, p_fCenterChamberInterpolationThresholdInPercent));
                }
            }
            return oList;
        }

        /// <summary>
        /// The profile in the given direction, null for an offset other than 0. With a threshold, a centre chamber whose
        /// value differs from the mean of its two neighbours by more than that percentage of the mean is replaced by
        /// the mean and marked as interpolated.
        /// </summary>
        public static IProfileData GetProfile(IDataSource p_oSource, mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfileDirections p_eProfileType,
                                              float p_fOffset, float? p_fCenterChamberInterpolationThresholdInPercent)
        {
            if (p_oSource.DetectorKey != mimenixDetectorKey.StarCheck)
            {
                throw new ArgumentException(string.Format("Invalid detector key {0}, {1} expected.", p_oSource.DetectorKey, mimenixDetectorKey.StarCheck));
            }
            if (Math.Abs(p_fOffset) > 0.01)
            {
                return null;
            }
            IDetectorArrayLayout oLayout = p_oSource.Layout;
            ChamberValues<float> oData = p_oSource.GetInternalValues(p_eDoseType);
            int iCount = oLayout.ChamberCount[p_eProfileType];
            var arrPoints = new PointData[iCount];
            for (int i = 0; i < iCount; i++)
            {
                int iChamber = oLayout.CenterProfileStartChamber[p_eProfileType] + i;
                float fPosition = (float)(oLayout.PositionStart[p_eProfileType] + i * oLayout.PositionOffset[p_eProfileType]);
                bool bDeactivated = p_oSource.DeactivatedChambers != null && p_oSource.DeactivatedChambers.Contains(iChamber);
                arrPoints[i] = new PointData(fPosition, oData[iChamber - 1], iChamber, bDeactivated);
            }

            if (p_fCenterChamberInterpolationThresholdInPercent.HasValue)
            {
                int iCenter = Array.FindIndex(arrPoints, p => Math.Abs(p.Position) < 0.01);
                if (iCenter > 0 && iCenter < iCount - 1)
                {
                    float fMean = (arrPoints[iCenter - 1].Value + arrPoints[iCenter + 1].Value) / 2f;
                    if (Math.Abs(arrPoints[iCenter].Value - fMean) > Math.Abs(fMean) * p_fCenterChamberInterpolationThresholdInPercent.Value / 100f)
                    {
                        arrPoints[iCenter] = new PointData(arrPoints[iCenter].Position, fMean, arrPoints[iCenter].ChamberNumber, true);
                    }
                }
            }
            return new ProfileData(p_oSource.DetectorKey, p_oSource.MeasMode, p_oSource.MeasPreset, p_eDoseType, p_eProfileType, p_fOffset, arrPoints);
        }
    }
}
