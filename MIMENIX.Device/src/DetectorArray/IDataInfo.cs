namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Chamber number of a data value and whether the value is interpolated (implemented by DataInfo).
    /// </summary>
    [ComVisible(false)]
    public interface IDataInfo
    {
        int ChamberNumber { get; }

        bool IsInterpolated { get; }
    }
}
