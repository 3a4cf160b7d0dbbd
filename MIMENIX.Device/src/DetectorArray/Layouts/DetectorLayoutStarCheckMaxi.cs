/*
 * Supplies fixed StarCheck Maxi profile geometry as constants: chamber counts, start positions and
 * 3 mm spacing per direction, with nine parallel LR and TG profiles and one profile per diagonal.
 * It has no grid numbering, so the two offset properties throw and ChamberNumbers is empty.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace MIMENIX.Device.DetectorArray.Layouts
{
    /// <summary>
    /// 707 chambers, 3 mm apart on the main profiles: LR chambers 141..1, TG 279..211 and 210..142 (the centre is
    /// LR chamber 71), the diagonals 659..470 and 280..469; the other chambers lie on parallel profiles 50 mm apart.
    /// </summary>
    [ComVisible(false)]
    public class DetectorLayoutStarCheckMaxi : IDetectorArrayLayout
    {
        public int ChamberCountTotal
        {
            get { return 707; }
        }

        public int ChamberCountGT
        {
            get { return 138; }
        }

        public int ChamberCountLR
        {
            get { return 141; }
        }

        public ProfileProperty<int> ChamberCount
        {
            // Each diagonal holds 190 chambers.
            get { return new ProfileProperty<int>(ChamberCountLR, ChamberCountGT, 190, 190); }
        }

        public ProfileProperty<double> PositionStart
        {
            // The 141 LR chambers, 3 mm apart from -210 mm, end at (141 - 1) * 3 - 210 = +210 mm.
            get { return new ProfileProperty<double>(-210d, -210d, -295.4, -295.4); }
        }

        public ProfileProperty<double> PositionOffset
        {
            get { return new ProfileProperty<double>(3d, 3d, 3d, 3d); }
        }

        public ProfileProperty<double> InterProfilePositionOffset
        {
            get { return new ProfileProperty<double>(50d, 50d, 3d, 3d); }
        }

        public ProfileProperty<int> CenterProfileStartChamber
        {
            get { return new ProfileProperty<int>(141, 279, 659, 280); }
        }

        public ProfileProperty<IntegerPair> ProfileOffset
        {
            // Callers must not read this or ChamberOffset for this layout, because both throw
            // NotSupportedException.
            get { throw new System.NotSupportedException("Operation not supported for this detector."); }
        }

        public ProfileProperty<int> ChamberOffset
        {
            get { throw new System.NotSupportedException("Operation not supported for this detector."); }
        }

        public ProfileProperty<int> ProfilesCount
        {
            get { return new ProfileProperty<int>(9, 9, 1, 1); }
        }

        public IList<short> ChamberNumbers
        {
            // Returns a new empty list on each call.
            get { return new List<short>(); }
        }
    }
}
