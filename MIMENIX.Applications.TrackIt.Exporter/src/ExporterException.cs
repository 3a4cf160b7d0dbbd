using System;
using System.Runtime.Serialization;

namespace MIMENIX.Applications.TrackIt.Exporter
{
    /// <summary>
    /// Exceptions to indicate errors of the exporter.
    /// </summary>
    [Serializable]
    public class ExporterException : Exception
    {
        /// <summary>
        /// Creates a new instance of the ExporterException class.
        /// </summary>
        /// <param name="p_strMessage">The message that describes the error.</param>
        /// <param name="p_eExitCodes">The exit codes that describe the error.</param>
        public ExporterException(string p_strMessage, ExitCodes p_eExitCodes) : this(p_strMessage, p_eExitCodes, null)
        {
        }

        /// <summary>
        /// Creates a new instance of the ExporterException class.
        /// </summary>
        /// <param name="p_strMessage">The message that describes the error.</param>
        /// <param name="p_eExitCodes">The exit codes that describe the error.</param>
        /// <param name="p_oInnerException">The exception that is the cause of the current exception, 
        /// or a null if no inner exception is specified.</param>
        public ExporterException(string p_strMessage, ExitCodes p_eExitCodes, Exception p_oInnerException) : base(p_strMessage, p_oInnerException)
        {
            // The exit code travels with the exception so that the caller can choose the process
            // exit code.
            ExitCodes = p_eExitCodes;
        }

        /// <summary>
        /// Creates an instance of the ExporterException class passing on serialized informations.
        /// </summary>
        protected ExporterException(SerializationInfo p_oInfo, StreamingContext p_oContext) : base(p_oInfo, p_oContext)
        {
            // The key "ExitCodes" must match the one written in GetObjectData.
            ExitCodes = (ExitCodes)p_oInfo.GetInt32("ExitCodes");
        }

        /// <summary>
        /// Gets the exit codes that describe the error.
        /// </summary>
        public ExitCodes ExitCodes { get; private set; }

        /// <summary>
        /// The exit code is added to the serialization data, so it survives serialization alongside
        /// the base exception data.
        /// </summary>
        public override void GetObjectData(SerializationInfo p_oInfo, StreamingContext p_oContext)
        {
            if (p_oInfo == null)
                throw new ArgumentNullException(nameof(p_oInfo));

            p_oInfo.AddValue("ExitCodes", ExitCodes);
            base.GetObjectData(p_oInfo, p_oContext);
        }
    }
}
