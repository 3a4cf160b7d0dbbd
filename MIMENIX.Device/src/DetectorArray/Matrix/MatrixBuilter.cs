namespace MIMENIX.Device.DetectorArray.Matrix
{
  using System.Linq;
  using System.Runtime.InteropServices;
  using MIMENIX.Device.DetectorArray.Layouts;

  /// <summary>
  /// Builds matrix data from detector values.
  /// </summary>
  [ComVisible(false)]
  internal interface IMatrixBuilder
  {
    /// <summary>
    /// Gets the matrix data.
    /// </summary>
    /// <param name="p_oInterpolationType">The interpolation type.</param>
    /// <returns>The matrix data.</returns>
    IMatrixData GetMatrixData(MatrixInterpolation p_oInterpolationType);
  }

  /// <summary>
  /// None has value 0, so an unassigned MatrixInterpolation field means no interpolation.
  /// </summary>
  internal enum MatrixInterpolation
  {
    None, 

    Interpolated,
  }
}
