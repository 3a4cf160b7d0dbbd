namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    using System;
    using System.Collections.Generic;
    using static Validation;

    /// <summary>
    /// Represents a (measurement) parameter type.
    /// </summary>
    public class ParameterType : IEquatable<ParameterType>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterType"/> class.
        /// </summary>
        /// <param name="p_strName">The name.</param>
        /// <param name="p_eValueType">Type of the value.</param>
        /// <param name="p_iPrecision">The precision, if any. If no precision specified (null) or the type of the value
        /// is not double, then the precision is ignored.</param>
        public ParameterType(string p_strName, ParameterValueType? p_eValueType = null,
            int? p_iPrecision = null) :
            this()
        {
            this.Name = p_strName;
            // A missing value type means String.
            this.ValueType = p_eValueType == null ? ParameterValueType.String : p_eValueType.Value;
            // Precision is kept only for Double; any other type leaves it null whatever was
            // passed.
            if (this.ValueType == ParameterValueType.Double)
            {
                this.Precision = p_iPrecision;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterType"/> class.
        /// </summary>
        protected ParameterType()
        {
            // Parameters are held by reference, so equal parameters of this type can both be
            // listed.
            this.Parameters = new HashSet<Parameter>(new EqualityComparer.ObjectReference());
        }

        /// <summary>
        /// Gets or sets the identifier for this instance.
        /// </summary>
        /// <value>The identifier.</value>
        public long Id { get; set; }

        /// <summary>
        /// Gets or sets the name for this parameter type. Usually this value is made unique
        /// with the plugin name as prefix.
        /// </summary>
        /// <value>The name.</value>
        [Name]
        public string Name { get; set; }

        /// <summary>
        /// Gets the list of parameters of this type.
        /// </summary>
        /// <value>The parameters.</value>
        public virtual ICollection<Parameter> Parameters { get; set; }

        /// <summary>
        /// Gets or sets the precision if and only if the type of the value is <see cref="ParameterValueType.Double"/>.
        /// </summary>
        /// <value>The precision.</value>
        [Precision]
        public int? Precision { get; set; }

        /// <summary>
        /// Gets or sets the unit of measurement.
        /// </summary>
        /// <value>The unit.</value>
        [Unit]
        public string Unit { get; set; }

        /// <summary>
        /// Gets or sets the type of the value.
        /// </summary>
        /// <value>The type of the value.</value>
        public ParameterValueType ValueType { get; set; }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="p_oOther">The other object to compare with.</param>
        /// <returns>True if both objects are completely equal; otherwise false.</returns>
        public bool Equals(ParameterType p_oOther)
        {
            if (p_oOther == null)
            {
                return false;
            }

            // Name, ValueType and Unit decide equality; Precision, Id and Parameters are ignored,
            // so types differing only in precision compare equal.
            return
                this.Name == p_oOther.Name &&
                this.ValueType == p_oOther.ValueType &&
                this.Unit == p_oOther.Unit;
        }

        /// <inheritdoc />
        public override bool Equals(object p_oOther)
        {
            if (!(p_oOther is ParameterType parameterType))
            {
                return false;
            }

            return this.Equals(parameterType);
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>A hash code for the current <see cref="ParameterType"/>.</returns>
        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes the same three fields Equals compares; null strings hash like empty ones.
                var hash = (313 * 761) + (this.Name ?? string.Empty).GetHashCode();
                hash = (hash * 761) + this.ValueType.GetHashCode();
                hash = (hash * 761) + (this.Unit ?? string.Empty).GetHashCode();
                return hash;
            }
        }

        /// <inheritdoc />
        public override string ToString()
        {
            // Returns null when Name is unset.
            return this.Name;
        }
    } // ParameterType
} // MIMENIX.Tools.ExportToDatabase.TrackitDataModel
