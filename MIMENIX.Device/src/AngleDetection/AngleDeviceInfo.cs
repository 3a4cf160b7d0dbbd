/*
 * Extension methods that classify angle-detection device kinds. ToNonDemo maps each demo kind to
 * its real counterpart and leaves all other kinds unchanged. IsDemo, IsRoationUnitUsed and
 * IsInclinometerUsed are built on it, so a demo device is classified the same way as the real
 * device it stands for.
 */
using MIMENIX.Device.DetectorArray;

namespace MIMENIX.Device.AngleDetection
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class AngleDeviceInfo
    {
        /// <summary>
        /// True exactly when ToNonDemo changes the value. InclinometerDemo becomes Inclinometer, so
        /// it counts as demo; None and Inclinometer map to themselves, so they do not.
        /// </summary>
        public static bool IsDemo(this mimenixDetectorInclinometer p_eInclinometerType)
        {
            return (p_eInclinometerType != ToNonDemo(p_eInclinometerType));
        }

        public static mimenixDetectorInclinometer ToNonDemo(this mimenixDetectorInclinometer p_eAngleDetectionDevice)
        {
            mimenixDetectorInclinometer retVal = p_eAngleDetectionDevice;
            // Only the five demo members listed here are rewritten; any other value, None
            // included, falls to default and is returned as given.
            switch (retVal)
            {
                case mimenixDetectorInclinometer.InclinometerDemo: 
                    retVal = mimenixDetectorInclinometer.Inclinometer;
                    break;
                
                case mimenixDetectorInclinometer.RotationUnitDemo: 
                    retVal = mimenixDetectorInclinometer.RotationUnit;
                    break;
                
                case mimenixDetectorInclinometer.RotationUnitModular17DiamDemo: 
                    retVal = mimenixDetectorInclinometer.RotationUnitModular17Diam;
                    break;
                
                case mimenixDetectorInclinometer.RotationUnitModular5PlanarDemo: 
                    retVal = mimenixDetectorInclinometer.RotationUnitModular5Planar;
                    break;

                case mimenixDetectorInclinometer.InclinometerExternalDemo:
                    retVal = mimenixDetectorInclinometer.InclinometerExternal;
                    break;
                
                default:
                    break;
            }

            return retVal;
        }


        /// <summary>
        /// Every kind except None counts as used, demo kinds included.
        /// </summary>
        public static bool IsAngleDetectionDeviceUsed(this mimenixDetectorInclinometer p_oDetectorInclinometerType)
        {
            return (p_oDetectorInclinometerType != mimenixDetectorInclinometer.None);
        }

        public static bool IsRoationUnitUsed(this mimenixDetectorInclinometer p_oDetectorInclinometerType)
        {
            // The kind is normalized first, so RotationUnitDemo and the two modular demo kinds
            // also return true.
            switch (p_oDetectorInclinometerType.ToNonDemo())
            {
                case mimenixDetectorInclinometer.RotationUnit:
                case mimenixDetectorInclinometer.RotationUnitModular17Diam:
                case mimenixDetectorInclinometer.RotationUnitModular5Planar:
                    return true;

                default:
                    return false;
            }
        }

        public static bool IsInclinometerUsed(this mimenixDetectorInclinometer p_oDetectorInclinometerType)
        {
            // Demo variants are normalized before IsAny, so InclinometerDemo and
            // InclinometerExternalDemo also count as inclinometers.
            return p_oDetectorInclinometerType.ToNonDemo().IsAny(mimenixDetectorInclinometer.Inclinometer, mimenixDetectorInclinometer.InclinometerExternal);
        }

    }
}
