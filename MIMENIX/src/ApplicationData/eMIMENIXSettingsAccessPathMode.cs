/*
 * Second argument of ELLETRANetworkManager.GetPath, with values 0 to 2.
 */
using System;
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    [Guid("78599204-73E0-4561-A56B-DB9AB06F5FA9")]
    public enum eMIMENIXSettingsAccessPathMode
    {
        Root = 0,
        Bundle = 1,
        Settings = 2
    }
}
