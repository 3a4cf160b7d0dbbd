using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;

namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    /// <summary>
    /// A measurement represents a single workflow execution and contains all measurement data, such as parameters and
    /// measured data series like profiles or PDDs.
    /// </summary>
    public class Measurement : IEquatable<Measurement>
    {
        /// <summary>
        /// Initializes a new instance of the Measurement class with the specified date and time offset to UTC.
        /// </summary>
        /// <param name="p_oDateTime">The timestamp of the measurement.</param>
        /// <param name="p_oDateOffset">An optional time offset of the local time zone from UTC</param>
        public Measurement(DateTime p_oDateTime, TimeSpan? p_oDateOffset = null)
            : this()
        {
            // SpecifyKind only relabels the value as UTC and does not convert it, so the caller
            // must already pass a UTC time. A local time passed here is stored unchanged but
            // marked as UTC.
            this.Date = DateTime.SpecifyKind(p_oDateTime, DateTimeKind.Utc);
            // The offset is truncated to whole minutes, so +01:30 becomes 90. A missing offset
            // gives 0, which makes DateLocal equal to Date.
            this.DateOffset = (int)(p_oDateOffset?.TotalMinutes ?? 0);

            // The local time is derived once, here, from the given time plus the offset: 12:00 UTC
            // with offset 90 gives 13:30. It is marked Unspecified because it belongs to no known
            // zone. Setting Date or DateOffset later does not update it.
            this.DateLocal = DateTime.SpecifyKind(p_oDateTime.AddMinutes(this.DateOffset), DateTimeKind.Unspecified);
        }

        /// <summary>
        /// Initializes a new instance of the Measurement class. Only used internally by MeasurementParser and EF Core.
        /// </summary>
        protected Measurement()
        {
            // The collections are created here, so both constructors leave them non-null and
            // callers can add items without checking.
            this.Comments = new HashSet<Comment>(new EqualityComparer.ObjectReference());
            this.DataPoints = new HashSet<DataPoint>(new EqualityComparer.ObjectReference());
            this.DataSequences = new HashSet<DataSequence>(new EqualityComparer.ObjectReference());
            this.Parameters = new HashSet<Parameter>(new EqualityComparer.ObjectReference());
        }

        /// <summary>
        /// Collection of additional comments; each Comment object has a severity level (Information, Warning, Error) associated with it.
        /// </summary>
        public virtual ICollection<Comment> Comments { get; set; }

        /// <summary>
        /// Collection of 3-dimensional data points. Point objects contain the position and a set of associated parameters, for example: profiles, or GEL results.
        /// </summary>
        public virtual ICollection<DataPoint> DataPoints { get; set; }

        /// <summary>
        /// Collection of Data Sequences, such as PDDs; at least one of Parameters, DataPoints or DataSequences is required.
        /// </summary>
        public virtual ICollection<DataSequence> DataSequences { get; set; }

        /// <summary>
        /// The MeasurementDate (creation date and time, in UTC) with DateTimeKind.Utc.
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        /// Local time of the measurement, i.e. the Date shifted by DateOffset, with DateTime.DateTimeKind.Unspecified.
        /// </summary>
        public DateTime? DateLocal { get; }

        /// <summary>
        /// Local time zone offset from UTC in minutes.
        /// </summary>
        public int DateOffset { get; set; }

        /// <summary>
        /// The global identifier of this measurement.
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// The internal primary key database identifier of this measurement snapshot.
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// The measuring equipment used for creating the measurement (e.g. a dosimeter).
        /// </summary>
        [DataMember]
        public virtual MeasuringEquipment MeasuringEquipment { get; set; }

        /// <summary>
        /// The unique key of the measuring equipment used.
        /// </summary>
        public long? MeasuringEquipmentId { get; set; }

        /// <summary>
        /// The software used for creating the measurement (e.g. CheckMate).
        /// </summary>
        public virtual MeasuringSoftware MeasuringSoftware { get; set; }

        /// <summary>
        /// The unique key of the measuring software used.
        /// </summary>
        public long? MeasuringSoftwareId { get; set; }

        /// <summary>
        /// Collection of measured parameters, such as an average dose value; at least one of Parameters, DataPoints or DataSequences is required. 
        /// </summary>
        public virtual ICollection<Parameter> Parameters { get; set; }

        /// <summary>
        /// The linear accelerator or other radiation facility the measurement was performed at.
        /// </summary>
        public virtual TreatmentUnit TreatmentUnit { get; set; }

        /// <summary>
        /// The unique key of the treatment unit used.
        /// </summary>
        public long? TreatmentUnitId { get; set; }

        /// <summary>
        /// Determines whether the specified Measurement instance has the same value.
        /// </summary>
        /// <param name="p_oOther">The second value to compare.</param>
        /// <returns>true if the value of the value parameter is the same as the value instance; otherwise, false.</returns>
        public bool Equals(Measurement p_oOther)
        {
            // A null argument is never equal, so the comparison below can read p_oOther's members
            // without a null check.
            if (p_oOther == null) { return false; }

            // Different parameter counts end the comparison early. Matching counts let the one-way
            // containment check below stand in for comparing both sets.
            if (this.Parameters.Count != p_oOther.Parameters.Count) { return false; }

            // Guid, Id and DateOffset are not compared. Two snapshots with different database keys
            // or offsets but the same UTC date, links and parameters count as equal. Contains uses
            // the comparer the other collection was created with.
            return
                this.Date == p_oOther.Date &&
                DatabaseEquality.NavigationEquals(this.TreatmentUnit, p_oOther.TreatmentUnit) &&
                DatabaseEquality.IdEquals(this.TreatmentUnitId, p_oOther.TreatmentUnitId) &&
                DatabaseEquality.NavigationEquals(this.MeasuringEquipment, p_oOther.MeasuringEquipment) &&
                DatabaseEquality.IdEquals(this.MeasuringEquipmentId, p_oOther.MeasuringEquipmentId) &&
                DatabaseEquality.NavigationEquals(this.MeasuringSoftware, p_oOther.MeasuringSoftware) &&
                DatabaseEquality.IdEquals(this.MeasuringSoftwareId, p_oOther.MeasuringSoftwareId) &&
                this.Parameters.All(p => p_oOther.Parameters.Contains(p));
        }

        /// <summary>
        /// Compares this object for equality with another object.
        /// </summary>
        /// <param name="p_oOther">The object to compare this object with.</param>
        /// <returns>Returns true if "obj" is equal to this object; otherwise, false.</returns>
        public override bool Equals(object p_oOther)
        {
            // Any object that is not a Measurement, including null, compares as unequal.
            // Everything else goes to the typed overload.
            Measurement oOther = p_oOther as Measurement;
            if (oOther == null) { return false; }

            return this.Equals(oOther);
        }

        /// <summary>
        /// Gets the hash code of this object.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The seed is 431 * 157 = 67667, and the date is folded in by multiplying by 157. Guid
            // and DateOffset are left out because Equals does not compare them.
            return unchecked(((431 * 157) +
                this.Date.GetHashCode()) * 157);
        }
    }
}
