namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Enum of the profile types to be returned by GetProfiles().
    /// </summary>
    [ComVisible(false)]
    public enum mimenixDetectorProfilesType
    {
        /// <summary>
        /// Default. To be used when GetProfiles() returns all available profiles.
        /// </summary>
        None = 0,

        /// <summary>
        /// Request all profiles.
        /// </summary>
        All = 1,

        /// <summary>
        /// Request base profiles only.
        /// </summary>
        Base = 2,

        /// <summary>
        /// Request addtional diagonal profiles only.
        /// </summary>
        AdditionalDiagonals = 3,
    }
}
