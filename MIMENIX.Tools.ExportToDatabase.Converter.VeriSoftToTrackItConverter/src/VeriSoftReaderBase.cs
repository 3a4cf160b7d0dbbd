using System;
using System.Reflection;
using System.Xml.Linq;
using log4net;

namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    /// <summary>
    /// Shared shape for the report and project readers; subclasses assign content and all parts in
    /// their constructors, and Read fills them in.
    /// </summary>
    abstract class VeriSoftReaderBase
    {
        /// <summary>
        /// One logger, named after the base type, is shared by all derived readers.
        /// </summary>
        protected static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Gets the content of the veri soft.
        /// </summary>
        /// <value>
        /// The content of the veri soft.
        /// </value>
        public XElement VeriSoftContent { get; protected set; }

        /// <summary>
        /// Gets the information about software versions.
        /// </summary>
        /// <value>
        /// The software information.
        /// </value>
        public Tuple<string, string, string> SoftwareInformation { get; protected set; }

        /// <summary>
        ///     Gets the administrative data.
        /// </summary>
        /// <value>
        ///     The administrative data.
        /// </value>
        public AdministrativeData AdministrativeData { get; protected set; }

        /// <summary>
        ///     Gets the parameters.
        /// </summary>
        /// <value>
        ///     The parameters.
        /// </value>
        public ParametersClass Parameters { get; protected set; }

        /// <summary>
        /// Gets the compare parameters.
        /// </summary>
        /// <value>
        /// The compare parameters.
        /// </value>
        public CompareParameters CompareParameters { get; protected set; }
                
        /// <summary>
        ///     Gets the results.
        /// </summary>
        /// <value>
        ///     The results.
        /// </value>
        public Results Results { get; protected set; }

        /// <summary>
        ///     Gets the data set.
        /// </summary>
        /// <value>
        ///     The data set.
        /// </value>
        public DataSet DataSet { get; protected set; }

        /// <summary>
        ///     Gets the images.
        /// </summary>
        /// <value>
        ///     The images.
        /// </value>
        public Images Images { get; protected set; }

        /// <summary>
        ///     Gets the manipulations.
        /// </summary>
        /// <value>
        ///     The manipulations.
        /// </value>
        public Manipulations Manipulations { get; protected set; }

        /// <summary>
        ///     Initializes a new instance of the <see cref="VeriSoftReaderBase" /> class.
        /// </summary>
        protected VeriSoftReaderBase()
        {
        }

        /// <summary>
        ///     Read all required parameters from VeriSoft
        /// </summary>
        public abstract void Read();
    }
}
