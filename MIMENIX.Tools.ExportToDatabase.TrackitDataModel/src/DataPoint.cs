namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Represents a single data point for a given <see cref="DataType"/>.
    /// </summary>
    public class DataPoint : IEquatable<DataPoint>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataPoint"/> class.
        /// </summary>
        /// <param name="p_oDataType">The type of data.</param>
        /// <param name="p_fValue">The value associated with the given data type.</param>
        /// <exception cref="ArgumentNullException">p_oDataType</exception>
        public DataPoint(DataType p_oDataType, double p_fValue) : this()
        {
            // Only the link is set; DataTypeId stays 0 until assigned, which IdEquals treats as
            // matching any type id.
            this.DataType = p_oDataType ?? throw new ArgumentNullException(nameof(p_oDataType));
            this.Value = p_fValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataPoint"/> class.
        /// </summary>
        protected DataPoint()
        {
            // Comments are held by reference, so several comments with the same text can sit on
            // one point.
            this.Comments = new HashSet<Comment>(new EqualityComparer.ObjectReference());
        }

        /// <summary>
        /// Gets or sets the list of comments attached to this data point.
        /// </summary>
        /// <value>The comments.</value>
        public virtual ICollection<Comment> Comments { get; set; }

        /// <summary>
        /// Gets or sets the data type associated with this instance.
        /// </summary>
        /// <value>The type of the data.</value>
        public virtual DataType DataType { get; set; }

        /// <summary>
        /// Gets or sets the data type identifier.
        /// </summary>
        /// <value>The data type identifier.</value>
        public long DataTypeId { get; set; }

        /// <summary>
        /// Gets or sets the identifier for this instance.
        /// </summary>
        /// <value>The identifier.</value>
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets the measurement.
        /// </summary>
        /// <value>The measurement.</value>
        public virtual Measurement Measurement { get; set; }

        /// <summary>
        /// Gets or sets the measurement identifier.
        /// </summary>
        /// <value>The measurement identifier.</value>
        public long MeasurementId { get; set; }

        /// <summary>
        /// Gets or sets the data point value.
        /// </summary>
        /// <value>The value.</value>
        public double Value { get; set; }

        /// <inheritdoc />
        public bool Equals(DataPoint p_oOther)
        {
            if (p_oOther == null)
            {
                return false;
            }

            // Value uses double.Equals, so NaN equals NaN and 0.0 equals -0.0. Zero ids and null
            // links on either side count as matching; Id and Comments are ignored.
            return
                this.Value.Equals(p_oOther.Value) &&
                this.DataTypeId.IdEquals(p_oOther.DataTypeId) &&
                this.DataType.NavigationEquals(p_oOther.DataType) &&
                this.MeasurementId.IdEquals(p_oOther.MeasurementId) &&
                this.Measurement.NavigationEquals(p_oOther.Measurement);
        }

        /// <inheritdoc />
        public override bool Equals(object p_oOther)
        {
            return p_oOther is DataPoint dataPoint && this.Equals(dataPoint);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // Only the value is hashed, since Equals lets zero ids match any id.
                return (547 * 617) + this.Value.GetHashCode();
            }
        }
    } // DataPoint
} // MIMENIX.Tools.ExportToDatabase.TrackitDataModel
