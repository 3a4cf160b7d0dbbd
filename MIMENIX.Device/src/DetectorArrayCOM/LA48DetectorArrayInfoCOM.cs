/*
 * Exposes the La48DetectorArrayInfo base class to COM under a fixed GUID. Matrix and chamber
 * queries call the base class and wrap each result in a new COM wrapper object. The chamber-count
 * query forwards the processed type to the base count method and passes its result back as is.
 */
using System;
using System.Runtime.InteropServices;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Device.DetectorArrayCOM.ChamberCOM;
using MIMENIX.Device.DetectorArrayCOM.MatrixCOM;

namespace MIMENIX.Device.DetectorArrayCOM
{
    /// <summary>
    /// ClassInterfaceType.None keeps COM from generating a class interface, so clients reach the
    /// object only through the interfaces it implements. Changing the Guid breaks clients that were
    /// registered against the old class identifier.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3E01E3DF-8115-4549-A0B3-5F905B3E8557")]
    public class La48DetectorArrayInfoCOM : La48DetectorArrayInfo, IDetectorArrayInfoCOM
    {
        /// <summary>
        /// The base. prefix is required: without it, this call would resolve to this same method
        /// and recurse endlessly. A new MatrixInfoCOM wrapper is created on every call.
        /// </summary>
        public IMatrixInfoCOM GetMatrixInfo(MatrixDataProcessedType p_eDataProcessedType)
        {
            return new MatrixInfoCOM(base.GetMatrixInfo(p_eDataProcessedType));
        }

        /// <summary>
        /// Works the same way as GetMatrixInfo: the base chamber is wrapped in a new ChamberInfoCOM
        /// each time, so repeated calls never return the same wrapper instance.
        /// </summary>
        public IChamberInfoCOM GetPhysicalChamber(int p_iChamberNo)
        {
            return new ChamberInfoCOM(base.GetPhysicalChamber(p_iChamberNo));
        }

        /// <summary>
        /// The COM-facing name differs from the base GetPhysicalChambersCount it forwards to.
        /// </summary>
        public int GetPhysicalChambersCountByMatrixDataProcessedType(MatrixDataProcessedType p_eDataProcessedType)
        {
            return base.GetPhysicalChambersCount(p_eDataProcessedType);
        }

        public float[] GetOutlineData(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType)
        {
            throw new System.NotImplementedException();
        }

        public float[] GetFieldSizeOutlineData(float p_fScalingFactor)
        {
            throw new System.NotImplementedException();
        }

        public float[] GetOutlineDataForRegion(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType, float p_fLeft, float p_fTop, float p_fRight, float p_fBottom)
        {
            throw new NotImplementedException();
        }

        public short[] ChamberNumberArrayForRegion(MatrixDataProcessedType p_eMatrixDataProcessedType, float p_fLeft, float p_fTop, float p_fRight, float p_fBottom)
        {
            throw new NotImplementedException();
        }

        public int GetPhysicalChambersCountForRegion(MatrixDataProcessedType p_eDataProcessedType, float p_fLeft, float p_fTop, float p_fRight, float p_fBottom)
        {
            throw new NotImplementedException();
        }

        public int GetNoOfPixelsInplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, float p_fLeft, float p_fTop, float p_fRight, float p_fBottom)
        {
            throw new NotImplementedException();
        }

        public int GetNoOfPixelsCrossplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, float p_fLeft, float p_fTop, float p_fRight, float p_fBottom)
        {
            throw new NotImplementedException();
        }

        public bool IsChamberInterpolatedByDetectorCenter(MatrixDataProcessedType p_eDataProcessedType, float p_fDetectorCenterX, float p_fDetectorCenterY)
        {
            throw new NotImplementedException();
        }
    }
}
