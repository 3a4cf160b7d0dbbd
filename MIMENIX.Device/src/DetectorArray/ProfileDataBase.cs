using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MIMENIX.Device.DetectorArray.Mutable.Profile;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// FWD compatibility profile data
    /// </summary>
    [DataContract(Namespace = "http://www.detectorarray.example/")]
    public abstract class ProfileDataBase : IProfileData
    {
        /// <summary>
        /// Count, OffsetIndex and IsOffCenterDiagonal are not set here and stay at their defaults
        /// until a derived class assigns them.
        /// </summary>
        protected ProfileDataBase(mimenixDetectorDataTypes p_eDataType, mimenixDetectorProfileDirections p_eProfileType, float p_fOffset)
        {
            DataType = p_eDataType;
            Direction = p_eProfileType;
            Offset = p_fOffset;
        }

        /// <summary>
        /// Gets or sets count of points
        /// </summary>
        [DataMember]
        public virtual int Count { get; protected set; }

        /// <summary>
        /// Gets or sets is off center diagonal profile flag
        /// </summary>
        [DataMember]
        public bool IsOffCenterDiagonal { get; protected set; }

        /// <summary>
        /// Gets or sets profile offset index
        /// </summary>
        [DataMember]
        public int OffsetIndex { get; protected set; }

        /// <summary>
        /// Gets or sets profile offset
        /// </summary>
        [DataMember]
        public Single Offset { get; protected set; }

        /// <summary>
        /// Gets or sets profile direction
        /// </summary>
        [DataMember]
        public mimenixDetectorProfileDirections Direction { get; protected set; }

        /// <summary>
        /// Gets or sets data type
        /// </summary>
        [DataMember]
        public mimenixDetectorDataTypes DataType { get; protected set; }

        /// <summary>
        /// Gets or sets detector key
        /// </summary>
        [DataMember]
        public virtual mimenixDetectorKey DetectorKey { get; protected set; }

        /// <summary>
        /// Gets or sets measure mode
        /// </summary>
        [DataMember]
        public virtual mimenixDetectorMeasMode MeasMode { get; protected set; }

        /// <summary>
        /// Gets or sets is unit
        /// </summary>
        [DataMember]
        public virtual mimenixDetectorUnit Unit { get; protected set; }

        public abstract IPointData this[int p_iIndex] { get; }

        #region IEnumerable<IPointData> Members

        public abstract IEnumerator<IPointData> GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Finds and returns point with a given position or null.
        /// Position is the chamber number.
        /// "-1" for cross and intermediate points, see ChamberInfo.
        /// </summary>
        /// <param name="p_fPosition"></param>
        /// <returns></returns>
        public abstract IPointData GetPoint(Single p_fPosition);

        /// <summary>
        /// Returns a copy of this profile with unvalid points removed.
        /// </summary>
        /// <returns></returns>
        public IProfileData GetReducedProfile()
        {
            // The copy keeps this profile's metadata but starts without points; only points with a
            // non-NaN value are added.
            var result = new ProfileData(this, false);

            foreach (var p in this.Where(p => !Single.IsNaN(p.Value)))
            {
                result.AddPoint(p);
            }

            // When no point was dropped this same instance is returned rather than the copy, so
            // callers must not assume a new object.
            return (result.Count != Count) ? result : this;
        }
    }
}
