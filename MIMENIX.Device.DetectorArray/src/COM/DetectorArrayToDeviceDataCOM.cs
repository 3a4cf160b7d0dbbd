using System;
using System.Runtime.InteropServices;
using MIMENIX.Device.DetectorArray;

namespace MIMENIX.Device.DetectorArray.COM
{
    /// <summary>
    /// COM-visible facade, reached only through IDetectorArrayToDeviceDataCOM because the class
    /// interface is None.
    /// </summary>
    [Guid("19FC421C-20E3-42EF-B28C-511225373669")]
    [ComVisible(true)]
    [ProgId("MIMENIX.Device.DetectorArrayToDeviceData")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DetectorArrayToDeviceDataCOM : IDetectorArrayToDeviceDataCOM
    {
        /// <summary>Obtain the string of the DeviceType based on the DetectorKey.</summary>
        /// <param name="p_eDetectorKey">DetectorKey.</param>
        /// <returns>String of the DeviceType</returns>
        public string GetDeviceTypeString(mimenixDetectorKey p_eDetectorKey)
        {
            // Keys missing from DeviceTypeDictionary return the "mimenixNoDevice" string, never
            // null.
            return DetectorArrayToDeviceData.GetDeviceTypeString(p_eDetectorKey);
        }
    } // end class DetectorArrayToDeviceDataCOM

} // end namespace MIMENIX.Device.DetectorArray.COM
