/*
 * Declares four IUnknown-based COM interfaces that convert between the MIMENIXDefinesTlb51 enums
 * and the detector array enums, as two pairs, one for each direction. One pair maps enum values
 * and the other maps a detector key to and from a device type string. Each interface is identified
 * by its fixed Guid, and for IUnknown interfaces the member order fixes the vtable layout, so
 * reordering or inserting members changes the slots existing callers bind to.
 */
using System.Runtime.InteropServices;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Device.DetectorArray.COM
{
    /// <summary>COM interface of DefinesToDetectorArrayCOM.</summary>
    [Guid("3C1F2E0A-7B6D-4E59-A1C2-8D4F6B2E9A11")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDefinesToDetectorArrayCOM
    {
        mimenixDetectorKey GetDetectorKey(mimenixDetector p_eDetector);

        mimenixDetectorUnit GetDetectorUnit(mimenixMeasUnit p_eUnit);

        /// <summary>
        /// The result depends on two inputs together, the accessories value and the scan device.
        /// </summary>
        mimenixDetectorInclinometer GetInclinometerTypeNonDemo(mimenixAccessories p_oAccessories, mimenixScanDevice p_eScanDevice);

        mimenixDetectorElectrometer GetElectrometer(mimenixElectrometer p_oDetectorElectrometer);

        mimenixDetectorMeasPreset GetDetectorMeasPreset(mimenixMeasPreset p_eMeasPreset);

        /// <summary>
        /// Shares its signature with GetDetectorKey; as a separate member it holds its own vtable
        /// slot.
        /// </summary>
        mimenixDetectorKey GetDetectorKeyForDetector(mimenixDetector p_eDetector);

        mimenixDetectorDesignType GetDesignTypeForDetector(mimenixDetector p_eDetector);

        mimenixDetectorDesignType GetDesignTypeForScanDevice(mimenixScanDevice p_eScanDevice);

        mimenixDetectorCategory GetCategoryForDetector(mimenixDetector p_eDetector);
    }

    /// <summary>COM interface of DetectorArrayToDefinesCOM.</summary>
    [Guid("7E5A9B14-2C3D-4F60-B8E7-1A9C3D5F7B22")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDetectorArrayToDefinesCOM
    {
        mimenixScanDevice GetScanDevice(mimenixDetectorKey p_oDetectorKey, bool p_bIsRotationUnitUsed);

        mimenixAccessories GetAccessories(bool p_bIsInclinometerUsed);

        mimenixMeasPreset GetMeasPreset(mimenixDetectorUnit p_oDeviceUnit);

        mimenixMeasUnit GetMeasUnit(mimenixDetectorUnit p_eUnit);

        mimenixElectrometer GetElectrometer(mimenixDetectorElectrometer p_oDetectorElectrometer);

        mimenixDetector GetDetector(mimenixDetectorKey p_eDetectorKey);

        /// <summary>
        /// Overloads GetMeasPreset by parameter type; each overload still occupies its own vtable
        /// slot.
        /// </summary>
        mimenixMeasPreset GetMeasPreset(mimenixDetectorMeasPreset p_eMeasPreset);

        mimenixMeasMode GetMeasMode(mimenixDetectorDataTypes p_eMeasType);

        /// <summary>
        /// Returns nothing directly. Instead, one profile-direction value is split into six out
        /// values: curve type, two axis directions, profile type, scan diagonal and a float angle.
        /// </summary>
        void GetProfileType(mimenixDetectorProfileDirections p_oDetectorProfileType, out mimenixCurveType p_oCurveType, out mimenixCrossplaneAxisDir p_oCrossplaneAxisDir,
                            out mimenixInplaneAxisDir p_oInplaneAxisDir, out mimenixProfileType p_oProfileType, out mimenixScanDiagonal p_oScanDiagonal, out float p_fAngle);
    }

    /// <summary>COM interface of DetectorArrayToDeviceDataCOM.</summary>
    [Guid("A4D3C2B1-5E6F-4A70-9B8C-2D1E0F3A4B33")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDetectorArrayToDeviceDataCOM
    {
        /// <summary>
        /// Converts a detector key to a device type string;
        /// IDeviceDataToDetectorArrayCOM.GetDetectorKey maps the other way.
        /// </summary>
        string GetDeviceTypeString(mimenixDetectorKey p_eDetectorKey);
    }

    /// <summary>COM interface of DeviceDataToDetectorArrayCOM.</summary>
    [Guid("D2B4E6F8-0A1C-4E35-8F7A-3B5D7E9F1C44")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDeviceDataToDetectorArrayCOM
    {
        mimenixDetectorKey GetDetectorKey(string p_strDeviceType);
    }
}
