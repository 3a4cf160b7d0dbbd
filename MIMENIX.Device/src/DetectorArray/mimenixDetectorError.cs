namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Errors while working with detector drivers.
    /// </summary>
    [ComVisible(false)]
    public enum mimenixDetectorError
    {
        /// <summary>
        /// No Error.
        /// </summary>
        None = 0,

        /// <summary>
        /// Generic not implemented error.
        /// </summary>
        NotImplemented = 1,

        /// <summary>
        /// Driver could not be instantiated.
        /// </summary>
        CreateObject = 2,

        /// <summary>
        /// Generic overload error.
        /// </summary>
        Overload = 3,

        /// <summary>
        /// For some reason the measurement could not be performed.
        /// </summary>
        ZeroMeasurement = 4,

        /// <summary>
        /// Offset values could not be determined.
        /// </summary>
        OffsetValues = 5,

        /// <summary>
        /// Calibration file could not be accessed.
        /// </summary>
        CalibrationFile = 6,

        /// <summary>
        /// Meas was performed without communication.
        /// </summary>
        OnlyInfo = 7,

        /// <summary>
        /// Property cannot be set.
        /// </summary>
        Property = 8,

        /// <summary>
        /// Inclinometer not ready.
        /// </summary>
        Inclinometer = 9,

        /// <summary>
        /// Driver waited too long for device sync.
        /// </summary>
        DeviceSync = 10,
    }
}
