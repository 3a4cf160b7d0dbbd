using System;
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    /// <summary>
    /// The values follow the Windows registry value type codes, so they must not be renumbered;
    /// callers may pass them straight through to registry calls.
    /// </summary>
    [Guid("DCE4955B-C066-4924-8E1D-C499DEF91B18")]
    public enum ERegistryValueTypes2
    {
        REG_NONE = 0, // No value type
        REG_SZ = 1, // Unicode nul terminated string
        REG_EXPAND_SZ = 2, // Unicode nul terminated string
        // (with environment variable references)
        REG_BINARY = 3, // Free form binary
        REG_DWORD = 4, // 32-bit number
        /// <summary>
        /// Shares the value 4 with REG_DWORD, so converting 4 back to a name can yield either
        /// member.
        /// </summary>
        REG_DWORD_LITTLE_ENDIAN = 4, // 32-bit number (same as REG_DWORD)
        REG_DWORD_BIG_ENDIAN = 5,// 32-bit number
        REG_LINK = 6,// Symbolic Link (unicode)
        REG_MULTI_SZ = 7,// Multiple Unicode strings
        REG_RESOURCE_LIST = 8,// Resource list in the resource map
        REG_FULL_RESOURCE_DESCRIPTOR = 9, // Resource list in the hardware description
        REG_RESOURCE_REQUIREMENTS_LIST = 10

    }
}
