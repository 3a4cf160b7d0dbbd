namespace MIMENIX.Device.DetectorArray.Chamber
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interface to get all the details about a physical chamber
    /// </summary>
    [ComVisible(false)]
    public interface IChamberInfo : IRegularChamberInfo
    {
        /// <summary>
        /// Gets the chamber number.
        /// </summary>
        /// <value>
        /// The chamber number.
        /// </value>
        int ChamberNumber { get; }

        /// <summary>
        /// Gets the offset crossplane.
        /// </summary>
        /// <value>
        /// The offset crossplane.
        /// </value>
        float OffsetCrossplane { get; }

        /// <summary>
        /// Gets the offset inplane.
        /// </summary>
        /// <value>
        /// The offset inplane.
        /// </value>
        float OffsetInplane { get; }

        /// <summary>
        /// Gets the orientation.
        /// </summary>
        /// <value>
        /// The orientation.
        /// </value>
        float Orientation { get; }

        /// <summary>
        /// Indicates whether the channel is interpolated data or real measured.
        /// </summary>
        /// <value>
        /// <c>true</c> if [is interpolated]; otherwise, <c>false</c>.
        /// </value>
        bool IsInterpolated { get; }
    }
}
