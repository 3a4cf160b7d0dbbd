namespace MIMENIX.Device.DetectorArray
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interface for the stream data
    /// </summary>
    [ComVisible(false)]
    public interface IStreamData : IEnumerable<float>
    {
        /// <summary>
        /// Gets the detector key.
        /// </summary>
        /// <value>
        /// The detector key.
        /// </value>
        mimenixDetectorKey DetectorKey { get; }

        /// <summary>
        /// Gets the mode of the measurement.
        /// </summary>
        /// <value>
        /// The mode of the measurement.
        /// </value>
        mimenixDetectorMeasMode MeasMode { get; }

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
        /// Gets the values.
        /// </summary>
        /// <returns>The <see cref="float"/> raw data.</returns>
        float[] GetValues();

        /// <summary>
        /// Gets a data info associated with a measurement data index.
        /// </summary>
        IDataInfo GetDataInfo(int p_nDataIndex);
    }
}
