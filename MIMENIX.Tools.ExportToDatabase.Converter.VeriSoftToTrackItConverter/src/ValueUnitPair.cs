using System.Text;
using MIMENIX.Framework.Conversion;

namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    /// <summary>
    /// A nullable float paired with an optional unit string; either may be absent.
    /// </summary>
    class ValueUnitPair
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValueUnitPair"/> class.
        /// </summary>
        public ValueUnitPair()
        {
            Value = null;
            Unit = null;
        }

        /// <summary>
        /// Gets or sets the value for given unit.
        /// </summary>
        /// <value>
        /// The value.
        /// </value>
        public float? Value { get; set; }

        /// <summary>
        /// Gets or sets the unit.
        /// </summary>
        /// <value>
        /// The unit.
        /// </value>
        public string Unit { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("ValueUnitPair: ");

            if (Value.HasValue)
            {
                // ToStoreString comes from MIMENIX.Framework.Conversion, so the printed value
                // does not depend on default float formatting.
                stringBuilder.Append($"Value = {Value.Value.ToStoreString()}; ");
            }

            if (!string.IsNullOrWhiteSpace(Unit))
            {
                stringBuilder.Append($"Unit = {Unit}");
            }

            // Trimming removes the trailing "; " when no unit follows; e.g. Value 2 with no unit
            // gives "ValueUnitPair: Value = 2".
            return stringBuilder.ToString().TrimEnd(';', ' ');
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // A blank unit is left out of the hash, so null, empty and whitespace units hash the
            // same; a null Value hashes as 0.
            return string.IsNullOrWhiteSpace(Unit) ? Value.GetHashCode() : Value.GetHashCode() ^ Unit.GetHashCode();
        }
    }
}
