/*
 * Maps a detector-array point onto a scan-library point, copying field by field; the point's Value
 * lands in Dose, and the boolean IsInterpolated becomes a short, 1 for true and 0 for false.
 */
using MIMENIX.Device.DetectorArray;
using MIMENIXScansLib59;

namespace MIMENIX.Scans.Adapter
{
    public class PointHelper
    {
        /// <summary>
        /// Copies position, value, chamber and the interpolation state.
        /// </summary>
        public static void CopyPoint(IPointData p_cPointFrom, ELLETRAPoint p_cPointTo)
        {
            p_cPointTo.Position = p_cPointFrom.Position;
            p_cPointTo.Dose = p_cPointFrom.Value;
            p_cPointTo.Chamber = p_cPointFrom.ChamberNumber;
            p_cPointTo.Interpolated = (short)(p_cPointFrom.IsInterpolated ? 1 : 0);
        }
    }
}
