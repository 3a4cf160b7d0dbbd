using System;
using System.Runtime.InteropServices;
using MIMENIX.Device.DetectorArray;

namespace MIMENIX.Device.DetectorArray.COM
{
    /// <summary>
    /// COM-visible facade for the reverse lookup from a device-type string to a key.
    /// </summary>
    [Guid("F0601867-7607-42BB-8DE2-DCF01F4B75A7")]
    [ComVisible(true)]
    [ProgId("MIMENIX.Device.DeviceDataToDetectorArray")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DeviceDataToDetectorArrayCOM : IDeviceDataToDetectorArrayCOM
    {
        /// <summary>Convert the string of the DeviceType to a DetectorKey.</summary>
        /// <param name="p_strDeviceType">String of the DeviceType</param>
        /// <returns>DetectorKey.</returns>
        public mimenixDetectorKey GetDetectorKey(string p_strDeviceType)
        {
            // Matching is exact and case-sensitive. An unknown or null string gives
            // mimenixNoDevice.
            return DeviceDataToDetectorArray.GetDetectorKey(p_strDeviceType);
        }
    } // end class DeviceDataToDetectorArrayCOM

} // end namespace MIMENIX.Device.DetectorArray.COM
