using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MIMENIX.Device.DetectorArray.Annotations;
using MIMENIX.Device.DetectorArray.DetectorSpecific;
using MIMENIX.Device.DetectorArray.Matrix;
using MIMENIX.Device.DetectorArray.Profile;

namespace MIMENIX.Device.DetectorArray {
	/// <summary>
	/// Represents a measurement for an array like Octavius or Starcheck. The measurement is completely available in memory.
	/// </summary>
	[DataContract(Namespace = "http://vendor.example/")]
	sealed class DetectorArrayDataFull : DetectorArrayData, IEquatable<DetectorArrayDataFull> {
		/// <summary>
		/// Cache with one matrix builder per dose type, filled lazily by GetMatrixBuilderData. It
		/// is not a DataMember, so Init must recreate it.
		/// </summary>
		Dictionary<mimenixDetectorDataTypes, IMatrixBuilder> m_oMatrix;
		readonly float? m_fCenterChamberInterpolationThresholdInPercent;
		[DataMember(Name = "StreamTypes")]
		readonly Dictionary<mimenixDetectorDataTypes, ChamberValues<float>> m_oStream = new Dictionary<mimenixDetectorDataTypes, ChamberValues<float>>();

		/// <summary>
		/// Instantiates the object.
		/// </summary>
		/// <param name="p_oDoseValues">The per chamber values of the total dose.</param>
		/// <param name="p_oDoseRateValues">The per chamber values of the dose rate.</param>
		/// <param name="p_oDoseIntervalValues">The per chamber values of the dose in an interval.</param>
		/// <param name="p_oDeactivatedChambers">The numbers of deactivated chambers. <see cref="M:System.Linq.Enumerable.Empty``1"/> if the number is not known.</param>
		/// <param name="p_fCenterChamberInterpolationThresholdInPercent">If not <see langword="null"/>, enable center chamber interpolation by setting the threshold in percent.</param>
		/// <param name="p_eDetectorKey">Denotes the exact detector model.</param>
		/// <param name="p_fMeasTime">The measurement time.</param>
		/// <param name="p_oMeasDateTime">The date and time when the measurement was finished.</param>
		/// <param name="p_iMeasTickCount">A <see cref="M:System.Environment.TickCount" /> value to allow measurement of the time between two measurements.</param>
		/// <param name="p_fIntervalTime">The interval that the dose rates were averaged over.</param>
		/// <param name="p_fGantryAngle">The gantry angle.</param>
		/// <param name="p_eDataSubSet">Denotes which directions were measured with the <see cref="F:MIMENIX.Device.DetectorArray.mimenixDetectorMeasMode.Fast"/> measurement mode.</param>
		/// <param name="p_eMeasType">The type of the measurement mode.</param>
		/// <param name="p_eMeasPreset">The measurement preset.</param>
		/// <param name="p_eInclinometerType">Used inclinometer type (internal / external).</param>
		/// <param name="p_eLA48Orientation">During the last online adjustment the LA48 turned its back directly towards the accelerator head (head down) or the chambers direclty faced the accelerator head (head up).</param>
		/// <param name="p_eElectrometer">The type of the used electrometer.</param>
		public DetectorArrayDataFull(
			ChamberValues<float> p_oDoseValues,
			ChamberValues<float> p_oDoseRateValues,
			ChamberValues<float> p_oDoseIntervalValues,
			[NotNull] IEnumerable<int> p_oDeactivatedChambers,
			float? p_fCenterChamberInterpolationThresholdInPercent,
			mimenixDetectorKey p_eDetectorKey,
			float p_fMeasTime,
			DateTime p_oMeasDateTime,
			int p_iMeasTickCount,
			float p_fIntervalTime,
			float p_fGantryAngle,
			mimenixDetectorProfileDirections p_eDataSubSet,
			mimenixDetectorMeasMode p_eMeasType,
			mimenixDetectorMeasPreset p_eMeasPreset,
			mimenixDetectorInclinometer p_eInclinometerType,
			mimenixLA48Orientation p_eLA48Orientation,
			mimenixDetectorElectrometer p_eElectrometer) :
		base(
				p_oDeactivatedChambers,
				p_eDetectorKey,
				p_fMeasTime,
				p_oMeasDateTime,
				p_iMeasTickCount,
				p_fIntervalTime,
				p_fGantryAngle,
				p_eDataSubSet,
				p_eMeasType,
				p_eMeasPreset,
				p_eInclinometerType,
				p_eLA48Orientation,
				p_eElectrometer) {
			// Starts from None and adds a flag only for each non-null value set, so the flags
			// always match the keys in m_oStream.
			AvailableDataTypes = mimenixDetectorDataTypes.None;
			if (p_oDoseValues != null) {
				AvailableDataTypes |= mimenixDetectorDataTypes.Dose;
				m_oStream[mimenixDetectorDataTypes.Dose] = p_oDoseValues;
			}
			if (p_oDoseRateValues != null) {
				AvailableDataTypes |= mimenixDetectorDataTypes.Doserate;
				m_oStream[mimenixDetectorDataTypes.Doserate] = p_oDoseRateValues;
			}
			if (p_oDoseIntervalValues != null) {
				AvailableDataTypes |= mimenixDetectorDataTypes.DosePerInterval;
				m_oStream[mimenixDetectorDataTypes.DosePerInterval] = p_oDoseIntervalValues;
			}
			m_fCenterChamberInterpolationThresholdInPercent = p_fCenterChamberInterpolationThresholdInPercent;
			Init();
		}

		/// <summary>
		/// Initializes the object.
		/// </summary>
		void Init() {
			// Runs from both the constructor and OnDeserializedCallback. DataContract
			// deserialization runs neither constructors nor field initializers, so without this
			// call m_oMatrix would be null after deserializing. m_oStream is a DataMember and is
			// restored, while the matrix cache is always rebuilt empty.
			m_oMatrix = new Dictionary<mimenixDetectorDataTypes, IMatrixBuilder>();
		}

		/// <inheritdoc />
		#region Implementation of ArrayData
		public override bool IsMatrixDataAvailable {
			get {
				// These detectors never provide a matrix, whatever the measurement mode.
				switch (DetectorKey) {
				case mimenixDetectorKey.LA48:
				case mimenixDetectorKey.StarCheck:
				case mimenixDetectorKey.StarCheckMaxiMR:
				case mimenixDetectorKey.StarCheckMaxi:
					return false;
				default:
					switch (MeasMode) {
					case mimenixDetectorMeasMode.Movie:
					case mimenixDetectorMeasMode.Fast:
					case mimenixDetectorMeasMode.Startup:
					case mimenixDetectorMeasMode.None:
						return false;
					// ProfileCross falls through to the default and is judged only by DataSubSet.
					case mimenixDetectorMeasMode.Standard: //StarCheckMaxi uses only a single X and one Z profile
					default:
						// Any profile subset means only some directions were measured, so no
						// complete matrix or stream exists.
						if (DataSubSet != mimenixDetectorProfileDirections.None) {
							return false;
						}
						return true;
					}
				}
			}
		}

		/// <inheritdoc />
		public override bool IsStreamDataAvailable {
			get {
				switch (MeasMode) {
				case mimenixDetectorMeasMode.Movie:
				case mimenixDetectorMeasMode.Fast:
				case mimenixDetectorMeasMode.Startup:
				case mimenixDetectorMeasMode.None:
					return false;
				case mimenixDetectorMeasMode.Standard: //StarCheckMaxi uses only a single X and one Z profile
				default:
					if (DataSubSet != mimenixDetectorProfileDirections.None) {
						return false;
					}
					return true;
				}
			}
		}

		/// <inheritdoc />
		public override IStreamData GetStreamData() {
			var eFirstType = GetFirstValidDoseType();
			return GetStreamData(eFirstType);
		}

		/// <inheritdoc />
		public override IStreamData GetStreamData(mimenixDetectorDataTypes p_eDoseType) {
			// Checked before the dose type, so an unsupported mode throws NotSupportedException
			// even for a missing dose type.
			if (!IsStreamDataAvailable) {
				throw new NotSupportedException("The device or measurement mode does not support reading the values as stream data.");
			}
			// HasFlag is also true when p_eDoseType is None, because every value contains zero
			// flags.
			if (!AvailableDataTypes.HasFlag(p_eDoseType)) {
				throw new ArgumentException("The data does not contain values for the given dose type.");
			}
			// As the data is already available in stream form,a lazy implementation or access to the internally used object is enough
			return new StreamData(this, p_eDoseType);
		}

		/// <inheritdoc />
		public override IMatrixData GetMatrixData() {
			var eFirstType = GetFirstValidDoseType();
			return GetMatrixData(eFirstType);
		}

		/// <inheritdoc />
		public override IMatrixData GetMatrixData(mimenixDetectorDataTypes p_eDoseType) {
			if (!IsMatrixDataAvailable) {
				throw new NotSupportedException("The device or measurement mode does not support reading the values in matrix form.");
			}
			if (!AvailableDataTypes.HasFlag(p_eDoseType)) {
				throw new ArgumentException("The data does not contain values for the given dose type.");
			}
			switch (DetectorKey) {
			case mimenixDetectorKey.Octavius_729:
			case mimenixDetectorKey.TwoDArray:
			case mimenixDetectorKey.TwoDArrayXDR:
			case mimenixDetectorKey.TwoDArrayDemo:
			case mimenixDetectorKey.Octavius_729XDR:
			case mimenixDetectorKey.Octavius_3000:
				// These models wrap this object directly, with no builder.
				return new MatrixData(this, p_eDoseType);
			case mimenixDetectorKey.Octavius_1000:
			case mimenixDetectorKey.Octavius_1000XDR:
			case mimenixDetectorKey.Octavius_1500:
			case mimenixDetectorKey.Octavius_1500XDR:
			case mimenixDetectorKey.Octavius_1500MR:
				// These detector models go through the cached builder, which produces an
				// interpolated matrix.
				return GetMatrixBuilderData(p_eDoseType, MatrixInterpolation.Interpolated);
			default:
				throw new NotSupportedException("The device or measurement mode does not support reading the values in matrix form.");
			}
		}

		/// <inheritdoc />
		public override IProfilesData GetProfilesData() {
			var eFirstType = GetFirstValidDoseType();
			return GetProfilesData(eFirstType);
		}

		/// <inheritdoc />
		public override IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType) {
			return GetProfilesData(p_eDoseType, mimenixDetectorProfilesType.All);
		}

		/// <inheritdoc />
		public override IProfilesData GetProfilesData(mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfilesType p_eProfilesType) {
			if (!AvailableDataTypes.HasFlag(p_eDoseType)) {
				throw new ArgumentException("The data does not contain values for the given dose type.");
			}
			switch (DetectorKey) {
			case mimenixDetectorKey.Octavius_1000:
			case mimenixDetectorKey.Octavius_1000XDR:
			case mimenixDetectorKey.Octavius_1500:
			case mimenixDetectorKey.Octavius_1500XDR:
			case mimenixDetectorKey.Octavius_1500MR:
				var oMatrixData = GetMatrixBuilderData(p_eDoseType, MatrixInterpolation.None);
				// These profiles come from the non-interpolated builder matrix, so no centre
				// chamber interpolation threshold is passed.
				return new ProfilesData((IDataSource)oMatrixData, p_eDoseType, p_eProfilesType, null);
			default:
				// Other detectors read the chamber values directly and apply the optional centre
				// chamber threshold.
				return new ProfilesData(this, p_eDoseType, p_eProfilesType, m_fCenterChamberInterpolationThresholdInPercent);
			}
		}

		/// <inheritdoc />
		public override IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset) {
			var eFirstType = GetFirstValidDoseType();
			return GetProfileData(p_eProfileType, p_fOffset, eFirstType);
		}

		/// <inheritdoc />
		public override IProfileData GetProfileData(mimenixDetectorProfileDirections p_eProfileType, float p_fOffset, mimenixDetectorDataTypes p_eDoseType) {
			if (!AvailableDataTypes.HasFlag(p_eDoseType)) {
				throw new ArgumentException("The data does not contain values for the given dose type.");
			}
			if (MeasMode == mimenixDetectorMeasMode.Fast) {
				// A ProfileMap measurement holds only the single direction given by DataSubSet,
				// and only at offset 0.
				if (p_fOffset != 0) {
					throw new ArgumentException("Wrong profile offset. Only profiles with offset 0 available.");
				}
				if (p_eProfileType != DataSubSet) {
					throw new ArgumentException(string.Format("Wrong profile type. Only profile of type {0} available.", DataSubSet));
				}
			}
			switch (DetectorKey) {
			case mimenixDetectorKey.StarCheck: //(there are no 45 deg profiles for StarCheck)
				return StarCheckProfilesExtractor.GetProfile(this, p_eDoseType, p_eProfileType, p_fOffset, m_fCenterChamberInterpolationThresholdInPercent);
			case mimenixDetectorKey.StarCheckMaxi:
			case mimenixDetectorKey.StarCheckMaxiMR:
				return StarCheckMaxiProfilesExtractor.GetProfile(this, p_eDoseType, p_eProfileType, p_fOffset);
			case mimenixDetectorKey.LA48:
				return LA48ProfilesExtractor.GetProfile(this, p_eDoseType, p_eProfileType, p_fOffset);

			case mimenixDetectorKey.Octavius_1000:
			case mimenixDetectorKey.Octavius_1000XDR:
			case mimenixDetectorKey.Octavius_1500:
			case mimenixDetectorKey.Octavius_1500XDR:
			case mimenixDetectorKey.Octavius_1500MR:
				// Detector profiles are built from the non-interpolated matrix in GetProfilesData.
				var oInterpolatedProfiles = (ProfilesData)GetProfilesData(p_eDoseType, mimenixDetectorProfilesType.AdditionalDiagonals);
				// Offsets are floats, so a tolerance of 0.01 is used instead of exact equality.
				// Returns null when no profile of that direction and offset exists.
				return oInterpolatedProfiles.FirstOrDefault(p => p != null && p.Direction == p_eProfileType && Math.Abs(p.Offset - p_fOffset) < 0.01);
			default:
				return new ProfileData(this, p_eDoseType, p_eProfileType, p_fOffset);
			}
		}

		/// <inheritdoc />
		public override void SmoothDataStarCheckMaxi() {
			if (DetectorKey != mimenixDetectorKey.StarCheckMaxi && DetectorKey != mimenixDetectorKey.StarCheckMaxiMR) {
				throw new NotSupportedException(string.Format("Invalid detector key {0}, {1} expected.", DetectorKey, mimenixDetectorKey.StarCheckMaxi));
			}
			// Each dose type the data holds is smoothed. Each call replaces only its own type, so
			// smoothing DoseRate afterwards still reads the raw DoseRate values, not smoothed Dose
			// values.
			if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Dose)) {
				SetValues(CreateSmoothedStarCheckMaxiProfiles(this, mimenixDetectorDataTypes.Dose), mimenixDetectorDataTypes.Dose);
			}
			if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Doserate)) {
				SetValues(CreateSmoothedStarCheckMaxiProfiles(this, mimenixDetectorDataTypes.Doserate), mimenixDetectorDataTypes.Doserate);
			}
			if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.DosePerInterval)) {
				SetValues(CreateSmoothedStarCheckMaxiProfiles(this, mimenixDetectorDataTypes.DosePerInterval), mimenixDetectorDataTypes.DosePerInterval);
			}
		}
		#endregion // Implementation of ArrayData

		private IEnumerable<float> CreateSmoothedStarCheckMaxiProfiles(DetectorArrayData p_oData, mimenixDetectorDataTypes p_eDataType) {
			var profile0Pos = StarCheckMaxiProfilesExtractor.GetProfile(p_oData, p_eDataType, mimenixDetectorProfileDirections.LR, 0);
			var profile0Neg = StarCheckMaxiProfilesExtractor.GetProfile(p_oData, p_eDataType, mimenixDetectorProfileDirections.TG, 0);
			var profilePhiPos = StarCheckMaxiProfilesExtractor.GetProfile(p_oData, p_eDataType, mimenixDetectorProfileDirections.TL_GR, 0);
			var profilePhiNeg = StarCheckMaxiProfilesExtractor.GetProfile(p_oData, p_eDataType, mimenixDetectorProfileDirections.TR_GL, 0);

			// Note that the smoothing algorithm only works on continuous data. Therefore, we cannot smooth the whole X profile because the central chamber
			// is shared by Z+ and Z-. Likewise for the phi profiles.
			StarCheckMaxiProfilesExtractor.SmoothProfile(profile0Pos);
			// Each half profile is smoothed on its own because smoothing needs continuous data and
			// the centre chamber is shared between opposite halves.
			StarCheckMaxiProfilesExtractor.SmoothProfile(profile0Neg);
			StarCheckMaxiProfilesExtractor.SmoothProfile(profilePhiPos);
			StarCheckMaxiProfilesExtractor.SmoothProfile(profilePhiNeg);

			// Starts from a copy of all current chamber values, so chambers that lie on none of
			// the four half profiles keep their unsmoothed values.
			List<float> oResult = new List<float>(m_oStream[p_eDataType]);
			foreach (var oEntry in profile0Pos) {
				// ChamberNumber is 1-based, so chamber 1 is written to index 0.
				oResult[oEntry.ChamberNumber - 1] = oEntry.Value;
			}
			foreach (var oEntry in profile0Neg) {
				oResult[oEntry.ChamberNumber - 1] = oEntry.Value;
			}
			foreach (var oEntry in profilePhiPos) {
				oResult[oEntry.ChamberNumber - 1] = oEntry.Value;
			}
			foreach (var oEntry in profilePhiNeg) {
				oResult[oEntry.ChamberNumber - 1] = oEntry.Value;
			}
			return oResult;
		}

		/// <inheritdoc />
		public override void SetValues(IEnumerable<float> p_oValues, mimenixDetectorDataTypes p_eDoseType) {
			if (p_oValues != null) {
				// Keeps the flags and the dictionary in sync. A null value removes the dose type
				// entirely.
				AvailableDataTypes |= p_eDoseType;
				// Wraps the sequence in a new ChamberValues, so a lazy enumerable is read here.
				m_oStream[p_eDoseType] = new ChamberValues<float>(p_oValues);
			} else {
				AvailableDataTypes &= ~p_eDoseType;
				m_oStream.Remove(p_eDoseType);
			}
		}

		/// <inheritdoc />
		public override ChamberValues<float> GetInternalValues(mimenixDetectorDataTypes p_eDoseType) {
			ChamberValues<float> oResult;
			// Both the flag and the dictionary entry must exist. Otherwise an ArgumentException is
			// thrown, not KeyNotFoundException.
			if (!AvailableDataTypes.HasFlag(p_eDoseType) || !m_oStream.TryGetValue(p_eDoseType, out oResult)) {
				throw new ArgumentException("The data does not contain values for the given dose type.");
			}
			return oResult;
		}

		/// <inheritdoc />
		public override bool Equals(object p_oOther) {
			var oOtherData = p_oOther as DetectorArrayDataFull;
			if (oOtherData == null) {
				return false;
			}
			return Equals(oOtherData);
		}

		#region Implementation of IEquatable<DetectorArrayData>
		/// <summary>Indicates whether the current object is equal to another object of the same type.</summary>
		/// <returns>true if the current object is equal to the <paramref name="p_oData" /> parameter; otherwise, false.</returns>
		public bool Equals(DetectorArrayDataFull p_oData) {
			if (p_oData == null) {
				return false;
			}
			if (ReferenceEquals(this, p_oData)) {
				return true;
			}
			if (!base.Equals(p_oData)) {
				return false;
			}
			// Only dose types flagged on this instance are compared, using the == operator of
			// ChamberValues.
			bool bResult = true;
			if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Dose)) {
				bResult &= m_oStream[mimenixDetectorDataTypes.Dose] == p_oData.m_oStream[mimenixDetectorDataTypes.Dose];
			}
			if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Doserate)) {
				bResult &= m_oStream[mimenixDetectorDataTypes.Doserate] == p_oData.m_oStream[mimenixDetectorDataTypes.Doserate];
			}
			if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.DosePerInterval)) {
				bResult &= m_oStream[mimenixDetectorDataTypes.DosePerInterval] == p_oData.m_oStream[mimenixDetectorDataTypes.DosePerInterval];
			}
			// Lifted nullable comparison: two nulls are equal, and null versus any number is
			// unequal.
			if (m_fCenterChamberInterpolationThresholdInPercent != p_oData.m_fCenterChamberInterpolationThresholdInPercent) {
				return false;
			}
			return bResult;
		}
		#endregion // Implementation of IEquatable<DetectorArrayData>

		/// <inheritdoc />
		public override int GetHashCode() {
			// Overflow in this multiply-add wraps in the default unchecked context instead of
			// throwing. For example, hash starts at 337, and after the base hash h it becomes 337
			// * 569 + h = 191753 + h.
			int hash = 337;
			hash = hash * 569 + base.GetHashCode();
			hash = hash * 569 + AvailableDataTypes.GetHashCode();
			if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Dose)) {
				hash = hash * 569 + m_oStream[mimenixDetectorDataTypes.Dose].GetHashCode();
			}
			if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.Doserate)) {
				hash = hash * 569 + m_oStream[mimenixDetectorDataTypes.Doserate].GetHashCode();
			}
			if (AvailableDataTypes.HasFlag(mimenixDetectorDataTypes.DosePerInterval)) {
				hash = hash * 569 + m_oStream[mimenixDetectorDataTypes.DosePerInterval].GetHashCode();
			}
			// A null threshold contributes 0, since the hash code of an empty Nullable is 0.
			hash = hash * 569 + m_fCenterChamberInterpolationThresholdInPercent.GetHashCode();
			return hash;
		}

		#region Serialization Helper
		/// <summary>Called when a serializable object is deserialized.</summary>
		/// <param name="p_oContext">The <see cref="T:System.Runtime.Serialization.StreamingContext" /> that was used for the deserialization.</param>
		[UsedImplicitly, OnDeserialized]
		void OnDeserializedCallback(StreamingContext p_oContext) {
			// Deserialization bypasses the constructor, so the cache must be recreated here.
			Init();
		}
		#endregion // Serialization Helper

		/// <summary>
		/// Creates the builder for a dose type on first use and keeps it. Interpolated (matrix) and
		/// non-interpolated (profile) requests for the same dose type share one builder.
		/// </summary>
		IMatrixData GetMatrixBuilderData(mimenixDetectorDataTypes p_eDoseType, MatrixInterpolation p_eInterpolationType) {
			IMatrixBuilder oMatrix;
			if (!m_oMatrix.TryGetValue(p_eDoseType, out oMatrix)) {
				oMatrix = MatrixBuilder.Create(this, p_eDoseType);
				m_oMatrix.Add(p_eDoseType, oMatrix);
			}
			return oMatrix.GetMatrixData(p_eInterpolationType);
		}
	}
}
