/*
 * Holds one detector's outline as a record that cannot be changed after construction. The
 * constructor sets the upper-left and lower-right corner points, the center point, the detector
 * number and an orientation value once, and read-only properties expose them.
 */
using System.Drawing;
using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray
{
    [ComVisible(false)]
    public class DetectorOutline : IDetectorOutline
    {
        public DetectorOutline(PointF p_oUpperLeft, PointF p_oLowerRight, PointF p_oCenter, int p_iDetectorNumber, float p_fOrientation)
        {
            this.UpperLeft = p_oUpperLeft;
            this.LowerRight = p_oLowerRight;
            this.Center = p_oCenter;            
            this.DetectorNumber = p_iDetectorNumber;
            this.Orientation = p_fOrientation;
        }

        public PointF UpperLeft { get; private set; }
        public PointF LowerRight { get; private set; }
        public float Orientation { get; private set; }
        public PointF Center { get; private set; }
        public int DetectorNumber { get; private set; }
    }
}
