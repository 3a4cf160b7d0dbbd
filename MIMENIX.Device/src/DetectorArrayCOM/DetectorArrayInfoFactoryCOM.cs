/*
 * COM entry point for detector descriptions. Each call returns a new wrapper, but the description
 * inside comes from DetectorArrayInfoFactory's cache, so all wrappers for one key share it.
 */
using System;
using System.Runtime.InteropServices;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Device.DetectorArrayCOM;

namespace MIMENIX.Device.DetectorArrayCOM
{
  [ClassInterface(ClassInterfaceType.None)]
  [Guid("2AA656DF-B86A-463C-83B3-31396457FE88")]
  public class DetectorArrayInfoFactoryCOM : IDetectorArrayInfoFactoryCOM
  {
    public IDetectorArrayInfoCOM GetDetectorArrayInfo(mimenixDetectorKey p_eDetectorKey)
    {
      return new DetectorArrayInfoCOM(DetectorArrayInfoFactory.GetDetectorArrayInfo(p_eDetectorKey));
    }
  }
}
