namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Represents a sequence of values, usually a real measurement instead of a mere data point.
    /// </summary>
    public class DataSequence : IEquatable<DataSequence>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataSequence"/> class.
        /// </summary>
        /// <param name="p_oValues">Values saved as double array.</param>
        /// <param name="p_eValueType">Type of the values.</param>
        /// <param name="p_eSubType">Type of the sub.</param>
        /// <exception cref="ArgumentNullException">p_oValues</exception>
        public DataSequence(IEnumerable<double> p_oValues, MeasValueType p_eValueType,
            SequenceSubType p_eSubType = SequenceSubType.Values) :
            this(p_eValueType, p_eSubType)
        {
            // The setter converts to bytes at once, so later changes to the source sequence are
            // not seen.
            this.ValuesAsDoubles = p_oValues ?? throw new ArgumentNullException();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSequence"/> class.
        /// </summary>
        /// <param name="p_oValues">Values saved as byte array serialized using specific type.</param>
        /// <param name="p_eValueType">Type of the values.</param>
        public DataSequence(byte[] p_oValues, MeasValueType p_eValueType,
            SequenceSubType p_eSubType = SequenceSubType.Values) :
            this(p_eValueType, p_eSubType)
        {
            // The array is kept by reference, not copied; its layout must match MeasurementType
            // for Value to read it.
            this.Values = p_oValues ?? throw new ArgumentNullException();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DataSequence"/> class.
        /// </summary>
        protected DataSequence()
        {
            // Defaults for creation without arguments; the public constructors overwrite both type
            // fields through the private constructor.
            this.ChildSequences = new HashSet<DataSequence>(new EqualityComparer.ObjectReference());
            this.MeasurementType = MeasValueType.UserDefined;
            this.SequencePartType = SequenceSubType.None;
        }

        /// <summary>
        /// Runs the parameterless constructor first so ChildSequences exists before the types are
        /// set.
        /// </summary>
        private DataSequence(MeasValueType p_eValueType, SequenceSubType p_eSubType) : this()
        {
            this.MeasurementType = p_eValueType;
            this.SequencePartType = p_eSubType;
        }

        /// <summary>
        /// Gets or sets the child sequences or null if none.
        /// </summary>
        /// <value>The child sequences.</value>
        public virtual ICollection<DataSequence> ChildSequences { get; set; }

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
        /// Gets or sets the type of the values, also determines (de)serialization format.
        /// </summary>
        /// <value>The type of the values.</value>
        public MeasValueType MeasurementType { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the parent sequence.
        /// </summary>
        /// <value>The parent sequence.</value>
        public virtual DataSequence ParentSequence { get; set; }

        /// <summary>
        /// Gets or sets the parent sequence identifier.
        /// </summary>
        /// <value>The parent sequence identifier.</value>
        public long? ParentSequenceId { get; set; }

        /// <summary>
        /// Gets or sets the type of the sub.
        /// </summary>
        /// <value>The type of the sub.</value>
        public SequenceSubType SequencePartType { get; set; }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>The unit.</value>
        public string Unit { get; set; }

        /// <summary>
        /// Gets the value as string if the type is <see cref="MeasValueType.String"/>, <see cref="MeasValueType.Long"/>,
        /// <see cref="MeasValueType.Double"/> or <see cref="MeasValueType.Boolean"/>; otherwise null.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get
            {
                switch (this.MeasurementType)
                {
                    case MeasValueType.String:
                        // Reads the whole array as UTF-8 text.
                        return Encoding.UTF8.GetString(this.Values);
                    case MeasValueType.Long:
                        // Reads only the first 8 bytes in machine byte order; shorter arrays
                        // throw, extra bytes are ignored. Invariant formatting, e.g. -42 as "-42".
                        return BitConverter
                            .ToInt64(this.Values, 0)
                            .ToString(CultureInfo.InvariantCulture);
                    case MeasValueType.Double:
                        // Same 8-byte rule; invariant culture keeps a dot separator, e.g. 1.5 as
                        // "1.5" in any locale.
                        return BitConverter
                               .ToDouble(this.Values, 0)
                               .ToString(CultureInfo.InvariantCulture);
                    case MeasValueType.Boolean:
                        // Only the first byte counts: any nonzero byte gives "True", zero gives
                        // "False".
                        return BitConverter
                            .ToBoolean(this.Values, 0)
                            .ToString(CultureInfo.InvariantCulture);
                    // UserDefined and other types have no textual form here.
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the actual serialized data.
        /// </summary>
        /// <value>The values as a byte array.</value>
        public byte[] Values { get; set; }

        /// <summary>
        /// Gets or sets the values interpreted as doubles; null if no data is set.
        /// </summary>
        /// <value>The values as doubles.</value>
        public IEnumerable<double> ValuesAsDoubles
        {
            // Each read builds a new array from Values, so editing the result leaves Values
            // untouched.
            get { return ByteToDoubleArray(this.Values); }
            set { this.Values = DoubleToByteArray(value); }
        }

        /// <summary>
        /// Number of values interpreted as doubles; -1 if the data is not a valid double array.
        /// </summary>
        /// <value>The values as doubles count.</value>
        public int ValuesAsDoublesCount
        {
            get
            {
                // Values must be set here. A length that is not a multiple of 8 cannot hold whole
                // doubles.
                if (this.ValuesCount % 8 != 0)
                {
                    return -1;
                }
                // For example 24 bytes give 3 doubles, while 20 bytes give -1.
                return this.ValuesCount / 8;
            }
        }

        /// <summary>
        /// Gets the number of actually serialized values.
        /// </summary>
        /// <value>The values count.</value>
        public int ValuesCount => this.Values.Length;

        /// <inheritdoc />
        public bool Equals(DataSequence p_oOther)
        {
            if (p_oOther == null)
            {
                return false;
            }

            // Bytes compare by content; zero ids and null links count as matching. Name, Unit,
            // both type fields, ChildSequences and Id are ignored.
            return this.Values.SequenceEqual(p_oOther.Values) &&
                   this.MeasurementId.IdEquals(p_oOther.MeasurementId) &&
                   this.Measurement.NavigationEquals(p_oOther.Measurement) &&
                   this.ParentSequenceId.IdEquals(p_oOther.ParentSequenceId) &&
                   this.ParentSequence.NavigationEquals(p_oOther.ParentSequence);
        }

        /// <inheritdoc />
        public override bool Equals(object p_oOther)
        {
            if (!(p_oOther is DataSequence dataSequence))
            {
                return false;
            }

            return this.Equals(dataSequence);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            unchecked
            {
                // Only the byte content is hashed, since Equals lets zero ids match any id.
                var hash = 211;
                foreach (var b in this.Values)
                {
                    hash = (hash * 809) + b;
                }
                return hash;
            }
        }

        private static IEnumerable<double> ByteToDoubleArray(byte[] p_oValues)
        {
            if (p_oValues == null)
            {
                return null;
            }
            // Partial doubles are rejected rather than truncated, e.g. a 12-byte array.
            if (p_oValues.Length % 8 != 0)
            {
                throw new ArgumentException("Byte values can not be converted to doubles.");
            }
            var doubles = new double[p_oValues.Length / 8];
            // BlockCopy counts bytes, not elements, and keeps machine byte order: 16 bytes fill 2
            // doubles.
            Buffer.BlockCopy(p_oValues, 0, doubles, 0, p_oValues.Length);
            return doubles;
        }

        private static byte[] DoubleToByteArray(IEnumerable<double> p_oValues)
        {
            if (p_oValues == null)
            {
                return null;
            }

            // Materialises the sequence once so a lazy source is enumerated a single time.
            var values = p_oValues.ToArray();
            var bytes = new byte[values.Length * 8];
            // Length is in bytes: 3 doubles become 24 bytes.
            Buffer.BlockCopy(values, 0, bytes, 0, bytes.Length);
            return bytes;
        }
    } // DataSequence
} // MIMENIX.Tools.ExportToDatabase.TrackitDataModel
