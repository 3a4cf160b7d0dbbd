/*
 * Holds one measurement's single directional profile, for dose, dose rate or both, together with
 * the measurement metadata kept by the base class. The constructor checks each given profile
 * against the data subset and then records which types are present as flags in AvailableDataTypes.
 * Every accessor relies on those flags: the parameterless overloads first resolve a default type
 * through GetFirstValidDoseType and then call the typed overload. GetProfilesData wraps the stored
 * profile in a new single-profile container by way of GetProfileData. Matrix, stream and raw
 * chamber access always throw, and equality and hashing combine the base state with the profiles
 * that are present.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Internal implementation of IDetector array data
    /// </summary>
    [DataContract(Namespace = "http://www.detectorvendor.example/")]
    [KnownType(typeof(Mutable.Profile.ProfileData))]
    internal sealed class DetectorArrayDataProfile : DetectorArrayData, IEquatable<DetectorArrayDataProfile>
    {
        #region member
        /// <summary>
        /// A single directional profile for dose, for dose rate, or both; the direction is the one
        /// given by DataSubSet.
        /// </summary>
        [DataMember(Name = "ProfileDose")]
        private readonly IProfileData m_oDoseProfile;
        /// <summary>
        /// Null when no dose rate profile was given. The Doserate flag in AvailableDataTypes marks
        /// when it is set, so code that reads this field checks that flag first.
        /// </summary>
        [DataMember(Name = "ProfileDoseRate")]
        private readonly IProfileData m_oDoseRateProfile;
        #endregion

        #region construction
        /// <summary>
        /// The inclinometer and the LA48 orientation are always passed to the base as None, so this
        /// type never carries either value.
        /// </summary>
        public DetectorArrayDataProfile(IProfileData p_oDoseValues, IProfileData p_oDoseRateValues, IEnumerable<int> p_oDeactivatedChambers,
                                          mimenixDetectorKey p_eDetectorKey, float p_fMeasTime, DateTime p_oMeasDateTime,
                                          int p_iMeasTickCount, float p_fIntervalTime, float p_fGantryAngle,
                                          mimenixDetectorProfileDirections p_eDataSubSet,
                                          mimenixDetectorMeasMode p_eMeasType, mimenixDetectorMeasPreset p_eMeasPreset,
                                          mimenixDetectorElectrometer p_eElectrometer)
            : base(p_oDeactivatedChambers, p_eDetectorKey, p_fMeasTime, p_oMeasDateTime, p_iMeasTickCount, p_fIntervalTime, p_fGantryAngle, 
            p_eDataSubSet, p_eMeasType, p_eMeasPreset,mimenixDetectorInclinometer.None, mimenixLA48Orientation.None, p_eElectrometer)
        {
            // At least one of the two profiles is required, and each one given must be non-empty,
            // of the matching type and of the DataSubSet direction.
            if (p_oDoseValues == null && p_oDoseRateValues == null)
            {
                throw new ArgumentException("Wrong input of profile, minimum one profile expected.");
            }

            if (p_oDoseValues != null)
            {
                // An empty profile is rejected here, so any profile that is stored has at least
                // one point.
                if (p_oDoseValues.Count == 0)
                    throw new ArgumentException("Profiles cannot be empty.");

                if (p_oDoseValues.DataType != mimenixDetectorDataTypes.Dose)
                    throw new ArgumentException(string.Format("Wrong dose type of profile data, {0}", p_oDoseValues.DataType));
                // This check, together with the one below, ties the profile's own direction to
                // DataSubSet. GetProfileData can then answer requests for that single direction
                // only.
                if (p_eDataSubSet != p_oDoseValues.Direction)
                {
                    throw new ArgumentException(string.Format("Wrong profile type of profile data, {0}", p_eDataSubSet));
                }
            }

            if (p_oDoseRateValues != null)
            {
                if (p_oDoseRateValues.Count == 0)
                    throw new ArgumentException("Profiles cannot be empty.");

                if (p_oDoseRateValues.DataType != mimenixDetectorDataTypes.Doserate)
                    throw new ArgumentException(string.Format("Wrong dose type of profile data, {0}", mimenixDetectorDataTypes.Doserate));

                if (p_eDataSubSet != p_oDoseRateValues.Direction)
                {
                    throw new ArgumentException(string.Format("Wrong profile type of profile data, {0}", p_eDataSubSet));
                }
            }

            // Checked after the profile directions, so a None subset with profiles also set to
            // None still ends here.
            if (p_eDataSubSet == mimenixDetectorProfileDirections.None)
            {
                throw new ArgumentException("Data subset must be set.");
            }

            // The flags are rebuilt from None. For example, dose given and dose rate null gives
            // just Dose, and both given gives Dose | Doserate. No path sets DosePerInterval.
            AvailableDataTypes = mimenixDetectorDataTypes.None;
            // Normal dose profiles
            if (p_oDoseValues != null)
            {
                AvailableDataTypes |= mimenixDetectorDataTypes.Dose;
                m_oDoseProfile = p_oDoseValues;
            }
            if (p_oDoseRateValues != null)
            {
                AvailableDataTypes |= mimenixDetectorDataTypes.Doserate;
                m_oDoseRateProfile = p_oDoseRateValues;
            }  
        }
        #endregion

        #region IDetectorArrayData
        /// <inheritdoc/>
        public override bool IsMatrixDataAvailable
        {
            get
            {
                // Only profile data is kept, so the matrix and stream getters below always end in
                // NotSupportedException.
                return false;
            }
        }

        /// <inheritdoc/>
        public override bool IsStreamDataAvailable
        {
            get
            {
                return false;
            }
        }

        /// <inheritdoc/>
        public override IStreamData GetStreamData()
        {
            // The default type is resolved before the overload that throws is called, so whatever
            // GetFirstValidDoseType does still runs.
            mimenixDetectorDataTypes eDoseType = GetFirstValidDoseType();
            return GetStreamData(eDoseType);
        }

        /// <inheritdoc/>
        public override IStreamData GetStreamData(mimenixDetectorDataTypes p_eDoseType)
        {
            throw new NotSupportedException("The device or measurement mode does not support reading the values as stream data.");
        }

        /// <inheritdoc/>
        public override IMatrixData GetMatrixData()
        {
            mimenixDetectorDataTypes eDoseType = GetFirstValidDoseType();
            return GetMatrixData(eDoseType);
        }

        /// <inheritdoc/>
        public override IMatrixData GetMatrixData(mimenixDetectorDataTypes p_eDoseType)
        {
            throw new NotSupportedException("The device or measurement mode does not support reading the values in matrix form.");
        }

        /// <inheritdoc/>
        public override IProfilesData GetProfilesData()
        {
            mimenixDetectorDataTypes eDoseType = GetFirstValidDoseType();
            return GetProfilesData(eDoseType);
        }

        /// <inheritdoc/>
        public override IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType)
        {
            // Asks for the Base profiles type by default.
            return GetProfilesData(p_eDoseType, mimenixDetectorProfilesType.Base);
        }

        /// <inheritdoc/>
        public override IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfilesType p_eProfilesType)
        {
            // Builds a one-profile set on each call, so the caller receives a fresh container, not
            // stored state.
            if (!AvailableDataTypes.HasFlag(p_eDoseType))
            {
                throw new ArgumentException("The data does not contain values for the given dose type.");
            }
            // Each call makes a new container that carries this measurement's detector key, mode
            // and preset and the requested dose type.
            Mutable.Profile.ProfilesData i_oProfilesData = new Mutable.Profile.ProfilesData(DetectorKey,
                MeasMode, MeasPreset, p_eDoseType);

            mimenixDetectorDataTypes eDoseType = p_eDoseType;
            // Offset 0 and DataSubSet always pass the offset and direction checks in
            // GetProfileData, so the dose type is the only thing that decides the result.
            IProfileData oProfileData =  this.GetProfileData(DataSubSet, 0,eDoseType);

            // The container ends up with exactly one profile, the stored one for the requested
            // type.
            i_oProfilesData.AddProfile(oProfileData);

            return i_oProfilesData;
        }

        /// <inheritdoc/>
        public override IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset)
        {
            mimenixDetectorDataTypes eDoseType = GetFirstValidDoseType();
            return GetProfileData(p_eProfileType, p_fOffset, eDoseType);
        }

        /// <inheritdoc/>
        public override IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset, mimenixDetectorDataTypes p_eDoseType)
        {
            // HasFlag needs every bit of the requested type to be set. Asking for Doserate when
            // only dose was given therefore throws here.
            if (!AvailableDataTypes.HasFlag(p_eDoseType))
            {
                throw new ArgumentException("The data does not contain values for the given dose type.");
            }
            // The offset is compared exactly against 0, so a small float value such as 0.001 is
            // also rejected.
            if (p_fOffset != 0)
            {
                throw new ArgumentException("Wrong profile offset. Only profiles with offset 0 available.");
            }
            // Only the stored direction is served; any other direction throws.
            if (p_eProfileType != DataSubSet)
            {
                throw new ArgumentException(string.Format("Wrong profile type. Only profile of type {0} available.", DataSubSet));
            }

            // The flag check above has already ensured that the chosen field was set by the
            // constructor.
            switch (p_eDoseType)
            {
                case mimenixDetectorDataTypes.Dose:
                    return m_oDoseProfile;
                case mimenixDetectorDataTypes.Doserate:
                    return m_oDoseRateProfile;
                case mimenixDetectorDataTypes.DosePerInterval:
                    // The constructor never sets the DosePerInterval flag, so for this type the
                    // check at the top of the method already rejects it.
                    throw new ArgumentException(string.Format("Wrong dose type. Only profiles with type dose/doserate available."));
            }
            // Reached only for a type outside the three handled cases.
            return null;
        }

        /// <inheritdoc/>
        public override ChamberValues<float> GetInternalValues(mimenixDetectorDataTypes p_eDoseType)
        {
            // No per-chamber values are stored, so this throws for every dose type.
            throw new ArgumentException("The data does not contain values for the given dose type.");
        }
        #endregion

        #region public methods
        /// <inheritdoc/>
        public override bool Equals(object p_oOther)
        {
            // The as-cast gives null for any other type, including the four-profile type, so the
            // two kinds of profile data never compare equal.
            var oData = p_oOther as DetectorArrayDataProfile;
            if (oData == null)
            {
                return false;
            }
            return Equals(oData);
        }

        /// <inheritdoc/>
        public bool Equals(DetectorArrayDataProfile p_oData)
        {
            if (p_oData == null)
            {
                return false;
            }
            if (ReferenceEquals(this, p_oData))
            {
                return true;
            }
            // The base must match first. That match is what the profile comparisons below rely on
            // to make the other instance's fields usable.
            if (!base.Equals(p_oData))
            {
                return false;
            }

            bool bEqual = true;
            // As in the four-profile type, the other instance's profiles are assumed present
            // because base.Equals matched.
            if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Dose))
            {
                // The comparison goes through the stored profile's own Equals, so what counts as
                // equal is decided by the profile type.
                bEqual &= m_oDoseProfile.Equals(p_oData.m_oDoseProfile);
            }
            if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Doserate))
            {
                bEqual &= m_oDoseRateProfile.Equals(p_oData.m_oDoseRateProfile);
            }

            return bEqual;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Different seed and multiplier from the four-profile type. Same order as Equals, so
            // equal objects hash equal.
            int iPrimeNumHash = 67;
            // Worked example: the seed 67 times 491 gives 32897, and the base hash is added to
            // that. Each later term multiplies the running value by 491 again, and overflow wraps
            // under default unchecked arithmetic.
            int iHash = iPrimeNumHash;
            iHash = (iHash * 491) + base.GetHashCode();
            // The flags are hashed as well, so a dose-only instance and a dose-rate-only instance
            // start to differ even before their profiles are added.
            iHash = (iHash * 491) + AvailableDataTypes.GetHashCode();
            // A profile hash is added only when its flag is set. This mirrors Equals and means a
            // null field is never dereferenced.
            if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Dose))
            {
                iHash = (iHash * 491) + m_oDoseProfile.GetHashCode();
            }
            if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Doserate))
            {
                iHash = (iHash * 491) + m_oDoseRateProfile.GetHashCode();
            }
            return iHash;
        }
        #endregion
    }
}
