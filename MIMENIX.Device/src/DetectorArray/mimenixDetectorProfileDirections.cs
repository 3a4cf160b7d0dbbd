namespace MIMENIX.Device.DetectorArray
{
    using System;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Enum of profile re-sample directions
    /// </summary>
    [Flags]
    [ComVisible(false)]
    public enum mimenixDetectorProfileDirections
    {
        /// <summary>
        /// Default. To be used when GetProfiles() returns all profiles. No resampling (grid interpolation) will be performed.
        /// </summary>
        None = 0,

        /// <summary>
        /// Left to right resampled profile.
        /// </summary>
        LR = 1,

        /// <summary>
        /// Target to gun resampled profile.
        /// </summary>
        TG = 2,

        /// <summary>
        /// Top left to ground right resampled profile.
        /// </summary>
        TL_GR = 4,

        /// <summary>
        /// Top right to ground left resampled profile.
        /// </summary>
        TR_GL = 8,
    }
}
