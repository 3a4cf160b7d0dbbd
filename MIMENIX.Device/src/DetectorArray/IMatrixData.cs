namespace MIMENIX.Device.DetectorArray
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interface for the getting a 2d data from a data buffer.
    /// </summary>
    [ComVisible(false)]
    public interface IMatrixData : IEnumerable<float>
    {
        /// <summary>
        /// Gets the column count.
        /// </summary>
        /// <value>
        /// The column count.
        /// </value>
        int ColumnCount { get; }

        /// <summary>
        /// Gets the row count.
        /// </summary>
        /// <value>
        /// The row count.
        /// </value>
        int RowCount { get; }

        /// <summary>
        /// Gets the detector key.
        /// </summary>
        /// <value>
        /// The detector key.
        /// </value>
        mimenixDetectorKey DetectorKey { get; }

        /// <summary>
        /// Gets the unit of this data.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        mimenixDetectorUnit Unit { get; }

        /// <summary>
        /// Gets the type of the dose of this data
        /// </summary>
        /// <value>
        /// The type of the dose.
        /// </value>
        mimenixDetectorDataTypes DataType { get; }

        /// <summary>
        /// Gets the mode of this data
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        mimenixDetectorMeasMode MeasMode { get; }

        /// <summary>
        /// Gets the values.
        /// </summary>
        /// <returns>
        /// The <see cref="float"/> raw data.
        /// </returns>
        float[] GetValues();

        /// <summary>
        /// Gets all profile data.
        /// </summary>
        /// <returns>
        /// <see cref="IProfilesData"/>
        /// </returns>
        IProfilesData GetProfilesData();

        /// <summary>
        /// Gets the profile data.
        /// </summary>
        /// <param name="p_eProfileDirection">The profile direction.</param>
        /// <param name="p_fOffset">The offset.</param>
        /// <returns>
        /// profile data of a column or row
        /// </returns>
        IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileDirection, float p_fOffset);

        /// <summary>
        /// Gets the row column value.
        /// </summary>
        /// <param name="p_iRow">The row.</param>
        /// <param name="p_iColumn">The column.</param>
        /// <returns>Value at row, column</returns>
        float GetRowColumnValue(int p_iRow, int p_iColumn);

        /// <summary>
        /// Gets a data info associated with a measurement data index.
        /// </summary>
        IDataInfo GetDataInfo(int p_iDataIndex);
    }
}
