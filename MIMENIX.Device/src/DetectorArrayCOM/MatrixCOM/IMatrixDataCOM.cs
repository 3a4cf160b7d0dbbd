namespace MIMENIX.Device.DetectorArrayCOM.MatrixCOM
{
  using System;
  using System.Runtime.InteropServices;
  using MIMENIX.Device.DetectorArray;

  /// <summary>
  /// Matrix container COM interface to get access to raw and interpolated data.
  /// </summary>
  [GuidAttribute("97CF6C51-957C-456E-AD88-2F109C956B90")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IMatrixDataCOM
  {
    /// <summary>
    /// Gets the column count.
    /// </summary>
    int ColumnCount { get; }

    /// <summary>
    /// Gets the row count.
    /// </summary>
    int RowCount { get; }

    /// <summary>
    /// Gets the detector key.
    /// </summary>
    mimenixDetectorKey DetectorKey { get; }

    /// <summary>
    /// Gets the unit.
    /// </summary>
    mimenixDetectorUnit Unit { get; }

    /// <summary>
    /// Gets the type of the data.
    /// </summary>
    mimenixDetectorDataTypes DataType { get; }

    /// <summary>
    /// Gets the type of the meas.
    /// </summary>
    mimenixDetectorMeasMode MeasType { get; }

    /// <summary>
    /// Gets the values (test).
    /// </summary>
    Object GetValues();

    /// <summary>
    /// Gets the value of a specific row / column number
    /// </summary>
    /// <param name="p_iRow">a int</param>
    /// <param name="p_iColumn">a int</param>
    /// <returns>A float</returns>
    float GetRowColumnValue(int p_iRow, int p_iColumn);
  }
}
