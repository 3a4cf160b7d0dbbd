/*
 * Outcomes of a settings-existence check; Success is 0, NotExist 1, WriteProtected 2.
 */
using System;
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    [Guid("634AFED9-6C8C-4158-AE4A-2270C8AD81BF")]
    public enum eMIMENIXCheckSettingsExistResult
    {
        Success = 0,
        NotExist,
        WriteProtected
    }
}
