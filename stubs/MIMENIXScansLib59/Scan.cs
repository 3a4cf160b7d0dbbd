// Stand-in for the scans COM type library MIMENIXScansLib59 (not served here): one scan (header values and points), kept in memory.
using MIMENIXDefinesTlb51;

namespace MIMENIXScansLib59
{
    public interface ELLETRAScan
    {
        mimenixAccessories Accessories { get; set; }
        string CalibrationFile { get; set; }
        float Collimator { get; set; }
        string Comment { get; set; }
        object Correction { get; set; }
        float CorrectionFactor { get; }
        float CrossCalibration { get; set; }
        mimenixCrossplaneAxisDir CrossplaneAxisDirection { get; set; }
        mimenixCurveType CurveType { get; set; }
        short DataType { get; set; }
        string DeactivatedChambers { get; set; }
        mimenixDetector Detector { get; set; }
        string DetectorSN { get; set; }
        mimenixElectrometer Electrometer { get; set; }
        string ElectrometerSN { get; set; }
        float Energy { get; set; }
        float EnergyCorrectionFactor { get; set; }
        float FieldLength { get; }
        mimenixFieldType FieldType { get; }
        float FieldWidth { get; }
        mimenixFilter Filter { get; set; }
        float Gantry { get; set; }
        mimenixGantryRotation GantryRotation { get; set; }
        mimenixGantryUpRightPosition GantryUpRightPosition { get; set; }
        string Groupname { get; set; }
        mimenixInclinometerMounting InclinometerMounting { get; set; }
        mimenixInplaneAxisDir InplaneAxisDirection { get; set; }
        float IntervalTime { get; set; }
        string Linac { get; set; }
        string MIMENIXSystem { get; set; }
        int MeasDateTime { get; set; }
        mimenixMeasMode MeasMode { get; set; }
        mimenixMeasPreset MeasPreset { get; set; }
        float MeasTime { get; set; }
        mimenixMeasUnit MeasUnit { get; set; }
        mimenixModality Modality { get; set; }
        float NormTemperature { get; }
        ELLETRAPoints Points { get; }
        float Pressure { get; }
        mimenixProfileType ProfileType { get; set; }
        string ProgramName { get; set; }
        mimenixRURotationDirection RURotationDirection { get; set; }
        float SSD { get; set; }
        float ScanAngle { get; }
        float ScanDepth { get; set; }
        mimenixScanDevice ScanDevice { get; set; }
        mimenixScanDiagonal ScanDiagonal { get; }
        float ScanOffaxisCrossplane { get; set; }
        float ScanOffaxisInplane { get; set; }
        string Task { get; set; }
        float Temperature { get; }
        string Wedge { get; set; }
        float XCollimatorOffset { get; set; }
        float YCollimatorOffset { get; set; }

        void SetAirDensityParameter(string p_strKey, float p_fPressure, float p_fTemperature, float p_fNormTemperature);
        void SetAngleAndDiagonal(float p_fAngle, mimenixScanDiagonal p_eDiagonal);
        void SetCorrectionFactor(string p_strKey, float p_fFactor);
        void SetFieldSizeAndType(float p_fFieldLength, float p_fFieldWidth, mimenixFieldType p_eFieldType);
    }

    public class MIMENIXScan : ELLETRAScan
    {
        /// <summary>Value of a measured quantity that was not set (the marker the callers use).</summary>
        private const float INVALID = -10000f;

        public mimenixAccessories Accessories { get; set; }
        public string CalibrationFile { get; set; } = string.Empty;
        public float Collimator { get; set; }
        public string Comment { get; set; } = string.Empty;
        public object Correction { get; set; } = new short[0];
        public float CorrectionFactor { get; private set; } = 1f;
        public float CrossCalibration { get; set; } = 1f;
        public mimenixCrossplaneAxisDir CrossplaneAxisDirection { get; set; }
        public mimenixCurveType CurveType { get; set; }
        public short DataType { get; set; }
        public string DeactivatedChambers { get; set; } = string.Empty;
        public mimenixDetector Detector { get; set; }
        public string DetectorSN { get; set; } = string.Empty;
        public mimenixElectrometer Electrometer { get; set; }
        public string ElectrometerSN { get; set; } = string.Empty;
        public float Energy { get; set; }
        public float EnergyCorrectionFactor { get; set; } = 1f;
        public float FieldLength { get; private set; }
        public mimenixFieldType FieldType { get; private set; }
        public float FieldWidth { get; private set; }
        public mimenixFilter Filter { get; set; }
        public float Gantry { get; set; }
        public mimenixGantryRotation GantryRotation { get; set; }
        public mimenixGantryUpRightPosition GantryUpRightPosition { get; set; }
        public string Groupname { get; set; } = string.Empty;
        public mimenixInclinometerMounting InclinometerMounting { get; set; }
        public mimenixInplaneAxisDir InplaneAxisDirection { get; set; }
        public float IntervalTime { get; set; }
        public string Linac { get; set; } = string.Empty;
        public string MIMENIXSystem { get; set; } = string.Empty;
        public int MeasDateTime { get; set; }
        public mimenixMeasMode MeasMode { get; set; }
        public mimenixMeasPreset MeasPreset { get; set; }
        public float MeasTime { get; set; }
        public mimenixMeasUnit MeasUnit { get; set; }
        public mimenixModality Modality { get; set; }
        public float NormTemperature { get; private set; } = INVALID;
        public ELLETRAPoints Points { get; } = new MIMENIXPoints();
        public float Pressure { get; private set; } = INVALID;
        public mimenixProfileType ProfileType { get; set; }
        public string ProgramName { get; set; } = string.Empty;
        public mimenixRURotationDirection RURotationDirection { get; set; }
        public float SSD { get; set; }
        public float ScanAngle { get; private set; }
        public float ScanDepth { get; set; } = INVALID;
        public mimenixScanDevice ScanDevice { get; set; }
        public mimenixScanDiagonal ScanDiagonal { get; private set; }
        public float ScanOffaxisCrossplane { get; set; }
        public float ScanOffaxisInplane { get; set; }
        public string Task { get; set; } = string.Empty;
        public float Temperature { get; private set; } = INVALID;
        public string Wedge { get; set; } = string.Empty;
        public float XCollimatorOffset { get; set; }
        public float YCollimatorOffset { get; set; }

        public void SetAirDensityParameter(string p_strKey, float p_fPressure, float p_fTemperature, float p_fNormTemperature)
        {
            Pressure = p_fPressure;
            Temperature = p_fTemperature;
            NormTemperature = p_fNormTemperature;
        }

        public void SetAngleAndDiagonal(float p_fAngle, mimenixScanDiagonal p_eDiagonal)
        {
            ScanAngle = p_fAngle;
            ScanDiagonal = p_eDiagonal;
        }

        public void SetCorrectionFactor(string p_strKey, float p_fFactor)
        {
            CorrectionFactor = p_fFactor;
        }

        public void SetFieldSizeAndType(float p_fFieldLength, float p_fFieldWidth, mimenixFieldType p_eFieldType)
        {
            FieldLength = p_fFieldLength;
            FieldWidth = p_fFieldWidth;
            FieldType = p_eFieldType;
        }
    }

    public class MIMENIXScanClass : MIMENIXScan
    {
    }
}
