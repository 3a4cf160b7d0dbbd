/*
 * Exposes an IMatrixInfo to COM by wrapping it and forwarding each property read to it, so the
 * values always reflect the wrapped object. The only conversion is the chamber number list, which
 * each read copies into a new array for COM callers.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using MIMENIX.Device.DetectorArray;
using MIMENIX.Device.DetectorArray.Matrix;

namespace MIMENIX.Device.DetectorArrayCOM.MatrixCOM {
     /// <summary>
    /// The matrix structure is the reference point for all detector measuring planes (e.g. reference, measure) - and the arrangement of all chambers within the array.
    /// Information about matrix structure which is an innate part of each detector-type.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("7AB35D69-9094-46C4-B15B-1E15AFF00412")]
    public class MatrixInfoCOM : IMatrixInfoCOM {

        /// <summary>
        /// Set once by the public constructor and read by every getter without a null check.
        /// </summary>
        private readonly IMatrixInfo m_oMatrixInfo;

        /// <summary>
        /// Private, so outside code must use the wrapping constructor and supply an IMatrixInfo.
        /// </summary>
        private MatrixInfoCOM() {
        }

        public MatrixInfoCOM(IMatrixInfo p_oMatrixInfo) {

            // A null argument throws ArgumentException here, which lets the getters below
            // dereference the field directly.
            if (p_oMatrixInfo == null) {
                throw new ArgumentException("Can not contstruct a MatrixInfoCOM- object. Reference to net- object is null.");
            }
            m_oMatrixInfo = p_oMatrixInfo;
        }

        public float TopLeftHandCornerY {
            get {
                return m_oMatrixInfo.TopLeftHandCornerY;
            }
        }

        public float TopLeftHandCornerX {
            get {
                return m_oMatrixInfo.TopLeftHandCornerX;
            }
        }

        public float ResolutionInplane {
            get {
                return m_oMatrixInfo.ResolutionInplane;
            }
        }

        public float ResolutionCrossplane {
            get {
                return m_oMatrixInfo.ResolutionCrossplane;
            }
        }

        public int NumberOfChambersInplane {
            get {
                return m_oMatrixInfo.NumberOfChambersInplane;
            }
        }

        public int NumberOfChambersCrossplane {
            get {
                return m_oMatrixInfo.NumberOfChambersCrossplane;
            }
        }

        public MatrixDataProcessedType DataProcessedType {
            get {
                return m_oMatrixInfo.DataProcessedType;
            }
        }

        public short[] ChamberNumberArray {
            get {
                short[] i_aChamberNumberCOM;
                // ToArray allocates a fresh copy on each read, so a COM caller changing the
                // returned array does not change the wrapped list.
                i_aChamberNumberCOM = m_oMatrixInfo.ChamberNumberArray.ToArray();
                return i_aChamberNumberCOM;
            }
        }
        
        public MIMENIX.Device.DetectorArray.mimenixDetectorKey DetectorKey {
            get { return m_oMatrixInfo.DetectorKey; }
        }
    }
}
