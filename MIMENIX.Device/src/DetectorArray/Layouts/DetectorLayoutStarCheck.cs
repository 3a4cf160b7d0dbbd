/*
 * Supplies fixed layout constants for another detector-array type through the same layout
 * interface. Here the four profile slots differ in chamber count, start position and center start
 * chamber, but all use a step of 3. ProfileOffset and ChamberOffset throw NotSupportedException
 * instead of returning values.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace MIMENIX.Device.DetectorArray.Layouts
{
    [ComVisible(false)]
    public class DetectorLayoutStarCheck : IDetectorArrayLayout
    {
        public int ChamberCountTotal
        {
            get { return 597; }
        }

        public int ChamberCountGT
        {
            get { return 82; }
        }

        public int ChamberCountLR
        {
            get { return 82; }
        }

        public ProfileProperty<int> ChamberCount
        {
            // Only the first two slots come from ChamberCountLR and ChamberCountGT; the other two
            // are fixed at 108. Their sum, 82 + 82 + 108 + 108 = 380, is below the
            // ChamberCountTotal of 597, so the total is not derived from these slots.
            get { return new ProfileProperty<int>(ChamberCountLR, ChamberCountGT, 108, 108); }
        }

        public ProfileProperty<double> PositionStart
        {
            // With a step of 3, 82 chambers starting at -126 end at -126 + 3·81 = 117. 108
            // chambers starting at -172.4 end at -172.4 + 3·107 = 148.6.
            get { return new ProfileProperty<double>(-126, -126, -172.4, -172.4); }
        }

        public ProfileProperty<double> PositionOffset
        {
            get { return new ProfileProperty<double>(3d, 3d, 3d, 3d); }
        }

        public ProfileProperty<double> InterProfilePositionOffset
        {
            get { return new ProfileProperty<double>(3d, 3d, 3d, 3d); }
        }

        public ProfileProperty<int> CenterProfileStartChamber
        {
            get { return new ProfileProperty<int>(1, 431, 97, 225); }
        }

        public ProfileProperty<IntegerPair> ProfileOffset
        {
            // Code that reads every layout property generically must skip this getter and
            // ChamberOffset or catch NotSupportedException.
            get { throw new System.NotSupportedException("Operation not supported for this detector."); }
        }

        public ProfileProperty<int> ChamberOffset
        {
            get { throw new System.NotSupportedException("Operation not supported for this detector."); }
        }

        public ProfileProperty<int> ProfilesCount
        {
            get { return new ProfileProperty<int>(1, 1, 1, 1); }
        }

        public IList<short> ChamberNumbers
        {
            get { return new List<short>(); }
        }
    }
}
