using MIMENIX.Device.DetectorArray.Layouts;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

namespace MIMENIX.Device.DetectorArray.Mutable.Profile
{
    /// <summary>
    /// implements an profile with a variable number of mutable data points.
    /// </summary>
    [ComVisible(false), DataContract(Namespace = "http://www.vendor.example/")]
    [KnownType(typeof(PointData))]
    public class ProfileData : ProfileDataBase, IProfileDataMutable, IEquatable<ProfileData>
    {
        #region member variables

        [DataMember(Name = "Points")]
        private readonly List<IPointData> m_oPoints;

        #endregion member variables

        #region constructors

        /// <summary>
        /// initializes a new instance of the <see cref="MIMENIX.Device.DetectorArray.Mutable.Profile.ProfileData"/> class.
        /// </summary>
        public ProfileData()
            : this(0, 0, 0, 0, 0, 0f, new List<IPointData>())
        {
        }

        /// <summary>
        /// initializes a new instance of the <see cref="MIMENIX.Device.DetectorArray.Mutable.Profile.ProfileData"/> class.
        /// </summary>
        /// <param name="p_eDetectorKey">identifies the detector.</param>
        /// <param name="p_eMeasType">identifies the measurement mode.</param>
        /// <param name="p_eMeasPreset">identifies the measurement preset.</param>
        /// <param name="p_eDoseType">identifies the dose type.</param>
        /// <param name="p_eProfileType">identifies the profile type.</param>
        /// <param name="p_fOffset">specifies the profile offset in [mm].</param>
        public ProfileData(mimenixDetectorKey p_eDetectorKey, mimenixDetectorMeasMode p_eMeasType, mimenixDetectorMeasPreset p_eMeasPreset, mimenixDetectorDataTypes p_eDoseType, mimenixDetectorProfileDirections p_eProfileType, float p_fOffset)
            : this(p_eDetectorKey, p_eMeasType, p_eMeasPreset, p_eDoseType, p_eProfileType, p_fOffset, new List<IPointData>())
        {
        }

        /// <summary>
        /// initializes a new instance of the <see cref="MIMENIX.Device.DetectorArray.Mutable.Profile.ProfileData"/> class.
        /// </summary>
        /// <param name="p_eDetectorKey">identifies the detector.</param>
        /// <param name="p_eMeasType">identifies the measurement mode.</param>
        /// <param name="p_eMeasPreset">identifies the measurement preset.</param>
        /// <param name="p_eDataType">identifies the data type.</param>
        /// <param name="p_eProfileType">identifies the profile type.</param>
        /// <param name="p_fOffset">specifies the profile offset in [mm].</param>
        /// <param name="p_oPointDatas">mutable point data sequence.</param>
        public ProfileData(mimenixDetectorKey p_eDetectorKey, mimenixDetectorMeasMode p_eMeasType, mimenixDetectorMeasPreset p_eMeasPreset, mimenixDetectorDataTypes p_eDataType, mimenixDetectorProfileDirections p_eProfileType, float p_fOffset, IEnumerable<IPointData> p_oPointDatas)
            : base(p_eDataType, p_eProfileType, p_fOffset)
        {
            DetectorKey = p_eDetectorKey;
            MeasMode = p_eMeasType;
            Unit = this.DataType.GetUnit(p_eMeasPreset);
            // The new list holds the same point objects as the caller's sequence, not copies, so
            // Scale on this profile also changes those points. Later adds or removes on the
            // caller's sequence do not affect this list.
            m_oPoints = new List<IPointData>(p_oPointDatas);
            // This must run after DetectorKey is set, because the layout is looked up by that key.
            InitLayout();
        }

        /// <summary>
        /// initializes a new instance of the <see cref="MIMENIX.Device.DetectorArray.Mutable.Profile.ProfileData"/>
        /// class copying the point list.
        /// </summary>
        /// <param name="p_oProfileSource">IProfileData is used for initialization.</param>
        public ProfileData(IProfileData p_oProfileSource)
            : this(p_oProfileSource, true)
        {
        }

        /// <summary>
        /// initializes a new instance of the <see cref="MIMENIX.Device.DetectorArray.Mutable.Profile.ProfileData"/> class.
        /// </summary>
        /// <param name="p_oProfileSource">source to be copied from.</param>
        /// <param name="p_bCopyPoints">copy point list if true, otherwise create empty list.</param>
        /// <remarks>
        /// The point list of the source will only be copied if the <see cref="P:CopyPoints"/>
        /// parameter is set to true.
        /// </remarks>
        /// <exception cref="ArgumentException"><paramref name="p_oProfileSource"/> is null.</exception>
        public ProfileData(IProfileData p_oProfileSource, bool p_bCopyPoints)
            : base(p_oProfileSource == null ? 0 : p_oProfileSource.DataType,
                   p_oProfileSource == null ? 0 : p_oProfileSource.Direction,
                   p_oProfileSource == null ? float.NaN : p_oProfileSource.Offset)
        {
            // The base call above lets a null source through so that this check can reject it.
            if (p_oProfileSource == null)
            {
                throw new ArgumentNullException();
            }
            DetectorKey = p_oProfileSource.DetectorKey;
            MeasMode = p_oProfileSource.MeasMode;
            Unit = p_oProfileSource.Unit;

            m_oPoints = new List<IPointData>(p_oProfileSource.Count);
            if (p_bCopyPoints)
            {
                foreach (IPointData oPoint in p_oProfileSource)
                {
                    // Each point is wrapped in a new PointData, so scaling or editing this profile
                    // leaves the source points as they were.
                    m_oPoints.Add(new PointData(oPoint));
                }
            }
            InitLayout();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ProfileData"/> class
        /// from source ProfileData by using all profile values that
        /// fall within rectangle.
        /// </summary>
        /// <param name="p_oProfileSource">IProfileData is used for initialization.</param>
        /// <param name="p_oRect">Only profile values being in this rectangle will be used
        /// for profile construction.</param>
        public ProfileData(IProfileData p_oProfileSource, System.Drawing.RectangleF p_oRect)
            : base(p_oProfileSource == null ? 0 : p_oProfileSource.DataType,
                   p_oProfileSource == null ? 0 : p_oProfileSource.Direction,
                   p_oProfileSource == null ? float.NaN : p_oProfileSource.Offset)
        {
            if (p_oProfileSource == null)
            {
                throw new ArgumentNullException("p_oProfileSource");
            }
            DetectorKey = p_oProfileSource.DetectorKey;
            MeasMode = p_oProfileSource.MeasMode;
            Unit = p_oProfileSource.Unit;

            var oArrayInfo= DetectorArrayInfoFactory.GetDetectorArrayInfo(p_oProfileSource.DetectorKey);

            var oChambersForRegion = oArrayInfo.ChamberNumberArrayForRegion(MatrixDataProcessedType.Raw,
                                                                            p_oRect);

            m_oPoints = new List<IPointData>(p_oProfileSource.Count);
            int iCopied = 0;
            foreach (IPointData oPoint in p_oProfileSource)
            {
                // Only points whose chamber number is in the region's chamber list are kept, in
                // source order. Chamber numbers must fit in a short for this test.
                if (oChambersForRegion.Contains((short)oPoint.ChamberNumber))
                {
                    m_oPoints.Add(new PointData(oPoint));
                    ++iCopied;
                }
            }

            var iNotCopied = (m_oPoints.Count - iCopied);
            m_oPoints.RemoveRange(m_oPoints.Count - iNotCopied, iNotCopied);
            InitLayout();
        }

        #endregion constructors

        #region private methods

        /// <summary>
        /// initializes the layout dependent fields of the profile data.
        /// </summary>
        private void InitLayout()
        {
            IDetectorArrayLayout oDetectorLayout = LayoutFactory.GetLayout(DetectorKey);
            // With no layout for the key, OffsetIndex and IsOffCenterDiagonal are left unchanged.
            if (oDetectorLayout != null)
            {
                // A zero offset gives index 0 without using the layout spacing. Otherwise the
                // offset is divided by the inter-profile spacing for this direction and rounded.
                // With an offset of 10 mm and a spacing of 5 mm the index is 2. Math.Round rounds
                // halves to even, so 2.5 becomes 2 and 3.5 becomes 4.
                OffsetIndex = (Offset != 0)
                    ? (int)Math.Round(Offset / oDetectorLayout.InterProfilePositionOffset[Direction])
                    : 0;
                // Only the two diagonal directions with a non-zero offset index count as
                // off-centre diagonals.
                IsOffCenterDiagonal = (Direction.IsAny(mimenixDetectorProfileDirections.TL_GR, mimenixDetectorProfileDirections.TR_GL) && OffsetIndex != 0);
            }
        }

        #endregion private methods

        #region public properties

        /// <summary>
        /// Re-exposes the base value with a public setter so the data contract serializer can write
        /// and restore it.
        /// </summary>
        [DataMember]
        public new float Offset { get { return base.Offset; } set { base.Offset = value; } }

        [DataMember]
        public new mimenixDetectorProfileDirections Direction { get { return base.Direction; } set { base.Direction = value; } }

        [DataMember]
        public new mimenixDetectorDataTypes DataType { get { return base.DataType; } set { base.DataType = value; } }

        [DataMember]
        public new mimenixDetectorKey DetectorKey { get { return base.DetectorKey; } set { base.DetectorKey = value; } }

        [DataMember]
        public new mimenixDetectorMeasMode MeasMode { get { return base.MeasMode; } set { base.MeasMode = value; } }

        [DataMember]
        public new mimenixDetectorUnit Unit { get { return base.Unit; } set { base.Unit = value; } }

        #endregion public properties

        #region methods

        #region IProfileData implementation

        /// <summary>
        /// gets the number of point datas in this profile.
        /// </summary>
        public int Count
        {
            get { return m_oPoints.Count; }
        }

        /// <summary>
        /// Gets the point data at specific index.
        /// </summary>
        /// <param name="p_iIndex">Variable specifying profile index.</param>
        /// <returns>IPointData structure specifying position and value of dose in selected profile
        /// at selected position.</returns>
        /// <exception cref="IndexOutOfRangeException">p_iIndex is outside the valid range.</exception>
        public override IPointData this[int p_iIndex]
        {
            get { return m_oPoints[p_iIndex]; }
        }

        /// <summary>
        /// gets the point data for a specified position using linear interpolation.
        /// </summary>
        /// <param name="p_fPosition">detector position in [mm].</param>
        /// <returns>
        /// point data at specified position.
        /// </returns>
        /// <exception cref="ArgumentOutOfRangeException">p_fPosition is outside the valid range.</exception>
        public override IPointData GetPoint(float p_fPosition)
        {
            // Points are sorted into a new list on every call, so the stored order is never
            // changed. Points may be added in any order.
            var oPoints = m_oPoints.OrderBy(p => p.Position).ToList();
            // A point within 0.01 mm of the position is returned as the stored instance itself,
            // not a copy. With duplicate positions the first one added wins, because OrderBy is
            // stable.
            var oFirst = oPoints.FirstOrDefault(p => IsDoubleEqual(p.Position, p_fPosition, 0.01));
            if (oFirst != null)
            {
                return oFirst;
            }
            // Once the exact match has failed, these are the nearest points on either side of the
            // position.
            var oBefore = oPoints.LastOrDefault(p => p.Position < p_fPosition + 0.01);
            var oDeHaut = oPoints.FirstOrDefault(p => p.Position > p_fPosition - 0.01);
            // This throws for a position before the first point or after the last point, and for
            // an empty profile.
            if (oBefore == null || oDeHaut == null)
            {
                throw new ArgumentOutOfRangeException("p_fPosition", string.Format("Position out of range: {0}", p_fPosition));
            }
            // The value is interpolated linearly between the two neighbours. With points at 0 mm
            // holding 10 and at 2 mm holding 20, the slope is 5 per mm, so 0.5 mm gives 12.5.
            float fDiffMeas = (oDeHaut.Value - oBefore.Value) / Math.Abs(oDeHaut.Position - oBefore.Position);
            float fMeasValue = oBefore.Value + fDiffMeas * Math.Abs(p_fPosition - oBefore.Position);
            // The result is a new point, not one stored in the profile.
            return new PointData(p_fPosition, fMeasValue, -1, true);
        }

        private static bool IsDoubleEqual(double p_dIn1, double p_dIn2, double p_dPrecision)
        {
            // Two NaN values count as equal, so a NaN position can be matched exactly.
            if (Double.IsNaN(p_dIn1) && Double.IsNaN(p_dIn2))
            {
                return true;
            }
            return Math.Abs(p_dIn1 - p_dIn2) <= p_dPrecision;
        }

        /// <summary>
        /// Returns an enumerator that iterates through the PointData objects in the profile.
        /// </summary>
        /// <returns>
        /// An System.Collections.Generic.IEnumerator`1 that can be used to iterate through the
        /// collection.
        /// </returns>
        public override IEnumerator<IPointData> GetEnumerator()
        {
            return m_oPoints.GetEnumerator();
        }
        #endregion IProfileData implementation

        #region IProfileDataMutable implementation

        /// <summary>
        /// adds a point to this profile.
        /// </summary>
        /// <param name="p_oPointData">point to be added to profile.</param>
        public void AddPoint(IPointData p_oPointData)
        {
            // The point is appended without sorting and without a duplicate check. The list order
            // is kept for enumeration and equality.
            m_oPoints.Add(p_oPointData);
        }

        /// <summary>
        /// clears the full profile data.
        /// </summary>
        public void Clear()
        {
            // Only the points are removed. Detector, mode, type, unit, direction and offset are
            // kept.
            m_oPoints.Clear();
        }

        /// <summary>
        /// scales all point values with specified factor.
        /// </summary>
        /// <param name="p_fFactor">factor to be scaled with.</param>
        public void Scale(float p_fFactor)
        {
            // Every point must implement IPointDataMutable. Otherwise the cast throws
            // InvalidCastException partway through, and the points before it stay scaled.
            foreach (IPointDataMutable oPointData in m_oPoints)
            {
                oPointData.Value *= p_fFactor;
            }
        }

        #endregion IProfileDataMutable implementation

        #region IEquatable<ProfileData> implementation

        override public bool Equals(object p_oProfile)
        {
            ProfileData oProfile = p_oProfile as ProfileData;
            if (oProfile == null)
            {
                return false;
            }

            // The `as` cast above rejects null and objects that are not a ProfileData.
            return this.Equals(oProfile);
        }

        public bool Equals(ProfileData p_oProfile)
        {
            // If parameter is null, return false.
            if (p_oProfile == null)
            {
                return false;
            }

            // Optimization for a common success case.
            if (Object.ReferenceEquals(this, p_oProfile))
            {
                return true;
            }

            // If run-time types are not exactly the same, return false.
            if (this.GetType() != p_oProfile.GetType())
            {
                return false;
            }

            bool bEquals = true;

            bEquals &= (this.DetectorKey == p_oProfile.DetectorKey);
            bEquals &= (this.MeasMode == p_oProfile.MeasMode);
            bEquals &= (this.DataType == p_oProfile.DataType);
            bEquals &= (this.Unit == p_oProfile.Unit);
            bEquals &= (this.Direction == p_oProfile.Direction);
            bEquals &= (this.Offset == p_oProfile.Offset);

            // Points are compared in order with their own Equals, so the same points in a
            // different order are not equal.
            bEquals &= (this.m_oPoints.SequenceEqual(p_oProfile.m_oPoints));

            return bEquals;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hash = 449;

                int prime = 977;
                hash = prime * hash + this.DetectorKey.GetHashCode();
                hash = prime * hash + this.MeasMode.GetHashCode();
                hash = prime * hash + this.DataType.GetHashCode();
                hash = prime * hash + this.Unit.GetHashCode();
                hash = prime * hash + this.Direction.GetHashCode();
                hash = prime * hash + this.Offset.GetHashCode();
                // Only the count and the first and last points go into the hash. This keeps the
                // hash cheap and still consistent with Equals, since equal profiles have equal
                // sequences.
                hash = prime * hash + this.m_oPoints.Count.GetHashCode();
                if (this.m_oPoints.Count > 0)
                {
                    hash = prime * hash + this.m_oPoints[0].GetHashCode();
                    hash = prime * hash + this.m_oPoints[this.m_oPoints.Count - 1].GetHashCode();
                }

                return hash;
            }
        }

        #endregion IEquatable<ProfileData> implementation

        #endregion methods
    }
}
