/*
 * Hidden from COM and carrying no Guid; the implicit values count up from 0, so saError_Serialize
 * is 5.
 */
using System.Runtime.InteropServices;

namespace MIMENIX.ApplicationData
{
    [ComVisible(false)]
    public enum eMIMENIXSettingsAccessError
    {
        saError_none = 0,
        saError_Unknown,
        saError_ObjectIsNothing,
        saError_SetPathParent,
        saError_RemoveNameNSettings,
        saError_Serialize
    }
}
