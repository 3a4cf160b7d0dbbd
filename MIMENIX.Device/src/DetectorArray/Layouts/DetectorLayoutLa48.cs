/*
 * Supplies fixed layout constants for one detector-array type through the layout interface. All
 * four profile slots share the same chamber count, start position, step and start chamber. Each
 * ProfileProperty and list getter builds a new instance on every call, so callers get independent
 * objects, and the chamber-number list is always empty.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;


namespace MIMENIX.Device.DetectorArray.Layouts
{
    [ComVisible(false)]
    public class DetectorLayoutLA48 : IDetectorArrayLayout
    {
        public int ChamberCountTotal
        {
            get { return 47; }
        }

        public int ChamberCountGT
        {
            get { return 47; }
        }

        public int ChamberCountLR
        {
            get { return 47; }
        }

        public ProfileProperty<int> ChamberCount
        {
            // The slots are filled as LR, GT, GT, LR. All three counts are 47 here, so the order
            // has no effect, but it would matter if ChamberCountLR and ChamberCountGT differed.
            get { return new ProfileProperty<int>(ChamberCountLR, ChamberCountGT, ChamberCountGT, ChamberCountLR); }
        }

        public ProfileProperty<double> PositionStart
        {
            // Taking a position as start plus step times index, chamber 0 is at -184 and chamber
            // 46, the 47th, is at -184 + 8·46 = 184. The row is therefore symmetric about zero.
            get { return new ProfileProperty<double>(-184d, -184d, -184d, -184d); }
        }

        public ProfileProperty<double> PositionOffset
        {
            get { return new ProfileProperty<double>(8d, 8d, 8d, 8d); }
        }

        public ProfileProperty<double> InterProfilePositionOffset
        {
            get { return new ProfileProperty<double>(3d, 3d, 3d, 3d); }
        }

        public ProfileProperty<int> CenterProfileStartChamber
        {
            get { return new ProfileProperty<int>(1, 1, 1, 1); }
        }

        public ProfileProperty<IntegerPair> ProfileOffset
        {
            // The IntegerPair slots are built from the int literal 0.
            get { return new ProfileProperty<IntegerPair>(0, 0, 0, 0); }
        }

        public ProfileProperty<int> ChamberOffset
        {
            get { return new ProfileProperty<int>(1, 1, 1, 1); }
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
