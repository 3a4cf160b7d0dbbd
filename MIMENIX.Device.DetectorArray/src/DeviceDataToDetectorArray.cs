using System;
using System.Collections.Generic;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Reverse lookup of DetectorArrayToDeviceData.DeviceTypeDictionary by value.
    /// </summary>
    public static class DeviceDataToDetectorArray
    {
        /// <summary>Convert the string of the DeviceType to a DetectorKey.</summary>
        /// <param name="p_strDeviceType">String of the DeviceType</param>
        /// <returns>DetectorKey.</returns>
        public static mimenixDetectorKey GetDetectorKey(string p_strDeviceType)
        {
            // This is a linear scan over about ten entries. The first matching value wins, so
            // duplicate strings in the dictionary would make later keys unreachable.
            foreach (KeyValuePair<mimenixDetectorKey, string> entry in DetectorArrayToDeviceData.DeviceTypeDictionary)
            {
                // Ordinal, case-sensitive string equality. A null input matches nothing and falls
                // through to mimenixNoDevice.
                if (entry.Value == p_strDeviceType)
                {
                    // found
                    return entry.Key;
                }
            }
            //not found
            return mimenixDetectorKey.None;
        }
    } // end static class DeviceDataToDetectorArray

} // end namespace MIMENIX.Device.DetectorArray
