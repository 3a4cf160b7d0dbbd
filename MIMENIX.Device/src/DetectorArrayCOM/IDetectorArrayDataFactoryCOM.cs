namespace MIMENIX.Device.DetectorArrayCOM
{
  using System;
  using System.Runtime.InteropServices;
  

  /// <summary>
  /// DetectorArray factory to generate <see cref="IDetectorArrayDataCOM"/> interfaces.
  /// </summary>
  [GuidAttribute("1BE25CEB-5670-47CA-BDF5-823F34DD43E4")]
  [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
  public interface IDetectorArrayDataFactoryCOM
  {
    /// <summary>
    /// New version for VB6 COM interface to fix COM intyerop issues between x32 and x64 bit environments..
    /// </summary>
    IDetectorArrayDataCOM GetDetectorArrayData(MIMENIX.Device.DetectorArray.mimenixDetectorKey p_eDetectorKey, MIMENIX.Device.DetectorArray.mimenixDetectorMeasPreset p_eMeasPreset, Object p_fDoseValues, Object p_fDoseRateValues);
  }
}
