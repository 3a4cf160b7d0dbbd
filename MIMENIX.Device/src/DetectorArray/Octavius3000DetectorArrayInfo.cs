/*
 * Answers geometry queries for a fully populated 53 x 53 chamber grid. Chamber positions are
 * computed on demand from the chamber number. Matrix queries wrap one of two static number arrays
 * in an Octavius1500MatrixInfo: the full sequence for Expanded and Filled, and every second row
 * and column for ThinedOut. Chamber lists, outlines and region counts all derive from
 * GetMatrixInfo, so an unsupported processing type makes them throw. Region work is handed to
 * OutlineData and DetectorArrayInfoHelper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using MIMENIX.Device.DetectorArray.Chamber;
using MIMENIX.Device.DetectorArray.Matrix;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// OCTAVIUS Detector 3000: the 53 x 53 grid of the OCTAVIUS 1500 with a chamber at every position (2809 chambers,
    /// 5 mm apart, 260 mm field), numbered row by row from the top left corner; no position is interpolated.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Octavius3000DetectorArrayInfo : IDetectorArrayInfo
    {
        public const int COUNTOFROWS = 53;
        public const int COUNTOFCOLUMNS = 53;
        public const int COUNTOFCHAMBERS = COUNTOFROWS * COUNTOFCOLUMNS;
        public const float RESOLUTIONCROSSPLANE = 5.0f;
        public const float RESOLUTIONINPLANE = 5.0f;
        public const float CHAMBERDIMENSION = 5.0f;
        /// <summary>
        /// Centre-to-centre span: columns 0 to 52 at 5 mm cover 52 * 5 = 260 mm, from -130 to +130.
        /// </summary>
        public const float MAXFIELDSIZE = 260.0f;

        private static readonly short[] msro_sChamberNumberArray = Enumerable.Range(1, COUNTOFCHAMBERS).Select(i => (short)i).ToArray();
        /// <summary>
        /// Keeps positions whose row and column are both even, giving 27 * 27 = 729 chambers:
        /// numbers 1, 3, ... 53, then 107 for row 2.
        /// </summary>
        private static readonly short[] msro_sChamberNumberArrayThinedOut =
            Enumerable.Range(0, COUNTOFCHAMBERS).Where(i => i / COUNTOFCOLUMNS % 2 == 0 && i % COUNTOFCOLUMNS % 2 == 0).Select(i => (short)(i + 1)).ToArray();

        public Octavius3000DetectorArrayInfo()
        {
            MaxFieldSize = new FieldSize(MAXFIELDSIZE);
        }

        public IFieldSize MaxFieldSize { get; private set; }

        public string DetectorDisplayName
        {
            get { return Conversion.GetDisplayName(DetectorKey); }
        }

        public mimenixDetectorKey DetectorKey
        {
            get { return mimenixDetectorKey.Octavius_3000; }
        }

        public bool AreCorrectionsReadOnly
        {
            get { return false; }
        }

        public IMatrixInfo GetMatrixInfo(MatrixDataProcessedType p_eDataProcessedType)
        {
            if (!IsMatrixInfoAvailable(p_eDataProcessedType))
            {
                throw new Exception(string.Format("Can not get matrix info object. Type of processing {0} is not supported.", p_eDataProcessedType));
            }
            // Creates a new matrix info object on each call. Expanded and Filled share the same
            // full numbering.
            return new Octavius1500MatrixInfo(DetectorKey, p_eDataProcessedType,
                p_eDataProcessedType == MatrixDataProcessedType.ThinedOut ? msro_sChamberNumberArrayThinedOut : msro_sChamberNumberArray);
        }

        public bool IsMatrixInfoAvailable(MatrixDataProcessedType p_eDataProcessedType)
        {
            return p_eDataProcessedType == MatrixDataProcessedType.Expanded || p_eDataProcessedType == MatrixDataProcessedType.Filled
                || p_eDataProcessedType == MatrixDataProcessedType.ThinedOut;
        }

        public int GetPhysicalChambersCount()
        {
            return COUNTOFCHAMBERS;
        }

        public int GetPhysicalChambersCount(MatrixDataProcessedType p_eDataProcessedType)
        {
            // Returns 2809 for Expanded or Filled and 729 for ThinedOut, and throws for other
            // types.
            return GetMatrixInfo(p_eDataProcessedType).ChamberNumberArray.Count;
        }

        public IList<IChamberInfo> GetPhysicalChambers()
        {
            return GetPhysicalChambers(MatrixDataProcessedType.Expanded);
        }

        public IList<IChamberInfo> GetPhysicalChambers(MatrixDataProcessedType p_eDataProcessedType)
        {
            // Builds a new chamber object for each number on every call.
            return GetMatrixInfo(p_eDataProcessedType).ChamberNumberArray.Select(n => GetPhysicalChamber(n)).ToArray();
        }

        public IChamberInfo GetPhysicalChamber(int p_iChamberNo)
        {
            // Numbers outside 1..2809 give null, which OutlineData skips.
            if (p_iChamberNo < 1 || p_iChamberNo > COUNTOFCHAMBERS)
            {
                return null;
            }
            // Chamber 54 is row 1, column 0, so its centre is at x = -130 mm and y = 130 - 5 = 125
            // mm; y shrinks downwards from the top row.
            int iRow = (p_iChamberNo - 1) / COUNTOFCOLUMNS, iCol = (p_iChamberNo - 1) % COUNTOFCOLUMNS;
            return new ChamberInfo(CHAMBERDIMENSION, CHAMBERDIMENSION, -MAXFIELDSIZE / 2f + iCol * RESOLUTIONCROSSPLANE,
                                   MAXFIELDSIZE / 2f - iRow * RESOLUTIONINPLANE, p_iChamberNo, false);
        }

        public IList<IDetectorOutline> GetOutlineData(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType)
        {
            IList<IDetectorOutline> lstOutlines;
            OutlineData.GetOutlineData(DetectorKey, GetPhysicalChambers(p_eDataProcessedType), p_fScalingFactor, out lstOutlines);
            return lstOutlines;
        }

        public IList<IDetectorOutline> GetFieldSizeOutlineData(float p_fScalingFactor)
        {
            IList<IDetectorOutline> lstOutlines;
            OutlineData.GetFieldSizeOutlineData(DetectorKey, p_fScalingFactor, out lstOutlines);
            return lstOutlines;
        }

        public bool IsChamberInterpolated(MatrixDataProcessedType p_eDataProcessedType, int p_iRowIndex, int p_iColumnIndex)
        {
            IMatrixInfo oMatrixInfo = GetMatrixInfo(p_eDataProcessedType);
            // The index is row-major over the matrix width. A negative number marks an
            // interpolated position, and both number arrays here hold only positive values.
            return oMatrixInfo.ChamberNumberArray[p_iColumnIndex + p_iRowIndex * oMatrixInfo.NumberOfChambersCrossplane] < 0;
        }

        public IList<IDetectorOutline> GetOutlineData(float p_fScalingFactor, MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            IList<IDetectorOutline> lstOutlines = GetOutlineData(p_fScalingFactor, p_eDataProcessedType);
            // An empty region returns every outline instead of none.
            return p_oRegion.IsEmpty ? lstOutlines : OutlineData.GetOutlineDataInRegion(lstOutlines, p_oRegion);
        }

        public IList<short> ChamberNumberArrayForRegion(MatrixDataProcessedType p_eMatrixDataProcessedType, RectangleF p_oRegion)
        {
            // Filters the chamber positions against the matrix number array of the same processing
            // type.
            return DetectorArrayInfoHelper.ChamberNumberArrayForRegion(GetPhysicalChambers(p_eMatrixDataProcessedType), GetMatrixInfo(p_eMatrixDataProcessedType).ChamberNumberArray, p_oRegion);
        }

        public int GetPhysicalChambersCount(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            // Counts at scale 1, so the region is in mm; an empty region counts 0.
            return p_oRegion.IsEmpty ? 0 : OutlineData.GetOutlineDataInRegion(GetOutlineData(1f, p_eDataProcessedType), p_oRegion).Count;
        }

        public int GetNoOfPixelsInplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            // The processing type argument is not used here. Pixels are counted from the Filled
            // chambers over the full 53 x 53 grid.
            return DetectorArrayInfoHelper.NoOfChambersInplaneForRegion(Conversion.GetDesignType(DetectorKey), GetPhysicalChambers(MatrixDataProcessedType.Filled), p_oRegion, COUNTOFROWS, COUNTOFCOLUMNS);
        }

        public int GetNoOfPixelsCrossplaneByMatrixDataProcessedTypeForRegion(MatrixDataProcessedType p_eDataProcessedType, RectangleF p_oRegion)
        {
            return DetectorArrayInfoHelper.NoOfChambersCrossplaneForRegion(Conversion.GetDesignType(DetectorKey), GetPhysicalChambers(MatrixDataProcessedType.Filled), p_oRegion, COUNTOFROWS, COUNTOFCOLUMNS);
        }

        public bool IsChamberInterpolated(MatrixDataProcessedType p_eDataProcessedType, float p_fDetectorCenterX, float p_fDetectorCenterY)
        {
            IMatrixInfo oMatrixInfo = GetMatrixInfo(p_eDataProcessedType);
            int iColumn, iRow;
            // Throws when the helper cannot map the centre to a column and row of the matrix.
            if (!DetectorArrayInfoHelper.GetColNRowByDetectorCenter(oMatrixInfo, p_fDetectorCenterX, p_fDetectorCenterY, out iColumn, out iRow))
            {
                throw new Exception(string.Format("Unable to locate detector center {0} mm / {1} mm on selected detector array.", p_fDetectorCenterX, p_fDetectorCenterY));
            }
            return oMatrixInfo.ChamberNumberArray[iColumn + iRow * oMatrixInfo.NumberOfChambersCrossplane] < 0;
        }
    }
}
