/*
 * Builds dose profiles for the two StarCheck Maxi detector keys from a data source's per-chamber
 * values, and smooths finished profiles. GetProfiles picks either the source's single selected
 * direction or a fixed set of twenty profiles, and calls GetProfile for each one. GetProfile sends
 * offset zero to _GetMainProfile, which walks hard-coded runs of consecutive chamber numbers. Any
 * other offset is looked up in one of the two static tables. Every point gets its chamber's value,
 * a position and a flag from _IsDeactivated, while SmoothProfile is separate and rewrites the
 * values of an already built profile in place.
 */
using System;
using System.Collections.Generic;
using MIMENIX.Device.DetectorArray.Mutable.Profile;
using MIMENIX.Device.DetectorArray.Mutable;

namespace MIMENIX.Device.DetectorArray.DetectorSpecific
{
    /// <summary>
    /// Extracts and smooths the profiles of a StarCheck Maxi measurement.
    /// </summary>
    static class StarCheckMaxiProfilesExtractor
    {
        #region Static methods

        /// <summary>
        /// Returns one profile when the source has a selected direction, otherwise twenty: four
        /// main ones, then eight offsets each for LR and TG. Every offset requested here has rows
        /// in both tables, so no entry of the full list comes from the null return of GetProfile.
        /// </summary>
        public static IList<IProfileData> GetProfiles ( IDataSource p_oSource, 
                                                        mimenixDetectorDataTypes p_eDoseType, 
                                                        mimenixDetectorProfilesType p_eProfilesType )
        {
            // Both the standard and the MR key pass; any other detector throws ArgumentException
            // before any data is read.
            if ( ( p_oSource.DetectorKey != mimenixDetectorKey.StarCheckMaxi ) && ( p_oSource.DetectorKey != mimenixDetectorKey.StarCheckMaxiMR ) ) {
                throw new ArgumentException ( string.Format ( "Invalid detector key {0}, {1} expected.", 
                                                                p_oSource.DetectorKey,  mimenixDetectorKey.StarCheckMaxi ) );
            }
            var oList = new List<IProfileData> ();

            // A selected direction is always fetched at offset 0, so it yields a main profile and
            // never an offset one.
            if ( p_oSource.DataSubSet != mimenixDetectorProfileDirections.None ) {
                oList.Add ( GetProfile ( p_oSource, p_eDoseType, p_oSource.DataSubSet, 0 ) );
                return oList;
            }
       
            // Order of the full list: four main profiles (LR, TG, TL_GR, TR_GL), then LR
            // offsets, then TG offsets. Offsets alternate sign at ±50, ±100, ±150 and ±200.
            // Consumers may rely on this order.
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.LR, 0.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TG, 0.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TL_GR, 0.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TR_GL, 0.0f ) );
     
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.LR,  50.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.LR, -50.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.LR,  100.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.LR, -100.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.LR,  150.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.LR, -150.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.LR,  200.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.LR, -200.0f ) );

            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TG,  50.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TG, -50.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TG,  100.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TG, -100.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TG,  150.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TG, -150.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TG,  200.0f ) );
            oList.Add ( GetProfile ( p_oSource, p_eDoseType, mimenixDetectorProfileDirections.TG, -200.0f ) );

            return oList;
        }

        /// <summary>
        /// Offset 0 gives the main profile along the direction; any other offset is looked up in
        /// the static tables, and the result is null when no table row carries it.
        /// </summary>
        public static IProfileData GetProfile ( IDataSource p_oSource, mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfileDirections p_eProfileType,
                                                float p_fOffset )
        {
            if ( ( p_oSource.DetectorKey != mimenixDetectorKey.StarCheckMaxi ) && ( p_oSource.DetectorKey != mimenixDetectorKey.StarCheckMaxiMR ) ) {
                throw new ArgumentException ( string.Format ( "Invalid detector key {0}, {1} expected.",
                                                                p_oSource.DetectorKey, mimenixDetectorKey.StarCheckMaxi ) );
            }
            // The offset is truncated toward zero before matching, e.g. 50.9 becomes 50 and -0.4
            // becomes 0 (main profile), while the profile itself is created with the untruncated
            // float offset.
            int nOffset = (int)p_fOffset;

            if ( nOffset == 0 ) {
                return _GetMainProfile ( p_oSource, p_eDoseType, p_eProfileType );
            }

            ChamberValues<float> oData = p_oSource.GetInternalValues ( p_eDoseType );
            IProfileDataMutable oResult = new ProfileData ( p_oSource.DetectorKey, p_oSource.MeasMode, p_oSource.MeasPreset,
                                                             p_eDoseType, p_eProfileType, p_fOffset );
            // The LR direction reads ms_arrTG. Every other direction, including TG, reads
            // ms_arrLR.
            short[,,] arrTemp = ms_arrLR;

            if ( p_eProfileType == mimenixDetectorProfileDirections.LR ) {
                arrTemp = ms_arrTG;
            }

            // Each table row holds up to four slots of [offset, chamber, position], and all rows
            // with the matching offset are appended in table order. Example: LR at 50 reads
            // ms_arrTG row 0 and adds chamber 660 at -25, then chamber 661 at 25.
            for ( int i = 0; i < arrTemp.GetLength ( 0 ); i++ ) {
                if ( arrTemp[i, 0, 0] == nOffset ) {
                    for ( int j = 0; j < 4; j++ ) {
                        int nChamberNum = arrTemp[i, j, 1];

                        // Chamber 0 marks an unused slot; the tables only place these after the
                        // used slots, so the row ends here.
                        if ( nChamberNum == 0 ) {
                            break;
                        }
                        float fPos = arrTemp[i, j, 2];
                        // Chamber numbers are 1-based while the value list is 0-based.
                        float fValue = oData[nChamberNum - 1];
                        IPointData oPointData = new PointData ( fPos, fValue, nChamberNum,
                                                                _IsDeactivated ( p_oSource.DeactivatedChambers, nChamberNum ) );
                        oResult.AddPoint ( oPointData );
                    }
                }
            }

            // Only reached when no row matched, e.g. an offset of 75, since every present row has
            // a nonzero first chamber.
            if ( oResult.Count == 0 ) {
                return null;
            }
            return oResult;
        }

        /// <summary>
        /// Three-point weighted smoothing done in place; the first and last points keep their
        /// values, and profiles with one or two points are left unchanged. Null or empty input
        /// throws ArgumentException. Each inner point's own value gets weight 0.5 and its two
        /// neighbours share the other 0.5, with the nearer neighbour getting more.
        /// </summary>
        public static void SmoothProfile ( IProfileData p_oProfileData )
        {
            if ( ( p_oProfileData == null ) || ( p_oProfileData.Count == 0 ) ) {
                throw new ArgumentException ( "SmoothProfile not possible for empty profile." );
            }
            IPointData oPt0 = p_oProfileData[0];
            float fVal0 = oPt0.Value;

            for ( int i = 1, nLast = p_oProfileData.Count - 1; i < nLast; i++ ) {
                IPointDataMutable oPt1 = p_oProfileData[i] as IPointDataMutable;
                IPointData oPt2 = p_oProfileData[i + 1];
                float fxm1 = oPt0.Position;
                float fx = oPt1.Position;
                float fxp1 = oPt2.Position;
                float fOld = oPt1.Value;
                float fVal2 = oPt2.Value;
                double fDel = fx - fxm1;
                double fDelP = fxp1 - fx;
                // fFacLin equals 0.5*fDelP/(fDel+fDelP) and fFacRinP equals 0.5*fDel/(fDel+fDelP),
                // so the three weights sum to 1. Equal spacings of 3 and 3 give weights 0.25, 0.5
                // and 0.25, so values 10, 20, 10 become 15. Spacings of 1 and 3 give 0.375 on the
                // left and 0.125 on the right.
                double fFacLin = 0.5 * ( 1 - fDel / ( fDel + fDelP ) );
                double fFacRinP = 0.5 * ( 1 - fDelP / ( fDel + fDelP ) );
                double fNew;

                // Both spacings being zero gives 0/0 = NaN, and the point then keeps its value.
                if ( double.IsNaN ( fFacLin ) || double.IsNaN ( fFacRinP ) ) {
                    fNew = oPt1.Value;
                } else {
                    fNew = ( 0.5 * fOld ) + ( fFacLin * fVal0 ) + ( fFacRinP * fVal2 );
                }
                // The next step must use this point's unsmoothed value, so fVal0 takes fOld before
                // Value is overwritten; otherwise smoothed values would feed into later points and
                // cascade along the profile.
                oPt0 = oPt1;
                fVal0 = fOld;
                oPt1.Value = (float)fNew;
            }
        }
        #endregion

        #region Private and internal fields, constants and functions

        /// <summary>
        /// Builds the offset-0 profile from fixed runs of consecutive chambers, stepping the
        /// position by 3.0 per chamber. A direction other than the four handled returns an empty
        /// profile, not null.
        /// </summary>
        private static IProfileData _GetMainProfile ( IDataSource p_oSource, mimenixDetectorDataTypes p_eDoseType, 
                                                        mimenixDetectorProfileDirections p_eProfileType )
        {
            IProfileDataMutable oResult = new ProfileData ( p_oSource.DetectorKey, p_oSource.MeasMode, 
                                                            p_oSource.MeasPreset, p_eDoseType, p_eProfileType, 0.0f );
            ChamberValues<float> oData = p_oSource.GetInternalValues ( p_eDoseType );

            switch ( p_eProfileType ) {
                case mimenixDetectorProfileDirections.LR:
                    // LR runs from chamber 141 down to 1, giving 141 points from -210 to +210 with
                    // chamber 71 at 0.
                    float fPos = -210.0f;
                    int nLast = 141;
                    int nFirst = 01;

                    for ( int i = nLast; i >= nFirst; i-- ) {
                        float fValue = oData[i - 1];
                        IPointData oPointData = new PointData ( fPos, fValue, i, _IsDeactivated ( p_oSource.DeactivatedChambers, i ) );
                        oResult.AddPoint ( oPointData );
                        fPos = fPos + 3.0f;
                    }
                    break;

                case mimenixDetectorProfileDirections.TG:
                    // TG is two runs of 69 chambers: 279 down to 211 at -210 to -6, then 210 down
                    // to 142 at 6 to 210, which leaves no point at 0.
                    nLast = 279;
                    nFirst = nLast - 68;
                    fPos = -210.0f;

                    for ( int i = nLast; i >= nFirst; i-- ) {
                        float fValue = oData[i - 1];
                        IPointData oPointData = new PointData ( fPos, fValue, i, _IsDeactivated ( p_oSource.DeactivatedChambers, i ) );
                        oResult.AddPoint ( oPointData );
                        fPos = fPos + 3.0f;
                    }
                    nFirst = 142;
                    nLast = nFirst + 68;
                    fPos = 6.0f;

                    for ( int i = nLast; i >= nFirst; i-- ) {
                        float fValue = oData[i - 1];
                        IPointData oPointData = new PointData ( fPos, fValue, i, _IsDeactivated ( p_oSource.DeactivatedChambers, i ) );
                        oResult.AddPoint ( oPointData );
                        fPos = fPos + 3.0f;
                    }
                    break;

                case mimenixDetectorProfileDirections.TL_GR:
                    // Two runs of 95 chambers: 659 down to 565 at -295.4 to -13.4, then 564 down
                    // to 470 at 13.4 to 295.4.
                    nLast = 659;
                    nFirst = nLast - 94;
                    fPos = -295.4f;

                    for ( int i = nLast; i >= nFirst; i-- ) {
                        float fValue = oData[i - 1];
                        IPointData oPointData = new PointData ( fPos, fValue, i, _IsDeactivated ( p_oSource.DeactivatedChambers, i ) );
                        oResult.AddPoint ( oPointData );
                        fPos = fPos + 3.0f;
                    }
                    nLast = 564;
                    nFirst = nLast - 94;
                    fPos = 13.4f;

                    for ( int i = nLast; i >= nFirst; i-- ) {
                        float fValue = oData[i - 1];
                        IPointData oPointData = new PointData ( fPos, fValue, i, _IsDeactivated ( p_oSource.DeactivatedChambers, i ) );
                        oResult.AddPoint ( oPointData );
                        fPos = fPos + 3.0f;
                    }
                    break;

                case mimenixDetectorProfileDirections.TR_GL:
                    // Here the loops count upward and nFirst holds the last chamber: 280 to 374 at
                    // -295.4 to -13.4, then 375 to 469 at 13.4 to 295.4.
                    nLast = 280;
                    nFirst = nLast + 94;
                    fPos = -295.4f;

                    for ( int i = nLast; i <= nFirst; i++ ) {
                        float fValue = oData[i - 1];
                        IPointData oPointData = new PointData ( fPos, fValue, i, _IsDeactivated ( p_oSource.DeactivatedChambers, i ) );
                        oResult.AddPoint ( oPointData );
                        fPos = fPos + 3.0f;
                    }
                    nLast = 375;
                    nFirst = nLast + 94;
                    fPos = 13.4f;

                    for ( int i = nLast; i <= nFirst; i++ ) {
                        float fValue = oData[i - 1];
                        IPointData oPointData = new PointData ( fPos, fValue, i, _IsDeactivated ( p_oSource.DeactivatedChambers, i ) );
                        oResult.AddPoint ( oPointData );
                        fPos = fPos + 3.0f;
                    }
                    break;

                default:
                    break;
            }

            return oResult;
        }

        /// <summary>
        /// A null or empty list means no chamber is deactivated.
        /// </summary>
        private static bool _IsDeactivated ( IList<int> p_oDeactivatedChambers, int p_nChamberNumber )
        {
            if ( ( p_oDeactivatedChambers == null ) || ( p_oDeactivatedChambers.Count == 0 ) ) {
                return false;
            }
            return p_oDeactivatedChambers.Contains ( p_nChamberNumber );
        }

        /// <summary>
        /// Offset rows for nonzero offsets; together with ms_arrLR it uses chambers 660 to 707,
        /// beyond the 659 that main profiles read. Within each row the slots are sorted by position
        /// and padded with zero slots. This table is read only when the direction is LR.
        /// </summary>
        internal static readonly short[,,] ms_arrTG = new short[,,] {
            { { 50,660, -25 }, { 50,661,25 }, { 0,0,0 }, { 0,0,0 } },
            { { -50,665, -25 }, { -50,664,25 }, { 0,0,0 }, { 0,0,0 } },
            { { 100,668, -50 }, { 100,669,50 }, { 0,0,0 }, { 0,0,0 } },
            { { -100,673, -50 }, { -100,672,50 }, { 0,0,0 }, { 0,0,0 } },
            { { 150,676, -100 }, { 150,677, -50 }, { 150,678, 50 }, { 150,679, 100 } },
            { { -150,687, -100 }, { -150,686, -50 }, { -150,685, 50 }, { -150,684, 100 } },
            { { 200,692, -150 }, { 200,693, -50 }, { 200,694, 50 }, { 200,695, 150 } },
            { { -200,703, -150 }, { -200,702, -50 }, { -200,701, 50 }, { -200,700, 150 } }
        };
        /// <summary>
        /// Same layout as ms_arrTG; it is read for every non-LR direction at a nonzero offset.
        /// </summary>
        internal static readonly short[,,] ms_arrLR = new short[,,] {
            { { 50,663, -25 }, { 50,662,25 }, { 0,0,0 }, { 0,0,0 } },
            { { -50,666, -25 }, { -50,667,25 }, { 0,0,0 }, { 0,0,0 } },
            { { 100,671, -50 }, { 100,670,50 }, { 0,0,0 }, { 0,0,0 } },
            { { -100,674, -50 }, { -100,675,50 }, { 0,0,0 }, { 0,0,0 } },
            { { 150,683, -100 }, { 150,682, -50 }, { 150,681, 50 }, { 150,680, 100 } },
            { { -150,688, -100 }, { -150,689, -50 }, { -150,690, 50 }, { -150,691, 100 } },
            { { 200,699, -150 }, { 200,698, -50 }, { 200,697, 50 }, { 200,696, 150 } },
            { { -200,704, -150 }, { -200,705, -50 }, { -200,706, 50 }, { -200,707, 150 } }
        };
        #endregion
    }
}
