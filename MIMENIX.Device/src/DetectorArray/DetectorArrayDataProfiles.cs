/*
 * Holds detector measurement results as profile sets only, with up to three data types (dose, dose
 * rate, dose per interval). Each set must contain four profiles, one in each of the four
 * directions. The constructor checks every set it is given before storing it, and records the
 * stored types in the AvailableDataTypes flags. Every profile accessor checks those flags and the
 * dictionary before looking anything up. Stream, matrix and internal-value access always throw,
 * because no chamber-level values are kept. Equality and hashing combine the base metadata with
 * each stored profile set. The profile dictionary is a data member, so data-contract serialization
 * carries it with the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MIMENIX.Device.DetectorArray.Mutable.Profile;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Internal implementation of IDetector array data
    /// </summary>
    [DataContract(Namespace = "http://www.detectorvendor.example/")]
    [KnownType(typeof(Mutable.Profile.ProfilesData))]
    internal sealed class DetectorArrayDataProfiles : DetectorArrayData, IEquatable<DetectorArrayDataProfiles>
    {
        #region member
        /// <summary>
        /// Maps each available data type to its four-profile set; keys are present only for types
        /// whose flag is set in AvailableDataTypes.
        /// </summary>
        [DataMember(Name = "ProfileTypes")]
        private readonly Dictionary<mimenixDetectorDataTypes, IProfilesData> m_oProfiles = new Dictionary<mimenixDetectorDataTypes, IProfilesData>();
        #endregion

        #region construction
        /// <summary>
        /// Any of the three profile sets may be null, which leaves that type unavailable. The base
        /// is told that all four profile directions are present, with no preset and no LA48
        /// orientation.
        /// </summary>
        public DetectorArrayDataProfiles(IProfilesData p_oDoseValues, IProfilesData p_oDoseRateValues,IProfilesData p_oDoseIntervalValues, IEnumerable<int> p_oDeactivatedChambers,
                                          mimenixDetectorKey p_eDetectorKey, float p_fMeasTime, DateTime p_oMeasDateTime,
                                          int p_iMeasTickCount, float p_fIntervalTime, float p_fGantryAngle,
                                          mimenixDetectorMeasMode p_eMeasType,
                                          mimenixDetectorInclinometer p_eInclinometer,
                                          mimenixDetectorElectrometer p_eElectrometer)
            : base(p_oDeactivatedChambers, p_eDetectorKey, p_fMeasTime, p_oMeasDateTime, p_iMeasTickCount, p_fIntervalTime, p_fGantryAngle, 
            mimenixDetectorProfileDirections.LR | mimenixDetectorProfileDirections.TG | mimenixDetectorProfileDirections.TL_GR | mimenixDetectorProfileDirections.TR_GL, p_eMeasType, mimenixDetectorMeasPreset.None, p_eInclinometer, mimenixLA48Orientation.None, p_eElectrometer)
        {
            // All given sets are validated before any flag is set or profile stored, so a wrong
            // set throws before the object records anything.
            if (p_oDoseValues != null)
            {
                CheckProfiles(p_oDoseValues, mimenixDetectorDataTypes.Dose);
            }
            if (p_oDoseRateValues != null)
            {
                CheckProfiles(p_oDoseRateValues, mimenixDetectorDataTypes.Doserate);
            }
            if (p_oDoseIntervalValues != null)
            {
                CheckProfiles(p_oDoseIntervalValues, mimenixDetectorDataTypes.DosePerInterval);
            }
            // Clears the flags first so that only the sets actually supplied are marked available.
            AvailableDataTypes = mimenixDetectorDataTypes.None;
            // Normal dose profiles
            if (p_oDoseValues != null)
            {
                AvailableDataTypes |= mimenixDetectorDataTypes.Dose;
                m_oProfiles[mimenixDetectorDataTypes.Dose] = p_oDoseValues;
            }
            if (p_oDoseRateValues != null)
            {
                AvailableDataTypes |= mimenixDetectorDataTypes.Doserate;
                m_oProfiles[mimenixDetectorDataTypes.Doserate] = p_oDoseRateValues;
            }
            if (p_oDoseIntervalValues != null)
            {
                AvailableDataTypes |= mimenixDetectorDataTypes.DosePerInterval;
                m_oProfiles[mimenixDetectorDataTypes.DosePerInterval] = p_oDoseIntervalValues;
            }
        }

        /// <summary>
        /// Checks data type, count, directions and measurement mode of the given profiles.
        /// </summary>
        private static void CheckProfiles(IProfilesData p_oProfiles, mimenixDetectorDataTypes p_eType)
        {
            // Rejects a set whose own data type does not match the slot it is passed for, for
            // example dose-rate profiles passed as dose.
            if (p_oProfiles.DataType != p_eType)
            {
                throw new ArgumentException(string.Format(
                    "Wrong data type ({0}), {1} expected.", p_oProfiles.DataType, p_eType));
            }
            // Together with the direction check below, a count of exactly 4 means each of the four
            // directions appears exactly once.
            if (p_oProfiles.Count != 4)
            {
                throw new ArgumentException(string.Format(
                    "Wrong number of {0} profiles, 4 profiles expected.", p_eType));
            }
            if (!p_oProfiles.Any(p => p.Direction == mimenixDetectorProfileDirections.LR)
                || !p_oProfiles.Any(p => p.Direction == mimenixDetectorProfileDirections.TG)
                || !p_oProfiles.Any(p => p.Direction == mimenixDetectorProfileDirections.TL_GR)
                || !p_oProfiles.Any(p => p.Direction == mimenixDetectorProfileDirections.TR_GL))
            {
                throw new ArgumentException(string.Format("All {0} profile directions must be present.", p_eType));
            }
            // Only Movie and Standard measurement modes are accepted; any other mode throws.
            if (p_oProfiles.MeasMode != mimenixDetectorMeasMode.Movie
                && p_oProfiles.MeasMode != mimenixDetectorMeasMode.Standard)
            {
                throw new ArgumentException(string.Format("Wrong meas type of {2} profiles, {0} or {1} expected.",
                    mimenixDetectorMeasMode.Movie, mimenixDetectorMeasMode.Standard, p_eType));
            }
        }

        #endregion

        #region IDetectorArrayData
        /// <inheritdoc/>
        public override bool IsMatrixDataAvailable
        {
            get
            {
                // Always false, because this type keeps profiles and no chamber matrix.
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
            // Picks the default data type through the base, and the overload below then throws
            // whatever that type is.
            mimenixDetectorDataTypes eDoseType = GetFirstValidDoseType();
            return GetStreamData(eDoseType);
        }

        /// <inheritdoc/>
        public override IStreamData GetStreamData(mimenixDetectorDataTypes p_eDoseType)
        {
            // Always throws, whether or not the data type is available.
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
            // Always throws; matrix callers must check IsMatrixDataAvailable first.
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
            // Both checks are needed: the flag says the type was supplied, and the key lookup
            // guards the dictionary access that follows.
            if (!AvailableDataTypes.HasFlag(p_eDoseType) || !m_oProfiles.ContainsKey(p_eDoseType))
            {
                throw new ArgumentException("The data does not contain values for the given dose type.");
            }
            return m_oProfiles[p_eDoseType];
        }

        /// <summary>
        /// The profiles-type argument does not change the result; this returns the same set as the
        /// single-argument overload.
        /// </summary>
        public override IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfilesType p_eProfilesType)
        {
            if (!AvailableDataTypes.HasFlag(p_eDoseType) || !m_oProfiles.ContainsKey(p_eDoseType))
            {
                throw new ArgumentException("The data does not contain values for the given dose type.");
            }
            return m_oProfiles[p_eDoseType];
        }
        /// <inheritdoc/>
        public override IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset)
        {
            mimenixDetectorDataTypes eDoseType = GetFirstValidDoseType();
            return GetProfileData(p_eProfileType, p_fOffset, eDoseType);
        }

        /// <inheritdoc/>
        public override IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset, mimenixDetectorDataTypes p_eDataType)
        {
            if (!AvailableDataTypes.HasFlag(p_eDataType) || !m_oProfiles.ContainsKey(p_eDataType))
            {
                throw new ArgumentException("The data does not contain values for the given data type.");
            }
            // Only profiles through the center are stored, so any offset other than 0, even a
            // small one such as 0.5, throws here instead of returning a shifted profile.
            if (p_fOffset != 0)
            {
                throw new ArgumentException("Wrong profile offset. Only profiles with offset 0 available.");
            }
            // CheckProfiles ensured each direction appears once, so FirstOrDefault finds the
            // single matching profile. A combined or None direction finds no match and returns
            // null.
            IProfileData oData = m_oProfiles[p_eDataType].FirstOrDefault(p => { return p.Direction == p_eProfileType; });

            if (oData == null)
            {
                throw new ArgumentException(string.Format("The data does not contain values for the given profile type {0}.", p_eProfileType));
            }

            return oData;
        }

        /// <inheritdoc/>
        public override ChamberValues<float> GetInternalValues(mimenixDetectorDataTypes p_eDoseType)
        {
            // Always throws, because no per-chamber values are kept, only the assembled profiles.
            throw new ArgumentException("The data does not contain values for the given dose type.");
        }
        #endregion

        #region public methods
        /// <inheritdoc/>
        public override bool Equals(object p_oOther)
        {
            // Any object that is not of this type, including null, is treated as not equal.
            var oData = p_oOther as DetectorArrayDataProfiles;
            if (oData == null)
            {
                return false;
            }
            return Equals(oData);
        }

        /// <inheritdoc/>
        public bool Equals(DetectorArrayDataProfiles p_oData)
        {
            if (p_oData == null)
            {
                return false;
            }
            if (ReferenceEquals(this, p_oData))
            {
                return true;
            }
            // The base comparison covers the shared measurement metadata; the profile sets are
            // compared only after it passes.
            if (!base.Equals(p_oData))
            {
                return false;
            }

            // Compares only the types flagged as available in this instance and indexes the other
            // instance's profiles with the same keys.
            bool bEqual = true;
            if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Dose))
            {
                bEqual  &= m_oProfiles[mimenixDetectorDataTypes.Dose].Equals(p_oData.m_oProfiles[mimenixDetectorDataTypes.Dose]);
            }
            if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Doserate))
            {
                bEqual &= m_oProfiles[mimenixDetectorDataTypes.Doserate].Equals(p_oData.m_oProfiles[mimenixDetectorDataTypes.Doserate]);
            }
            if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.DosePerInterval))
            {
                bEqual &= m_oProfiles[mimenixDetectorDataTypes.DosePerInterval].Equals(p_oData.m_oProfiles[mimenixDetectorDataTypes.DosePerInterval]);
            }
            return bEqual;
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            // Starts from 229 and multiplies by 461 at each step; overflow wraps in C#'s default
            // unchecked context, so large intermediate values are fine.
            int iPrimeNumHash = 229;
            int iHash = iPrimeNumHash;
            iHash = (iHash * 461) + base.GetHashCode();
            // Mixing in the flags makes instances that hold different sets of types likely to hash
            // differently, even when the shared sets are equal.
            iHash = (iHash * 461) + AvailableDataTypes.GetHashCode();
            if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Dose))
            {
                iHash = (iHash * 461) + m_oProfiles[mimenixDetectorDataTypes.Dose].GetHashCode();
            }
            if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Doserate))
            {
                iHash = (iHash * 461) + m_oProfiles[mimenixDetectorDataTypes.Doserate].GetHashCode();
            }
            if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.DosePerInterval))
            {
                iHash = (iHash * 461) + m_oProfiles[mimenixDetectorDataTypes.DosePerInterval].GetHashCode();
            }
            return iHash;
        }
        #endregion
    }
}
