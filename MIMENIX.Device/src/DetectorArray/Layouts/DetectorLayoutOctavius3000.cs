using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray.Layouts
{
    /// <summary>53 x 53 chambers 5 mm apart, every position a chamber, numbered row by row.</summary>
    [ComVisible(false)]
    public class DetectorLayoutOctavius3000 : DetectorLayoutMatrix
    {
        public DetectorLayoutOctavius3000()
            : base(Octavius3000DetectorArrayInfo.COUNTOFROWS, Octavius3000DetectorArrayInfo.RESOLUTIONCROSSPLANE, Octavius3000DetectorArrayInfo.COUNTOFCHAMBERS,
                   Sequence(Octavius3000DetectorArrayInfo.COUNTOFCHAMBERS))
        {
        }
    }
}
