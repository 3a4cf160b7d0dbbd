namespace MIMENIX.Device.DetectorArray
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interface for the profile data. 
    /// </summary>
    [ComVisible(false)]
    public interface IProfileData : IEnumerable<IPointData>
    {
        /// <summary>
        /// Gets the number of points (chambers) in this profile. 
        /// </summary>
        /// <Includes count of interpolated chambers></Includes>
        /// <value>
        /// profiledata count.
        /// </value>
        int Count { get; }

        /// <summary>
        /// Returns <see cref="IPointData"/> at the given index. -1 for FirstPoint
        /// </summary>
        /// <param name="p_iIndex">Index. -1 for FirstPoint</param>
        /// <returns><see cref="IPointData"/>.</returns>
        IPointData this[int p_iIndex] { get; }

        /// <summary>
        /// Gets the offset.
        /// </summary>
        /// <value>
        /// The offset.
        /// </value>
        float Offset { get; }

        /// <summary>
        /// Gets the detector key.
        /// </summary>
        /// <value>
        /// The detector key.
        /// </value>
        mimenixDetectorKey DetectorKey { get; }

        /// <summary>
        /// Gets the mode of the measurment.
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        mimenixDetectorMeasMode MeasMode { get; }

        /// <summary>
        /// Gets the direction.
        /// </summary>
        /// <value>
        /// The direction.
        /// </value>
        mimenixDetectorProfileDirections Direction { get; }

        /// <summary>
        /// Gets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        mimenixDetectorUnit Unit { get; }

        /// <summary>
        /// Gets the dose type.
        /// </summary>
        /// <value>
        /// The type of the dose.
        /// </value>
        mimenixDetectorDataTypes DataType { get; }

        /// <summary>
        /// Gets the point.
        /// </summary>
        IPointData GetPoint(float p_fPosition);
    }
}
