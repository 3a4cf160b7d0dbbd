/*
 * Holds adapter constants: the decimal separator for files, a marker text for no sawtooth
 * correction, and the default gantry position and rotation. It also maps a scans-library
 * measurement unit back to a detector-array unit.
 */
using MIMENIX.Device.DetectorArray;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Scans.Adapter
{
    public static class Defines
    {
        public const string DECIMALSEPERATORFILE = ".";
        public const string NO_SAWTOOTH_CORRECTION_TEXT = "NSTC";

        public const mimenixGantryUpRightPosition DEFAULT_GANTRYUPRIGHT = mimenixGantryUpRightPosition.mimenixGantryUpRight_Standing;
        public const mimenixGantryRotation DEFAULT_GANTRYROTATION = mimenixGantryRotation.mimenixGantryRotation_Normal;

        public static mimenixDetectorUnit GetDeviceUnit(mimenixMeasUnit p_eUnit)
        {
            // Each of the four known units maps to exactly one device unit; any other value gives
            // Invalid, not an exception.
            switch (p_eUnit)
            {
                case mimenixMeasUnit.mimenixSECONDS:
                    return mimenixDetectorUnit.Second;
                case mimenixMeasUnit.mimenixFLUENCE:
                    return mimenixDetectorUnit.MonitorUnit;
                case mimenixMeasUnit.mimenixTRIGGER:
                    return mimenixDetectorUnit.Trigger;
                case mimenixMeasUnit.mimenixCOULOMB:
                    return mimenixDetectorUnit.Coulomb;
                default:
                    return mimenixDetectorUnit.Invalid;
            }
        }
    }
}
