/*
 * Enumerates DICOM archive kinds for COM clients, with Invalid (-1) and Unknown (0) as sentinels.
 */
using System.Runtime.InteropServices;
using MIMENIX.Attributes;

namespace MIMENIX.Dicom
{
    /// <summary>
    /// Specifies DICOM archive types.
    /// </summary>
    [ComVisible(true)]
    [Guid("876838C9-691D-444d-B85B-9BFD4BF336B0")]
    public enum mimenixArchiveType
    {
        Invalid = -1,

        Unknown = 0,

        DicomDir = 1,

        Query = 2,

        Store = 4,

        /// <summary>
        /// Has its own bit, 8, rather than Query | Store (2 | 4 = 6).
        /// </summary>
        QueryNStore = 8
    };
}
