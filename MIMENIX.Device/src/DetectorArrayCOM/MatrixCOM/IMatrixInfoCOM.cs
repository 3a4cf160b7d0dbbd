namespace MIMENIX.Device.DetectorArrayCOM.MatrixCOM
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interface with with the COM access to detail data of a 2D- detector.
    /// </summary>
    [Guid("24B68B18-1063-4AB0-917A-1C7634870A6D")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMatrixInfoCOM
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
        /// Gets the data processed type.
        /// </summary>
        /// <value>
        /// The data processed type.
        /// </value>
        MIMENIX.Device.DetectorArray.MatrixDataProcessedType DataProcessedType { get; }
        
        /// <summary>
        /// Gets the chamber number array.
        /// </summary>
        /// <value>
        /// The chamber number array.
        /// </value>
        short[] ChamberNumberArray { get; }
        
        /// <summary>
        /// Gets the detector key.
        /// </summary>
        /// <value>
        /// The detector key.
        /// </value>
        MIMENIX.Device.DetectorArray.mimenixDetectorKey DetectorKey { get; }
    }
}
