/*
 * Converts detector-array units and presets into the scans library's defines, and works out the
 * measurement time of one profile. GetMeasUnit and GetMeasPreset first use DetectorArrayToDefines
 * and then change the result for triggered measurements. The methods are static and keep no state.
 */
using MIMENIX.Device.DetectorArray;
using MIMENIXScansLib59;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Scans.Adapter
{
    public class Conversion
    {
        // Conversion array to defines
        public static mimenixMeasUnit GetMeasUnit(mimenixDetectorUnit p_eUnit, bool p_bIsTrigger)
        {
            mimenixMeasUnit unit = DetectorArrayToDefines.GetMeasUnit(p_eUnit);

            // A triggered fluence measurement is reported as mimenixTRIGGER; any other unit passes
            // through unchanged, whether triggered or not.
            if (unit == mimenixMeasUnit.mimenixFLUENCE && p_bIsTrigger == true)
            {
                return mimenixMeasUnit.mimenixTRIGGER;
            }

            return unit;
        }

        public static float GetMeasTime(mimenixDetectorMeasMode p_eMeasMode, mimenixDetectorDataTypes p_eDoseType, mimenixDetectorUnit p_eMeasUnit, float p_fIntervalTime, float p_fMeasTime, int p_iProfileIndex)
        {
            // In movie mode the time counts up from the profile index and ignores the unit, e.g.
            // index 3 with interval 0.5 gives 1.5.
            if (p_eMeasMode == mimenixDetectorMeasMode.Movie)
            {
                return p_iProfileIndex * p_fIntervalTime;
            }

            switch (p_eMeasUnit)
            {
                case mimenixDetectorUnit.Second:
                    return p_fMeasTime;
                case mimenixDetectorUnit.MonitorUnit:
                case mimenixDetectorUnit.Trigger:
                    return p_fIntervalTime;
                case mimenixDetectorUnit.Coulomb:
                    // For Coulomb the data type decides; any type other than Dose or Charge breaks
                    // out and falls through to 0.
                    switch (p_eDoseType)
                    {
                        case mimenixDetectorDataTypes.Dose:
                            return p_fIntervalTime;
                        case mimenixDetectorDataTypes.Charge:
                            return p_fMeasTime;
                    }
                    break;
            }
            // Units with no case here, such as Invalid, give 0.
            return 0f;
        }

        public static mimenixMeasPreset GetMeasPreset(mimenixDetectorUnit p_oDeviceUnit,
            bool p_bIsTriggerMeasurement)
        {
            mimenixMeasPreset oPreset = DetectorArrayToDefines.GetMeasPreset(p_oDeviceUnit);
            // A triggered time preset is reported as an event preset; every other preset is
            // returned unchanged.
            if ((oPreset == mimenixMeasPreset.mimenixMPRESET_TIME) && (p_bIsTriggerMeasurement))
                return mimenixMeasPreset.mimenixMPRESET_Event;
            else
                return oPreset;        
        }
    }
}
