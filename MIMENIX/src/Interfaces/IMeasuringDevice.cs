/*
 * Mutable counterpart of IMeasuringDeviceImmutable: each property here hides the read-only
 * property of the same name and adds a setter.
 */
using MIMENIXDefinesTlb51;

namespace MIMENIX.Interfaces
{
    /// <summary>
    /// IMutable adds CopyFrom, taking an immutable instance, and LoadFromConfiguration.
    /// </summary>
    public interface IMeasuringDevice: IMeasuringDeviceImmutable, IMutable<IMeasuringDeviceImmutable>
    {
        new mimenixScanDevice ScanDevice { get;set; }
        new mimenixElectrometer Electrometer { get;set; }
        new string ElectrometerSN { get;set; }
        new string ElectrometerFW { get; set; }
        new mimenixRange RangeField { get;set; }
        new mimenixDetector Detector { get; set; }
        new mimenixDetectorSubcode DetectorSubcode { get; set; }
        new string  DetectorSN { get; set; }
        new mimenixBQPhantom PhantomBQ { get; set; }
        new mimenixPhantom Phantom { get; set; }
    }
}
