/*
 * Exception carrying a message only; its parameterless constructor is private.
 */
using System;

namespace MIMENIX.Scans.Adapter
{
    public class InterpolatedDataException : Exception
    {
        private InterpolatedDataException()
        {
        }

        public InterpolatedDataException(string p_strMessage)
            : base(p_strMessage)
        {
        }
    }
}
