using System;
using System.Collections.Generic;
using System.Linq;

namespace MIMENIX.Device.DetectorArray.Matrix
{
    /// <summary>
    /// Puts the 977 chamber values of an OCTAVIUS Detector 1000 onto its 45 x 45 grid (row by row, row 0 at the target
    /// side). Positions without a chamber are NaN, or with interpolation the mean of their direct neighbours
    /// (of the diagonal ones where no direct neighbour is a chamber).
    /// </summary>
    class Octavius1000MatrixBuilder : MatrixBuilder
    {
        public Octavius1000MatrixBuilder(IDataSource p_oData, mimenixDetectorDataTypes p_eDoseType)
            : base(p_oData, p_eDoseType)
        {
        }

        protected override IList<float> Process(MatrixInterpolation p_oInterpolationType)
        {
            return Expand(DataSource.GetInternalValues(DataType), Octavius1000DetectorArrayInfo.msro_sChamberNumberArrayExpanded,
                          Octavius1000DetectorArrayInfo.COUNTOFROWS, p_oInterpolationType);
        }

        internal static IList<float> Expand(IList<float> p_oValues, short[] p_sChamberNumbers, int p_iCount, MatrixInterpolation p_oInterpolationType)
        {
            if (p_oValues.Count < p_sChamberNumbers.Max())
            {
                throw new ArgumentException(string.Format("{0} chamber values expected, {1} given.", p_sChamberNumbers.Max(), p_oValues.Count));
            }
            float[] arrResult = p_sChamberNumbers.Select(n => n > 0 ? p_oValues[n - 1] : float.NaN).ToArray();
            if (p_oInterpolationType == MatrixInterpolation.None)
            {
                return arrResult;
            }
            float[] arrInterpolated = (float[])arrResult.Clone();
            for (int i = 0; i < arrResult.Length; i++)
            {
                if (p_sChamberNumbers[i] > 0)
                {
                    continue;
                }
                int iRow = i / p_iCount, iCol = i % p_iCount;
                float fMean = Mean(arrResult, p_sChamberNumbers, p_iCount, iRow, iCol, new[] { -1, 0, 1, 0, 0, -1, 0, 1 });
                arrInterpolated[i] = float.IsNaN(fMean) ? Mean(arrResult, p_sChamberNumbers, p_iCount, iRow, iCol, new[] { -1, -1, -1, 1, 1, -1, 1, 1 }) : fMean;
            }
            return arrInterpolated;
        }

        // mean of the chamber values at the given (row, column) steps from the position, NaN if there is none
        private static float Mean(float[] p_fValues, short[] p_sChamberNumbers, int p_iCount, int p_iRow, int p_iCol, int[] p_iSteps)
        {
            float fSum = 0f;
            int iFound = 0;
            for (int s = 0; s < p_iSteps.Length; s += 2)
            {
                int iRow = p_iRow + p_iSteps[s], iCol = p_iCol + p_iSteps[s + 1];
                if (iRow >= 0 && iRow < p_iCount && iCol >= 0 && iCol < p_iCount && p_sChamberNumbers[iRow * p_iCount + iCol] > 0)
                {
                    fSum += p_fValues[iRow * p_iCount + iCol];
                    iFound++;
                }
            }
            return iFound > 0 ? fSum / iFound : float.NaN;
        }
    }
}
