namespace MIMENIX.Device.DetectorArrayCOM
{
  using System.Runtime.InteropServices;

  /// <summary>
  /// Com interface for raw data access.
  /// </summary>
  [GuidAttribute("81856FCC-3143-400A-B7FE-DEE1AFCCC0A8")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IDetectorArrayDataCOM
  {
    /// <summary>
    /// Gets the matrix data.
    /// </summary>
    /// <returns>An Interface to access and interpolate the matrix data.</returns>
    MatrixCOM.IMatrixDataCOM GetMatrixData();
  }
}
