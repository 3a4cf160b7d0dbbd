/*
 * Pairs each enum member with a display text through the Description attribute and holds string
 * constants for XML element names, XML attribute names, unit labels and value-type labels. The
 * enums and the constants class share no state and call nothing. They only fix names and texts
 * that must match exactly wherever they are read or written. Because every member is a
 * compile-time constant, any change to a text or to the order of enum members changes what the
 * code that uses them sees.
 */
using System.ComponentModel;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    #region Enums
    /// <summary>
    /// No member sets a value, so the numbers follow declaration order: DEPTH is 0, SAD is 1, SDD
    /// is 2. Inserting or reordering members shifts the number behind any stored or cast value.
    /// </summary>
    public enum EnumsFieldSizeDepthDefinition
    {
        [Description("Depth")]
        DEPTH,
        [Description("SAD")]
        SAD,
        [Description("SDD")]
        SDD
    }

    public enum EnumsDoseDifferenceReferral
    {
        [Description("Local dose")]
        LocalDose,
        [Description("Max. dose")]
        MaxDose,
        [Description("User-defined dose value")]
        UserDefinedDoseValue

    }
    /// <summary>
    /// The member number is not the angle. Degree0 is 0 and Degree180 is 1, so casting Degree180 to
    /// int gives 1, not 180. The angle appears only in the Description text.
    /// </summary>
    public enum EnumsGantryUprightPosition
    {
        [Description("0")]
        Degree0,
        [Description("180")]
        Degree180
    }
    public enum EnumsPassingRate
    {
        [Description("98/98")]
        Rate9898,
        [Description("99/99")]
        Rate9999
    }
    public enum EnumsGammaCalculationAlgorithm
    {
        [Description("Use 2nd and 3rd pass")]
        Use2ndAnd3rdPass,
        [Description("Do not use 2nd and 3rd pass")]
        DoNotUse2ndAnd3rdPass
    }
    /// <summary>
    /// Diagonal is the only member and has the value 0, so it is also the default of any field of
    /// this type that is never assigned.
    /// </summary>
    public enum EnumsMeasurementDirectionDefinition
    {
        [Description("Diagonal")]
        Diagonal
    }

    /// <summary>
    /// Member numbers run from Gantry = 0 to Single = 9 in declaration order. The Description text,
    /// not the member name, holds the readable wording of each combination.
    /// </summary>
    public enum EnumsIsocenterAnalysisMode
    {
        [Description("Gantry")]
        Gantry,
        [Description("Collimator")]
        Collimator,
        [Description("Couch")]
        Couch,
        [Description("Gantry and collimator")]
        GantryCollimator,
        [Description("Collimator and couch")]
        CollimatorCouch,
        [Description("Gantry and couch")]
        GantryTable,
        [Description("Gantry, collimator and couch")]
        GantryCollimatorCouch,
        [Description("Multiple")]
        Multiple,
        [Description("Optimized")]
        Optimized,
        [Description("Single")]
        Single
    }

    public enum EnumsGantryRotation
    {
        [Description("Clockwise")]
        Clockwise,
        [Description("Counter clockwise")]
        CounterClockwise
    }

    /// <summary>
    /// Numbered 0 to 3 in declaration order, from MinimumOfDistribution to Beam.
    /// </summary>
    public enum EnumsIsocenterAnalysisMethod
    {
        [Description("Minimum of distribution")]
        MinimumOfDistribution,
        [Description("Minimum sphere")]
        MinimumSphere,
        [Description("Table")]
        Table,
        [Description("Beam")]
        Beam
    }

    public enum EnumsGammaIndexCalculation
    {
        [Description("Low")]
        Low,
        [Description("Ju")]
        Ju
    }

    public enum EnumsMatrixCompareMode
    {
        [Description("Gamma 2D")]
        Gamma2D,
        [Description("Gamma 3D")]
        Gamma3D,
        [Description("Gamma 3D volume")]
        Gamma3Dvolume,
        [Description("Local%Difference")]
        LocalPercDifference,
        [Description("DoN (%diff ref norm. value)")]
        DoNPercdiffRefNormValue
    }

    /// <summary>
    /// Each Description is lower-case, while the member names are capitalised, so the Description
    /// text and the member name differ in case.
    /// </summary>
    public enum EnumsFieldShape
    {
        [Description("square")]
        Square,
        [Description("rectangular")]
        Rectangle,
        [Description("circular")]
        Circular,
        [Description("irregular")]
        Irregular,
        [Description("electron")]
        Electron,
        [Description("long")]
        Long
    }

    public enum EnumsMeasurementDirection
    {
        [Description("Left-Right")]
        LR,
        [Description("Right-Left")]
        RL,
        [Description("Target-Gun")]
        TG,
        [Description("Gun-Target")]
        GT,
        [Description("Up-Down")]
        UD,
        [Description("Down-Up")]
        DU
    }

    /// <summary>
    /// The trailing comma after the last member is legal C#. Members are numbered from IEC60976 = 0
    /// to HEAVYPARTICLES = 7.
    /// </summary>
    public enum EnumsProtocolNames
    {
        [Description("IEC 60976")]
        IEC60976,
        [Description("AFSSAPS No 93")]
        AFSSAPSNO93,
        [Description("Varian")]
        VARIAN,
        [Description("Elekta")]
        ELEKTA,
        [Description("Siemens")]
        SIEMENS,
        [Description("AAPM TG21")]
        AAPMTG21,
        [Description("Carbon ions")]
        C12_IONS,
        [Description("Heavy particles")]
        HEAVYPARTICLES,
    }

    /// <summary>
    /// VeryLow is declared last and so has the value 4, above High = 3. Numeric comparison of these
    /// members therefore does not rank them from lowest to highest.
    /// </summary>
    public enum EnumsRange
    {
        [Description("Auto")]
        Auto,
        [Description("Low")]
        Low,
        [Description("Medium")]
        Medium,
        [Description("High")]
        High,
        [Description("Very low")]
        VeryLow,
    }

    /// <summary>
    /// The six profile members take 0 to 5, DepthDose is 6 and IonDepthDose is 7.
    /// </summary>
    public enum EnumsScanType
    {
        [Description("Inplane profile")]
        Inplane,
        [Description("Crossplane profile")]
        Crossplane,
        [Description("Inplane diagonal profile")]
        InplaneDiag,
        [Description("Inplane diagonal2 profile")]
        InplaneDiag2,
        [Description("Crossplane diagonal profile")]
        CrossplaneDiag,
        [Description("Crossplane diagonal2 profile")]
        CrossplaneDiag2,
        [Description("Depth dose curve")]
        DepthDose,
        [Description("Depth ionization curve")]
        IonDepthDose,
    }

    public enum EnumsWedgeType
    {
        [Description("Dynamic")]
        Dynamic,
        [Description("Hard")]
        Hard
    }

    public enum EnumsMountingDirection
    {
        [Description("horizontal")]
        Horizontal,
        [Description("vertical")]
        Vertical,
    }
    #endregion // Enums

    #region Constants

    /// <summary>
    /// Define constants for TrackIt-xml-converter 
    /// </summary>
    public static class ConverterConstants
    {
        #region Fields

        /// <summary>
        /// Element names are PascalCase. XML names are case-sensitive, so a lookup with a different
        /// case, such as "content" for NODE_CONTENT, finds nothing. Because these are const, their
        /// values are built into every caller at compile time, and a change only takes effect once
        /// those callers are rebuilt.
        /// </summary>
        public const string NODE_MIMENIX = "MIMENIX";
        public const string NODE_CONTENT = "Content";
        public const string NODE_VERSION = "Version";
        public const string NODE_LAST_MODIFIED = "LastModified";
        public const string NODE_AUTHOR = "Author";
        public const string NODE_PARAMETER = "Parameter";
        public const string NODE_PARAMETERS = "Parameters";
        public const string NODE_ADMINDATA = "AdminData";
        public const string NODE_DATE = "Date";
        public const string NODE_COMMENT = "Comment";

        public const string NODE_MEASUREMENT = "Measurement";
        public const string NODE_RADIATION_UNIT = "RadiationUnit";
        public const string NODE_MEASURING_DEVICE = "MeasuringDevice";
        public const string NODE_MEASURING_SOFTWARE = "MeasuringSoftware";
        public const string NODE_NAME = "Name";
        public const string NODE_RADIATION_UNITS = "RadiationUnits";
        public const string NODE_MEASURING_DEVICES = "MeasuringDevices";
        public const string NODE_MEASURING_SOFTWARES = "MeasuringSoftwares";
        public const string NODE_MEASUREMENTS = "Measurements";
        public const string NODE_DATA_TYPES = "DataTypes";
        public const string NODE_DATA_TYPE = "DataType";
        public const string NODE_MEAS_DATA = "MeasData";
        public const string NODE_MEAS_VALUES = "MeasValues";
        public const string NODE_VALUES = "Values";
        public const string NODE_POSITIONS = "Positions";
        public const string NODE_ANALYZE_DATA = "AnalyzeData";
        public const string NODE_ANALYZE_VALUE = "AnalyzeValue";
        public const string NODE_UNIT = "Unit";
        public const string NODE_VALUE = "Value";
        public const string NODE_VALUE_TYPE = "ValueType";
        public const string NODE_DEFINITION = "Definition";
        public const string NODE_PRECISION = "Precision";
        public const string NODE_LIMITS = "Limits";
        public const string NODE_LIMIT = "Limit";
        public const string NODE_LIMIT_LOWER = "LimitLower";
        public const string NODE_LIMIT_UPPER = "LimitUpper";
        public const string NODE_BASELINE = "BaseLine";
        public const string NODE_TEXT = "Text";
        public const string NODE_COMMENTS = "Comments";
        public const string NODE_CHAMBER_NUMBERS = "ChamberNumbers";
        public const string NODE_ATTACHMENTS = "Attachments";
        public const string NODE_ATTACHMENT = "Attachment";
        public const string NODE_FILENAME = "FileName";
        public const string NODE_DATA = "Data";

        /// <summary>
        /// Attribute names are lower-case and hyphenated, unlike the element names above. They must
        /// be matched exactly as written.
        /// </summary>
        public const string ATTR_NAME = "name";
        public const string ATTR_TYPE = "type";
        public const string ATTR_VALUETYPE = "valuetype";
        public const string ATTR_UNIT = "unit";
        public const string ATTR_GUID = "guid";
        public const string ATTR_ID = "id";
        /// <summary>
        /// The -ref and -id forms are distinct strings. For example, "measuring-device-ref" and
        /// "measuring-device-id" never match each other.
        /// </summary>
        public const string ATTR_MEASURING_SOFTWARE_REF = "measuring-software-ref";
        public const string ATTR_MEASURING_DEVICE_REF = "measuring-device-ref";
        public const string ATTR_RADIATION_UNIT_REF = "radiation-unit-ref";
        public const string ATTR_MEASURING_SOFTWARE_ID = "measuring-software-id";
        public const string ATTR_MEASURING_DEVICE_ID = "measuring-device-id";
        public const string ATTR_RADIATION_UNIT_ID = "radiation-unit-id";

        /// <summary>
        /// The constant named ATTR_VALUETYPE_REF holds "data-type-ref", not "valuetype".
        /// ATTR_VALUETYPE above is the one whose text is "valuetype".
        /// </summary>
        public const string ATTR_VALUETYPE_REF = "data-type-ref";
        public const string ATTR_PRECISION = "precision";

        /// <summary>
        /// Unit labels are compared as plain text. UNIT_CM2 contains spaces around the x, so
        /// "cmxcm" or "cm×cm" would not equal it.
        /// </summary>
        public const string UNIT_MM = "mm";
        public const string UNIT_CM = "cm";
        public const string UNIT_CM2 = "cm x cm";

        /// <summary>
        /// These two labels contain the degree sign, a non-ASCII character. The source file's
        /// encoding must keep it intact, or the constants would hold different characters.
        /// </summary>
        public const string UNIT_DEGREE = "°";
        public const string UNIT_TEMPERATURE = "°C";
        public const string UNIT_MV_MEV = "MV/MeV";
        public const string UNIT_MV = "MV";
        public const string UNIT_MEV = "MeV";
        public const string UNIT_KV_KEV = "kV/keV";
        public const string UNIT_MEV_U = "MeV/u";

        public const string UNIT_PERCENT = "%";
        public const string UNIT_CGY = "cGy";
        public const string UNIT_SEC = "s";
        public const string UNIT_MSEC = "ms";
        public const string UNIT_V = "V";

        public const string UNIT_MU = "MU";
        public const string UNIT_MUMIN = "MU/min";
        public const string UNIT_LINEARABSORPTIONCOEFFICIENT = "1/cm";
        public const string UNIT_LPMM = "lp/mm";
        public const string UNIT_HPA = "hPa";
        public const string UNIT_GY = "Gy";
        public const string UNIT_CGYMIN = "cGy/min";
        public const string UNIT_C = "C";
        public const string UNIT_A = "A";
        public const string UNIT_GYMIN = "Gy/min";
        public const string UNIT_GYSEC = "Gy/s";
        public const string UNIT_GYC = "Gy/C";

        /// <summary>
        /// These value-type labels share their first five texts ("None" to "Long") with the
        /// MEASVALUETYPE_ set below. Area and Modality appear only in this set.
        /// </summary>
        public const string VALUETYPE_NONE = "None";
        public const string VALUETYPE_DOUBLE = "Double";
        public const string VALUETYPE_BOOLEAN = "Boolean";
        public const string VALUETYPE_STRING = "String";
        public const string VALUETYPE_LONG = "Long";
        public const string VALUETYPE_AREA = "Area";
        public const string VALUETYPE_MODALITY = "Modality";

        /// <summary>
        /// The first five texts equal their VALUETYPE_ counterparts. Profile, PDD, MCC, XCC and
        /// UserDefined exist only in this set, so a string equal to "Double" matches a constant in
        /// both sets.
        /// </summary>
        public const string MEASVALUETYPE_NONE = "None";
        public const string MEASVALUETYPE_DOUBLE = "Double";
        public const string MEASVALUETYPE_BOOLEAN = "Boolean";
        public const string MEASVALUETYPE_STRING = "String";
        public const string MEASVALUETYPE_LONG = "Long";
        public const string MEASVALUETYPE_PROFILE = "Profile";
        public const string MEASVALUETYPE_PDD = "PDD";
        public const string MEASVALUETYPE_MCC = "MCC";
        public const string MEASVALUETYPE_XCC = "XCC";
        public const string MEASVALUETYPE_USERDEFINED = "UserDefined";

        /// <summary>
        /// A fixed English sentence rather than a node or attribute name. Any comparison with it
        /// has to match the exact capitalisation and spacing.
        /// </summary>
        public const string COMMENT_DATAPOINT_ACKNOWLEDGED = "Datapoint acknowledged";

        #endregion Fields
    }
    #endregion Constants
}
