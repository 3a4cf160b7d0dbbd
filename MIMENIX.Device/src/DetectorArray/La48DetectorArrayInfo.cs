/*
 * Describes the LA48 array through IDetectorArrayInfo without holding any state: the key is fixed,
 * the display name is derived from it on each read, and corrections are reported read-only. Code
 * that works with any array should branch on IsMatrixInfoAvailable or DetectorKey before asking
 * for chambers, outlines or pixel counts. With no fields, any two instances answer identically.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using MIMENIX.Device.DetectorArray.Chamber;
using MIMENIX.Device.DetectorArray.Layouts;
using MIMENIX.Device.DetectorArray.Matrix;
using System;


namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Only the identity members work here. Chamber, outline and field-size queries throw
    /// NotImplementedException, and the matrix variant reports itself unavailable so callers can
    /// check first.
    /// </summary>
    [ComVisible(false)]
    public class La48DetectorArrayInfo : IDetectorArrayInfo
    {
        public IMatrixInfo GetMatrixInfo(MatrixDataProcessedType p_eDataProcessedType)
        {
            // The processed type is not examined, so every variant throws the same way.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Check this before GetMatrixInfo, which always throws.
        /// </summary>
        public bool IsMatrixInfoAvailable(MatrixDataProcessedType p_eDataProcessedType)
        {
            // The argument is ignored, giving false for every processed type.
            return false;
        }

        public string DetectorDisplayName
        {
            get
            {
                // Derived from DetectorKey on each read rather than stored, so it changes only if
                // the mapping in Conversion does.
                return (Conversion.GetDisplayName(DetectorKey));
            }
        }

        public mimenixDetectorKey DetectorKey
        {
            // Constant, and the only input DetectorDisplayName uses.
            get { return mimenixDetectorKey.LA48; }
        }

        /// <summary>
        /// True means callers must not edit the correction values for this array.
        /// </summary>
        public bool AreCorrectionsReadOnly
        {
            get { return true; }
        }

        public IList<IChamberInfo> GetPhysicalChambers()
        {
            // Throws with or without a processed type, and the overload below behaves the same.
            throw new System.NotImplementedException();
        }

        public IList<IChamberInfo> GetPhysicalChambers(MatrixDataProcessedType p_eDataProcessedType)
        {
            throw new System.NotImplementedException();
        }

        public IFieldSize MaxFieldSize
        {
            // The getter itself throws, so merely reading this property raises the exception.
            get { throw new System.NotImplementedException(); }
        }

        public IChamberInfo GetPhysicalChamber(int p_iChamberNo)
        {
            throw new System.NotImplementedException();
        }

        public int GetPhysicalChambersCount()
        {
            // All three count overloads throw, so a caller cannot use them to size a loop.
            throw new System.NotImplementedException();
        }

        public int GetPhysicalChambersCount(MatrixDataProcessedType p_eDataProcessedType)
        {
            throw new System.NotImplementedException();
        }

        public IList<IDetectorOutline> GetOutlineData(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType)
        {
            // Throws whatever the scaling factor, including zero or negative values, and the
            // region overload below does the same.
            throw new System.NotImplementedException();
        }

        public IList<IDetectorOutline> GetFieldSizeOutlineData(float p_fScalingFactor)
        {
            throw new System.NotImplementedException();
        }

        public bool IsChamberInterpolated(MatrixDataProcessedType p_eDataProcessedType, int p_iRowIndex, int p_iColumnIndex)
        {
            // Throws for every row and column, and the centre-coordinate overload further down
            // behaves the same.
            throw new System.NotImplementedException();
        }

        public IList<IDetectorOutline> GetOutlineData(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            throw new System.NotImplementedException();
        }

        public IList<short> ChamberNumberArrayForRegion(MatrixDataProcessedType p_eMatrixDataProcessedType, RectangleF p_oRegion)
        {
            // Throws for any region, empty or not.
            throw new System.NotImplementedException();
        }

        public int GetPhysicalChambersCount(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            throw new System.NotImplementedException();
        }

        public int GetNoOfPixelsInplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            // Neither per-region pixel count, inplane here or crossplane below, is computed.
            throw new System.NotImplementedException();
        }

        public int GetNoOfPixelsCrossplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            throw new System.NotImplementedException();
        }

        public bool IsChamberInterpolated(MatrixDataProcessedType p_eDataProcessedType, float p_fDetectorCenterX, float p_fDetectorCenterY)
        {
            throw new System.NotImplementedException();
        }
    }    
}
