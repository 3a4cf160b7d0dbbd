/*
 * Lets a scans object be read as an IStreamData. GetValues asks the scans object for its measured
 * values in chamber-number order and returns them as a float array. The same scans object, passed
 * to the constructor, is read on each call.
 */
using System;
using System.Collections.Generic;
using MIMENIX.Device.DetectorArray;
using MIMENIXScansLib59;

namespace MIMENIX.Scans.Adapter
{
    public class RawData : IStreamData
    {
        /// <summary>
        /// Set only by the public constructor and never replaced afterwards.
        /// </summary>
        private ELLETRAScans m_oScans;

        /// <summary>
        /// Being private, this constructor keeps callers from making an instance without a scans
        /// object.
        /// </summary>
        private RawData()
        {
        }

        public RawData(ELLETRAScans p_oScans)
        {
            m_oScans = p_oScans;
        }

        private float[] _GetValues()
        {
            // The out call assigns oValues, so this empty array is never what gets returned.
            object oValues = new float[] { };

            m_oScans.GetMeasValuesAccordingChamberNo(out oValues);
            // The value handed back must be a float[], or the cast throws InvalidCastException; a
            // null passes through as null.
            return ((float[])(oValues));                  
        }

        #region IStreamData Members

        /// <summary>
        /// Each call fetches the values anew from the scans object; nothing is cached here.
        /// </summary>
        public float[] GetValues()
        {
            return _GetValues();            
        }

        public MIMENIX.Device.DetectorArray.IDataInfo GetDataInfo(int p_iDataIndex)
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public int[] GetChamberNumbers()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        public mimenixDetectorKey DetectorKey
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        public mimenixDetectorMeasMode MeasMode
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        public mimenixDetectorUnit Unit
        {
            get { throw new NotImplementedException("The method or operation is not implemented."); }
        }

        public mimenixDetectorDataTypes DataType
        {
            get {throw new NotImplementedException("The method or operation is not implemented.");}
        }

        #endregion
        #region IEnumerable<float> Members

        public IEnumerator<float> GetEnumerator()
        {
            throw new NotImplementedException("The method or operation is not implemented.");
        }

        #endregion
        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
