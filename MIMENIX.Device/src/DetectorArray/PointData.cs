using System;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using MIMENIX.Device.DetectorArray.Mutable;

namespace MIMENIX.Device.DetectorArray
{
    /// <summary>
    /// Data of a profile point
    /// </summary>
    [DataContract(Namespace = "http://www.detectorarray.example/")]
    [ComVisible(false)]
    public class PointData : IPointDataMutable, IEquatable<PointData>
    {
        /// <summary>
        /// The detector chamber number. -1 not available (cross points)
        /// </summary>
        [DataMember]
        public int ChamberNumber { get; set; }

        /// <summary>
        /// Data value
        /// </summary>
        [DataMember]
        public float Value { get; set; }

        /// <summary>
        /// Is this point interpolated?
        /// </summary>
        [DataMember]
        public bool IsInterpolated { get; set; }

        /// <summary>
        /// The position in measuring points
        /// </summary>
        [DataMember]
        public Single Position { get; set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public PointData() : this(0, 0, -1, false)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="p_fPos"></param>
        /// <param name="p_fValue"></param>
        public PointData(float p_fPos, float p_fValue) : this(p_fPos, p_fValue, -1, false)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="p_fPos"></param>
        /// <param name="p_fValue"></param>
        /// <param name="p_iChamber"></param>
        public PointData(float p_fPos, float p_fValue, int p_iChamber) : this(p_fPos, p_fValue, p_iChamber, false)
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="p_fPos"></param>
        /// <param name="p_fValue"></param>
        /// <param name="p_iChamber"></param>
        /// <param name="p_bIsInterpolated"></param>
        public PointData(float p_fPos, float p_fValue, int p_iChamber, bool p_bIsInterpolated)
        {
            Position = p_fPos;
            Value = p_fValue;
            ChamberNumber = p_iChamber;
            IsInterpolated = p_bIsInterpolated;
        }

        /// <summary>
        /// Fields are copied one by one, so the new point does not share state with the source.
        /// </summary>
        public PointData(IPointData p_oPoint)
        {
            Position = p_oPoint.Position;
            Value = p_oPoint.Value;
            ChamberNumber = p_oPoint.ChamberNumber;
            IsInterpolated = p_oPoint.IsInterpolated;
        }

        #region Object

        public override bool Equals(object p_oPoint)
        {
            var point = p_oPoint as PointData;
            if (point == null)
            {
                return false;
            }
            return Equals(point);
        }

        public bool Equals(PointData p_oPoint)
        {
            if (p_oPoint == null)
            {
                return false;
            }

            if (ReferenceEquals(this, p_oPoint))
            {
                return true;
            }

            if (GetType() != p_oPoint.GetType())
            {
                return false;
            }

            var isEqual = true;

            isEqual &= this.IsInterpolated == p_oPoint.IsInterpolated;
            isEqual &= this.ChamberNumber == p_oPoint.ChamberNumber;
            isEqual &= this.Position == p_oPoint.Position;
            // Float comparison with ==, so a point whose Value is NaN is not equal to a copy of
            // itself unless both are the same instance.
            isEqual &= this.Value == p_oPoint.Value;

            return isEqual;
        }

        public override int GetHashCode()
        {
            const int prime = 883;
            var result = 307;

            // Hash combines the same four fields that Equals compares, keeping equal points at
            // equal hashes.
            result = result * prime + IsInterpolated.GetHashCode();
            result = result * prime + ChamberNumber.GetHashCode();
            result = result * prime + Position.GetHashCode();
            result = result * prime + Value.GetHashCode();
            return result;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Fields are joined with semicolons in the order Position, Value, ChamberNumber,
            // IsInterpolated, using the current culture's number format.
            return string.Format("{0};{1};{2};{3}", Position, Value, ChamberNumber, IsInterpolated);
        }

        #endregion
    }
}
