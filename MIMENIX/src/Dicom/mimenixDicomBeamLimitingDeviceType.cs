using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace MIMENIX.Dicom
{
    /// <summary>
    /// Specifies DICOM beam limiting device type for radiation therapy interface.
    /// </summary>
    [ComVisible(true)]
    [Guid("E2ADA112-E628-430c-808D-6D5148A4262B")]
    public enum mimenixDicomBeamLimitingDeviceType
    {
        /// <summary>
        /// The Description text is the term written out for each value; keep it identical to the
        /// member name when renaming.
        /// </summary>
        [Description("X")]
        X = 0,

        [Description("Y")]
        Y = 1,

        [Description("ASYMX")]
        ASYMX = 2,

        [Description("ASYMY")]
        ASYMY = 3,

        /// <summary>
        /// The values 0 to 5 are fixed because the enum is COM-visible; reordering would change
        /// what COM clients receive.
        /// </summary>
        [Description("MLCX")]
        MLCX = 4,

        [Description("MLCY")]
        MLCY = 5
    };
}
