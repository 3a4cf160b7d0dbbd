/*
 * Lists radiation types for the radiotherapy interface and exposes them to COM, with the sentinels
 * Invalid (-1) and Unknown (0) ahead of PHOTON, PROTON and ION.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace MIMENIX.Dicom
{
    /// <summary>
    /// Specifies DICOM radiation type for radiation therapy interface.
    /// </summary>
    [ComVisible(true)]
    [Guid("26452F74-AAA1-4ae9-86A3-FDB8CA052D3A")]
    public enum mimenixDicomRadiationType
    {
        [Description("Invalid")]
        Invalid = -1,

        /// <summary>
        /// Zero is the enum's default value, so an unset field reads as Unknown.
        /// </summary>
        [Description("Unknown")]
        Unknown = 0,

        [Description("Radiation Type PHOTON")]
        PHOTON = 1,

        [Description("Radiation Type PROTON")]
        PROTON = 2,

        [Description("Radiation Type ION")]
        ION = 3
    };
}
