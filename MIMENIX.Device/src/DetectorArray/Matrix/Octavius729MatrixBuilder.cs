using System;
using System.Collections.Generic;

namespace MIMENIX.Device.DetectorArray.Matrix
{
    /// <summary>
    /// Specific matrix builder for Octavius 729.
    /// </summary>
    class Octavius729MatrixBuilder : MatrixBuilder
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Octavius729MatrixBuilder"/> class.
        /// </summary>
        /// <param name="p_oData">Source of data.</param>
        /// <param name="p_eDoseType">Data type identifier.</param>
        public Octavius729MatrixBuilder(IDataSource p_oData, mimenixDetectorDataTypes p_eDoseType)
            : base(p_oData, p_eDoseType)
        {
        }

        /// <summary>
        /// Rotates matrix to proper position. Rotated 90 degrees CCW.
        /// </summary>
        private IList<float> Rotate()
        {
            // Readings for the configured dose type are turned a quarter turn counter-clockwise
            // into display orientation.
            return RotateCounterClockwise(DataSource.GetInternalValues(DataType));
        }

        /// <summary>
        /// Processes matrix.
        /// </summary>
        protected override IList<float> Process(MatrixInterpolation p_oInterpolationType)
        {
            switch (p_oInterpolationType)
            {
                case MatrixInterpolation.None:
                    return Rotate();

                default:
                    // Any mode but None, including values not named in the enum, ends here, so
                    // this builder never produces an interpolated matrix.
                    throw new ArgumentException("The interpolation type is not supported.");
            }
        }
    }
}
