/*
 * Holds the string constants for the device and software names, the analysis identifiers, and the
 * node and attribute names looked up when reading QCW data.
 */
namespace MIMENIX.Tools.ExportToDatabase.Converter.QcwToTrackIt
{
    /// <summary>
    /// Every member is a const, so each value is compiled into the code that uses it; after
    /// changing a value, rebuild every project that refers to it, or it keeps the old text.
    /// </summary>
    public static class QcwConstants
    {
        #region Constants for Session/Seance
        // name of device
        public const string QUICKCHECK_HARDWARE = "QUICKCHECK webline";
        // software
        public const string QUICKCHECK_SOFTWARE = "QUICKCHECK";
        #endregion

        #region Const for diveses
        /// <summary>
        /// CONST_CAX holds the same text as NODE_MEAS_CAX, and CONST_WEDGE the same as NODE_WEDGE,
        /// so a string comparison alone cannot tell which constant a value came from.
        /// </summary>
        public const string CONST_CAX = "CAX";
        public const string CONST_FLATNESS = "Flatness";
        public const string CONST_SYMMETRYGT = "SymmetryGT";
        public const string CONST_SYMMETRYLR = "SymmetryLR";
        public const string CONST_BQF = "BQF";
        public const string CONST_WEDGE = "Wedge";
        #endregion

        #region Constants for reading QCW
        // Worklist, AdminData, MeasData and AnalyzeValues are the first-order nodes of the first order node TrendData
        public const string NODE_TREND_DATA = "TrendData";
        // all Qcw files are MIMENIX type
        public const string NODE_MIMENIX = "MIMENIX";
        public const string NODE_CONTENT = "Content";
        public const string NODE_WORKLIST = "Worklist";
        public const string NODE_ADMIN_DATA = "AdminData";
        public const string NODE_ADMIN_VALUES = "AdminValues";
        public const string NODE_MEAS_DATA = "MeasData";
        public const string NODE_MEAS_VALUES = "MeasValues";
        public const string NODE_ANALYZE_VALUES = "AnalyzeValues";
        public const string NODE_VALUE = "Value";
        public const string NODE_TREATMENT_UNIT = "TreatmentUnit";
        public const string NODE_PROTOCOL = "Protocol";
        public const string NODE_ANALYZE_PARAMS = "AnalyzeParams";
        public const string NODE_MIN = "Min";
        public const string NODE_MAX = "Max";
        public const string NODE_TARGET = "Target";
        public const string NODE_COMMENT = "Comment";

        // admin data
        public const string NODE_MODALITY = "Modality";
        public const string NODE_ENERGY = "Energy";
        public const string NODE_FIELDSIZE = "Fieldsize";
        public const string NODE_SDD = "SDD";
        public const string NODE_GANTRY = "Gantry";
        public const string NODE_WEDGE = "Wedge";
        public const string NODE_MU = "MU";
        /// <summary>
        /// The stored node name is "My", not the constant's spelled-out name, so searching the data
        /// for the constant's name finds nothing.
        /// </summary>
        public const string NODE_LINEARABSORPTIONCOEFFICIENT = "My";

        // meas data
        public const string NODE_MEAS_CAX = "CAX";
        public const string NODE_MEAS_G10 = "G10";
        public const string NODE_MEAS_L10 = "L10";
        public const string NODE_MEAS_T10 = "T10";
        public const string NODE_MEAS_R10 = "R10";
        public const string NODE_MEAS_G20 = "G20";
        public const string NODE_MEAS_L20 = "L20";
        public const string NODE_MEAS_T20 = "T20";
        public const string NODE_MEAS_R20 = "R20";
        public const string NODE_MEAS_E1 = "E1";
        public const string NODE_MEAS_E2 = "E2";
        public const string NODE_MEAS_E3 = "E3";
        public const string NODE_MEAS_E4 = "E4";
        /// <summary>
        /// Several of these names are shorter than their constants, such as "ExpTime" and "Temp",
        /// and the string, not the constant name, is what has to appear in the data.
        /// </summary>
        public const string NODE_MEAS_CAXRATE = "CAXRate";
        public const string NODE_MEAS_EXPTIME = "ExpTime";
        public const string NODE_MEAS_TEMPERATURE = "Temp";
        public const string NODE_MEAS_PRESSURE = "Pressure";

        // ANALYZE VALUES
        public const string NODE_ACKNOWLEDGED = "Acknowledged";
        public const string NODE_FFF = "FFF";

        // multi purpose
        public const string NODE_NAME = "Name";

        // attributes
        public const string ATTR_DATE = "date";
        public const string ATTR_DEVICE = "device";
        public const string ATTR_ID = "id";
        #endregion
    }
}
