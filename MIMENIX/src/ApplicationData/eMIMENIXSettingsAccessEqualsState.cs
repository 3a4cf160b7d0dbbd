/*
 * Flags enum with power-of-two values so states combine bitwise; for example Global | Local is 6,
 * and None (0) means no bit is set.
 */
using System;
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    [Guid("654125C8-3708-41A3-B83F-7D3E8F29EFB6")]
    [Flags]
    public enum eMIMENIXSettingsAccessEqualsState
    {
        None            = 0,
        ModeNext        = 1,
        Global          = 2,
        Local           = 4,
        ModeCurrent     = 8,
        NextGlobal      = 16
    }
}
