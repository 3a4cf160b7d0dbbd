/*
 * Declares the geometry queries that a detector array description answers: the matrix layout per
 * MatrixDataProcessedType, the physical chambers and their count, chamber and field outlines
 * scaled by a factor, and region variants that take a RectangleF. The matrix members only have
 * meaning where IsMatrixInfoAvailable is true. The STARCHECK implementation throws
 * NotSupportedException from them, while OCTAVIUS 3000 throws only for processing types it does
 * not support.
 */
namespace MIMENIX.Device.DetectorArray
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using MIMENIX.Device.DetectorArray.Chamber;
    using MIMENIX.Device.DetectorArray.Matrix;

    /// <summary>
    /// Geometry of a detector array: chambers, matrices and outlines (implemented by the *DetectorArrayInfo classes).
    /// </summary>
    [ComVisible(false)]
    public interface IDetectorArrayInfo
    {
        IMatrixInfo GetMatrixInfo(MatrixDataProcessedType p_eDataProcessedType);

        bool IsMatrixInfoAvailable(MatrixDataProcessedType p_eDataProcessedType);

        string DetectorDisplayName { get; }

        mimenixDetectorKey DetectorKey { get; }

        bool AreCorrectionsReadOnly { get; }

        IFieldSize MaxFieldSize { get; }

        IList<IChamberInfo> GetPhysicalChambers();

        IList<IChamberInfo> GetPhysicalChambers(MatrixDataProcessedType p_eDataProcessedType);

        IChamberInfo GetPhysicalChamber(int p_iChamberNo);

        int GetPhysicalChambersCount();

        int GetPhysicalChambersCount(MatrixDataProcessedType p_eDataProcessedType);

        IList<IDetectorOutline> GetOutlineData(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType);

        IList<IDetectorOutline> GetFieldSizeOutlineData(float p_fScalingFactor);

        /// <summary>
        /// In the implementations shown, a position counts as interpolated when its entry in the
        /// matrix chamber number array is negative.
        /// </summary>
        bool IsChamberInterpolated(MatrixDataProcessedType p_eDataProcessedType, int p_iRowIndex, int p_iColumnIndex);

        /// <summary>
        /// The implementations shown return every outline when the region is empty.
        /// </summary>
        IList<IDetectorOutline> GetOutlineData(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion);

        IList<short> ChamberNumberArrayForRegion(MatrixDataProcessedType p_eMatrixDataProcessedType, RectangleF p_oRegion);

        /// <summary>
        /// The implementations shown return 0 for an empty region rather than the full count.
        /// </summary>
        int GetPhysicalChambersCount(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion);

        int GetNoOfPixelsInplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion);

        int GetNoOfPixelsCrossplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion);

        bool IsChamberInterpolated(MatrixDataProcessedType p_eDataProcessedType, float p_fDetectorCenterX, float p_fDetectorCenterY);
    }
}
