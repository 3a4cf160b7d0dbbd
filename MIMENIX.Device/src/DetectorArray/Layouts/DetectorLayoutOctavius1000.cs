/*
 * Builds the OCTAVIUS 1000 grid layout entirely from constants in Octavius1000DetectorArrayInfo,
 * passed to the DetectorLayoutMatrix base.
 */
using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray.Layouts
{
    /// <summary>45 x 45 positions 2.5 mm apart, 977 chambers in the pattern of Octavius1000DetectorArrayInfo.</summary>
    [ComVisible(false)]
    public class DetectorLayoutOctavius1000 : DetectorLayoutMatrix
    {
        /// <summary>
        /// This uses the same expanded chamber-number table as Octavius1000MatrixBuilder, so the
        /// layout and the matrix place each chamber identically.
        /// </summary>
        public DetectorLayoutOctavius1000()
            : base(Octavius1000DetectorArrayInfo.COUNTOFROWS, Octavius1000DetectorArrayInfo.RESOLUTIONCROSSPLANE, Octavius1000DetectorArrayInfo.COUNTOFCHAMBERS,
                   Octavius1000DetectorArrayInfo.msro_sChamberNumberArrayExpanded)
        {
        }
    }
}
