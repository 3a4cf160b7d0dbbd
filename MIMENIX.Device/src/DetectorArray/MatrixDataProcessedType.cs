namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Holds the type of data processing.
    /// </summary>
    [Guid("94ABC400-8B8E-4D3A-99CC-6BFE274DB6FB")]
    public enum MatrixDataProcessedType
    {
        /// <summary>
        /// Raw data as is from the device
        /// </summary>
        Raw = 0,

        /// <summary>
        /// Thinned out data to speed up calculation, value was set next right.
        /// </summary>
        ThinedOut = 1,

        /// <summary>
        /// Speeded up calculation: value is x2 based on thinned out data.
        /// </summary>
        Expanded = 2,

        /// <summary>
        /// Merged data: weighted mean value of each target result
        /// </summary>
        MergeTarget = 3,

        /// <summary>
        /// Merged data: weighted mean value of every right result
        /// </summary>
        MergeRight = 4,

        /// <summary>
        /// Merged data: value of every target enhanced with right value
        /// </summary>
        MergeTargetRight = 5,

        /// <summary>
        /// data filled with noise value, thinned out data
        /// </summary>
        Filled = 6,
    }
}
