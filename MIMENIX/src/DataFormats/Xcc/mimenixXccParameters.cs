using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using MIMENIX.Attributes;

namespace MIMENIX.DataFormats.Xcc
{
    /// <summary>
    /// enum specifying the xcc interface parameters
    /// </summary>
    [ComVisible(true), GuidAttribute("53CB50A8-3C7F-4151-96BA-C7DB58A944FF")]
    public enum mimenixXccParameters
    {
        /// <summary>
        /// format
        /// </summary>
        [Category("Adminsitrative"), Description("Format"), Datatype(typeof(string))]
        Format = 1,
        /// <summary>
        /// Creation date of the file
        /// </summary>
        [Category("Adminsitrative"), Description("file creation date"), Datatype(typeof(string))]
        FileCreationDate = 2,
        /// <summary>
        /// module name
        /// </summary>
        [Category("Adminsitrative"), Description("module name"), Datatype(typeof(string))]
        Module = 3,
        /// <summary>
        /// message
        /// </summary>
        [Category("Adminsitrative"), Description("message"), Datatype(typeof(string))]
        Message = 4,
        /// <summary>
        /// task name
        /// </summary>
        [Category("Adminsitrative"), Description("task name"), Datatype(typeof(string))]
        TaskName = 5,
        /// <summary>
        /// date and time of measurements
        /// </summary>
        [Category("Adminsitrative"), Description("date and time of measurement"), Datatype(typeof(string))]
        MeasDate = 6,
        /// <summary>
        /// comment
        /// </summary>
        [Category("AdditionalInformation"), Description("comment"), Datatype(typeof(string))]
        Comment = 100,
        /// <summary>
        /// operator
        /// </summary>
        [Category("AdditionalInformation"), Description("operator"), Datatype(typeof(string))]
        Operator = 101,
        /// <summary>
        /// name of the linear accelerator
        /// </summary>
        [Category("AcceleratorData"), Description("linac name"), Datatype(typeof(string))]
        Linac = 200,
        /// <summary>
        /// modality
        /// </summary>
        [Category("AcceleratorData"), Description("modality"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixModality))]
        Modality = 201,
        /// <summary>
        /// isocenter in [mm]
        /// </summary>
        [Category("AcceleratorData"), Description("isocenter in [mm]"), Datatype(typeof(float))]
        Isocenter = 202,
        /// <summary>
        /// name of the inplane axis 
        /// </summary>
        [Category("AcceleratorData"), Description("name of inplane axis"), Datatype(typeof(string))]
        InplaneAxisName = 203,
        /// <summary>
        /// name of the crossplane axis
        /// </summary>
        [Category("AcceleratorData"), Description("name of the crossplane axis"), Datatype(typeof(string))]
        CrossplaneAxisName = 204,
        /// <summary>
        /// name of the depth axis
        /// </summary>
        [Category("AcceleratorData"), Description("name of the depth axis"), Datatype(typeof(string))]
        DepthAxisName = 205,
        /// <summary>
        /// direction of the inplane axis
        /// </summary>
        [Category("AcceleratorData"), Description("direction of the inplane axis"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixInplaneAxisDir))]
        InplaneAxisDirection = 206,
        /// <summary>
        /// direction of the crossplane axis
        /// </summary>
        [Category("AcceleratorData"), Description("direction of the crossplane axis"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixCrossplaneAxisDir))]
        CrossplaneAxisDirection = 207,
        /// <summary>
        /// direction of the depth axis
        /// </summary>
        [Category("AcceleratorData"), Description("direction of the depth axis"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixDepthAxisDir))]
        DepthAxisDirection = 208,
        /// <summary>
        /// energy of the beam
        /// </summary>
        [Category("AcceleratorSettings"), Description("energy"), Datatype(typeof(float))]
        Energy = 300,
        /// <summary>
        /// nominal depth of maximum dose
        /// </summary>
        [Category("AcceleratorSettings"), Description("nominal depth of maximum dose  in [mm]"), Datatype(typeof(float))]
        NominalDmax = 301,
        /// <summary>
        /// source surface distance in [mm]
        /// </summary>
        [Category("AcceleratorSettings"), Description("source surface distance in [mm]"), Datatype(typeof(float))]
        SSD = 302,
        /// <summary>
        /// source collimator distance in [mm]
        /// </summary>
        [Category("AcceleratorSettings"), Description("source collimator distance in [mm]"), Datatype(typeof(float))]
        SCD = 303,
        /// <summary>
        /// source detector distance in [mm]
        /// </summary>
        [Category("AcceleratorSettings"), Description("source detector distance in [mm]"), Datatype(typeof(float))]
        SDD = 304,
        /// <summary>
        /// block identification
        /// </summary>
        [Category("AcceleratorSettings"), Description("block identification "), Datatype(typeof(string))]
        BlockId = 305,
        /// <summary>
        /// wedge identification
        /// </summary>
        [Category("AcceleratorSettings"), Description("wedge identification"), Datatype(typeof(string))]
        WedgeId = 306,
        /// <summary>
        /// wedge angle in [°]
        /// </summary>
        [Category("AcceleratorSettings"), Description("wedge angle in [°]"), Datatype(typeof(float))]
        WedgeAngle = 307,
        /// <summary>
        /// field size for measurement in [mm]
        /// </summary>
        [Category("AcceleratorSettings"), Description("inplane field dimension in [mm]"), Datatype(typeof(float))]
        FieldInplane = 308,
        /// <summary>
        /// field size for measurement in [mm]
        /// </summary>
        [Category("AcceleratorSettings"), Description("crossplane field dimension in [mm]"), Datatype(typeof(float))]
        FieldCrossplane = 309,
        /// <summary>
        /// field type
        /// </summary>
        [Category("AcceleratorSettings"), Description("type of field"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixFieldType))]
        FieldType = 310,
        /// <summary>
        /// gantry angle in [°]
        /// </summary>
        [Category("AcceleratorSettings"), Description("gantry angle in [°]"), Datatype(typeof(float))]
        GantryAngle = 311,
        /// <summary>
        /// upright position
        /// </summary>
        [Category("AcceleratorSettings"), Description("upright position of the gantry"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixGantryUpRightPosition))]
        GantryUprightPosition = 312,
        /// <summary>
        /// rotation direction
        /// </summary>
        [Category("AcceleratorSettings"), Description("gantry rotation direction"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixGantryRotation))]
        GantryRotationDirection = 313,
        /// <summary>
        /// angle of the collimator in [°]
        /// </summary>
        [Category("AcceleratorSettings"), Description("collimator angle in [°]"), Datatype(typeof(float))]
        CollimatorAngle = 314,
        /// <summary>
        /// offset of the collimator in inplane direction in [mm]
        /// </summary>
        [Category("AcceleratorSettings"), Description("offset of the collimator in inplane direction in [mm]"), Datatype(typeof(float))]
        CollimatorOffsetInplane = 315,
        /// <summary>
        /// offset of the collimator in crossplane direction in [mm]
        /// </summary>
        [Category("AcceleratorSettings"), Description("offset of the collimator in crossplane direction in [mm]"), Datatype(typeof(float))]
        CollimatorOffsetCrossplane = 316,
        /// <summary>
        /// scanning device
        /// </summary>
        [Category("MeasuringDevice"), Description("scanning device"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixScanDevice))]
        ScanDevice = 400,
        /// <summary>
        /// setup of the scanning device
        /// </summary>
        [Category("MeasuringDevice"), Description("scanning device setup"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixScanDeviceSetup))]
        ScanDeviceSetup = 401,
        /// <summary>
        /// electrometer
        /// electrometer used for measurement
        /// </summary>
        [Category("MeasuringDevice"), Description("electrometer"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixElectrometer))]
        Electrometer = 402,
        /// <summary>
        /// electrometer serial number
        /// </summary>
        [Category("MeasuringDevice"), Description("serial number of the electrometer"), Datatype(typeof(string))]
        ElectrometerSN = 403,
        /// <summary>
        /// electrometer firmware
        /// </summary>
        [Category("MeasuringDevice"), Description("firmware version of the electrometer"), Datatype(typeof(string))]
        ElectrometerFW = 404,
        /// <summary>
        /// range of the primary channel
        /// </summary>
        [Category("MeasuringDevice"), Description("range of the field channel"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixRange))]
        RangeField = 405,
        /// <summary>
        /// range of the reference channel
        /// </summary>
        [Category("MeasuringDevice"), Description("range of the reference channel"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixRange))]
        RangeReference = 406,
        /// <summary>
        /// range of the auto channel
        /// </summary>
        [Category("MeasuringDevice"), Description("range of the auto channel"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixRange))]
        RangeFieldAuto = 407,
        /// <summary>
        /// single detector
        /// tdetector used for the measurement
        /// </summary>
        [Category("MeasuringDevice"), Description("detector"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixDetector))]
        Detector = 408,
        /// <summary>
        /// definition of the detector type
        /// </summary>
        [Category("MeasuringDevice"), Description("detector subcode"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixDetectorSubcode))]
        DetectorSubcode = 409,
        /// <summary>
        /// is the detector used for the measurement calibrated
        /// </summary>
        [Category("MeasuringDevice"), Description("flag if detector is calibrated"), Datatype(typeof(bool))]
        DetectorIsCalibrated = 410,
        /// <summary>
        /// radius of the detector in mm
        /// </summary>
        [Category("MeasuringDevice"), Description("radius of the detector in [mm]"), Datatype(typeof(float))]
        DetectorRadius = 411,
        /// <summary>
        /// name of the detector
        /// </summary>
        [Category("MeasuringDevice"), Description("name of the detector"), Datatype(typeof(string))]
        DetectorName = 412,
        /// <summary>
        /// serial number of the detector
        /// </summary>
        [Category("MeasuringDevice"), Description("detetor serial number"), Datatype(typeof(string))]
        DetectorSN = 413,
        /// <summary>
        /// detector calibration value
        /// </summary>
        [Category("MeasuringDevice"), Description("calibration value of the detector"), Datatype(typeof(float))]
        DetectorCalibration = 414,
        /// <summary>
        /// High voltage of the detector in V
        /// </summary>
        [Category("MeasuringDevice"), Description("HV of the detector"), Datatype(typeof(float))]
        DetectorHV = 415,
        /// <summary>
        /// double detector
        /// detector used as reference for the measurement
        /// </summary>
        [Category("MeasuringDevice"), Description("reference detector"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixDetector))]
        DetectorReference = 416,
        /// <summary>
        /// definition of the reference detector type
        /// </summary>
        [Category("MeasuringDevice"), Description("reference detector subcode"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixDetectorSubcode))]
        DetectorReferenceSubcode = 417,
        /// <summary>
        /// is the reference detector calibrated
        /// </summary>
        [Category("MeasuringDevice"), Description("flag if the reference detector is calibrated"), Datatype(typeof(bool))]
        DetectorReferenceIsCalibrated = 418,
        /// <summary>
        /// radius of the referencedetector in mm
        /// </summary>
        [Category("MeasuringDevice"), Description("radius of the reference detector in [mm]"), Datatype(typeof(float))]
        DetectorReferenceRadius = 419,
        /// <summary>
        /// name of the reference detector
        /// </summary>
        [Category("MeasuringDevice"), Description("name of the reference detector"), Datatype(typeof(string))]
        DetectorReferenceName = 420,
        /// <summary>
        /// serial number of the reference detector
        /// </summary>
        [Category("MeasuringDevice"), Description("serial number of the reference detector"), Datatype(typeof(string))]
        DetectorReferenceSN = 421,
        /// <summary>
        /// detector calibration of the reference detector
        /// </summary>
        [Category("MeasuringDevice"), Description("calibration value of the reference detector"), Datatype(typeof(float))]
        DetectorReferenceCalibration = 422,
        /// <summary>
        /// High voltage of the reference detector in V
        /// </summary>
        [Category("MeasuringDevice"), Description("HV of the referene detector"), Datatype(typeof(float))]
        DetectorReferenceHV = 423,
        /// <summary>
        /// bq phantom used for the measurement
        /// </summary>
        [Category("MeasuringDevice"), Description("BQ Phantom"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixBQPhantom))]
        PhantomBQ = 424,
        /// <summary>
        /// phantom used for the measurement
        /// </summary>
        [Category("MeasuringDevice"), Description("phantom"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixPhantom))]
        Phantom = 425,
        /// <summary>
        /// serial number of the peak finder
        /// </summary>
        [Category("MeasuringDevice"), Description("serial number of the peak finder"), Datatype(typeof(string))]
        PeakFinderSN = 426,
        /// <summary>
        /// firmware version of the peak finder
        /// </summary>
        [Category("MeasuringDevice"), Description("firmware version of the peak finder"), Datatype(typeof(string))]
        PeakFinderFW = 427,
        /// <summary>
        /// detector numbers of the detectors
        /// </summary>
        [Category("DetectorArray"), Description("detector numbers according to the measurement values"), Datatype(typeof(Int16[]))]
        DetectorNumbers = 428,
        /// <summary>
        /// valid states off the detectors
        /// </summary>
        [Category("DetectorArray"), Description("detectors valid state according to the measurement values"), Datatype(typeof(Int16[]))]
        DetectorValid = 429,
        /// <summary>
        /// interpolated detectors
        /// </summary>
        [Category("DetectorArray"), Description("detector interpolated according to the measurement values"), Datatype(typeof(Int16[]))]
        DetectorInterpolated = 430,
        /// <summary>
        /// angular position of the gun
        /// </summary>
        [Category("DetectorArray"), Description("gun coordinate"), Datatype(typeof(float))]
        MatrixGunCoordinate = 431,
        /// <summary>
        /// offset of the array from the collimator rotation center
        /// </summary>
        [Category("DetectorArray"), Description("left coordinate"), Datatype(typeof(float))]
        MatrixLeftCoordinate = 432,
        /// <summary>
        /// resolution of the array in inplane direction
        /// </summary>
        [Category("DetectorArray"), Description("matrix resolution in inplane direction  in [mm]"), Datatype(typeof(float))]
        MatrixResolutionGT = 433,
        /// <summary>
        /// resolution of the array in crossplane direction
        /// </summary>
        [Category("DetectorArray"), Description("matrix resolution in crossplane direction  in [mm]"), Datatype(typeof(float))]
        MatrixResolutionLR = 434,
        /// <summary>
        /// number of measuring points in inplane direction
        /// </summary>
        [Category("DetectorArray"), Description("number of measuring points in inplane direction"), Datatype(typeof(Int32))]
        MatrixNumberOfMeasGT = 435,
        /// <summary>
        /// number of measuring points in crossplane direction
        /// </summary>
        [Category("DetectorArray"), Description("number of measuring points in crossplane direction"), Datatype(typeof(Int32))]
        MatrixNumberOfMeasLR = 436,
        /// <summary>
        /// dimension of the chamber inplane direction
        /// </summary>
        [Category("DetectorArray"), Description("chamber dimension in inplane direction"), Datatype(typeof(float))]
        ChamberDimensionGT = 437,
        /// <summary>
        /// dimension of the chamber in crossplane direction
        /// </summary>
        [Category("DetectorArray"), Description("chamber dimension in crossplane direction"), Datatype(typeof(float))]
        ChamberDimensionLR = 438,
        /// <summary>
        /// mode for storing the measurement data for the OCTAVIUS phantom
        /// </summary>
        [Category("DetectorArray"), Description("data store mode"), Datatype(typeof(mimenixDeviceStoreMode))]
        DeviceStoreMode = 439,
        /// <summary>
        /// field measuring depth in mm
        /// </summary>
        [Category("MeasurementReferenceParameters"), Description("depth of the reference field in [mm]"), Datatype(typeof(float))]
        RefFieldDepth = 500,
        /// <summary>
        /// reference depth position
        /// </summary>
        [Category("MeasurementReferenceParameters"), Description("place where the referene field is defined"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixReferenceDepthDefined))]
        RefFieldDefined = 501,
        /// <summary>
        /// field size in inplane direction
        /// </summary>
        [Category("MeasurementReferenceParameters"), Description("inplane field size of the reference field in [mm]"), Datatype(typeof(float))]
        RefFieldInplane = 502,
        /// <summary>
        /// field size in crossplane direction
        /// </summary>
        [Category("MeasurementReferenceParameters"), Description("crossplane field size of the referene field in [mm]"), Datatype(typeof(float))]
        RefFieldCrossplane = 503,
        /// <summary>
        /// measuring mode
        /// </summary>
        [Category("MeasurementReferenceParameters"), Description("halfsided flag of the scan"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixScanHalfsided))]
        ScanHalfsided = 504,
        /// <summary>
        /// overscan factor for matrix measurement
        /// </summary>
        [Category("MeasurementReferenceParameters"), Description("overscan factor for matrix measurement"), Datatype(typeof(float))]
        OverScanFactor = 505,
        /// <summary>
        /// the type of curve (beam or spectrometer)
        /// </summary>
        [Category("MeasurementParameters"), Description("type of curve"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixCurveType))]
        ScanCurvetype = 600,
        /// <summary>
        /// depth value for scan
        /// </summary>
        [Category("MeasurementParameters"), Description("depth of the scan in [mm]"), Datatype(typeof(float))]
        ScanDepth = 601,
        /// <summary>
        /// inplane offaxis of the scan
        /// </summary>
        [Category("MeasurementParameters"), Description("inplane offaxis value of the scan in [mm]"), Datatype(typeof(float))]
        ScanOffaxisInplane = 602,
        /// <summary>
        /// crossplane offaxis of the scan
        /// </summary>
        [Category("MeasurementParameters"), Description("crossplane offaxis value of the scan in [mm]"), Datatype(typeof(float))]
        ScanOffaxisCrossplane = 603,
        /// <summary>
        /// angular position of the scan
        /// </summary>
        [Category("MeasurementParameters"), Description("measuring angle of the scan in [°]"), Datatype(typeof(float))]
        ScanAngle = 604,
        /// <summary>
        /// diagonal measurement mode
        /// </summary>
        [Category("MeasurementParameters"), Description("diagonal flag of the scan"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixScanDiagonal))]
        ScanDiagonal = 605,
        /// <summary>
        /// threshold for recognition of field edge in mm
        /// </summary>
        [Category("MeasurementParameters"), Description("measuring threshold for the scan"), Datatype(typeof(float))]
        ScanThreshold = 606,
        /// <summary>
        /// measuing direction
        /// </summary>
        [Category("MeasurementParameters"), Description("direction of the scan"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixScanDirection))]
        ScanDirection = 607,
        /// <summary>
        /// display color of the scan
        /// </summary>
        [Category("MeasurementParameters"), Description("display color of the scan"), Datatype(typeof(Int64))]
        ScanColor = 608,
        /// <summary>
        /// measuring medium, i.e. air, water, ..
        /// </summary>
        [Category("MeasurementParameters"), Description("measuring medium"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixMeasMedium))]
        MeasMedium = 609,
        /// <summary>
        /// field channel or reference channel
        /// </summary>
        [Category("MeasurementParameters"), Description("field channel"), Datatype(typeof(Int32))]
        FieldChannel = 610,
        /// <summary>
        /// resolution
        /// </summary>
        [Category("LA48Parameters"), Description("resolution of the LA48"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixLA48Resolution))]
        LA48Resolution = 700,
        /// <summary>
        /// doseTheshold for LA48 mode
        /// </summary>
        [Category("LA48Parameters"), Description("dose threshold of the LA48"), Datatype(typeof(float))]
        LA48DoseTheshold = 701,
        /// <summary>
        /// timeThreshold in sec for LA48 mode
        /// </summary>
        [Category("LA48Parameters"), Description("time threshold of the LA48 in [s]"), Datatype(typeof(float))]
        LA48TimeTheshold = 702,
        /// <summary>
        /// measuring preset mode, i.e. time, pulse , charge
        /// </summary>
        [Category("MeasurementPreset"), Description("measuring preset"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixMeasPreset))]
        MeasPreset = 800,
        /// <summary>
        /// measuring time in sec
        /// </summary>
        [Category("MeasurementPreset"), Description("measuring time in [s]"), Datatype(typeof(float))]
        MeasTime = 801,
        /// <summary>
        /// number of pulses
        /// </summary>
        [Category("MeasurementPreset"), Description("meas pulses"), Datatype(typeof(float))]
        MeasPulses = 802,
        /// <summary>
        /// measuring charge
        /// </summary>
        [Category("MeasurementPreset"), Description("meas charge trigger"), Datatype(typeof(Int32))]
        MeasTrigger = 803,
        /// <summary>
        /// timeout 
        /// </summary>
        [Category("MeasurementPreset"), Description("timeout in [s]"), Datatype(typeof(float))]
        Timeout = 804,
        /// <summary>
        /// edge for trigger
        /// </summary>
        [Category("MeasurementPreset"), Description("edge"), Datatype(typeof(float))]
        Edge = 805,
        /// <summary>
        /// measuring unit, i.e. cGy, mR or n/a
        /// </summary>
        [Category("MeasurementPreset"), Description("measuring unit"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixMeasUnit))]
        MeasUnit = 806,
        /// <summary>
        /// spill threshold
        /// </summary>
        [Category("MeasurementPreset"), Description("threshold of the spill"), Datatype(typeof(float))]
        SpillThreshold = 807,
        /// <summary>
        /// spill pause time
        /// </summary>
        [Category("MeasurementPreset"), Description("pause time of the spill in [s]"), Datatype(typeof(float))]
        SpillPauseTime = 808,
        /// <summary>
        /// measuring charge
        /// </summary>
        [Category("MeasurementPreset"), Description("meas charge trigger"), Datatype(typeof(float))]
        MeasChargeTrigger = 809,
        /// <summary>
        /// measuring charge trigger
        /// </summary>
        [Category("MeasurementPreset"), Description("meas charge trigger of the reference detector"), Datatype(typeof(float))]
        MeasChargeTriggerReference = 810,
        /// <summary>
        /// start mode
        /// </summary>
        [Category("MeasurementPreset"), Description("start mode"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixStartMode))]
        StartMode = 811,
        /// <summary>
        /// stop mode
        /// </summary>
        [Category("MeasurementPreset"), Description("stop mode"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixStopMode))]
        StopMode = 812,
        /// <summary>
        /// scan speed of scanning device
        /// scanning device
        /// </summary>
        [Category("MeasurementPreset"), Description("speeds"), Datatype(typeof(float[]))]
        ScanSpeeds = 813,
        /// <summary>
        /// delaytimes in AutoScan mode
        /// </summary>
        [Category("MeasurementPreset"), Description("delay times"), Datatype(typeof(float[]))]
        DelayTimes = 814,
        /// <summary>
        /// criteria for setup of depth dose measurement
        /// </summary>
        [Category("MeasurementPreset"), Description("expected maximal dose rate"), Datatype(typeof(float))]
        ExpectedMaxDoseRate = 815,
        /// <summary>
        /// inclination angle for setting the BQ phantom at the MP3 or MP2
        /// </summary>
        [Category("MeasurementPreset"), Description("inclination angle in [°]"), Datatype(typeof(float))]
        InclinationAngle = 816,
        /// <summary>
        /// TG 51 foil distance for setting up the TG51 measurement
        /// </summary>
        [Category("MeasurementPreset"), Description("TG51 foil distance in [mm]"), Datatype(typeof(float))]
        TG51FoilDistance = 817,
        /// <summary>
        /// depth mode for setting up relative SSD measurement
        /// </summary>
        [Category("MeasurementPreset"), Description("depth mode"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixDepthMode))]
        DepthMode = 818,
        /// <summary>
        /// Offset between upper and lower peak is distance between CTP045 tungsten mark and pmma surface
        /// </summary>
        [Category("MeasurementPreset"), Description("peak finder offset in [mm]"), Datatype(typeof(float))]
        PeakFinderOffset = 819,
        /// <summary>
        /// sink time for the TPR measurement
        /// </summary>
        [Category("MeasurementPreset"), Description("sink time for the TPR measurement in [s]"), Datatype(typeof(float))]
        TPRSinkTime = 820,
        /// <summary>
        /// z factor of the plexitom and OCTAVIUS 729XDR
        /// </summary>
        [Category("MeasurementPreset"), Description("z factor for the plexitom"), Datatype(typeof(float))]
        PlexitomZFactor = 821,
        /// <summary>
        /// buildup depth for the plexitom and OCTAVIUS 729XDR
        /// </summary>
        [Category("MeasurementPreset"), Description("build up depth for the plexitom in [mm]"), Datatype(typeof(float))]
        PlexitomBuildup = 822,
        /// <summary>
        /// quick scan angle
        /// </summary>
        [Category("Miscellaneous"), Description("quick scan angle in [°]"), Datatype(typeof(Single))]
        QuickScanAngle = 900,
        /// <summary>
        /// index of the current multiple beam
        /// </summary>
        [Category("Miscellaneous"), Description("multiple beam index"), Datatype(typeof(Int16))]
        MultipleBeamIndex = 901,
        /// <summary>
        /// normalization value for plot results
        /// </summary>
        [Category("Miscellaneous"), Description("VeriSoft normalization value"), Datatype(typeof(Single))]
        VerisoftNormValue = 902,
        /// <summary>
        /// mue factor for VeriSoft
        /// </summary>
        [Category("Miscellaneous"), Description("mu factor"), Datatype(typeof(Single))]
        MueFactor = 903,
        /// <summary>
        /// text for the arrays like 3D, POD NG, 729X
        /// </summary>
        [Category("Miscellaneous"), Description("variable text for the system"), Datatype(typeof(string))]
        ArraySystem = 904,
        /// <summary>
        /// Drag and Drop status of the measured data
        /// </summary>
        [Category("TemporarilyData"), Description("drag and drop status"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixDragAndDropStatus))]
        DragAndDropStatus = 1000,
        /// <summary>
        /// GUID of the leaded file
        /// </summary>
        [Category("TemporarilyData"), Description("GUID"), Datatype(typeof(string))]
        GUID = 1001,
        /// <summary>
        /// the current tasklist of the file. Only available by task files and result files from task execution
        /// The parameter is a conditional parameter
        /// </summary>
        [Category("Tasks"), Description("task list"), Datatype(typeof(string))]
        TaskList = 1100,
        /// <summary>
        /// the current index of the task which created the result
        /// </summary>
        [Category("Tasks"), Description("task index"), Datatype(typeof(int))]
        TaskIndex = 1101,
        /// <summary>
        /// the file name of the executed task file
        /// </summary>
        [Category("Tasks"), Description("task file name"), Datatype(typeof(string))]
        TaskFilename = 1102,
        /// <summary>
        /// gantryAngle of the accelerator in [°]
        /// </summary>
        [Category("Measurement"), Description("angle in [°]"), Datatype(typeof(float))]
        Angle = 1200,
        /// <summary>
        /// time of the measurement in seconds
        /// </summary>
        [Category("Measurement"), Description("time in [s]"), Datatype(typeof(float))]
        Time = 1201,
        /// <summary>
        /// measurement values
        /// </summary>
        [Category("Measurement"), Description("measurement values"), Datatype(typeof(float[]))]
        Data = 1202,
        /// <summary>
        /// air pressure in hPa per measurement given by device PAD 005 or later
        /// </summary>
        [Category("Measurement"), Description("air pressure in [hPa] per measurement"), Datatype(typeof(float))]
        AirDensityPressureDeviceInternal = 1203,
        /// <summary>
        /// angle of the internal inclinometer in [°] per measurement
        /// </summary>
        [Category("Measurement"), Description("angle of the internal inclinometer in [°] per measurement"), Datatype(typeof(float))]
        GantryDeviceInternal = 1204,
        /// <summary>
        /// temperature in [°C] per measurement given by device PAD 005B or later
        /// </summary>
        [Category("Measurement"), Description("temperature in [°C] per measurement"), Datatype(typeof(float))]
        TemperatureDeviceInternal = 1205,
        /// <summary>
        /// the date where the file was last modified
        /// </summary>
        [Category("Header"), Description("last modfied date"), Datatype(typeof(string))]
        LastModified = 1300,
        /// <summary>
        /// version of the file format
        /// </summary>
        [Category("Header"), Description("format version"), Datatype(typeof(string))]
        Version = 1301,
        /// <summary>
        /// actual air pressure
        /// </summary>
        [Category("Correction"), Description("AirDensity pressure"), Datatype(typeof(Single))]
        CorrAirDensityPressure = 1400,
        /// <summary>
        /// reference air pressure
        /// </summary>
        [Category("Correction"), Description("AirDensity reference pressure"), Datatype(typeof(Single))]
        CorrAirDensityReferencePressure = 1401,
        /// <summary>
        /// actual air temperature
        /// </summary>
        [Category("Correction"), Description("AirDensity temperature"), Datatype(typeof(Single))]
        CorrAirDensityTemperature = 1402,
        /// <summary>
        /// reference air temperature
        /// </summary>
        [Category("Correction"), Description("AirDensity reference temperature in [°]"), Datatype(typeof(Single))]
        CorrAirDensityReferenceTemperature = 1403,
        /// <summary>
        /// user correction factor
        /// </summary>
        [Category("Correction"), Description("corretion factor"), Datatype(typeof(Single))]
        CorrKUser = 1404,
        /// <summary>
        /// cross calibration
        /// </summary>
        [Category("Correction"), Description("cross calibration factor"), Datatype(typeof(Single))]
        CorrCrossCalibration = 1405,
        /// <summary>
        /// energy correction
        /// </summary>
        [Category("Correction"), Description("energy correction factor"), Datatype(typeof(Single))]
        CorrEnergy = 1406,
        /// <summary>
        /// correction Flags
        /// </summary>
        [Category("Correction"), Description("correction flags"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixCorrections[]))]
        CorrFlags = 1407,
        /// <summary>
        /// string containing the missing times
        /// </summary>
        [Category("Correction"), Description("times lost intervals"), Datatype(typeof(string))]
        System = 1408,
        /// <summary>
        /// string containing the times of the missing intervals
        /// </summary>
        [Category("Correction"), Description("times missing intervals"), Datatype(typeof(string))]
        SystemSyncInt = 1409,
        /// <summary>
        /// string containing the additional information of the missing intervals
        /// </summary>
        [Category("Correction"), Description("missing intervals additional information"), Datatype(typeof(string))]
        SystemSyncAdd = 1410,
        /// <summary>
        /// string containing the information which interval has been added to the list several times
        /// </summary>
        [Category("Correction"), Description("intervals added to the list several times"), Datatype(typeof(string))]
        SystemSyncMulti = 1411,
        /// <summary>
        /// the time of the measured angles
        /// </summary>
        [Category("Inclinometer"), Description("measuring time of meas angle"), Datatype(typeof(Int64[]))]
        AngleTimes = 1500,
        /// <summary>
        /// the measured angles
        /// </summary>
        [Category("Inclinometer"), Description("measuring values of meas angle"), Datatype(typeof(Single[]))]
        AngleValues = 1501,
        /// <summary>
        /// date and time of the first measurement value for the angle
        /// </summary>
        [Category("Inclinometer"), Description("date and time of first angle measurement"), Datatype(typeof(string))]
        MeasDateFirstAngle = 1502,
        /// <summary>
        /// file name of the used correction for the angle
        /// </summary>
        [Category("Inclinometer"), Description("file name of angle correction file"), Datatype(typeof(string))]
        AngleCorrectionFilename = 1503,
        /// <summary>
        /// serial number of the inclinometer used for the measurements
        /// </summary>
        [Category("Inclinometer"), Description("serial number of the inclinometer"), Datatype(typeof(string))]
        InclinometerSN = 1504,
        /// <summary>
        /// name of the linac rotation unit
        /// </summary>
        [Category("RotationUnit"), Description("name of the rotation unit"), Datatype(typeof(string))]
        RotationUnitName = 1600,
        /// <summary>
        /// serial number of the linac rotation unit
        /// </summary>
        [Category("RotationUnit"), Description("serial number of the rotation unit"), Datatype(typeof(string))]
        RotationUnitSN = 1601,
        /// <summary>
        /// version of the rotation unit
        /// </summary>
        [Category("RotationUnit"), Description("version of the rotation unit"), Datatype(typeof(string))]
        RotationUnitVersion = 1602,
        /// <summary>
        /// list of the deactivated chambers in the measured scan
        /// </summary>
        [Category("DetectorArray"), Description("list of deactivated chambers"), Datatype(typeof(string))]
        DeactivatedChambers = 1603,
        /// <summary>
        /// indicates, whether an inclinometer or a rotaion unit was used for the measurement
        /// </summary>
        [Category("MeasuringDevice"), Description("specifies if measurement has been performed with an inclinometer or not. Reletated values are ScanDevice and Phantom"),
        Datatype(typeof(MIMENIXDefinesTlb51.mimenixAccessories))]
        Accessories = 1604,
        /// <summary>
        /// the time in seconds a linear scan is stopped after each interval (similar to AutoScan)
        /// </summary>
        [Category("MeasurementPreset"), Description("Interval time [s], i.e. time beetween two measuremet intervals -- float "), Datatype(typeof(float))]
        IntervalTime = 1605,
        /// <summary>
        /// filter type 
        /// </summary>
        [Category("AcceleratorSettings"), Description("type of filter used for measurement"), Datatype(typeof(MIMENIXDefinesTlb51.mimenixFilter))]
        Filter = 317,
        /// <summary>
        /// Stores calibration data. File (xcc file) which was used for the measurement.
        /// </summary>
        [Category("MeasuringDevice"), Description("Full file name of the calibration file used for measurement."), Datatype(typeof(string))]
        DetectorCalibrationFileName = 440,
        /// <summary>
        /// Rotation direction RU respectively linac.
        /// </summary>
        [Category("RotationUnit"), Description("Holds the information whether the Rotation Unit rotates in the same direction than the linac does or inverse to linac."), Datatype(typeof(MIMENIXDefinesTlb51.mimenixRURotationDirection))]
        RURotationDirection = 450,
        /// <summary>
        /// Defines a motorized or ordinary wedge.
        /// </summary>
        [Category("AcceleratorSettings"), Description("Type of wedge used."), Datatype(typeof(MIMENIXDefinesTlb51.mimenixWedgeType))]
        WedgeType = 318,
        /// <summary>
        /// Rotation direction of inclinometer and RU (those two are rigidly connected).
        /// </summary>
        [Category("RotationUnit"), Description("Holds the information whether the inclinometer mounting is normal or inverse to linac."), Datatype(typeof(MIMENIXDefinesTlb51.mimenixInclinometerMounting))]
        InclinometerMounting = 451,
    }

}
