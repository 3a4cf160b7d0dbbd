namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Enum of the available units
    /// </summary>
    [Guid("C4B1A5C0-A459-41F2-8125-09347C6BBD23")]
    public enum mimenixDetectorUnit
    {
        /// <summary>
        /// Default for invalid
        /// </summary>
        Invalid = 0,

        /// <summary>
        /// Default for Detector arrays
        /// </summary>
        Gray = 2,
        
        /// <summary>
        /// Unit for the STARCHECK with CData (Cartesian mode) in low range
        /// </summary>
        GrayMin = 7,
        
        /// <summary>
        /// Default for detector Multidos, reserved for internal use
        /// </summary>
        ArbitraryUnit = 3,

        /// <summary>
        /// Pulse dose unit
        /// </summary>
        GrayPulse = 21,

        Volt = 4,

        Ampere = 5,

        Coulomb = 6,

        Second = 8,

        MonitorUnit = 9,

        Trigger = 10
    }
}
