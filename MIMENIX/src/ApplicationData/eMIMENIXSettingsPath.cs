/*
 * First argument of GetPath; implicit values make Work 0, Local 1, Global 2.
 */
using System;
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    [Guid("135DBA79-241F-4CEA-A66B-1E543F691592")]
    public enum eMIMENIXSettingsPath
    {
        Work = 0,
        Local,
        Global
    }
}
