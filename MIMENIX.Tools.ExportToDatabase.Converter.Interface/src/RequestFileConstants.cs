namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    /// <summary>
    /// The constant names of the request httpsendxml.
    /// </summary>
    public class RequestFileConstants
    {
        /// <summary>
        /// The root node of the xml-file.
        /// </summary>
        public const string NODE_MIMENIX = "MIMENIX";

        /// <summary>
        /// The content node for the xml-file.
        /// </summary>
        public const string NODE_CONTENT = "Content";

        /// <summary>
        /// The version node for the xml-file.
        /// </summary>
        public const string NODE_VERSION = "Version";

        /// <summary>
        /// The last modified node for the xml-file.
        /// </summary>
        public const string NODE_LASTMODIFIED = "LastModified";

        /// <summary>
        /// The request node for the xml-file.
        /// </summary>
        public const string NODE_REQUEST = "Request";

        /// <summary>
        /// The response node for the xml-file.
        /// </summary>
        public const string NODE_RESPONSE = "Response";

        /// <summary>
        /// The trackitfiles node for the xml-file.
        /// </summary>
        public const string NODE_TRACK_IT_FILES = "TrackItFiles";

        /// <summary>
        /// The files node for the xml-file.
        /// </summary>
        public const string NODE_FILES = "Files";

        /// <summary>
        /// The file node for the xml-file.
        /// </summary>
        public const string NODE_FILE = "File";

        /// <summary>
        /// The export path node for the xml-file.
        /// </summary>
        public const string NODE_EXPORT_PATH = "ExportDataPath";

        /// <summary>
        /// The request attribute id for the xml-file.
        /// </summary>
        public const string ATTR_ID = "id";

        /// <summary>
        /// The request attribute ref id for the xml-file.
        /// </summary>
        public const string ATTR_REF_ID = "ref-id";

        /// <summary>
        /// The request attribute conversion success for the xml-file.
        /// </summary>
        public const string ATTR_CONVERSION_SUCCESS = "ConversionSuccess";

        /// <summary>
        /// The source node for the xml-file.
        /// </summary>
        public const string NODE_SOURCE = "Source";

        /// <summary>
        /// The id node for the xml-file.
        /// </summary>
        public const string NODE_SOURCE_ID = "ID";

        /// <summary>
        /// The software node for the xml-file.
        /// </summary>
        public const string NODE_SOURCE_SOFTWARE = "Software";

        /// <summary>
        /// The software version node for the xml-file.
        /// </summary>
        public const string NODE_SOURCE_VERSION = "Version";

        /// <summary>
        /// The treatment unit node for the xml-file.
        /// </summary>
        public const string NODE_TREATMENTUNIT = "TreatmentUnit";

        /// <summary>
        /// The modality node for the xml-file.
        /// </summary>
        public const string NODE_MODALITY = "Modality";

        /// <summary>
        /// The energy node for the xml-file.
        /// </summary>
        public const string NODE_ENERGY = "Energy";

        /// <summary>
        /// The ssd node for the xml-file.
        /// </summary>
        public const string SSD = "SSD";

        /// <summary>
        /// The sid node for the xml-file.
        /// </summary>
        public const string NODE_SID = "SID";

        /// <summary>
        /// The FFF node for the xml-file.
        /// </summary>
        public const string NODE_FFF = "FFF";

        /// <summary>
        /// The field size indirect node for the xml-file.
        /// </summary>
        public const string NODE_FIELDINPLANE = "FieldLength";

        /// <summary>
        /// The field size direct node for the xml-file.
        /// </summary>
        public const string NODE_FIELDCROSSPLANE = "FieldWidth";

        /// <summary>
        /// The gantry angle node for the xml-file.
        /// </summary>
        public const string NODE_GANTRYANGLE = "GantryAngle";

        /// <summary>
        /// The collimator angle node for the xml-file.
        /// </summary>
        public const string NODE_COLLIMATORANGLE = "CollimatorAngle";

        /// <summary>
        /// The additional information node for the xml-file.
        /// </summary>
        public const string NODE_ADDITIONAL_INFORMATION = "AdditionalInformation";
    }
}
