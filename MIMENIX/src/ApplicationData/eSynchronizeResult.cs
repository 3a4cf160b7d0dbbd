/*
 * Synchronization outcomes; only Success is 0, and the others count up to DirectoryAccessError at
 * 3.
 */
using System;
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    [Guid("EE4DB476-A83E-44E2-A774-54B6EEC8EE53")]
    public enum eSynchronizeResult
    {
        Success = 0,
        GeneralError,
        RestartApp,
        DirectoryAccessError
    }
}
