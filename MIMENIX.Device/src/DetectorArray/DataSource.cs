/*
 * Wraps a new set of chamber values in the metadata of an existing data source. The constructor
 * reads the layout, detector key, measurement mode and preset, interval time, timestamp,
 * deactivated chambers, data subset and LA48 orientation from the given source once. The getters
 * then return what was captured at that moment.
 */
using System;
using System.Collections.Generic;
using MIMENIX.Device.DetectorArray.Layouts;
using System.Runtime.InteropServices;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Defines a basic data source which returns given chamber values
    /// </summary>
    [ComVisible(false)]
    internal class DataSource : IDataSource
    {
        /// <summary>
        /// The one value set this instance holds, handed out whatever dose type is asked for.
        /// </summary>
        readonly ChamberValues<float> m_oChamberValues;

        /// <summary>
        /// p_oSource must be non-null because its properties are read at once; p_oNewValues is
        /// stored as given, with no check of its count against the layout.
        /// </summary>
        public DataSource(IDataSource p_oSource, ChamberValues<float> p_oNewValues)
        {
            m_oChamberValues = p_oNewValues;
            Layout = p_oSource.Layout;
            DetectorKey = p_oSource.DetectorKey;
            MeasMode = p_oSource.MeasMode;
            MeasPreset = p_oSource.MeasPreset;
            IntervalTime = p_oSource.IntervalTime;
            MeasDateTime = p_oSource.MeasDateTime;
            DeactivatedChambers = p_oSource.DeactivatedChambers;
            DataSubSet = p_oSource.DataSubSet;
            LA48Orientation = p_oSource.LA48Orientation;
        }
        
        /// <summary>
        /// p_eDoseType is ignored, so every dose type yields the same values. By contrast,
        /// MatrixData.GetInternalValues throws when the requested type differs from its own.
        /// </summary>
        public ChamberValues<float> GetInternalValues(mimenixDetectorDataTypes p_eDoseType)
        {
            return m_oChamberValues;
        }

        public IDetectorArrayLayout Layout
        {
            get;
            private set;
        }

        public MIMENIX.Device.DetectorArray.mimenixDetectorKey DetectorKey
        {
            get;
            private set;
        }

        public MIMENIX.Device.DetectorArray.mimenixDetectorMeasMode MeasMode
        {
            get;
            private set;
        }

        public MIMENIX.Device.DetectorArray.mimenixDetectorMeasPreset MeasPreset
        {
            get;
            private set;
        }

        public float IntervalTime
        {
            get;
            private set;
        }

        public DateTime MeasDateTime
        {
            get;
            private set;
        }

        public IList<Int32> DeactivatedChambers
        {
            get;
            private set;
        }

        public mimenixDetectorProfileDirections DataSubSet
        {
            get;
            private set;
        }

        public mimenixLA48Orientation LA48Orientation
        {
            get;
            private set;
        }

        
    }

}
