namespace MIMENIX.Device.DetectorArray.Mutable
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Mutable Pointdata for streaming 
    /// </summary>
    [ComVisible(false)]
    public interface IPointDataMutable : IPointData
    {
        /// <summary>
        /// Gets the chamber number.
        /// </summary>
        /// <value>
        /// The chamber number.
        /// </value>
        new int ChamberNumber { get; set; }

        /// <summary>
        /// Gets the measurement value of the point.
        /// </summary>
        /// <value>
        /// The measurement value.
        /// </value>
        new float Value { get; set; }

        /// <summary>
        /// Gets a value indicating whether this chamber in the Data has been interpolated.
        /// </summary>
        /// <value>
        /// <c>true</c> if  this chamber has been interpolated; otherwise, <c>false</c>.
        /// </value>
        new bool IsInterpolated { get; set; }

        /// <summary>
        /// Gets the LocationData of the data point. 
        /// </summary>
        /// <value>
        /// The location of the data point in the detector plane. The position is constant during irradiation. 
        /// For fast measurements and moveing rotation units this data may be different from the internal chamberInfo. 
        /// It is used for calculating profiles.
        /// </value>
        new float Position { get; set; }
    }
}
