/*
 * Declares a COM-hidden settable pair: a detector key and a calibration file path.
 */
using System;
using System.Runtime.InteropServices;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Device.DetectorArray
{
    [ComVisible(false)]
    public interface IDetectorArrayConfig
    {
        mimenixDetector DetectorKey { get; set; }
        String CalibrationFile { get; set; }
    }
}
