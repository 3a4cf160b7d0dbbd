/*
 * Maps a detector key to its array layout object and caches the result in a static dictionary. A
 * key's layout is therefore created once, and later calls return the same instance. Several keys
 * share one layout class, but each key gets its own instance of it.
 */
using System;
using System.Collections.Generic;
using MIMENIX.Device.DetectorArray.Layouts;

namespace MIMENIX.Device.DetectorArray.Layouts {
    [System.Runtime.InteropServices.ComVisible(false)]
    public static class LayoutFactory {
        /// <summary>
        /// Shared by every call for the life of the process and filled lazily by GetLayout.
        /// </summary>
        private static readonly Dictionary<mimenixDetectorKey, IDetectorArrayLayout> msro_oLayouts = new Dictionary<mimenixDetectorKey, IDetectorArrayLayout>();

        public static IDetectorArrayLayout GetLayout(mimenixDetectorKey p_eDetectorKey) {
            IDetectorArrayLayout oLayout;
            // A cache hit returns at once. This includes None, whose null result is stored like
            // any other value.
            if (msro_oLayouts.TryGetValue(p_eDetectorKey, out oLayout)) {
                return oLayout;
            }
            switch (p_eDetectorKey) {
                case mimenixDetectorKey.None:
                    // None yields no layout, but the null is still cached below.
                    oLayout = null;
                    break;

                case mimenixDetectorKey.TwoDArray:
                case mimenixDetectorKey.TwoDArrayXDR:
                case mimenixDetectorKey.TwoDArrayDemo:
                case mimenixDetectorKey.Octavius_729XDR:
                case mimenixDetectorKey.Octavius_729:
                    oLayout = new DetectorLayoutOctavius729();
                    break;

                case mimenixDetectorKey.Octavius_1000:
                case mimenixDetectorKey.Octavius_1000XDR:
                    oLayout = new DetectorLayoutOctavius1000();
                    break;

                case mimenixDetectorKey.Octavius_1500:
                case mimenixDetectorKey.Octavius_1500XDR:
                    oLayout = new DetectorLayoutOctavius1500();
                    break;

                case mimenixDetectorKey.Octavius_3000:
                    oLayout = new DetectorLayoutOctavius3000();
                    break;

                case mimenixDetectorKey.StarCheck:
                    oLayout = new DetectorLayoutStarCheck();
                    break;

                case mimenixDetectorKey.StarCheckMaxi:
                case mimenixDetectorKey.Octavius_1500MR:
                    oLayout = new DetectorLayoutStarCheckMaxi();
                    break;

                case mimenixDetectorKey.LA48:
                    oLayout = new DetectorLayoutLA48();
                    break;

                // Unknown keys throw before anything is added, so the next call for the same key
                // reaches the switch and throws again.
                default:
                    throw new ArgumentException("This detector is currently not supported.");
            }
            // Dictionary.Add throws if the key is already present. The TryGetValue miss above is
            // what keeps the key absent here.
            msro_oLayouts.Add(p_eDetectorKey, oLayout);
            return oLayout;
        }
    }
}
