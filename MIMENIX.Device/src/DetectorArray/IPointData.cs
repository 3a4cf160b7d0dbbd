namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Interface represinting the data of a measured point of a detector.
    /// </summary>
    [ComVisible(false)]
    public interface IPointData
    {
        /// <summary>
        /// Gets the chamber number.
        /// </summary>
        /// <value>
        /// The chamber number.
        /// </value>
        int ChamberNumber { get; }

        /// <summary>
        /// Gets the measurement value of the point.
        /// </summary>
        /// <value>
        /// The measurement value.
        /// </value>
        float Value { get; }

        /// <summary>
        /// Gets a value indicating whether this chamber in the Data has been interpolated.
        /// </summary>
        /// <value>
        /// <c>true</c> if  this chamber has been interpolated; otherwise, <c>false</c>.
        /// </value>
        bool IsInterpolated { get; }

        /// <summary>
        /// Gets the LocationData of the data point. 
        /// </summary>
        /// <value>
        /// The location of the data point in the detector plane. 
        /// The position is constant during irradiation. 
        /// For fast measurements and moveing rotation units this data may be different from the internal chamberInfo. 
        /// It is used for calculating profiles.
        /// </value>
        float Position { get; }
    }
}
