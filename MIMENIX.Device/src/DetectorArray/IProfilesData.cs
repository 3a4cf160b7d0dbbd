namespace MIMENIX.Device.DetectorArray
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Interface for the profiles data.
    /// </summary>
    [ComVisible(false)]
    public interface IProfilesData : IEnumerable<IProfileData>
    {
        /// <summary>
        /// Gets the profile count.
        /// </summary>
        /// <value>
        /// The profile count.
        /// </value>
        int Count { get; }

        /// <summary>
        /// Gets the profile at the provided index.
        /// </summary>
        /// <value>
        /// The <see cref="IProfileData"/>.
        /// </value>
        /// <param name="p_iIndex">Index of the profile.</param>
        /// <returns><see cref="IProfileData"/></returns>
        IProfileData this[int p_iIndex]{get;}

        /// <summary>
        /// Gets the detector key.
        /// </summary>
        /// <value>
        /// The detector key.
        /// </value>
        mimenixDetectorKey DetectorKey { get; }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        mimenixDetectorUnit Unit { get; }

        /// <summary>
        /// Gets the type of the dose.
        /// </summary>
        /// <value>
        /// The type of the dose.
        /// </value>
        mimenixDetectorDataTypes DataType { get; }

        /// <summary>
        /// Gets the mode of the measure.
        /// </summary>
        /// <value>
        /// The mode of the measure.
        /// </value>
        mimenixDetectorMeasMode MeasMode { get; }
    }
}
