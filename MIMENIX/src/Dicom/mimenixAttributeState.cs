using System;

namespace MIMENIX.Dicom
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Specifies the type of dicom attribute.
    /// </summary>
    [ComVisible(true)]
    [Guid("67ACDD61-8C59-47dc-AB73-DCB3A8C6B9CA")]
    public enum mimenixAttributeState
    {
        /// <summary>
        /// Invalid DICOM attribute state.
        /// </summary>
        Invalid = -10000,

        /// <summary>
        /// Unknown DICOM attribute state.
        /// </summary>
        Unknown = -10001,

        /// <summary>
        /// DICOM attribute state Missing.
        /// </summary>
        Missing = -10002,
    }
}
