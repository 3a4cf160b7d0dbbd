namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Represents an instance of a <see cref="ParameterType"/>.
    /// </summary>
    public class Parameter : IEquatable<Parameter>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        /// <param name="p_oParameterType">Type of the parameter.</param>
        /// <param name="p_fValue">Value.</param>
        public Parameter(ParameterType p_oParameterType, double p_fValue) : this(p_oParameterType)
        {
            // Stored as round-trip text, so reading ValueAsDouble gives back the same double.
            this.ValueAsDouble = p_fValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        /// <param name="p_oParameterType">Type of the parameter.</param>
        /// <param name="p_iValue">Value.</param>
        public Parameter(ParameterType p_oParameterType, long p_iValue) : this(p_oParameterType)
        {
            this.ValueAsLong = p_iValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        /// <param name="p_oParameterType">Type of the parameter.</param>
        /// <param name="p_bValue">Value.</param>
        public Parameter(ParameterType p_oParameterType, bool p_bValue) : this(p_oParameterType)
        {
            this.ValueAsBool = p_bValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        /// <param name="p_oParameterType">Type of the parameter.</param>
        /// <param name="p_strValue">Value.</param>
        public Parameter(ParameterType p_oParameterType, string p_strValue) : this(p_oParameterType)
        {
            // The raw text is kept as given; each typed getter returns null when it does not
            // parse.
            this.Value = p_strValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        /// <param name="p_oParameterTypeId">The parameter type identifier.</param>
        /// <param name="p_fValue">Value.</param>
        public Parameter(long p_oParameterTypeId, double p_fValue) : this(p_oParameterTypeId)
        {
            this.ValueAsDouble = p_fValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        /// <param name="p_oParameterTypeId">The parameter type identifier.</param>
        /// <param name="p_iValue">Value.</param>
        public Parameter(long p_oParameterTypeId, long p_iValue) : this(p_oParameterTypeId)
        {
            this.ValueAsLong = p_iValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        /// <param name="p_oParameterTypeId">The parameter type identifier.</param>
        /// <param name="p_bValue">Value.</param>
        public Parameter(long p_oParameterTypeId, bool p_bValue) : this(p_oParameterTypeId)
        {
            this.ValueAsBool = p_bValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        /// <param name="p_oParameterTypeId">The parameter type identifier.</param>
        /// <param name="p_strValue">Value.</param>
        public Parameter(long p_oParameterTypeId, string p_strValue) : this(p_oParameterTypeId)
        {
            this.Value = p_strValue;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Parameter"/> class.
        /// </summary>
        protected Parameter()
        {
            // Measurements are held by reference, so distinct but equal measurements can both be
            // linked.
            this.Measurements = new HashSet<Measurement>(new EqualityComparer.ObjectReference());
        }

        private Parameter(ParameterType p_oParameterType) : this()
        {
            // A null type throws. ParameterTypeId is copied once, so a later change to
            // ParameterType.Id is not reflected.
            this.ParameterType = p_oParameterType ??
                throw new ArgumentNullException(nameof(p_oParameterType));
            this.ParameterTypeId = p_oParameterType.Id;
        }

        private Parameter(long p_oParameterTypeId) : this()
        {
            // Leaves ParameterType null, which NavigationEquals treats as matching any type.
            this.ParameterTypeId = p_oParameterTypeId;
        }

        /// <summary>
        /// Gets or sets the identifier for this instance.
        /// </summary>
        /// <value>The identifier.</value>
        public long Id { get; set; }

        /// <summary>
        /// Gets the list of measurements associated with this parameter.
        /// </summary>
        /// <value>The measurements.</value>
        public virtual ICollection<Measurement> Measurements { get; set; }

        /// <summary>
        /// Gets or sets the parameter type.
        /// </summary>
        /// <value>The type of the parameter.</value>
        public virtual ParameterType ParameterType { get; set; }

        /// <summary>
        /// Gets or sets the parameter type identifier.
        /// </summary>
        /// <value>The parameter type identifier.</value>
        public long ParameterTypeId { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The parameter value as string.</value>
        public string Value { get; set; }

        /// <summary>
        /// Gets or sets a value as <see cref="bool"/> or null is the value is not an boolean.
        /// </summary>
        /// <value>The value as <see cref="bool"/></value>
        public bool? ValueAsBool
        {
            get
            {
                // bool.TryParse accepts "true" or "FALSE" in any case with surrounding spaces, but
                // not "1", which yields null.
                if (this.Value == null || !bool.TryParse(this.Value, out bool convertedValue))
                {
                    return null;
                }

                return convertedValue;
            }

            // Writes "True" or "False"; null clears Value.
            set =>
                this.Value = value?.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets or sets a value as <see cref="double"/> or null is the value is not a number.
        /// </summary>
        /// <value>The value as <see cref="double"/></value>
        public double? ValueAsDouble
        {
            get
            {
                // Invariant culture with NumberStyles.Float: "1.5" and "1e3" parse, "1,5" and
                // "1,000" give null. Text such as "42" also reads as 42.0, so the typed getters
                // are not exclusive.
                if (this.Value == null || !double.TryParse(this.Value, NumberStyles.Float,
                        CultureInfo.InvariantCulture, out double convertedValue))
                {
                    return null;
                }

                return convertedValue;
            }

            // "R" keeps every digit needed to round-trip, e.g. 0.1 as "0.1"; null clears Value.
            set => this.Value = value?.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets or sets a value as <see cref="long"/> or null is the value is not a number.
        /// </summary>
        /// <value>The value as <see cref="long"/></value>
        public long? ValueAsLong
        {
            get
            {
                // Allows surrounding spaces and a sign but no decimal point or exponent; "1.0" and
                // numbers beyond the long range give null.
                if (this.Value == null || !long.TryParse(this.Value, NumberStyles.Integer,
                        CultureInfo.InvariantCulture, out long convertedValue))
                {
                    return null;
                }

                return convertedValue;
            }

            // Written invariantly, so 1L and 1.0 both store "1" and compare equal.
            set =>
                this.Value = value?.ToString(CultureInfo.InvariantCulture);
        }

        /// <inheritdoc />
        public bool Equals(Parameter p_oOther)
        {
            if (p_oOther == null)
            {
                return false;
            }

            // Values compare as exact strings, so "1" and "1.0" differ. A zero type id or null
            // type link on either side counts as matching; Id and Measurements are ignored.
            return
                this.Value == p_oOther.Value &&
                this.ParameterTypeId.IdEquals(p_oOther.ParameterTypeId) &&
                this.ParameterType.NavigationEquals(p_oOther.ParameterType);
        }

        /// <inheritdoc />
        public override bool Equals(object p_oOther)
        {
            if (!(p_oOther is Parameter parameter))
            {
                return false;
            }

            return this.Equals(parameter);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // Hashes Value alone, matching Equals; null hashes like an empty string.
                return (919 * 89) + (this.Value ?? string.Empty).GetHashCode();
            }
        }
    } // Parameter
} // MIMENIX.Tools.ExportToDatabase.TrackitDataModel
