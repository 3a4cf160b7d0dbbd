/*
 * Holds the fixed XML element names, attribute names and a few value strings of a VeriSoft
 * document as compile-time string constants in one internal static class. The class has no state
 * and no methods. Code in the same assembly refers to these names instead of repeating the
 * literals. Because the members are const, each value is copied into the calling code at compile
 * time, so a changed value only takes effect in code that is rebuilt.
 */
using System;
using System.Linq;

namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    /// <summary>
    /// This is for separate constants, which are used there to not get mixed up with VeriSoft internal string literals. 
    /// </summary>
    static class VeriSoftConstants
    {
        #region General

        /// <summary>
        /// Product name kept apart from the XML names below, so it is not confused with an element
        /// or attribute literal.
        /// </summary>
        public const string VERISOFT = "VeriSoft";

        #endregion

        #region XML constants

        /// <summary>
        /// These two element names lie outside the VeriSoft-fixed block below, so they are not
        /// bound by its no-change rule.
        /// </summary>
        public const string NODE_MIMENIX = "MIMENIX";
        public const string NODE_CONTENT = "Content";

        #endregion

        #region XML VeriSoft Constants

        // The below constants are taken from MIMENIX.VeriSoft.Tools.VeriSoft.Constants2012
        // There must be no change as they are fixed inside VeriSoft and we need to stay
        // compatible with VeriSoft

        public const string NODE_ADMINISTRATIVE_DATA = "AdministrativeData";
        /// <summary>
        /// XML names are case-sensitive, so each value must match the document exactly in letter
        /// case; "DataSetA" would not match "DatasetA".
        /// </summary>
        public const string NODE_DATA = "Data";
        public const string NODE_MANIPULATIONS = "Manipulations";
        public const string NODE_COMMAND_SEQUENCE = "CommandSequence";
        public const string NODE_COMMAND = "Command";
        public const string NODE_DATA_SET = "DataSet";
        public const string NODE_DATA_SETA = "DataSetA";
        public const string NODE_DATA_SETB = "DataSetB";
        public const string NODE_ITEM = "Item";
        public const string NODE_PARAMETERS_CLASS = "ParametersClass";
        public const string NODE_SELECTED_RECORD = "SelectedRecord";
        public const string NODE_SELECTED_CLASSNAME = "SelectedClassname";
        public const string NODE_SELECTED_LINACNAME = "SelectedLinacname";
        public const string NODE_COMPARE_PARAMETERS = "CompareParameters";
        public const string NODE_COMPARE_MODE = "CompareMode";
        public const string NODE_RESULTS = "Results";
        public const string NODE_STATISTICS = "Statistics";
        public const string NODE_COMPARE = "Compare";
        public const string NODE_ABSOLUTE_DIFFERENCE = "AbsoluteDifference";
        public const string NODE_MEAN = "Mean";
        public const string NODE_MEDIAN = "Median";
        public const string NODE_MINIMUM = "Minimum";
        public const string NODE_MAXIMUM = "Maximum";
        public const string NODE_SETTINGS = "Settings";
        public const string NODE_IMAGES = "Images";
        public const string NODE_IMAGE = "Image";
        /// <summary>
        /// The settings names for the 4D dosimetry options, source distance and phantom lengths are
        /// kept in this group.
        /// </summary>
        public const string NODE_OPTIONS4DDOSIMETRY = "Options4DDosimetry";
        public const string NODE_SDD = "SDD";
        public const string NODE_PHANTOMLENGTH = "PhantomLength";
        public const string NODE_ROTATIONUNITMODULARWITH17CMDIAMETERPHANTOMLENGTH = "RotationUnitModularWith17CmDiameterPhantomLength";
        public const string NODE_USEOPTIONS4DDOSIMETRY = "UseOptions4DDosimetry";


        /// <summary>
        /// The first two attribute values are lowercase, unlike every other attribute here. Lookups
        /// must keep that case.
        /// </summary>
        public const string ATTR_NAME = "name";
        public const string ATTR_ID = "id";
        public const string ATTR_VALUE = "Value";
        public const string ATTR_UNIT = "Unit";
        public const string ATTR_INSTITUTION = "Institution";
        public const string ATTR_OPERATOR = "Operator";
        public const string ATTR_COMMENT = "Comment";
        public const string ATTR_PATIENT_ID = "PatientID";
        public const string ATTR_PATIENT_NAME = "PatientName";
        public const string ATTR_FILE_DEPTH_A = "FileDepthA";
        public const string ATTR_FILE_DEPTH_B = "FileDepthB";
        public const string ATTR_FILE = "File";

        public const string ATTR_SUPPRESS_DOSE_BELOW_THRESHOLD = "SuppressDoseBelowThreshold";
        public const string ATTR_USE_SUPPRESS_DOSE_BELOW = "UseSuppressDoseBelow";
        public const string ATTR_USE_GAMMA_PASSES = "UseGammaPasses";
        public const string ATTR_GAMMA_ALGORITHM = "GammaAlgorithm";
        public const string ATTR_IS_VOLUME_COMPARE = "IsVolumeCompare";
        public const string ATTR_DISTANCE_TO_AGREEMENT = "DistanceToAgreement";
        public const string ATTR_DOSE_DIFFERENCE = "DoseDifference";
        public const string ATTR_USE_INCREASED_DOSE_DIFFERENCE = "UseIncreasedDoseDifference";
        public const string ATTR_INCREASED_DOSE_DIFFERENCE = "IncreasedDoseDifference";
        public const string ATTR_INCREASED_THRESHOLD = "IncreasedThreshold";
        public const string ATTR_DOSE_MAXIMUM_MODE = "DoseMaximumMode";
        public const string ATTR_DOSE_MAXIMUM_VALUE = "DoseMaximumValue";
        /// <summary>
        /// The values of several counters end in "AsInt" or "Int" even where the constant name does
        /// not, so search the XML by the value and not by the constant's name.
        /// </summary>
        public const string ATTR_EVALUATED_DOSE_POINTS_ABS = "EvaluatedDosePointsAbsAsInt";
        public const string ATTR_EVALUATED_DOSE_POINTS_REL = "EvaluatedDosePointsRel";
        public const string ATTR_FAILED_ABS = "FailedAbsInt";
        public const string ATTR_FAILED_REL = "FailedRel";
        public const string ATTR_PASSED_ABS = "PassedAbsInt";
        public const string ATTR_PASSED_REL = "PassedRel";
        public const string ATTR_NUMBER_OF_DOSE_POINTS = "NumberOfDosePointsAsInt";

        /// <summary>
        /// The result, position, criteria and threshold attribute names follow in small groups.
        /// </summary>
        public const string ATTR_RESULT = "Result";

        public const string ATTR_POSITION_X = "XPosition";
        public const string ATTR_POSITION_Y = "YPosition";
        public const string ATTR_POSITION_Z = "ZPosition";

        public const string ATTR_PASSING_CRITERIA = "PassingCriteria";
        public const string ATTR_THRESHOLD_GREEN = "ThresholdGreen";
        public const string ATTR_THRESHOLD_YELLOW = "ThresholdYellow";

        /// <summary>
        /// These members carry the ATTR_ prefix, but their values, such as "ImageCompare" and
        /// "TargetMatrix", are matrix identifiers.
        /// </summary>
        public const string ATTR_MATRIX_A = "MatrixA";
        public const string ATTR_MATRIX_B = "MatrixB";
        public const string ATTR_MATRIX_IMAGECOMPARE = "ImageCompare";
        public const string ATTR_MATRIX_IMAGEHISTOGRAM = "ImageHistogram";
        public const string ATTR_TARGET_MATRIX = "TargetMatrix";

        public const string ATTR_PLANE_DIRECTION = "PlaneDirection";


        /// <summary>
        /// The four compare-parameter kinds (2D gamma, 3D gamma, local percent difference and
        /// normalized difference) are told apart by these exact strings.
        /// </summary>
        public const string VALUE_COMAPRE_GAMMA_2D = "GammaParameters2D";
        public const string VALUE_COMAPRE_GAMMA_3D = "GammaParameters3D";
        public const string VALUE_COMAPRE_LPD = "LocalPercDiffParameters";
        public const string VALUE_COMAPRE_DON = "DiffNormValueParameters";
        /// <summary>
        /// The value is a full dotted type name and is compared as one whole string. Any difference
        /// in namespace or casing stops it from matching.
        /// </summary>
        public const string VALUE_CMD_PARAMETER_PLANE_DIRECTION = "MIMENIX.VeriSoft.Command.cCmdParameterPlaneDirection";
        /// <summary>
        /// The XREQ_ prefix sets this name apart from the NODE_, ATTR_ and VALUE_ groups above.
        /// </summary>
        public const string XREQ_FILE_VOLUMECOMPAREISODOSELEVELS = "VolumeCompareIsodoseLevels";

        #endregion
    }
}
