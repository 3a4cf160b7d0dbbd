/*
 * Values of ELLETRANetworkManager.AccessMode; Local is 0, so it is the default of an unset field.
 */
using System;
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    [Guid("73BC7E4B-1054-4A38-BCAF-6403A8EBDE8B")]
    public enum eMIMENIXSettingsAccessMode
    {
        Local                   = 0,
        GlobalReadOnly          = 1,
        GlobalReadWrite         = 2
    }
}
