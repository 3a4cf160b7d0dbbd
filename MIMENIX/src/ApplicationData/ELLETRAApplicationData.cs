/*
 * Declares a COM interface that returns an application's name, bundle name and data folders from
 * its path, plus one data path query that takes no argument.
 */
using System;
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("375A46F2-5715-4A74-89A9-2E9248F1CEAC")]
    public interface ELLETRAApplicationData
    {
        string GetApplicationName(string p_strAppPath);
        string GetBundleName(string p_strAppPath);
        string GetBundleDataPath(string p_strAppPath);
        string GetApplicationDataPath(string p_strAppPath);
        string GetGeneralDataPath();
        string GetProgramInstallationPath(string p_strAppPath);
    }
}
