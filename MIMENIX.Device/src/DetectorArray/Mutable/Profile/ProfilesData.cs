/*
 * Holds an ordered, data-contract-serializable list of profiles together with the detector key,
 * measurement mode, data type and unit they share. The unit is first derived in the constructor
 * from the data type and the measurement preset; the preset itself is not kept. Profiles are
 * added, removed and cleared through the list. Equality compares the four descriptors plus every
 * profile in order, while the hash uses only the count and the first and last profiles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MIMENIX.Device.DetectorArray.Mutable.Profile
{
    /// <summary>
    /// Profile data
    /// </summary>
    [DataContract(Namespace = "http://www.detectorarray.example/"), KnownType(typeof(ProfileData))]
    [ComVisible(false)]
    public class ProfilesData : IProfilesDataMutable, IEquatable<ProfilesData>
    {
        /// <summary>
        /// List of profile data objects
        /// </summary>
        [DataMember(Name = "Profiles")]
        private readonly List<IProfileData> m_oProfiles;

        /// <summary>
        /// Default constructor
        /// </summary>
        public ProfilesData() : this(mimenixDetectorKey.None, mimenixDetectorMeasMode.None, mimenixDetectorMeasPreset.None, mimenixDetectorDataTypes.None)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ProfilesData(mimenixDetectorKey p_eDetectorKey, mimenixDetectorMeasMode p_eMeasMode, mimenixDetectorMeasPreset p_eMeasPreset, mimenixDetectorDataTypes p_eDataType)
        {
            DetectorKey = p_eDetectorKey;
            MeasMode = p_eMeasMode;
            DataType = p_eDataType;
            // The preset is used only here. Unit has a public setter, so it can later diverge from
            // this derived value.
            Unit = Conversion.GetUnit(p_eDataType, p_eMeasPreset);
            // Data contract deserialization does not run constructors, so in that case the list
            // comes from the serialized Profiles member instead.
            m_oProfiles = new List<IProfileData>();
        }

        /// <summary>
        /// Gets count of profile data objects
        /// </summary>
        public Int32 Count
        {
            get
            {
                return m_oProfiles.Count;
            }
        }

        public IEnumerator<IProfileData> GetEnumerator()
        {
            return m_oProfiles.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IProfileData this[int p_iIndex]
        {
            get
            {
                // The index is passed straight to the list, so an out-of-range index throws
                // ArgumentOutOfRangeException.
                return this.m_oProfiles[p_iIndex];
            }
        }

        [DataMember]
        public mimenixDetectorKey DetectorKey
        {
            get;
            set;
        }

        [DataMember]
        public mimenixDetectorUnit Unit
        {
            get;
            set;
        }

        [DataMember]
        public mimenixDetectorDataTypes DataType
        {
            get;
            set;
        }

        [DataMember]
        public mimenixDetectorMeasMode MeasMode
        {
            get;
            set;
        }

        public void Remove(int p_iIndex)
        {
            // Removing a profile shifts every later profile down by one index.
            this.m_oProfiles.RemoveAt(p_iIndex);
        }

        /// <summary>
        /// Adds profile data
        /// </summary>
        /// <param name="p_oProfile"></param>
        public void AddProfile(IProfileData p_oProfile)
        {
            // There is no null or duplicate check, so the same profile can appear more than once.
            m_oProfiles.Add(p_oProfile);
        }
        /// <summary>
        /// Clears profile data
        /// </summary>
        public void Clear()
        {
            m_oProfiles.Clear();
        }

        public override bool Equals(object p_oProfile)
        {
            // Null and objects of any other type compare unequal.
            var profile = p_oProfile as ProfilesData;
            if (profile == null)
            {
                return false;
            }
            return Equals(profile);
        }

        public bool Equals(ProfilesData p_oProfile)
        {
            if (p_oProfile == null)
            {
                return false;
            }

            if (ReferenceEquals(this, p_oProfile))
            {
                return true;
            }

            // The exact runtime types must match, so an instance of a derived class never equals a
            // base instance.
            if (GetType() != p_oProfile.GetType())
            {
                return false;
            }

            var isEqual = true;

            isEqual &= this.DetectorKey == p_oProfile.DetectorKey;
            isEqual &= this.MeasMode == p_oProfile.MeasMode;
            isEqual &= this.DataType == p_oProfile.DataType;
            isEqual &= this.Unit == p_oProfile.Unit;

            // SequenceEqual compares profiles pairwise with their own Equals, so both order and
            // count matter.
            isEqual &= this.m_oProfiles.SequenceEqual(p_oProfile.m_oProfiles);

            return isEqual;
        }

        public override int GetHashCode()
        {
            // Each field's hash is folded in by multiplying by the prime and adding. For an empty
            // list only the four descriptors and the count contribute.
            const int prime = 907;
            var result = 761;

            result = result * prime + DetectorKey.GetHashCode();
            result = result * prime + MeasMode.GetHashCode();
            result = result * prime + DataType.GetHashCode();
            result = result * prime + Unit.GetHashCode();
            result = result * prime + m_oProfiles.Count.GetHashCode();

            // Equal objects have equal sequences and therefore the same first and last profiles,
            // so hashing just these two stays consistent with Equals. Lists that differ only in
            // the middle can share a hash but still compare unequal.
            if (m_oProfiles.Count > 0)
            {
                result = result * prime + m_oProfiles.First().GetHashCode();
                result = result * prime + m_oProfiles.Last().GetHashCode();
            }

            return result;
        }
    }
}
