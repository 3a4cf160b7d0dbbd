/*
 * Abstract base for a detector array measurement. It stores the measurement metadata and the list
 * of deactivated chambers, serialized by DataContract with the three derived classes declared as
 * known types. The derived classes keep the chamber values and implement the stream, matrix and
 * profile accessors. Replacing values and STARCHECK MAXI smoothing throw unless a derived class
 * overrides them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MIMENIX.Device.DetectorArray.Layouts;
using MIMENIX.Device.DetectorArray.Mutable;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Base of the detector array data classes: holds the data of the measurement, the values are kept by the derived classes.
    /// </summary>
    [DataContract(Namespace = "http://www.detectorvendor.example/")]
    [KnownType(typeof(DetectorArrayDataFull))]
    [KnownType(typeof(DetectorArrayDataProfile))]
    [KnownType(typeof(DetectorArrayDataProfiles))]
    public abstract class DetectorArrayData : IDetectorArrayDataMutable, IDataSource
    {
        /// <summary>
        /// The DeactivatedChambers property returns this same list object, so changes made through
        /// it alter this instance and its Equals result.
        /// </summary>
        [DataMember(Name = "DeactivatedChambers")]
        private List<int> m_oDeactivatedChambers;

        protected DetectorArrayData(IEnumerable<int> p_oDeactivatedChambers, mimenixDetectorKey p_eDetectorKey, float p_fMeasTime, DateTime p_oMeasDateTime,
            int p_iMeasTickCount, float p_fIntervalTime, float p_fGantryAngle, mimenixDetectorProfileDirections p_eDataSubSet,
            mimenixDetectorMeasMode p_eMeasType, mimenixDetectorMeasPreset p_eMeasPreset, mimenixDetectorInclinometer p_eInclinometer,
            mimenixLA48Orientation p_eLA48Orientation, mimenixDetectorElectrometer p_eElectrometer)
        {
            // Copies the given chambers into a new list, so later changes to the caller's sequence
            // do not reach this object. Null becomes an empty list, which keeps Equals and
            // GetHashCode free of null checks.
            m_oDeactivatedChambers = p_oDeactivatedChambers != null ? p_oDeactivatedChambers.ToList() : new List<int>();
            DetectorKey = p_eDetectorKey;
            MeasDuration = p_fMeasTime;
            MeasDateTime = p_oMeasDateTime;
            MeasTickCount = p_iMeasTickCount;
            IntervalTime = p_fIntervalTime;
            GantryAngle = p_fGantryAngle;
            DataSubSet = p_eDataSubSet;
            MeasMode = p_eMeasType;
            MeasPreset = p_eMeasPreset;
            Inclinometer = p_eInclinometer;
            LA48Orientation = p_eLA48Orientation;
            Electrometer = p_eElectrometer;
        }

        [DataMember] public mimenixDetectorKey DetectorKey { get; private set; }
        [DataMember] public float MeasDuration { get; private set; }
        [DataMember] public DateTime MeasDateTime { get; private set; }
        [DataMember] public int MeasTickCount { get; private set; }
        [DataMember] public float IntervalTime { get; private set; }
        /// <summary>
        /// GantryAngle, Inclinometer and Electrometer have public setters and can change after
        /// construction; the other metadata is set only by the constructor or the serializer.
        /// </summary>
        [DataMember] public float GantryAngle { get; set; }
        [DataMember] public mimenixDetectorProfileDirections DataSubSet { get; private set; }
        [DataMember] public mimenixDetectorMeasMode MeasMode { get; private set; }
        [DataMember] public mimenixDetectorMeasPreset MeasPreset { get; private set; }
        [DataMember] public mimenixDetectorInclinometer Inclinometer { get; set; }
        [DataMember] public mimenixLA48Orientation LA48Orientation { get; private set; }
        [DataMember] public mimenixDetectorElectrometer Electrometer { get; set; }
        /// <summary>
        /// A flags value in which each dose type held by the derived class is one set bit, as
        /// tested in GetFirstValidDoseType.
        /// </summary>
        [DataMember] public mimenixDetectorDataTypes AvailableDataTypes { get; protected set; }

        public IList<int> DeactivatedChambers
        {
            get { return m_oDeactivatedChambers; }
        }

        public IDetectorArrayLayout Layout
        {
            // Not cached: each access asks LayoutFactory for the layout of the current detector
            // key.
            get { return LayoutFactory.GetLayout(DetectorKey); }
        }

        public abstract bool IsMatrixDataAvailable { get; }

        public abstract bool IsStreamDataAvailable { get; }

        public abstract IStreamData GetStreamData();

        public abstract IStreamData GetStreamData(mimenixDetectorDataTypes p_eDoseType);

        public abstract IMatrixData GetMatrixData();

        public abstract IMatrixData GetMatrixData(mimenixDetectorDataTypes p_eDoseType);

        public abstract IProfilesData GetProfilesData();

        public abstract IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType);

        public abstract IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfilesType p_eProfilesType);

        public abstract IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset);

        public abstract IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset, mimenixDetectorDataTypes p_eDoseType);

        public abstract ChamberValues<float> GetInternalValues(mimenixDetectorDataTypes p_eDoseType);

        public virtual void SetValues(IEnumerable<float> p_oValues, mimenixDetectorDataTypes p_eDoseType)
        {
            // Default for data whose values cannot be replaced; a derived class that allows
            // replacement overrides it.
            throw new NotSupportedException("The values of this data can not be replaced.");
        }

        public virtual void SmoothDataStarCheckMaxi()
        {
            // The message puts this instance's key next to the StarCheckMaxi key that smoothing
            // requires.
            throw new NotSupportedException(string.Format("Invalid detector key {0}, {1} expected.", DetectorKey, mimenixDetectorKey.StarCheckMaxi));
        }

        /// <summary>
        /// The first dose type the data holds, in the order dose, dose rate, dose per interval.
        /// </summary>
        protected mimenixDetectorDataTypes GetFirstValidDoseType()
        {
            foreach (var eType in new[] { mimenixDetectorDataTypes.Dose, mimenixDetectorDataTypes.Doserate, mimenixDetectorDataTypes.DosePerInterval })
            {
                // Tests the flags in array order. With AvailableDataTypes = Doserate |
                // DosePerInterval, Dose fails the test and Doserate is returned; with no flag set,
                // the loop ends and the method throws.
                if ((AvailableDataTypes & eType) == eType)
                {
                    return eType;
                }
            }
            throw new InvalidOperationException("The data does not contain any values.");
        }

        public override bool Equals(object p_oOther)
        {
            // Any DetectorArrayData subtype can match any other, because the chamber values are
            // not part of the comparison.
            var oData = p_oOther as DetectorArrayData;
            if (oData == null)
            {
                return false;
            }
            // Floats are compared with ==, so gantry angles of 90.0 and 90.00001 make two
            // instances unequal. Chamber lists must match in order, so [3, 7] differs from [7, 3].
            return DetectorKey == oData.DetectorKey && MeasDuration == oData.MeasDuration && MeasDateTime == oData.MeasDateTime
                && MeasTickCount == oData.MeasTickCount && IntervalTime == oData.IntervalTime && GantryAngle == oData.GantryAngle
                && DataSubSet == oData.DataSubSet && MeasMode == oData.MeasMode && MeasPreset == oData.MeasPreset
                && Inclinometer == oData.Inclinometer && LA48Orientation == oData.LA48Orientation && Electrometer == oData.Electrometer
                && AvailableDataTypes == oData.AvailableDataTypes && m_oDeactivatedChambers.SequenceEqual(oData.m_oDeactivatedChambers);
        }

        public override int GetHashCode()
        {
            // Hashes only fields that Equals also compares, so equal instances share a hash. The
            // settable GantryAngle, Inclinometer and Electrometer are left out, so setting them
            // leaves the hash unchanged.
            int iHash = 17;
            iHash = iHash * 31 + DetectorKey.GetHashCode();
            iHash = iHash * 31 + MeasDateTime.GetHashCode();
            iHash = iHash * 31 + MeasTickCount;
            // Uses the chamber count rather than the contents, so [3, 7] and [5, 9] hash alike.
            iHash = iHash * 31 + m_oDeactivatedChambers.Count;
            return iHash;
        }
    }
}
