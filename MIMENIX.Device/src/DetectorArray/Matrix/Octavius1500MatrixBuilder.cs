using System.Collections.Generic;

namespace MIMENIX.Device.DetectorArray.Matrix
{
    /// <summary>
    /// Puts the 1405 chamber values of an OCTAVIUS Detector 1500 onto its 53 x 53 chessboard grid (row by row, row 0
    /// at the target side); the gaps are NaN or, with interpolation, the mean of their neighbouring chambers.
    /// </summary>
    class Octavius1500MatrixBuilder : MatrixBuilder
    {
        public Octavius1500MatrixBuilder(IDataSource p_oData, mimenixDetectorDataTypes p_eDoseType)
            : base(p_oData, p_eDoseType)
        {
        }

        protected override IList<float> Process(MatrixInterpolation p_oInterpolationType)
        {
            return Octavius1000MatrixBuilder.Expand(DataSource.GetInternalValues(DataType), Octavius1500DetectorArrayInfo.msro_sChamberNumberArrayExpanded,
                                                    Octavius1500DetectorArrayInfo.COUNTOFROWS, p_oInterpolationType);
        }
    }
}
