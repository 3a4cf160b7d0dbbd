/*
 * Feeds the OCTAVIUS 1500 grid size, spacing, chamber total and expanded chamber number array into
 * the default row-by-row matrix layout.
 */
using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray.Layouts
{
    /// <summary>53 x 53 positions 5 mm apart, 1405 chambers in a chessboard pattern (Octavius1500DetectorArrayInfo).</summary>
    [ComVisible(false)]
    public class DetectorLayoutOctavius1500 : DetectorLayoutMatrix
    {
        public DetectorLayoutOctavius1500()
            : base(Octavius1500DetectorArrayInfo.COUNTOFROWS, Octavius1500DetectorArrayInfo.RESOLUTIONCROSSPLANE, Octavius1500DetectorArrayInfo.COUNTOFCHAMBERS,
                   Octavius1500DetectorArrayInfo.msro_sChamberNumberArrayExpanded)
        {
        }
    }
}
