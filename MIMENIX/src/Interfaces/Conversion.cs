/*
 * Extension methods that map between mimenixInclinometer and mimenixInclinometerType and reduce
 * the rotation-direction and mounting enums to bools. The inclinometer mapping is lossy: the
 * modular Dis2 variants collapse to Dis2 or Dis2Demo, so GetInclinometerType followed by
 * GetInclinometer returns the plain Dis2 value, not the modular one. Values that are not listed
 * fall to Unknown or false.
 */
using MIMENIX.Quantities;
using MIMENIXDefinesTlb51;
using System.Linq;

namespace MIMENIX.Interfaces
{
    /// <summary>
    /// Provides extension functions for conversions
    /// </summary>
    public static class Conversion
    {
        /// <summary>
        /// get inclinometer type from "general" inclinometer enum
        /// </summary>
        /// <param name="p_eInclinometer"></param>
        /// <returns></returns>
        public static mimenixInclinometerType GetInclinometerType(this mimenixInclinometer p_eInclinometer)
        {
            switch (p_eInclinometer)
            {
                case mimenixInclinometer.Unknown:   return mimenixInclinometerType.Unknown;

                case mimenixInclinometer.Fasa:      return mimenixInclinometerType.Fasa;
                case mimenixInclinometer.FasaDemo:  return mimenixInclinometerType.FasaDemo;

                // The plain and both modular Dis2 values map to Dis2; for example
                // Dis2Modular5Planar gives Dis2, and GetInclinometer turns that back into plain
                // Dis2.
                case mimenixInclinometer.Dis2:      
                case mimenixInclinometer.Dis2Modular17Diam:
                case mimenixInclinometer.Dis2Modular5Planar:
                                                return mimenixInclinometerType.Dis2;
                
                // Demo variants map separately from non-demo ones, so the demo distinction
                // survives the mapping.
                case mimenixInclinometer.Dis2Demo:  
                case mimenixInclinometer.Dis2Modular17DiamDemo:
                case mimenixInclinometer.Dis2Modular5PlanarDemo:
                                                return mimenixInclinometerType.Dis2Demo;

                // Any other value, including an out-of-range cast, maps to Unknown instead of
                // throwing.
                default:
                    return mimenixInclinometerType.Unknown;
            }
        }

        /// <summary>
        /// get "general" inclinometer type from inclinometer type
        /// </summary>
        /// <param name="p_eInclinometerType"></param>
        /// <returns></returns>
        public static mimenixInclinometer GetInclinometer(this mimenixInclinometerType p_eInclinometerType)
        {
            switch (p_eInclinometerType)
            {
                // Invalid has no counterpart in mimenixInclinometer, so it shares Unknown with
                // Unknown itself, and the reverse mapping cannot recover Invalid.
                case mimenixInclinometerType.Invalid:
                case mimenixInclinometerType.Unknown:   return mimenixInclinometer.Unknown;

                case mimenixInclinometerType.Fasa:      return mimenixInclinometer.Fasa;
                case mimenixInclinometerType.FasaDemo:  return mimenixInclinometer.FasaDemo;

                case mimenixInclinometerType.Dis2:      return mimenixInclinometer.Dis2;
                case mimenixInclinometerType.Dis2Demo:  return mimenixInclinometer.Dis2Demo;

                default:                            
                    return mimenixInclinometer.Unknown;
            }
        }

        /// <summary>
        /// Get boolean switch whether rotation is in operation consistent with Linac  rotation or inverse
        /// </summary>
        /// <param name="p_eRotationDirection"></param>
        /// <returns></returns>
        public static bool GetIsRURotationInverseToLinac(this mimenixRURotationDirection p_eRotationDirection)
        {
            switch (p_eRotationDirection)
            {
                // Only Anticlockwise yields true; Clockwise, Undefined and any other value yield
                // false.
                case mimenixRURotationDirection.Anticlockwise:  return true;
                case mimenixRURotationDirection.Clockwise:      
                case mimenixRURotationDirection.Undefined:
                default:                                    return false;
            }
        }

        /// <summary>
        /// Get boolean switch whether the inclinometer has reversed mounting
        /// </summary>
        /// <param name="p_eInclinometerMounting"></param>
        /// <returns></returns>
        public static bool GetIsInclinometerReverse(this mimenixInclinometerMounting p_eInclinometerMounting)
        {
            // True only for Reversed; every other mounting value, including an unnamed cast, gives
            // false.
            return p_eInclinometerMounting == mimenixInclinometerMounting.Reversed ? true : false;
        }
    }
}
