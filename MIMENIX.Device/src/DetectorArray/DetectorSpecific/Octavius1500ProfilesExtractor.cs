using System;
using System.Collections.Generic;
using System.Linq;
using MIMENIX.Device.DetectorArray.Profile;

namespace MIMENIX.Device.DetectorArray.DetectorSpecific
{
    /// <summary>
    /// Octavius 1500 specific profile extractor logic. Profiles of horizontal central chambers and vertical central
    /// chambers are already sufficient for calculation. All additional profiles are extracted for fun/being able to
    /// check interesting data/check profiles for artifacts.
    /// </summary>
    internal static class Octavius1500ProfilesExtractor
    {
        /// <summary>
        /// Offsets are summed step by step in doubles, so the centre offset may land near zero
        /// rather than exactly on it; this tolerance treats such values as the centre.
        /// </summary>
        private const double EPSILON = 0.00001;

        /// <summary>
        /// Get list of one dimensional data for all possible profiles for the Octavius 1500:
        /// </summary>
        /// <param name="p_oSource">the data source</param>
        /// <param name="p_eDoseType">which dose type to return (either DOSE_1, DOSE_2, DOSE_1_2_DIFF or DOSE_1_2_DIV_CHECK_ERROR)</param>
        /// <returns>list of profiles</returns>
        public static List<IProfileData> GetProfiles(IDataSource p_oSource, mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfilesType p_eProfilesType)
        {
            // Profile extraction indexes the values as a complete GT by LR grid, so any other
            // count is rejected before any profile is built.
            if (p_oSource.GetInternalValues(p_eDoseType).Count != p_oSource.Layout.ChamberCountGT * p_oSource.Layout.ChamberCountLR)
            {
                throw new ArgumentException("The data source must be a full matrix.");
            }

            // Only the three Octavius 1500 keys are accepted, because the offsets below assume
            // that layout.
            if (p_oSource.DetectorKey != mimenixDetectorKey.Octavius_1500MR
                && p_oSource.DetectorKey != mimenixDetectorKey.Octavius_1500
                && p_oSource.DetectorKey != mimenixDetectorKey.Octavius_1500XDR)
            {
                throw new ArgumentException();
            }

            // when we need to return a subset of profiles .... just test for this first
            // otherwise we could potentially extract many many profiles that we are not going to use anyways...
            List<IProfileData> profiles;
            // A requested subset takes priority over p_eProfilesType: only the flagged directions
            // are built, each as a reduced profile with no offset argument.
            if (p_oSource.DataSubSet != mimenixDetectorProfileDirections.None)
            {
                // implode the DetectorProfilesDataType to an enumerable and iterate it
                var arrayDataSubset = Enumerations.GetFlags(p_oSource.DataSubSet).ToList();
                profiles = new List<IProfileData>(arrayDataSubset.Count);
                foreach (var directionFlag in arrayDataSubset)
                {
                    // GetFlags may yield the None flag itself, which names no direction and would
                    // not form a profile.
                    if (directionFlag != mimenixDetectorProfileDirections.None)
                    {
                        profiles.Add(new ProfileData(p_oSource, p_eDoseType, directionFlag, 0).GetReducedProfile());
                    }
                }
            }
            else
            {
                var baseProfiles = Enumerable.Empty<ProfileData>();
                var extendedProfiles = Enumerable.Empty<ProfileData>();
                var additionalDiagonalProfiles = Enumerable.Empty<ProfileData>();

                // The cases fall through on purpose, so each level includes everything below it:
                // Additional_Diagonal_Profiles also builds the extended and base sets. Any other
                // value leaves all three sets empty and returns an empty list.
                switch (p_eProfilesType)
                {
                    case mimenixDetectorProfilesType.AdditionalDiagonals:
                        additionalDiagonalProfiles = GetAdditionalDiagonalProfiles(p_oSource, p_eDoseType);
                        goto case mimenixDetectorProfilesType.All;
                    case mimenixDetectorProfilesType.All:
                        extendedProfiles = GetExtendedProfiles(p_oSource, p_eDoseType);
                        goto case mimenixDetectorProfilesType.Base;
                    case mimenixDetectorProfilesType.Base:
                        baseProfiles = GetBaseProfiles(p_oSource, p_eDoseType);
                        break;
                }

                // BEAMDATA-2333
                bool isMatrixDataNaN = p_oSource.GetInternalValues(p_eDoseType).Any(Single.IsNaN);
                // When any matrix value is NaN, every profile is returned in reduced form;
                // otherwise the full profiles are returned unchanged.
                if (isMatrixDataNaN)
                {
                    // Order is base, then extended, then additional diagonals, whatever level was
                    // requested.
                    profiles = baseProfiles.Concat(extendedProfiles)
                                                    .Concat(additionalDiagonalProfiles)
                                                    .Select(p => p.GetReducedProfile())
                                                    .ToList();
                }
                else
                {
                    profiles = baseProfiles.Concat(extendedProfiles)
                                           .Concat(additionalDiagonalProfiles)
                                           .Select(p => (IProfileData)p)
                                           .ToList();
                }
            }

            return profiles;
        }

        private static IEnumerable<ProfileData> GetBaseProfiles(IDataSource p_oSource, mimenixDetectorDataTypes p_eDoseType)
        {
            // The first offset is centred on the array: with 5 chambers at spacing 10 it is -(4 /
            // 2) * 10 = -20, and later profiles step by the inter-profile offset.
            double offsetLR = -1d * ((p_oSource.Layout.ChamberCount[mimenixDetectorProfileDirections.LR] - 1) / 2d) *
                              p_oSource.Layout.PositionOffset[mimenixDetectorProfileDirections.LR];
            // generate each lateral profile (horizontal)
            for (int profileIndex = 0; profileIndex < p_oSource.Layout.ProfilesCount[mimenixDetectorProfileDirections.LR]; profileIndex++)
            {
                yield return new ProfileData(p_oSource, p_eDoseType, mimenixDetectorProfileDirections.LR, (float)offsetLR);
                offsetLR += p_oSource.Layout.InterProfilePositionOffset[mimenixDetectorProfileDirections.LR];
            }
        }

        /// <summary>
        /// Yields every transverse profile, then the two full diagonals through the centre, in that
        /// order.
        /// </summary>
        private static IEnumerable<ProfileData> GetExtendedProfiles(IDataSource p_oSource, mimenixDetectorDataTypes p_eDoseType)
        {
            double offsetGT = -1d * ((p_oSource.Layout.ChamberCount[mimenixDetectorProfileDirections.TG] - 1) / 2d) *
                              p_oSource.Layout.PositionOffset[mimenixDetectorProfileDirections.TG];
            // generate each transverse profiles (vertical profiles)
            for (int profileIndex = 0; profileIndex < p_oSource.Layout.ProfilesCount[mimenixDetectorProfileDirections.TG]; profileIndex++)
            {
                yield return new ProfileData(p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TG, (float)offsetGT);
                offsetGT += p_oSource.Layout.InterProfilePositionOffset[mimenixDetectorProfileDirections.TG];
            }

            // generate extended diagonal left to right profile (on center pos)
            yield return new ProfileData(p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TL_GR, 0f);

            // generate extended diagonal right to left profile (on center pos)
            yield return new ProfileData(p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TR_GL, 0f);
        }

        /// <summary>
        /// Yields parallel diagonals on both sides of the centre diagonals, which
        /// GetExtendedProfiles already produces and are skipped here.
        /// </summary>
        private static IEnumerable<ProfileData> GetAdditionalDiagonalProfiles(IDataSource p_oSource, mimenixDetectorDataTypes p_eDoseType)
        {
            double offsetNegativeAngleToSouth = -1d * ((p_oSource.Layout.ChamberCount[mimenixDetectorProfileDirections.TL_GR] - 1) / 2d) * p_oSource.Layout.PositionOffset[mimenixDetectorProfileDirections.TL_GR];

            // generate additional harmonic left to right profiles (parallel next to extended diagonal LR profile)
            for (int offsetIndex = 0; offsetIndex < p_oSource.Layout.ProfilesCount[mimenixDetectorProfileDirections.TL_GR]; offsetIndex++)
            {
                // Skips the centre offset so the diagonal at 0 is not returned twice when extended
                // profiles are also built.
                if (Math.Abs(offsetNegativeAngleToSouth) > EPSILON)
                {
                    yield return new ProfileData(p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TL_GR, (float)offsetNegativeAngleToSouth);
                }
                offsetNegativeAngleToSouth += p_oSource.Layout.InterProfilePositionOffset[mimenixDetectorProfileDirections.TL_GR];
            }

            double offsetPositiveAngleToSouth = -1d * ((p_oSource.Layout.ChamberCount[mimenixDetectorProfileDirections.TR_GL] - 1) / 2d) * p_oSource.Layout.PositionOffset[mimenixDetectorProfileDirections.TR_GL];

            // generate additional harmonic right to left profiles (parallel next to extended diagonal RL profile)
            for (int offsetIndex = 0; offsetIndex < p_oSource.Layout.ProfilesCount[mimenixDetectorProfileDirections.TR_GL]; offsetIndex++)
            {
                if (Math.Abs(offsetPositiveAngleToSouth) > EPSILON)
                {
                    yield return new ProfileData(p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TR_GL, (float)offsetPositiveAngleToSouth);
                }
                offsetPositiveAngleToSouth += p_oSource.Layout.InterProfilePositionOffset[mimenixDetectorProfileDirections.TR_GL];
            }
        }
    }
}
