/*
 * Adapts a .NET detector array data object for COM clients. The constructor stores the wrapped
 * object, and each GetMatrixData call fetches the current matrix from it and wraps that in a new
 * MatrixDataCOM.
 */
using System;
using System.Runtime.InteropServices;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Device.DetectorArrayCOM.MatrixCOM;

namespace MIMENIX.Device.DetectorArrayCOM
{
    /// <summary>
    /// COM-facing wrapper of detector array data; the matrix is handed out as MatrixDataCOM.
    /// </summary>
    [Guid("5B0C2A8E-4F1D-4C77-9E2A-0D3B6C8E1F42")]
    [ClassInterface(ClassInterfaceType.None)]
    public class DetectorArrayDataCOM : IDetectorArrayDataCOM
    {
        private readonly IDetectorArrayData m_oDetectorArrayData;

        public DetectorArrayDataCOM(IDetectorArrayData p_oDetectorArrayData)
        {
            // A null object is refused here, and the readonly field is set nowhere else, so
            // GetMatrixData needs no check of its own.
            if (p_oDetectorArrayData == null)
            {
                throw new ArgumentException("Can not construct DetectorArrayDataCOM object. Reference to net object is null.");
            }
            m_oDetectorArrayData = p_oDetectorArrayData;
        }

        public IMatrixDataCOM GetMatrixData()
        {
            return new MatrixDataCOM(m_oDetectorArrayData.GetMatrixData());
        }
    }
}
