/*
 * Undetermined is -1, so the zero default of an unset field is CommitImmediately, not
 * Undetermined.
 */
using System;
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    [Guid("6B50ACB7-C126-48C8-B330-9D2FA6B6FF29")]
    public enum eTransactionMode
    {
        Undetermined = -1,
        CommitImmediately = 0,
        DelayCommit = 1
    }
}
