namespace MIMENIX.Device.DetectorArray.Matrix
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Interface to get the details about a detector
    /// </summary>
    [ComVisible(false)]
    public interface IMatrixInfo
    {
        /// <summary>
        /// Gets the Y co-ordinates of the top left corner of Detector.
        /// </summary>
        /// <value>
        /// The TopLeftHandCornerY value.
        /// </value>
        float TopLeftHandCornerY { get; }

        /// <summary>
        /// Gets the X co-ordinates of the top left corner of Detector.
        /// </summary>
        /// <value>
        /// The TopLeftHandCornerX value.
        /// </value>
        float TopLeftHandCornerX { get; }

        /// <summary>
        /// Gets the in plane resolution of the detector.
        /// </summary>
        /// <value>
        /// The in plane resolution.
        /// </value>
        float ResolutionInplane { get; }

        /// <summary>
        /// Gets the Cross plane resolution of the detector.
        /// </summary>
        /// <value>
        /// The Cross plane resolution.
        /// </value>
        float ResolutionCrossplane { get; }

        /// <summary>
        /// Gets the number of chambers in the inplane direction.
        /// </summary>
        /// <value>
        /// The number of chambers in the inplane direction.
        /// </value>
        int NumberOfChambersInplane { get; }

        /// <summary>
        /// Gets the number of chambers in the crossplane direction.
        /// </summary>
        /// <value>
        /// The number of chambers in the crossplane direction.
        /// </value>
        int NumberOfChambersCrossplane { get; }

        /// <summary>
        /// Gets the regular chamber info.
        /// Does not include irregular detector types (star).
        /// </summary>
        /// <value>
        /// The regular chamber info.
        /// </value>
        MIMENIX.Device.DetectorArray.Chamber.IRegularChamberInfo ChamberInfo { get; }

        /// <summary>
        /// Gets the data processed type.
        /// </summary>
        /// <value>
        /// The data processed type.
        /// </value>
        MatrixDataProcessedType DataProcessedType { get; }

        /// <summary>
        /// Gets the chamber number array.
        /// </summary>
        /// <value>
        /// The chamber number array.
        /// </value>
        IList<short> ChamberNumberArray { get; }

        /// <summary>
        /// Gets the detector key.
        /// </summary>
        /// <value>
        /// The detector key.
        /// </value>
        mimenixDetectorKey DetectorKey { get; }
    }
}
