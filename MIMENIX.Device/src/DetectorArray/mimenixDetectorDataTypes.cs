namespace MIMENIX.Device.DetectorArray
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// enum Flags with available Dosetypes
    /// </summary>
    [Flags]
    [Guid("975D1C94-C549-4336-9359-D956189136F6")]
    public enum mimenixDetectorDataTypes
    {
        /// <summary>
        /// Invalid dose type
        /// </summary>
        None = 0,

        /// <summary>
        /// Dose rate 
        /// </summary>
        Doserate = 1,

        /// <summary>
        /// Dose
        /// </summary>
        Dose = 2,

        /// <summary>
        /// Dose per interval.
        /// </summary>
        DosePerInterval = 4,

        /// <summary>
        /// Raw detector signal as voltage.
        /// </summary>
        Voltage = 8,

        /// <summary>
        /// Raw detector signal as charge.
        /// </summary>
        Charge = 16
    }
}
