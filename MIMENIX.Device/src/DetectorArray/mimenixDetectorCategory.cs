namespace MIMENIX.Device.DetectorArray
{
    using System;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Detector categories for sorting and enclosing concering the UI
    /// </summary>
    [Flags]
    [Guid("2A1836A9-EB22-4BC1-A625-3B787AF806D8")]
    public enum mimenixDetectorCategory
    {
        /// <summary>
        /// Default category - only for internal use
        /// </summary>
        None = 0,

        /// <summary>
        /// To match all categories
        /// </summary>
        All = 1,

        /// <summary>
        /// One dimensional detectors
        /// </summary>
        OneDim = 2,

        /// <summary>
        /// 2-dimensional detectors with regular structure
        /// </summary>
        TwoDim = 4,

        /// <summary>
        /// 2-dimensional detectors in star shape
        /// </summary>
        TwoDimStar = 8,

        /// <summary>
        /// 2-dimensional detectors with irregular structure
        /// </summary>
        TwoDimIrregular = 16
    }
}
