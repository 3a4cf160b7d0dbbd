/*
 * Builds the list of dose profiles for a full-matrix data source from one of two accepted detector
 * keys. GetProfiles validates the source and then takes one of two paths. If the source has a
 * direction subset, it makes one reduced profile through position zero for each flagged direction.
 * Otherwise it concatenates lazily generated line profiles from the private generators, selected
 * by the requested profile type. When any dose value is NaN, the profiles are reduced, and base
 * and extended ones with too few points are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIMENIX.Device.DetectorArray.Profile;

namespace MIMENIX.Device.DetectorArray.DetectorSpecific
{
    internal static class Octavius1000ProfilesExtractor
    {
        #region Constants

        /// <summary>
        /// Tolerance for treating an accumulated position as zero, since repeated double additions
        /// of the step may not land exactly on 0.
        /// </summary>
        private const double EPSILON = 1e-5;
        /// <summary>
        /// Minimum point count a reduced base or extended profile must keep to be returned when the
        /// data contains NaN values.
        /// </summary>
        private const int MIN_REGULAR_POINT_COUNT = 4;

        #endregion

        public static List<IProfileData> GetProfiles(IDataSource p_oSource, mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfilesType p_eProfilesType)
        {
            // The value count must equal GT chambers times LR chambers; for example, a 10 by 12
            // layout needs exactly 120 values.
            if (p_oSource.GetInternalValues(p_eDoseType).Count != p_oSource.Layout.ChamberCountGT * p_oSource.Layout.ChamberCountLR)
            {
                throw new ArgumentException("The data source must be a full matrix.");
            }
            if (p_oSource.DetectorKey != mimenixDetectorKey.Octavius_1000 && p_oSource.DetectorKey != mimenixDetectorKey.Octavius_1000XDR)
            {
                throw new ArgumentException();
            }

            List<IProfileData> lstResult;

            // A non-zero subset overrides p_eProfilesType entirely, and each profile is taken
            // through position 0 of its direction.
            if (p_oSource.DataSubSet != 0)
            {
                List<mimenixDetectorProfileDirections> lstDirections = p_oSource.DataSubSet.GetFlags<mimenixDetectorProfileDirections>().ToList();

                lstResult = new List<IProfileData>(lstDirections.Count);

                foreach (mimenixDetectorProfileDirections eDirection in lstDirections)
                {
                    // A zero direction carries no flag, so it is skipped and yields no profile.
                    if (eDirection != 0)
                    {
                        lstResult.Add(new ProfileData(p_oSource, p_eDoseType, eDirection, 0).GetReducedProfile());
                    }
                }
            }
            else
            {
                IEnumerable<ProfileData> iecProfiles = Enumerable.Empty<ProfileData>(),
                                         iecAdditionalDiagonalsProfiles = Enumerable.Empty<ProfileData>(),
                                         iecBaseProfiles = Enumerable.Empty<ProfileData>();

                // The cases fall through with goto, so the sets accumulate: AdditionalDiagonals
                // fills all three sets, All fills extended and base, and Base fills only base. Any
                // other value leaves all three sets empty and returns an empty list.
                switch (p_eProfilesType)
                {
                    case mimenixDetectorProfilesType.AdditionalDiagonals:
                        {
                            iecAdditionalDiagonalsProfiles = GetAdditionalDiagonalProfiles(p_oSource, p_eDoseType);
                        }
                        goto case mimenixDetectorProfilesType.All;

                    case mimenixDetectorProfilesType.All:
                        {
                            iecProfiles = GetExtendedProfiles(p_oSource, p_eDoseType);
                        }
                        goto case mimenixDetectorProfilesType.Base;

                    case mimenixDetectorProfilesType.Base:
                        {
                            iecBaseProfiles = GetBaseProfiles(p_oSource, p_eDoseType);
                        }
                        break;
                }

                // The generators are lazy, so no ProfileData is built until the chosen branch
                // enumerates them in ToList.
                if (p_oSource.GetInternalValues(p_eDoseType).Any(float.IsNaN))
                {
                    // Additional diagonal profiles are appended after the Count filter, so they
                    // are kept however few points remain after reduction.
                    lstResult = iecBaseProfiles.Select(p => p.GetReducedProfile())
                                           .Concat(iecProfiles.Select(p => p.GetReducedProfile()))
                                           .Where(p => p.Count >= MIN_REGULAR_POINT_COUNT)
                                           .Concat(iecAdditionalDiagonalsProfiles.Select(p => p.GetReducedProfile()))
                                           .ToList();
                }
                else
                {
                    // Without NaN values the profiles are returned unreduced, in the order base,
                    // extended, then additional diagonals.
                    lstResult = iecBaseProfiles.Concat(iecProfiles)
                                           .Concat(iecAdditionalDiagonalsProfiles)
                                           .Select(p => (IProfileData)p)
                                           .ToList();
                }
            }

            return lstResult;
        }

        #region Profiles extraction

        private static IEnumerable<ProfileData> GetBaseProfiles(IDataSource p_oSource, mimenixDetectorDataTypes p_eDoseType)
        {
            // Get the vertical axis (GT)
            int iIndex = 0;
            // TG profiles start at -55.0 and advance by the layout's TG step for ProfilesCount[TG]
            // profiles. For example, a count of 12 with a step of 10 would give positions -55
            // through 55.
            for (double dPosition = -55.0;
                 iIndex < p_oSource.Layout.ProfilesCount[mimenixDetectorProfileDirections.TG];
                 dPosition += p_oSource.Layout.InterProfilePositionOffset[mimenixDetectorProfileDirections.TG], iIndex++)
            {
                yield return new ProfileData(p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TG, (float) dPosition);
            }

            // Get the horizontal axis (LR)
            yield return new ProfileData(p_oSource, p_eDoseType, mimenixDetectorProfileDirections.LR, 0);

            // Get the diagonal axis 45Deg
            yield return new ProfileData(p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TL_GR, 0);

            // Get the diagonal axis 90Deg
            yield return new ProfileData(p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TR_GL, 0);
        }

        private static IEnumerable<ProfileData> GetExtendedProfiles(IDataSource p_oSource, mimenixDetectorDataTypes p_eDoseType)
        {
            // Get the horizontal axis (LR)
            int iIndex = 0;
            // LR profiles use the same -55.0 start with the LR step and count. The base set
            // already yields the LR profile at 0, so a position within EPSILON of zero is skipped
            // to avoid a duplicate.
            for (double dPosition = -55.0;
                       iIndex < p_oSource.Layout.ProfilesCount[mimenixDetectorProfileDirections.LR];
                       dPosition += p_oSource.Layout.InterProfilePositionOffset[mimenixDetectorProfileDirections.LR], iIndex++)
            {
                if (Math.Abs(dPosition) > EPSILON)
                {
                    yield return new ProfileData(p_oSource, p_eDoseType, mimenixDetectorProfileDirections.LR, (float)dPosition);
                }
            }
        }

        private static IEnumerable<ProfileData> GetAdditionalDiagonalProfiles(IDataSource p_oSource, mimenixDetectorDataTypes p_eDoseType)
        {
            // Get the diagonal axis 45Deg
            int iIndex = 0;
            // The start centres the chamber row on zero: with 5 chambers spaced 2 apart it is -4.
            // A step of 2 and a count of 5 would then give -4, -2, 2 and 4, with 0 skipped.
            for (double dPosition = -1.0 * ((p_oSource.Layout.ChamberCount[mimenixDetectorProfileDirections.TL_GR] - 1) / 2.0) * p_oSource.Layout.PositionOffset[mimenixDetectorProfileDirections.TL_GR];
                       iIndex < p_oSource.Layout.ProfilesCount[mimenixDetectorProfileDirections.TL_GR];
                       dPosition += p_oSource.Layout.InterProfilePositionOffset[mimenixDetectorProfileDirections.TL_GR], iIndex++)
            {
                if (Math.Abs(dPosition) > EPSILON)
                {
                    yield return new ProfileData(p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TL_GR, (float) dPosition);
                }
            }

            // Get the diagonal axis 90Deg
            iIndex = 0;
            // The second diagonal follows the same centred scheme with its own chamber count,
            // spacing, step and profile count; its centre line also comes from the base set.
            for (double dPosition = -1.0 * ((p_oSource.Layout.ChamberCount[mimenixDetectorProfileDirections.TR_GL] - 1) / 2.0) * p_oSource.Layout.PositionOffset[mimenixDetectorProfileDirections.TR_GL];
                       iIndex < p_oSource.Layout.ProfilesCount[mimenixDetectorProfileDirections.TR_GL];
                       dPosition += p_oSource.Layout.InterProfilePositionOffset[mimenixDetectorProfileDirections.TR_GL], iIndex++)
            {
                if (Math.Abs(dPosition) > EPSILON)
                {
                    yield return new ProfileData(p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TR_GL, (float) dPosition);
                }
            }
        }

        #endregion
    }
}
