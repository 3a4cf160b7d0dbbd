namespace MIMENIX.Device.DetectorArrayCOM
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Provides infos about a detector.
    /// </summary>
    [Guid("D49A53C5-B5DF-49F5-A827-A4926C0E6672")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDetectorArrayInfoCOM
    {
        /// <summary>
        /// Gets the matrix information.
        /// </summary>
        /// <param name="p_eDataProcessedType">Type of the data processed.</param>
        /// <returns>The <see cref="MatrixCOM.IMatrixInfoCOM"/>.</returns>
        MIMENIX.Device.DetectorArrayCOM.MatrixCOM.IMatrixInfoCOM GetMatrixInfo(MIMENIX.Device.DetectorArray.MatrixDataProcessedType p_eDataProcessedType);

        /// <summary>
        /// Determines whether matrix information is available or not.
        /// </summary>
        /// <param name="p_eDataProcessedType">Type of the data processed.</param>
        /// <returns><c>True</c> if available;<c>false</c> otherwise.</returns>
        bool IsMatrixInfoAvailable(MIMENIX.Device.DetectorArray.MatrixDataProcessedType p_eDataProcessedType);

        /// <summary>
        /// Gets the detector display name.
        /// </summary>
        /// <value>
        /// The detector display name.
        /// </value>
        string DetectorDisplayName { get; }
        
        /// <summary>
        /// Gets the detector key.
        /// </summary>
        /// <value>
        /// The detector key.
        /// </value>
        MIMENIX.Device.DetectorArray.mimenixDetectorKey DetectorKey { get; }
        
        /// <summary>
        /// Gets a value indicating whether the corrections are read only.
        /// </summary>
        /// <value>
        /// <c>true</c> if [corrections are read only]; otherwise, <c>false</c>.
        /// </value>
        bool AreCorrectionsReadOnly { get; }

        /// <summary>
        /// Gets the chamber info at the provided index.
        /// </summary>
        /// <param name="p_iChamberNo">The chamber no.</param>
        /// <returns>The <see cref="ChamberCOM.IChamberInfoCOM"/> of the chamber.</returns>
        MIMENIX.Device.DetectorArrayCOM.ChamberCOM.IChamberInfoCOM GetPhysicalChamber(int p_iChamberNo);

        /// <summary>
        /// Gets the physical chambers count.
        /// </summary>
        /// <returns><see cref="int"/> physical chamber count.</returns>
        int GetPhysicalChambersCount();

        /// <summary>
        /// Gets the count of physical chambers count by given MatrixDataProcessedType.
        /// </summary>
        /// <param name="p_eDataProcessedType">Type of the data processed.</param>
        /// <returns>Count of physical chambers.</returns>
        int GetPhysicalChambersCountByMatrixDataProcessedType(
            MIMENIX.Device.DetectorArray.MatrixDataProcessedType p_eDataProcessedType);

        /// <summary>
        /// Gets the outline data.
        /// </summary>
        /// <param name="p_fScalingFactor">The scaling factor.</param>
        /// <param name="p_eDataProcessedType">Type of the data processed.</param>
        /// <returns><see cref="float"/> list with points.</returns>
        float[] GetOutlineData(float p_fScalingFactor, MIMENIX.Device.DetectorArray.MatrixDataProcessedType p_eDataProcessedType);

        /// <summary>
        /// Gets the field size outline data.
        /// </summary>
        /// <param name="p_fScalingFactor">The scaling factor.</param>
        /// <returns><see cref="float"/> list with points.</returns>
        float[] GetFieldSizeOutlineData(float p_fScalingFactor);
        
        /// <summary>
        /// Determines whether [is chamber interpolated] [the specified p_e data processed type].
        /// </summary>
        /// <param name="p_eDataProcessedType">Type of the data processed.</param>
        /// <param name="p_iRowIndex">Index of the row.</param>
        /// <param name="p_iColumnIndex">Index of the column.</param>
        /// <returns>True if the chamber at the give coordinates is interpolated</returns>
        bool IsChamberInterpolated(
         MIMENIX.Device.DetectorArray.MatrixDataProcessedType p_eDataProcessedType,
         int p_iRowIndex,
         int p_iColumnIndex);
        
        /// <summary>
        /// Gets the outline data for region.
        /// </summary>
        /// <param name="p_fScalingFactor">The scaling factor.</param>
        /// <param name="p_eDataProcessedType">Type of the data processed.</param>
        /// <param name="p_fLeft">The left.</param>
        /// <param name="p_fTop">The top.</param>
        /// <param name="p_fRight">The right.</param>
        /// <param name="p_fBottom">The bottom.</param>
        /// <returns>
        /// <see cref="float"/> list with points.
        /// </returns>
        float[] GetOutlineDataForRegion(
         float p_fScalingFactor,
         MIMENIX.Device.DetectorArray.MatrixDataProcessedType p_eDataProcessedType,
         float p_fLeft, 
         float p_fTop, 
         float p_fRight, 
            float p_fBottom);

        /// <summary>
        /// Chamber number array for given region (2D-interface support).
        /// </summary>
        /// <param name="p_eMatrixDataProcessedType">Matrix processed type.</param>
        /// <param name="p_fLeft">Left</param>
        /// <param name="p_fTop">Top</param>
        /// <param name="p_fRight">Right</param>
        /// <param name="p_fBottom">Bottom</param>
        /// <returns>Array of short to describe chamber number sequence.</returns>
        short[] ChamberNumberArrayForRegion(
         MIMENIX.Device.DetectorArray.MatrixDataProcessedType p_eMatrixDataProcessedType,
         float p_fLeft,
         float p_fTop,
         float p_fRight,
         float p_fBottom);

        /// <summary>
        /// Get No Of Physical Chambers and Interpolated chambers for given region. 
        /// </summary>
        /// <param name="p_eDataProcessedType">Data Processing type.</param>
        /// <param name="p_fLeft">Left</param>
        /// <param name="p_fTop">Top</param>
        /// <param name="p_fRight">Right</param>
        /// <param name="p_fBottom">Bottom</param>
        /// <returns>Count of chambers in a given region.</returns>
        int GetPhysicalChambersCountForRegion(
            MIMENIX.Device.DetectorArray.MatrixDataProcessedType p_eDataProcessedType,
            float p_fLeft,
         float p_fTop,
         float p_fRight,
         float p_fBottom);

        /// <summary>
        /// Get No Of Chambers Inplane for given region.
        /// </summary>
        /// <param name="p_eDataProcessedType">Data processing type</param>
        /// <param name="p_fLeft">Left</param>
        /// <param name="p_fTop">Top</param>
        /// <param name="p_fRight">Right</param>
        /// <param name="p_fBottom">Bottom</param>
        /// <returns>No of array chambers in inplane direction.</returns>
        int GetNoOfPixelsInplaneByMatrixDataProcessedTypeForRegion(
         MIMENIX.Device.DetectorArray.MatrixDataProcessedType p_eDataProcessedType,
         float p_fLeft,
         float p_fTop,
         float p_fRight,
         float p_fBottom);

        /// <summary>
        /// Get No Of Chambers Crossplane for given region.
        /// </summary>
        /// <param name="p_eDataProcessedType">Data processing type.</param>
        /// <param name="p_fLeft">Left</param>
        /// <param name="p_fTop">Top</param>
        /// <param name="p_fRight">Right</param>
        /// <param name="p_fBottom">Bottom</param>
        /// <returns>No of array chambers in crossplane direction.</returns>
        int GetNoOfPixelsCrossplaneByMatrixDataProcessedTypeForRegion(
         MIMENIX.Device.DetectorArray.MatrixDataProcessedType p_eDataProcessedType,
         float p_fLeft,
         float p_fTop,
         float p_fRight,
         float p_fBottom);

        /// <summary>
        /// Determines whether [is chamber interpolated by detector center] [the specified p_e data processed type].
        /// </summary>
        /// <param name="p_eDataProcessedType">Type of the data processed.</param>
        /// <param name="p_fDetectorCenterX">The detector center X.</param>
        /// <param name="p_fDetectorCenterY">The detector center Y.</param>
        /// <returns>True if the chamber at the give coordinates is interpolated</returns>
        bool IsChamberInterpolatedByDetectorCenter(
         MIMENIX.Device.DetectorArray.MatrixDataProcessedType p_eDataProcessedType,
         float p_fDetectorCenterX,
         float p_fDetectorCenterY);
    }
}
