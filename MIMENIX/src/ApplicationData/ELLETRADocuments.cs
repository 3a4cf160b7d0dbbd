/*
 * Declares a COM interface returning document folder paths: one general path, plus bundle and
 * sample paths per application path.
 */
using System;
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("B6A3B450-C104-4678-9CA6-A9309F6DA81F")]
    public interface ELLETRADocuments
    {
        string GetGeneralDocPath();
        string GetBundleDocPath(string p_strAppPath);
        string GetApplicationSamplePath(string p_strAppPath);
    }
}
