using System;

namespace MIMENIX.Scans.Adapter
{
    /// <summary>
    /// Can be thrown if measured data are unsupported by the utilities provided by this class.
    /// </summary>
    public class UnsupportedMeasDataException : Exception
    {
        //Hide ctor
        private UnsupportedMeasDataException() { }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="p_strMessage">Information about the exception.</param>
        public UnsupportedMeasDataException(string p_strMessage)
            : base(p_strMessage) { }

    }
}
