namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Enum of the available Measmodes
    /// </summary>
    [Guid("34EC8049-6A8B-4F18-8560-E08A4F0943C0")]
    public enum mimenixDetectorMeasMode
    {
        /// <summary>
        /// invalid meas mode
        /// </summary>
        None = 0,

        /// <summary>
        /// meas with 4 fps internal resolution 
        /// </summary>
        Standard = 1,

        /// <summary>
        /// meas with 100 fps internal resolution 
        /// </summary>
        Fast = 2,

        /// <summary>
        /// Startup mode
        /// </summary>
        Startup = 3,

        /// <summary>
        /// Movie mode
        /// </summary>
        Movie = 4,

        /// <summary>
        /// Arc measurement of a plan
        /// </summary>
        ArcPlan = 5,

        /// <summary>
        /// Arc measurement as beam check
        /// </summary>
        ArcBeamCheck = 6
    }
}
