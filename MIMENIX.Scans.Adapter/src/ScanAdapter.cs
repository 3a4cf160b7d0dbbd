/*
 * Builds detector-array profile data from one scan. The detector key, measurement type, preset,
 * profile type and offset all come from the scan through the converter and helper classes. Each of
 * the scan's points is then added as a PointAdapter.
 */
using MIMENIX.Device.DetectorArray;
using MIMENIX.Device.DetectorArray.Mutable.Profile;
using MIMENIXScansLib59;

namespace MIMENIX.Scans.Adapter
{
    public class ScanAdapter : ProfileData
    {
        public ScanAdapter(ELLETRAScan p_oScan, bool p_bIsMovie, bool p_bIsFastMode, mimenixDetectorDataTypes p_eDoseType)
            : base(DefinesToDetectorArray.GetDetectorKey(p_oScan.Detector)
                , ScanHelper.GetDetectorMeasType(p_oScan, p_bIsMovie, p_bIsFastMode)
                , DefinesToDetectorArray.GetDetectorMeasPreset(p_oScan.MeasPreset)
                , p_eDoseType
                , ScanHelper.GetDetectorProfileType(p_oScan)
                , ScanHelper.GetOffset(p_oScan))
        {
            foreach (ELLETRAPoint poPoint in p_oScan.Points)
            {
                AddPoint(new PointAdapter(poPoint));
            }
        }
    }
}
