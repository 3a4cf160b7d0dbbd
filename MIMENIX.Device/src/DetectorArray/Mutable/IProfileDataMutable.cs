namespace MIMENIX.Device.DetectorArray.Mutable
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Interface for mutable profile data.
    /// </summary>
    [ComVisible(false)]
    public interface IProfileDataMutable : IProfileData
    {
        /// <summary>
        /// Adds the profile.
        /// </summary>
        /// <param name="p_oPointData">The point data.</param>
        void AddPoint(IPointData p_oPointData);

        /// <summary>
        /// Clears profile data.
        /// </summary>
        void Clear();

        /// <summary>
        /// Scales the specified factor.
        /// </summary>
        /// <param name="p_fFactor">The factor.</param>
        void Scale(float p_fFactor);
    }
}
