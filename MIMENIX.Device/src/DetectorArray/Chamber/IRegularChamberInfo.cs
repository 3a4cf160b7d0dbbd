namespace MIMENIX.Device.DetectorArray.Chamber
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Interface to get cartesian details about a chamber
    /// </summary>
    [ComVisible(false)]
    public interface IRegularChamberInfo
    {
        /// <summary>
        /// Gets the size crossplane.
        /// </summary>
        /// <value>
        /// The size crossplane.
        /// </value>
        float SizeCrossplane { get; }

        /// <summary>
        /// Gets the size inplane.
        /// </summary>
        /// <value>
        /// The size inplane.
        /// </value>
        float SizeInplane { get; }
    }
}
