// Stand-in for the COM type library "MIMENIXDefinesTlb51" (not served here).
// Written from the callers in this tree only: every enum and member that a caller names. The callers
// use several naming schemes per enum; names that mean the same thing share a value (alias = name).
// 0 is the "none / off / not available" value wherever a caller names one. The numbers themselves
// are this stand-in's own; files written by the real library may use other numbers.

namespace MIMENIXDefinesTlb51
{
    /// <summary>Error object of the type library (no member is called by the callers).</summary>
    public interface ELLETRAError
    {
    }

    public enum mimenixInvalidvalue
    {
        // The invalid marker the callers use everywhere else as well (-10000).
        mimenixInvalidvalue = -10000,
    }

    public enum mimenixDetector
    {
        mimenixNoDetector = 0,
        mimenixDetectorOff = mimenixNoDetector,
        mimenixLA48 = 1,
        eptwDetectorLA48 = mimenixLA48,
        mimenix2D729 = 2,
        mimenix2D729X = 3,
        mimenix2D729Demo = 4,
        mimenixSTCheck = 5,
        mimenixQASTAR = 6,
        mimenixEPIDdose1000SRDemo = 7,
        mimenixOctavius1D = 8,
        mimenixOctavius1DX = 9,
        mimenixOCTAVIUS_1000 = 10,
        mimenixOCTAVIUS_1000Demo = 11,
        mimenixSUN729 = 12,
        mimenixSUN977 = 13,
        mimenixSUN1024 = 14,
        mimenixSUN1155 = 15,
        mimenixDetector_Linac = 16,
        MIMENIX_MIX_DETECTOR = mimenixLA48,
    }

    public enum mimenixDetectorSubcode
    {
        mimenixDetectorSubcode_Off = 0,
    }

    public enum mimenixScanDevice
    {
        mimenixScanNone = 0,
        mimenixScanDeviceOff = mimenixScanNone,
        mimenixScanMP1D = 1,
        mimenixScanMP2DPlus = 2,
        mimenixScanMP2DCurved = 3,
        mimenixScanOctavius = 4,
        mimenixScanOctavius1D = 5,
        mimenixScanOctavius1DX = 6,
        mimenixScanOctavius1DXDemo = 7,
        mimenixScanOctavius1D1000 = 8,
        mimenixScanOctavius1D1000Demo = 9,
        mimenixScanQAPlus1000 = 10,
        mimenixScanQAPlusMaxi = 11,
        mimenixScanEpidDose1000SR = 12,
        mimenixScanSUN729 = 13,
        mimenixScanSUN977 = 14,
        mimenixScanSUN1024 = 15,
        mimenixScanSUN1155 = 16,
        mimenixScanDevice_RFA = 17,
        mimenixScanDevice_Rot = 18,
        mimenixScanDevice_Rotation4D = 19,
        mimenixScanDevice_RotationSRS = 20,
        mimenixClinicalMP3_RU = 21,
        mimenixMatriXXScannerRU = 22,
        mimenixMatriXXScannerICMRU = 23,
    }

    public enum mimenixScanDeviceSetup
    {
    }

    public enum mimenixAccessories
    {
        mimenixScanAccessories_None = 0,
        // The callers treat "inclinometer used" and the rotation unit accessory as one.
        mimenixScanAccessory_RotationUnit = 1,
        mimenixInclinom = mimenixScanAccessory_RotationUnit,
    }

    public enum mimenixElectrometer
    {
        mimenixElectrometer_NotAvailable = 0,
        mimenixElectrometerOff = mimenixElectrometer_NotAvailable,
        mimenixElectrometer_Windstib = 1,
        mimenixElectrometer_Keithley = 2,
        mimenixElectrometer_MultiDos = 3,
        mimenixElectrometer_Mephista = 4,
    }

    public enum mimenixPhantom
    {
        mimenixPhantomOff = 0,
    }

    public enum mimenixBQPhantom
    {
        mimenixBQPhantomOff = 0,
    }

    public enum mimenixRange
    {
        mimenixRangeOff = 0,
    }

    public enum mimenixFilter
    {
        mimenixFilter_none = 0,
    }

    public enum mimenixModality
    {
        mimenixModality_None = 0,
        mimenixModality_Off = mimenixModality_None,
        mimenixModality_notspecified = mimenixModality_None,
        mimenixModality_PhotonStatic = 1,
        mimenixModality_PhotonArc = 2,
        mimenixModality_Electron = 3,
        mimenixModality_Proton = 4,
        mimenixModality_Neutron = 5,
        ePhotonFFFMode = 6,
    }

    public enum mimenixWedgeType
    {
        mimenixWedgeType_OpenField = 0,
        mimenixWedgeType_Hard = 1,
        mimenixWedgeType_Dynamic = 2,
    }

    public enum mimenixFieldType
    {
        eMIMENIX_Field_Geometry = 0,
    }

    public enum mimenixMeasUnit
    {
        mimenixUnit_NoUnit = 0,
        mimenixUnit_Gy = 1,
        mimenixMeasUnit_Gy = mimenixUnit_Gy,
        MIMENIX_DOSE_UNIT = mimenixUnit_Gy,
        mimenixMeasUnit_cGy = 2,
        mimenixMeasUnit_MGy = 3,
        mimenixUnit_Volt = 4,
        MIMENIX_VOLTAGE_UNIT = mimenixUnit_Volt,
        // Ampere: charge per time.
        mimenixUnit_A = 5,
        MIMENIX_CHARGE_RATE_UNIT = mimenixUnit_A,
        mimenixUnit_AU = 6,
        mimenixMeasUnit_Percent = 7,
        eMIMENIX_Rel = mimenixMeasUnit_Percent,
        mimenixMeasUnit_MU = 8,
        // Maps to the monitor-unit detector unit.
        mimenixFLUENCE = mimenixMeasUnit_MU,
        mimenixMeasUnit_Imp = 9,
        eMIMENIX_Gy_p_min = 10,
        MIMENIX_DOSE_RATE_UNIT = eMIMENIX_Gy_p_min,
        eMIMENIX_Gy_p_sec = 11,
        mimenixMeasUnit_cGypMin = 12,
        mimenixMeasUnit_cGyPmU = 13,
        mimenixMeasUnit_GyPd = 14,
        mimenixMeasUnit_GyPw = 15,
        mimenixMeasUnit_MGyPd = 16,
        mimenixMeasUnit_MGyPw = 17,
        mimenixSECONDS = 18,
        mimenixTRIGGER = 19,
        mimenixCOULOMB = 20,
        MIMENIX_PC_UNIT = 21,
        MIMENIX_VOLTAGE_RATE_UNIT = 22,
        MIMENIX_REFERENCE_CORR_UNIT = 23,
        MIMENIX_FILTER_RATIO_UNIT = 24,
        MIMENIX_USER_UNIT = 25,
        MIMENIX_USER_RAW_UNIT = 26,
    }

    public enum mimenixMeasMode
    {
        mimenixMeasMode_NotAvailable = 0,
        mimenixMeasMode_Scanning = 1,
        mimenixMeasMode_SingleMeas = 2,
        mimenixMeasMode_Interval = 3,
        mimenixMeasMode_DoseRate = 4,
    }

    public enum mimenixMeasPreset
    {
        mimenixMeasPreset_NotAvailable = 0,
        PTWMEAS_NONE = mimenixMeasPreset_NotAvailable,
        mimenixMeasPreset_Fast = 1,
        mimenixMeasPreset_VeryFast = 2,
        mimenixMeasPreset_Stat = 3,
        mimenixMPRESET_TIME = 4,
        mimenixMPRESET_Event = 5,
    }

    public enum mimenixStartMode
    {
    }

    public enum mimenixStopMode
    {
    }

    public enum mimenixDepthMode
    {
    }

    public enum mimenixMeasMedium
    {
    }

    public enum mimenixLA48Resolution
    {
    }

    public enum mimenixReferenceDepthDefined
    {
    }

    public enum mimenixDragAndDropStatus
    {
    }

    // Correction codes of mimenixCorrections and mimenixScanCorrection are kept in one list of a
    // scan, so the two enums use different numbers.
    public enum mimenixCorrections
    {
        mimenixCorrections_ADC = 1,
        // Air density: temperature and pressure against their reference values.
        mimenixCorrections_AirDensity = 2,
        mimenixCorrections_Temperature_and_TRef_and_Pressure_and_PRef = mimenixCorrections_AirDensity,
        mimenixCorrections_Temperature = 3,
        mimenixCorrections_Pressure = 4,
        mimenixCorrections_KUser = 5,
        mimenixCorrections_Energy = 6,
        PTWCORR_AREADEPENDENCY = 7,
        PTWCORR_NORMALIZE = 8,
        mimenixCorrections_AngleCorrected = 9,
    }

    public enum mimenixScanCorrection
    {
        eScanSmoothed = 21,
        eScanRUCorrected = 22,
        eScanLinearityLA48 = 23,
        eScanSFDmV2cGy = 24,
    }

    public enum mimenixCurveType
    {
        mimenixCurveType_Profile = 0,
        mimenixCurveType_PDD = 1,
        mimenixCurveType_Point = 2,
        mimenixCurveType_2d = 3,
        eMIMENIX_Curve_Photon = 4,
    }

    public enum mimenixScanDataType
    {
        eMIMENIX_Scan_Radiation = 0,
    }

    public enum mimenixProfileType
    {
        mimenixUndefinedProfileType = 0,
        mimenixInline = 1,
        mimenixProfileType_InlinePlane = mimenixInline,
        eMIMENIX_Profile_Inplane = mimenixInline,
        mimenixCrossline = 2,
        mimenixProfileType_CrossPlane = mimenixCrossline,
        eMIMENIX_Profile_Crossplane = mimenixCrossline,
    }

    public enum mimenixScanDiagonal
    {
        mimenixUndefined = 0,
        // The scan along an axis (not diagonal); each scheme has one such member.
        mimenixScanDiagonal_Y = 1,
        eMIMENIX_Scan_X = mimenixScanDiagonal_Y,
        mimenixScanDiagonal_XplusY = 2,
        eMIMENIX_Scan_DiagonalP_ = mimenixScanDiagonal_XplusY,
        mimenixScanDiagonal_XminusY = 3,
        eMIMENIX_Scan_DiagonalN_ = mimenixScanDiagonal_XminusY,
    }

    public enum mimenixScanDirection
    {
    }

    public enum mimenixScanHalfsided
    {
    }

    public enum mimenixCrossplaneAxisDir
    {
        mimenixUndefinedCrossplaneAxisDir = 0,
        mimenixOriginal = 1,
        eMIMENIX_Crossplane_Axis_Up = 2,
        eMIMENIX_Crossplane_Axis_Down = mimenixOriginal,
    }

    public enum mimenixInplaneAxisDir
    {
        mimenixUndefinedInplanAxisDir = 0,
        mimenixOriginal = 1,
        mimenixOppositeOrientation = 2,
        eMIMENIX_Inplane_Axis_Right = mimenixOriginal,
        eMIMENIX_Inplane_Axis_Up = mimenixOppositeOrientation,
    }

    public enum mimenixDepthAxisDir
    {
    }

    public enum mimenixGantryUpRightPosition
    {
        mimenixGantryUnknown = 0,
        // The default upright position.
        mimenixGantryUpRight_Standing = 1,
        mimenixGantryUR = mimenixGantryUpRight_Standing,
    }

    public enum mimenixGantryRotation
    {
        mimenixGR_Unknown = 0,
        // The default rotation.
        mimenixGantryRotation_Normal = 1,
        mimenixGR_Clockwise = mimenixGantryRotation_Normal,
    }

    public enum mimenixRURotationDirection
    {
        Undefined = 0,
        mimenixRURotationDirection_UNKNOWN = Undefined,
        mimenixRUROT_None = Undefined,
        Clockwise = 1,
        Anticlockwise = 2,
    }

    public enum mimenixInclinometerMounting
    {
        mimenixInclinometerMounting_UNKNOWN = 0,
        mimenixInclinomDegree = 1,
        Reversed = 2,
    }
}
