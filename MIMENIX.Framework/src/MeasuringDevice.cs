/*
 * Holds the setup of the measuring hardware: scan device, electrometer with serial number and
 * firmware, range, detector with subcode and serial number, and two phantom selections. Each
 * property reads or writes its protected field directly with no checks, so any enum value or a
 * null string is accepted as given. The constructor starts every enum at its Off member and every
 * string at empty, so a fresh instance describes no connected equipment.
 */
using System;
using Interfaces = MIMENIX.Interfaces;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Framework
{
  /// <summary>
  /// Represents the measuring Device which is used for measuring.
  /// </summary>
  public partial class MeasuringDevice :  Interfaces.IMeasuringDevice,
                                          Interfaces.IMeasuringDeviceImmutable
                                  
  {
    #region variables

    /// <summary>
    /// Fields are protected, so derived classes can change this state without going through the
    /// property setters.
    /// </summary>
    protected  mimenixScanDevice m_oScanDevice;
    protected  mimenixElectrometer m_oElectrometer;
    protected  String m_oElectrometerSN;
    protected  String m_oElectrometerFW;
    protected  mimenixRange m_oRangeField;
    protected  mimenixDetector m_oDetector;
    protected  mimenixDetectorSubcode m_oDetectorSubcode;
    protected  String m_oDetectorSN;
    protected  mimenixBQPhantom m_oPhantomBQ;
    protected  mimenixPhantom m_oPhantom;
    protected  String m_oXMLNode;
    #endregion

    #region construction

    /// <summary>
    /// Strings start empty rather than null, so ElectrometerSN, ElectrometerFW and DetectorSN
    /// return an empty string until a setter assigns another value.
    /// </summary>
    public MeasuringDevice()
    {
      this.m_oDetector = mimenixDetector.mimenixDetectorOff;
      this.m_oDetectorSN = String.Empty;
      this.m_oDetectorSubcode = mimenixDetectorSubcode.mimenixDetectorSubcode_Off;
      this.m_oElectrometer = mimenixElectrometer.mimenixElectrometerOff;
      this.m_oElectrometerFW = String.Empty;
      this.m_oElectrometerSN = String.Empty;
      this.m_oPhantom = mimenixPhantom.mimenixPhantomOff;
      this.m_oPhantomBQ = mimenixBQPhantom.mimenixBQPhantomOff;
      this.m_oRangeField = mimenixRange.mimenixRangeOff;
      this.m_oScanDevice = mimenixScanDevice.mimenixScanDeviceOff;
      this.m_oXMLNode = String.Empty;
    }
    #endregion

    #region public properties

    /// <summary>
    /// MeasDataHelper.GetFileTitle and MeasDataHelper2 turn a scan device value of Rotation4D or
    /// RotationSRS into a "4D" file title marker, and every other value into no marker.
    /// </summary>
    public mimenixScanDevice ScanDevice
    {
      get 
      {
        return this.m_oScanDevice;
      }
      set
      {
        this.m_oScanDevice = value;
      }
    }

    public mimenixElectrometer Electrometer
    {
      get
      {
        return this.m_oElectrometer;
      }
      set
      {
        this.m_oElectrometer = value;
      }
    }

    public String ElectrometerSN
    {
      get
      {
        return this.m_oElectrometerSN;
      }
      set
      {
        this.m_oElectrometerSN = value;
      }
    }

    public String ElectrometerFW
    {
      get
      {
        return this.m_oElectrometerFW;
      }
      set
      {
        this.m_oElectrometerFW = value;
      }
    }

    public mimenixRange RangeField
    {
      get
      {
        return this.m_oRangeField;
      }
      set
      {
        this.m_oRangeField = value;
      }
    }

    public mimenixDetector Detector
    {
      get
      {
        return this.m_oDetector;
      }
      set
      {
        this.m_oDetector = value;
      }
    }

    public mimenixDetectorSubcode DetectorSubcode
    {
      get
      {
        return this.m_oDetectorSubcode;
      }
      set
      {
        this.m_oDetectorSubcode = value;
      }
    }

    public String DetectorSN
    {
      get
      {
        return this.m_oDetectorSN;
      }
      set
      {
        this.m_oDetectorSN = value;
      }
    }

    public mimenixBQPhantom PhantomBQ
    {
      get
      {
        return this.m_oPhantomBQ;
      }
      set
      {
        this.m_oPhantomBQ = value;
      }
    }

    public mimenixPhantom Phantom
    {
      get
      {
        return this.m_oPhantom;
      }
      set
      {
        this.m_oPhantom = value;
      }
    }
    #endregion
    
    /// <summary>
    /// Write-only property: it has no getter, so the assigned value is read back only through
    /// m_oXMLNode.
    /// </summary>
    public string XMLNode
    {
      set { m_oXMLNode = value; }
    }
  }
}
