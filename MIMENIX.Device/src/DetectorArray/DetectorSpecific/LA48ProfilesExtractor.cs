using System;
using System.Collections.Generic;
using MIMENIX.Device.DetectorArray.Mutable.Profile;

namespace MIMENIX.Device.DetectorArray.DetectorSpecific
{
    /// <summary>
    /// Builds profiles for the LA48 linear array, which yields exactly one profile, in the
    /// direction of its data subset.
    /// </summary>
    static class LA48ProfilesExtractor
    {
        public static IList<IProfileData> GetProfiles(IDataSource p_oSource, mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfilesType p_eProfilesType)
        {
            var oProfiles = new List<IProfileData>();

            oProfiles.Add(GetProfile(p_oSource, p_eDoseType, p_oSource.DataSubSet, 0));

            return oProfiles;
        }
        /// <summary>
        /// creates the profiles for an la48 measurement.
        /// In LA48 measurements the profile data are allways horizontal or vertical.
        /// in case that an up/down measurement (mimenixDetectorProfileDirections.AllFourProfiles) is perfomed with
        /// the left/right orientation the vertical profile will be taken for up/down profile.
        /// </summary>
        /// <param name="p_oSource">source of the chamber values</param>
        /// <param name="p_eDoseType">dose type of the profile</param>
        /// <param name="p_eProfileType">requested profile direction</param>
        /// <param name="p_fOffset">profile offset, only 0 delivers a profile</param>
        /// <returns>the profile, or null for an offset other than 0</returns>
        public static IProfileData GetProfile(IDataSource p_oSource, mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfileDirections p_eProfileType, float p_fOffset)
        {
            if (p_eProfileType == mimenixDetectorProfileDirections.None)
            {
                throw new ArgumentException("Profiletype for LA48 not set.");
            }

            // An unset orientation is treated as horizontal.
            mimenixLA48Orientation eLA48Orientation = mimenixLA48Orientation.Left; // default

            if (p_oSource.LA48Orientation != mimenixLA48Orientation.None)
                eLA48Orientation = p_oSource.LA48Orientation;
            // in case that left_right_orientation is choosen the profiles data only can be stored in vertical
            // direction. for a up/down measurement in left/right orientation up and down profile will be the
            // same picture, so identfy profiletype with the different profile orientation.
            mimenixDetectorProfileDirections eAvailableProfileType = mimenixDetectorProfileDirections.LR;
            // Horizontal orientations report their profile as Left and vertical ones as Up; any
            // other requested direction is rejected.
            switch (eLA48Orientation)
            {
                case (mimenixLA48Orientation.Target):
                case (mimenixLA48Orientation.Gun):
                    eAvailableProfileType = mimenixDetectorProfileDirections.TG;
                    break;
            }

            if (p_eProfileType != eAvailableProfileType)
            {
                throw new ArgumentException(string.Format("The profiletype {0} doesn't match with the LA48 orientation {1}", p_eProfileType, eLA48Orientation));
            }
            // The direction is validated before the offset, so a wrong direction throws even when
            // the offset is non-zero.
            if (p_fOffset != 0)
            {
                return null;
            }

            ChamberValues<float> oValues = p_oSource.GetInternalValues(p_eDoseType);
            Mutable.IProfileDataMutable oProfileData = new Mutable.Profile.ProfileData(p_oSource.DetectorKey, p_oSource.MeasMode,
                p_oSource.MeasPreset, p_eDoseType, p_eProfileType, 0);

            // 0: -184 mm
            // 46: 184 mm
            float fProfilePos = -184;
            // The 47 chambers are spaced 8 mm apart from -184 mm; 46 steps of 8 give +184 mm for
            // the last point. Horizontal and top-mounted arrays list the chambers 1 to 47 from the
            // negative end.
            if (eLA48Orientation == mimenixLA48Orientation.Left
                || eLA48Orientation == mimenixLA48Orientation.Target)
            {
                for (int i = 1; i <= 47; ++i)
                {
                    IPointData oPoint = new PointData(fProfilePos, oValues[i-1], i, false);
                    oProfileData.AddPoint(oPoint);

                    fProfilePos += 8;
                }
            }
            else
            {
                // Bottom-mounted arrays run the other way, so chamber 47 sits at -184 mm and
                // chamber 1 at +184 mm.
                for (int i = 47; i > 0; --i)
                {
                    IPointData oPoint = new PointData(fProfilePos, oValues[i-1], i, false);
                    oProfileData.AddPoint(oPoint);

                    fProfilePos += 8;
                }
            }

            return oProfileData;
        }
    }
}
