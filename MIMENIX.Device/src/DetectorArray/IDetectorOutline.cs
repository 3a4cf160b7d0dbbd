namespace MIMENIX.Device.DetectorArray
{
    using System.Drawing;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Outline of one detector (chamber) of an array (implemented by DetectorOutline).
    /// </summary>
    [ComVisible(false)]
    public interface IDetectorOutline
    {
        PointF UpperLeft { get; }

        PointF LowerRight { get; }

        float Orientation { get; }

        PointF Center { get; }

        int DetectorNumber { get; }
    }
}
