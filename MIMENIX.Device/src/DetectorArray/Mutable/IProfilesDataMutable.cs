namespace MIMENIX.Device.DetectorArray.Mutable
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interface for mutable profiles.
    /// </summary>
    [ComVisible(false)]
    public interface IProfilesDataMutable : IProfilesData
    {
        /// <summary>
        /// Adds the profile.
        /// </summary>
        /// <param name="p_oProfile">The profile.</param>
        void AddProfile(IProfileData p_oProfile);

        /// <summary>
        /// Clears this instance.
        /// </summary>
        void Clear();
    }
}
