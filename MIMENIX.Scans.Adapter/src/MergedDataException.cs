/*
 * Message-only exception; the private parameterless constructor forces every caller to give a
 * message.
 */
using System;

namespace MIMENIX.Scans.Adapter
{
    public class MergedDataException : Exception
    {
        private MergedDataException()
        {
        }

        public MergedDataException(string p_strMessage)
            : base(p_strMessage)
        {
        }
    }
}
