/*
 * Read-only description of a measuring device setup: scan device, electrometer with serial and
 * firmware strings, range, detector with subcode and serial, and two phantom kinds.
 */
using MIMENIXDefinesTlb51;

namespace MIMENIX.Interfaces
{
    public interface IMeasuringDeviceImmutable: IImmutable<IMeasuringDeviceImmutable>
    {
        mimenixScanDevice ScanDevice { get; }
        mimenixElectrometer Electrometer { get; }
        string ElectrometerSN { get; }
        string ElectrometerFW { get; }
        mimenixRange RangeField { get; }
        mimenixDetector Detector { get; }
        mimenixDetectorSubcode DetectorSubcode { get; }
        string DetectorSN { get; }
        mimenixBQPhantom PhantomBQ { get; }
        mimenixPhantom Phantom { get; }
    }
}
