using System;
using System.Collections.Generic;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Maps detector keys to their device-type strings. The same table serves the reverse lookup in
    /// DeviceDataToDetectorArray.
    /// </summary>
    public static class DetectorArrayToDeviceData
    {
        /// <summary>Dictionary to map detector key to DeviceType string</summary>
        public static readonly Dictionary<mimenixDetectorKey, string> DeviceTypeDictionary = new Dictionary<mimenixDetectorKey, string>()
        {
            {mimenixDetectorKey.None, "mimenixNoDevice"},
            {mimenixDetectorKey.LA48, "mimenixKTLA48"},
            {mimenixDetectorKey.StarCheck, "mimenixKTStarCheck"},
            {mimenixDetectorKey.StarCheckMaxi, "mimenixKTStarCheckMaxi"},
            {mimenixDetectorKey.TwoDArrayDemo, "mimenixKT2DArray729Demo"},
            {mimenixDetectorKey.TwoDArray, "mimenixKT2DArray729"},
            {mimenixDetectorKey.TwoDArrayXDR, "mimenixKT2DArray729XDR"},
            {mimenixDetectorKey.Octavius_729, "mimenixKTOctavius729"},
            {mimenixDetectorKey.Octavius_729XDR, "mimenixKTOctavius729XDR"},
            {mimenixDetectorKey.Octavius_1000, "mimenixKTOCTAVIUS_1000"}
        };

        /// <summary>Obtain the string of the DeviceType based on the DetectorKey.</summary>
        /// <param name="p_eDetectorKey">DetectorKey.</param>
        /// <returns>String of the DeviceType</returns>
        public static string GetDeviceTypeString(this mimenixDetectorKey p_eDetectorKey)
        {
            // Unmapped keys fall back to the mimenixNoDevice string instead of throwing
            // KeyNotFoundException.
            if (!DeviceTypeDictionary.ContainsKey(p_eDetectorKey))
            {
                return DeviceTypeDictionary[mimenixDetectorKey.None];
            }
            return DeviceTypeDictionary[p_eDetectorKey];
        }
    } // end static class DetectorArrayToDeviceData

} // end namespace MIMENIX.Device.DetectorArray
