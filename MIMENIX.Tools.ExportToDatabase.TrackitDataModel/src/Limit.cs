namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a limit for point(s) in measurement(s).
    /// </summary>
    [DataContract(Namespace = "http://www.mimenix.de/")]
    public class Limit : IEquatable<Limit>, ICloneable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Limit"/> class from plugin.
        /// </summary>
        /// <param name="p_oDataType">Type of the data (Data-ID).</param>
        /// <param name="p_oTreatmentUnit">Treatment unit (Unit-ID).</param>
        /// <param name="p_oMeasuringEquipment">Measuring equipment (Device-ID).</param>
        /// <param name="p_oMeasuringSoftware">Measuring software (Software-ID).</param>
        /// <param name="p_oParameters">The parameters (Par-ID).</param>
        public Limit(DataType p_oDataType, TreatmentUnit p_oTreatmentUnit, MeasuringEquipment p_oMeasuringEquipment,
            MeasuringSoftware p_oMeasuringSoftware, IEnumerable<Parameter> p_oParameters = null)
            : this()
        {
            // Each missing link leaves both its id and the link null. A given link's Id is copied
            // now, so a later change to it is not reflected here.
            if (p_oDataType != null)
            {
                this.DataTypeId = p_oDataType.Id;
                this.DataType = p_oDataType;
            }

            if (p_oTreatmentUnit != null)
            {
                this.TreatmentUnitId = p_oTreatmentUnit.Id;
                this.TreatmentUnit = p_oTreatmentUnit;
            }

            if (p_oMeasuringEquipment != null)
            {
                this.MeasuringEquipmentId = p_oMeasuringEquipment.Id;
                this.MeasuringEquipment = p_oMeasuringEquipment;
            }

            if (p_oMeasuringSoftware != null)
            {
                this.MeasuringSoftwareId = p_oMeasuringSoftware.Id;
                this.MeasuringSoftware = p_oMeasuringSoftware;
            }

            if (p_oParameters != null)
            {
                // The new set uses Parameter.Equals instead of the reference comparer, so of
                // parameters it deems equal only the first is kept. A null argument keeps the
                // empty set.
                this.Parameters = new HashSet<Parameter>(p_oParameters);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Limit"/> class based on the original source.
        /// </summary>
        /// <param name="p_oDataTypeId">The data type identifier.</param>
        /// <param name="p_oTreatmentUnitId">The treatment unit identifier.</param>
        /// <param name="p_oMeasuringEquipmentId">The measuring equipment identifier.</param>
        /// <param name="p_oMeasuringSoftwareId">The measuring software identifier.</param>
        /// <param name="p_oParameters">The parameters.</param>
        public Limit(long? p_oDataTypeId, long? p_oTreatmentUnitId, long? p_oMeasuringEquipmentId,
            long? p_oMeasuringSoftwareId, IEnumerable<Parameter> p_oParameters)
            : this()
        {
            // Ids are taken as given and the links stay null, which NavigationEquals treats as
            // matching anything.
            this.DataTypeId = p_oDataTypeId;
            this.TreatmentUnitId = p_oTreatmentUnitId;
            this.MeasuringEquipmentId = p_oMeasuringEquipmentId;
            this.MeasuringSoftwareId = p_oMeasuringSoftwareId;

            if (p_oParameters != null)
            {
                this.Parameters = new HashSet<Parameter>(p_oParameters);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Limit"/> class.
        /// </summary>
        protected Limit()
        {
            // Parameters start empty and held by reference unless a constructor replaces the set.
            this.Parameters = new HashSet<Parameter>(new EqualityComparer.ObjectReference());
        }

        /// <summary>
        /// Gets or sets the base line.
        /// </summary>
        /// <value>The base line.</value>
        public double? BaseLine { get; set; }

        /// <summary>
        /// Gets or sets the type of the data.
        /// </summary>
        /// <value>The type of the data.</value>
        public virtual DataType DataType { get; set; }

        /// <summary>
        /// Gets or sets the type of the data identifier.
        /// </summary>
        /// <value>The type of the data identifier.</value>
        public long? DataTypeId { get; set; }

        /// <summary>
        /// Gets or sets the end date.
        /// </summary>
        /// <value>The end date.</value>
        public DateTime? EndDate { get; set; }

        /// <summary>
        /// Gets or sets the identifier for this instance.
        /// </summary>
        /// <value>The identifier.</value>
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets the lower limit.
        /// </summary>
        /// <value>The lower limit.</value>
        public double? LowerLimit { get; set; }

        /// <summary>
        /// Gets or sets the lower scale.
        /// </summary>
        /// <value>The lower scale.</value>
        public double? LowerScale { get; set; }

        /// <summary>
        /// Gets or sets the measuring equipment.
        /// </summary>
        /// <value>The measuring equipment.</value>
        public virtual MeasuringEquipment MeasuringEquipment { get; set; }

        /// <summary>
        /// Gets or sets the measuring equipment identifier.
        /// </summary>
        /// <value>The measuring equipment identifier.</value>
        public long? MeasuringEquipmentId { get; set; }

        /// <summary>
        /// Gets or sets the measuring software.
        /// </summary>
        /// <value>The measuring software.</value>
        public virtual MeasuringSoftware MeasuringSoftware { get; set; }

        /// <summary>
        /// Gets or sets the measuring software identifier.
        /// </summary>
        /// <value>The measuring software identifier.</value>
        public long? MeasuringSoftwareId { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        /// <value>The parameters.</value>
        public virtual ICollection<Parameter> Parameters { get; set; }

        /// <summary>
        /// Gets or sets the start date.
        /// </summary>
        /// <value>The start date.</value>
        public DateTime? StartDate { get; set; }

        /// <summary>
        /// Gets or sets the treatment unit.
        /// </summary>
        /// <value>The treatment unit.</value>
        public virtual TreatmentUnit TreatmentUnit { get; set; }

        /// <summary>
        /// Gets or sets the treatment unit identifier.
        /// </summary>
        /// <value>The treatment unit identifier.</value>
        public long? TreatmentUnitId { get; set; }

        /// <summary>
        /// Gets or sets the upper limit.
        /// </summary>
        /// <value>The upper limit.</value>
        public double? UpperLimit { get; set; }

        /// <summary>
        /// Gets or sets the upper scale.
        /// </summary>
        /// <value>The upper scale.</value>
        public double? UpperScale { get; set; }

        /// <inheritdoc />
        public object Clone()
        {
            // Shallow copy: the clone shares the Parameters collection and linked entities, so
            // adding a parameter to one shows in both.
            return this.MemberwiseClone();
        }

        /// <inheritdoc />
        public bool Equals(Limit p_oOther)
        {
            if (p_oOther == null)
            {
                return false;
            }

            // Nullable.Compare treats two nulls as equal and null as unequal to any value; NaN
            // equals NaN here.
            if (Nullable.Compare(p_oOther.LowerLimit, this.LowerLimit) != 0)
            {
                return false;
            }
            if (Nullable.Compare(p_oOther.UpperLimit, this.UpperLimit) != 0)
            {
                return false;
            }
            if (Nullable.Compare(p_oOther.LowerScale, this.LowerScale) != 0)
            {
                return false;
            }
            if (Nullable.Compare(p_oOther.UpperScale, this.UpperScale) != 0)
            {
                return false;
            }
            if (Nullable.Compare(p_oOther.BaseLine, this.BaseLine) != 0)
            {
                return false;
            }

            // Zero or null ids and null links on either side count as matching. Name, Id and the
            // dates are not compared.
            var equals =
                this.DataType.NavigationEquals(p_oOther.DataType) &&
                this.DataTypeId.IdEquals(p_oOther.DataTypeId) &&
                this.TreatmentUnit.NavigationEquals(p_oOther.TreatmentUnit) &&
                this.TreatmentUnitId.IdEquals(p_oOther.TreatmentUnitId) &&
                this.MeasuringEquipment.NavigationEquals(p_oOther.MeasuringEquipment) &&
                this.MeasuringEquipmentId.IdEquals(p_oOther.MeasuringEquipmentId) &&
                this.MeasuringSoftware.NavigationEquals(p_oOther.MeasuringSoftware) &&
                this.MeasuringSoftwareId.IdEquals(p_oOther.MeasuringSoftwareId);

            // Each of this limit's parameters needs a match in the other by value text and type
            // link. Parameters only the other holds are not checked, so an empty list here matches
            // any list there.
            foreach (var l_oFilter in this.Parameters)
            {
                // The parameter type id is not consulted, and a null type on either side matches.
                if (!p_oOther.Parameters.Any(of =>
                        of.Value == l_oFilter.Value &&
                        of.ParameterType.NavigationEquals(l_oFilter.ParameterType)))
                {
                    equals = false;
                }
            }

            return equals;
        }

        /// <inheritdoc />
        public override bool Equals(object p_oOther)
        {
            return p_oOther is Limit limit && this.Equals(limit);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                var hash = 109 * 787;
                hash = (hash * 787) + this.LowerLimit.GetValueOrDefault().GetHashCode();
                hash = (hash * 787) + this.UpperLimit.GetValueOrDefault().GetHashCode();
                hash = (hash * 787) + this.LowerScale.GetValueOrDefault().GetHashCode();
                hash = (hash * 787) + this.UpperScale.GetValueOrDefault().GetHashCode();
                hash = (hash * 787) + this.BaseLine.GetValueOrDefault().GetHashCode();
                return hash;
            }
        }
    } // Limit
} // MIMENIX.Tools.ExportToDatabase.TrackitDataModel
