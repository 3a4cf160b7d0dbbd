/*
 * Maps a detector key to fixed device capabilities through extension methods: demo status, whether
 * rotation-unit measurement is possible, whether air-density and Kuser corrections apply,
 * multi-range support, and the minimum interval time. Each method is a single switch over the key.
 * The methods differ in how they treat keys they do not list: IsDataAirDensityCorrected defaults
 * to true, the other bool methods default to false, and GetMinIntervalTimeMs falls back to its
 * shortest interval. Adding an enum member therefore changes each answer differently.
 * GetMinIntervalTimeMs only ever returns one of the three constants declared here.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace MIMENIX.Device.Electrometer
{
    [ComVisible(false)]
    public static class DetectorDeviceInfo
    {
        /// <summary>
        /// The minimum interval times, in milliseconds, descend from 200 to 100 to 50.
        /// GetMinIntervalTimeMs picks one of them for each key.
        /// </summary>
        public const float INTERVALTIMEMS_MIN_TWODA  = 200f;
        public const float INTERVALTIMEMS_MIN_OD1000 = 100f;
        public const float INTERVALTIMEMS_MIN_OD3000 = 50f;

        /// <summary>
        /// Only TwoDArrayDemo returns true; every other key, including None, returns false.
        /// </summary>
        public static bool IsDemo(this MIMENIX.Device.DetectorArray.mimenixDetectorKey p_eDeviceKey)
        {
            switch (p_eDeviceKey)
            {
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.None:
                    // A failed Trace.Assert reports to the configured trace listeners, and with
                    // the default listener in an interactive application it can show a dialog.
                    // Execution then continues, and the break leads to the false result.
                    Trace.Assert(false);
                    break;
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.TwoDArrayDemo:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// LA48, StarCheck and StarCheckMaxi return false, as do None and any unlisted key through
        /// the default branch. The twelve other listed keys return true.
        /// </summary>
        public static bool IsRotationUnitMeasurementPossible(this MIMENIX.Device.DetectorArray.mimenixDetectorKey p_eDeviceKey)
        {
            switch (p_eDeviceKey)
            {
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.LA48:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.StarCheck:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.StarCheckMaxi:
                    return false;
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.TwoDArray:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.StarCheckMaxiMR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.TwoDArrayXDR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.TwoDArrayDemo:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1500MR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1500XDR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_3000:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1500:
                    return true;
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_729XDR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_729:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1000:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1000XDR:
                    return true;
                default:
                    return false;
            }
        }
        
        /// <summary>
        /// The default is true, so any key missing from the false list counts as air-density
        /// corrected, including members added to the enum later.
        /// </summary>
        public static bool IsDataAirDensityCorrected(this MIMENIX.Device.DetectorArray.mimenixDetectorKey p_oDeviceKey)
        {
            switch(p_oDeviceKey)
            {
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.None:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.LA48:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.TwoDArrayDemo:
                // Octavius_1500MR is excluded here but listed as corrected in IsDataKuserCorrected,
                // so the two corrections are decided independently per key.
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1500MR:                
                    return false;
                default:
                    return true;
            }
        }
        
        /// <summary>
        /// The default here is false, the opposite of IsDataAirDensityCorrected. A key missing from
        /// both lists is therefore air-density corrected but not Kuser corrected.
        /// </summary>
        public static bool IsDataKuserCorrected(this MIMENIX.Device.DetectorArray.mimenixDetectorKey p_oDeviceKey)
        {
            switch(p_oDeviceKey)
            {
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.None:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.LA48:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.TwoDArrayDemo:
                    return false;
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.TwoDArray:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.StarCheckMaxiMR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.StarCheck:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.TwoDArrayXDR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_729XDR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_729:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1500MR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1500XDR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_3000:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1000:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.StarCheckMaxi:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1000XDR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1500:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns true only for the nine listed keys. Per the Obsolete message, the key alone does
        /// not settle the range for StarCheck, so every call site is flagged with an obsolete
        /// warning.
        /// </summary>
        [System.Obsolete("StarCheck can be single range or multi range.")]
        public static bool IsMultiRange(this MIMENIX.Device.DetectorArray.mimenixDetectorKey p_eDetectorKey)
        {
            switch(p_eDetectorKey)
            {
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.StarCheck:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.TwoDArrayXDR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_729XDR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1500MR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1500XDR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1000:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.StarCheckMaxi:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1000XDR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1500:
                    return true;
                default:
                    return false;    
            }            
        }

       
        /// <summary>
        /// Each key is assigned its shortest allowed interval. For example, Octavius_1500MR returns
        /// INTERVALTIMEMS_MIN_OD1000, which is 100, and Octavius_3000 returns 50. None and LA48
        /// fall in the 200 ms group.
        /// </summary>
        public static float GetMinIntervalTimeMs(this MIMENIX.Device.DetectorArray.mimenixDetectorKey p_eDeviceKey)
        {
            switch (p_eDeviceKey)
            {
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.None:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.LA48:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.TwoDArray:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.StarCheckMaxiMR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.StarCheck:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.TwoDArrayXDR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_729XDR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_729:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.TwoDArrayDemo:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.StarCheckMaxi:
                    return INTERVALTIMEMS_MIN_TWODA;
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1500MR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1500XDR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1000:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1000XDR:
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_1500:
                    return INTERVALTIMEMS_MIN_OD1000;
                case MIMENIX.Device.DetectorArray.mimenixDetectorKey.Octavius_3000:
                    return INTERVALTIMEMS_MIN_OD3000;
            }
            // Any key not named in the switch, such as a newly added enum member, falls through to
            // 50 ms, the shortest of the three intervals.
            return INTERVALTIMEMS_MIN_OD3000;
        }
    }
}
