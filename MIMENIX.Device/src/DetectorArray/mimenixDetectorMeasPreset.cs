namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// available measmodes
    /// </summary>
    [Guid("1BD8E7F5-2803-4630-B080-E255F23F589D")]
    public enum mimenixDetectorMeasPreset
    {
        /// <summary>
        /// Default value - Invalid
        /// </summary>
        None = 0,

        /// <summary>
        /// Time based meas mode
        /// </summary>
        Time = 1,        

        /// <summary>
        /// Triggered by a reference dosemeter
        /// </summary>
        ReferenceDosemeter = 3,

        /// <summary>
        /// Monitor trigger
        /// </summary>
        MonitorTrigger = 17,

        Fast = 4,

        VeryFast = 5,

        Stat = 6,

        /// <summary>
        /// Flattening filter free beam (older files with a dose rate unit)
        /// </summary>
        FFF = 7
    }
}
