/*
 * Copies and compares the ten measuring-device fields against another device description: scan
 * device, electrometer with its serial number and firmware, range field, detector with subcode and
 * serial number, and the two phantom fields. Loading and saving the configuration are not
 * supported.
 */
using System;
using Interfaces = MIMENIX.Interfaces;

namespace MIMENIX.Framework
{
  public partial class MeasuringDevice
  {
    public void CopyFrom(Interfaces.IMeasuringDeviceImmutable p_oDerivedInterface)
    {
      // Each property is assigned in the same order that IsEqual checks them. A field added here
      // must also be added there, or copied objects may still compare unequal.
      this.ScanDevice = p_oDerivedInterface.ScanDevice;
      this.Electrometer = p_oDerivedInterface.Electrometer;
      this.ElectrometerSN = p_oDerivedInterface.ElectrometerSN;
      this.ElectrometerFW = p_oDerivedInterface.ElectrometerFW;
      this.RangeField = p_oDerivedInterface.RangeField;
      this.Detector = p_oDerivedInterface.Detector;
      this.DetectorSubcode = p_oDerivedInterface.DetectorSubcode;
      this.DetectorSN = p_oDerivedInterface.DetectorSN;
      this.PhantomBQ = p_oDerivedInterface.PhantomBQ;
      this.Phantom = p_oDerivedInterface.Phantom;
    }

    /// <summary>
    /// Returns 0 when all fields match and -1 otherwise.
    /// </summary>
    public long IsEqual(Interfaces.IMeasuringDeviceImmutable p_oDerivedInterface)
    {
      // Returns -1 at the first differing field, and != applies no tolerance the way CompareTools
      // does.
      if (p_oDerivedInterface.ScanDevice != this.ScanDevice) return -1L;
      if (p_oDerivedInterface.Electrometer != this.Electrometer) return -1L;
      if (p_oDerivedInterface.ElectrometerSN != this.ElectrometerSN) return -1L;
      if (p_oDerivedInterface.ElectrometerFW != this.ElectrometerFW) return -1L;
      if (p_oDerivedInterface.RangeField != this.RangeField) return -1L;
      if (p_oDerivedInterface.Detector != this.Detector) return -1L;
      if (p_oDerivedInterface.DetectorSubcode != this.DetectorSubcode) return -1L;
      if (p_oDerivedInterface.DetectorSN != this.DetectorSN) return -1L;
      if (p_oDerivedInterface.PhantomBQ != this.PhantomBQ) return -1L;
      if (p_oDerivedInterface.Phantom != this.Phantom) return -1L;
      return 0L;
    }

    public void LoadFromConfiguration()
    {
      throw new NotSupportedException();
    }

    public void SaveToConfiguration()
    {
      throw new NotSupportedException();
    }
  }
}
