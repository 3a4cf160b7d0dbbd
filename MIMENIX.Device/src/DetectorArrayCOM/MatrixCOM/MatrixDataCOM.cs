/*
 * Exposes an IMatrixData to COM clients by forwarding each member to the wrapped object. The fixed
 * GUID and ClassInterfaceType.None mean COM callers reach it only through IMatrixDataCOM.
 */
using System;
using System.Runtime.InteropServices;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Device.DetectorArray.Matrix;
using MIMENIX.Device.DetectorArray.Profile;

namespace MIMENIX.Device.DetectorArrayCOM.MatrixCOM
{
    /// <summary>
    /// Implementation for the detector's matrix data.
    /// </summary>
    [Guid("0E4A896D-A6EB-4143-B3FC-67E583B0A88E")]
    [ClassInterface(ClassInterfaceType.None)]
    public class MatrixDataCOM : IMatrixDataCOM
    {
        private readonly IMatrixData m_oMatrixData;

        /// <summary>
        /// Being private, this stops anyone from building an instance with no wrapped matrix; the
        /// public constructor chains to it.
        /// </summary>
        private MatrixDataCOM()
            : base()
        {

        }

        /// <summary>
        /// CTor for the matrix data.
        /// </summary>
        /// <param name="p_oMatrixData"></param>
        public MatrixDataCOM(IMatrixData p_oMatrixData)
            : this()
        {
            // A null argument raises ArgumentException rather than ArgumentNullException, so every
            // forwarded member can rely on a wrapped object.
            if (p_oMatrixData == null)
            {
                throw new ArgumentException(
                    "Can not construct MatrixDataCOM object. Reference to net object is null.");
            }
            m_oMatrixData = p_oMatrixData;
        }

        #region IMatrixDataCOM Members

        public Int32 ColumnCount
        {
            get { return m_oMatrixData.ColumnCount; }
        }

        public Int32 RowCount
        {
            get { return m_oMatrixData.RowCount; }
        }

        public mimenixDetectorKey DetectorKey
        {
            get { return m_oMatrixData.DetectorKey; }
        }

        public mimenixDetectorUnit Unit
        {
            get { return m_oMatrixData.Unit; }
        }

        public mimenixDetectorDataTypes DataType
        {
            get { return m_oMatrixData.DataType; }
        }

        /// <summary>
        /// The COM-facing name MeasType maps to MeasMode on the wrapped data.
        /// </summary>
        public mimenixDetectorMeasMode MeasType
        {
            get { return m_oMatrixData.MeasMode; }
        }

        /// <summary>
        /// Typed as object, so COM clients receive the float array as a variant.
        /// </summary>
        public object GetValues()
        {
            return m_oMatrixData.GetValues();
        }

        /// <summary>
        /// Row and column are 1-based, and MatrixData counts rows from the end of the stored order.
        /// For example, with 27 rows and 27 columns, row 1, column 1 reads index (27-1)*27+1-1 =
        /// 702.
        /// </summary>
        public float GetRowColumnValue(Int32 p_iRow, Int32 p_iColumn)
        {
            return m_oMatrixData.GetRowColumnValue(p_iRow, p_iColumn);
        }

        #endregion
    }
}
