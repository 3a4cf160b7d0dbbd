/*
 * Represents a measuring device by its name, with optional type and serial numbers, and supplies
 * equality, hashing and display text. A flag fixed at construction decides whether equality and
 * hashing use the name alone or all three strings. The flag used is the one on the instance whose
 * Equals is called.
 */
using System;
using System.Text;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
  public class MeasuringDevice
  {
    /// <summary>
    /// Type and serial numbers default to empty strings, and while the flag is false they affect
    /// only ToString.
    /// </summary>
    public MeasuringDevice(string p_oMeasuringDevice, string p_strTypeNumber = "", string p_oSerialNumber = "", bool p_oUseTypeAndSerialNumber = false)
    {
      Device = p_oMeasuringDevice;
      TypeNumber = p_strTypeNumber;
      SerialNumber = p_oSerialNumber;
      m_bUseTypeAndSerialNumber = p_oUseTypeAndSerialNumber;
    }

    public string Device { get; }

    public string SerialNumber { get; }

    public string TypeNumber { get; }

    public override bool Equals(object p_oObj)
    {
      // The as cast returns null for null or any other type, so such arguments give false.
      MeasuringDevice s = p_oObj as MeasuringDevice;
      if (s == null)
      {
        return false;
      }
      if (m_bUseTypeAndSerialNumber)
      {
        return (this.Device == s.Device && SerialNumber == s.SerialNumber && TypeNumber == s.TypeNumber);
      }
      return (this.Device == s.Device);
    }

    public bool Equals(MeasuringDevice p_oObj)
    {
      if (p_oObj == null)
      {
        return false;
      }
      if (m_bUseTypeAndSerialNumber)
      {
        return (this.Device == p_oObj.Device && SerialNumber == p_oObj.SerialNumber && TypeNumber == p_oObj.TypeNumber);
      }
      return (this.Device == p_oObj.Device);
    }

    /// <summary>
    /// Hashing uses the same fields as Equals for the same flag, so devices that compare equal
    /// produce equal hashes.
    /// </summary>
    public override int GetHashCode()
    {
      if (m_bUseTypeAndSerialNumber)
      {
        return (this.Device.GetHashCode() ^ SerialNumber.GetHashCode() ^ TypeNumber.GetHashCode());
      }
      return (this.Device.GetHashCode());
    }

    public override string ToString()
    {
      // Example: device "D", type "123" and serial "9" give "D 123 (SN: 9)", while blank or
      // whitespace-only parts are left out.
      StringBuilder s = new StringBuilder();
      s.Append(this.Device);
      if (!string.IsNullOrWhiteSpace(TypeNumber))
      {
        s.Append(" ");
        s.Append(TypeNumber);
      }

      if (!string.IsNullOrWhiteSpace(SerialNumber))
      {
        s.Append(" (SN: ");
        s.Append(SerialNumber);
        s.Append(")");
      }

      return s.ToString();
    }
    private readonly bool m_bUseTypeAndSerialNumber;
  }
}
