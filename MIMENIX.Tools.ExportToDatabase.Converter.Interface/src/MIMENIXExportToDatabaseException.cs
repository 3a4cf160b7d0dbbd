namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    using System;

    /// <summary>
    /// Customized MIMENIX Export to database exception to add a error code.
    /// </summary>
    [Serializable]
    public class MIMENIXExportToDatabaseException : Exception
    {
        /// <summary>
        /// The error code is added to this base, so code 5 gives HResult 0x80130005; codes are
        /// expected to stay small enough not to spill into the upper bits.
        /// </summary>
        private const int SECOND_LEVEL_H_RESULT = unchecked((int)0x80130000);

        /// <summary>
        /// Constructor with an error code and its message.
        /// </summary>
        /// <param name="p_iErrorCode">The error code.</param>
        /// <param name="p_strMessage">The error message.</param>
        public MIMENIXExportToDatabaseException(int p_iErrorCode, string p_strMessage)
                : base(p_strMessage)
        {
            ErrorCode = p_iErrorCode;
            HResult = SECOND_LEVEL_H_RESULT + p_iErrorCode;
        }

        /// <summary>
        /// Constructor with an error code and an exception.
        /// </summary>
        /// <param name="p_iErrorCode">The error code.</param>
        /// <param name="p_oException">The exception.</param>
        public MIMENIXExportToDatabaseException(int p_iErrorCode, Exception p_oException)
                : base(p_oException.Message, p_oException)
        {
            ErrorCode = p_iErrorCode;
            HResult = SECOND_LEVEL_H_RESULT + p_iErrorCode;
        }

        /// <summary>
        /// Gets the error code.
        /// </summary>
        public int ErrorCode { get; }

        /// <summary>
        /// Converts the exception message to a readable string.
        /// </summary>
        /// <returns>The readable string.</returns>
        public override string ToString()
        {
            // Only the code and the message are shown; the stack trace and the inner exception are
            // left out of this text.
            return string.Format("ErrorCode: {0} --- Message: {1}", ErrorCode, Message);
        }
    }
}
