using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray.Layouts
{
    /// <summary>
    /// 27 x 27 chambers, 10 mm apart. Chamber n lies in column (n-1)/27 counted from the left and row (n-1)%27
    /// counted from the gun side, as in Seven29FamilyDetectorArrayInfo; values are stored in chamber order.
    /// </summary>
    [ComVisible(false)]
    public class DetectorLayoutOctavius729 : DetectorLayoutMatrix
    {
        public DetectorLayoutOctavius729()
            : base(Seven29FamilyDetectorArrayInfo.COUNTOFROWS, Seven29FamilyDetectorArrayInfo.RESOLUTIONCROSSPLANE, Seven29FamilyDetectorArrayInfo.COUNTOFCHAMBERS,
                   Sequence(Seven29FamilyDetectorArrayInfo.COUNTOFCHAMBERS),
                   new ProfileProperty<int>(14, 378, 27, 729),
                   new ProfileProperty<int>(27, -1, 26, -28),
                   new ProfileProperty<IntegerPair>(1, 27, new IntegerPair(-1, 27), new IntegerPair(-1, -27)))
        {
        }
    }
}
