/*
 * Models a named, defined value type with a value kind, an optional unit and precision, and sets
 * of data points and limits. The public constructor first runs the protected one, which assigns a
 * new Guid and empty sets, then fills in the fields. Equality and hashing use only Definition,
 * Name, Unit and ValueType, so Id, Guid and Precision never decide equality.
 */
namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    public class DataType : IEquatable<DataType>
    {
        public DataType(
            String p_strName,
            String p_strDefinition,
            AnalyzeValueType? p_eValueType = null,
            Int32? p_iPrecision = null)
            : this()
        {
            Name = p_strName;
            Definition = p_strDefinition;
            // A missing value type means Long (integer).
            ValueType = p_eValueType ?? AnalyzeValueType.Long;
            // Only Double values get a precision, 3 when none is passed; for other value types
            // Precision stays null even if one was given.
            if (ValueType == AnalyzeValueType.Double)
            {
                Precision = p_iPrecision ?? 3;
            }
        }

        protected DataType()
        {
            Guid = System.Guid.NewGuid().ToString();
            // Both sets use the ObjectReference comparer instead of the element types' own
            // equality.
            DataPoints = new HashSet<DataPoint>(new EqualityComparer.ObjectReference());
            Limits = new HashSet<Limit>(new EqualityComparer.ObjectReference());
        }

        public virtual ICollection<DataPoint> DataPoints { get; set; }

        [Validation.DataTypeDefinition]
        public String Definition { get; set; }

        [DataMember]
        public String Guid { get; set; }

        public Int64 Id { get; set; }

        public virtual ICollection<Limit> Limits { get; set; }

        [Validation.DataTypeName]
        public String Name { get; set; }

        [Validation.Precision]
        public Int32? Precision { get; set; }

        [Validation.Unit]
        public String Unit { get; set; }

        public AnalyzeValueType ValueType { get; set; }

        public bool Equals(DataType other)
        {
            if (other == null) { return false; }
            if (ReferenceEquals(this, other)) { return true; }
            return
                String.Equals(Definition, other.Definition)
                && String.Equals(Name, other.Name)
                && String.Equals(Unit, other.Unit)
                && ValueType == other.ValueType;
        }

        public override String ToString()
        {
            // A blank or whitespace Definition drops the brackets: Name "Temp" with Definition
            // "T1" gives "Temp (T1)", but with Definition " " gives "Temp".
            return String.Format(
                String.IsNullOrWhiteSpace(Definition) ? "{0}" : "{0} ({1})",
                Name,
                Definition);
        }

        public override Boolean Equals(Object obj)
        {
            if (obj == null) { return false; }
            if (ReferenceEquals(this, obj)) { return true; }
            // The runtime types must match exactly, which the typed Equals overload does not
            // check.
            if (obj.GetType() != GetType()) { return false; }
            return Equals((DataType)obj);
        }

        public override Int32 GetHashCode()
        {
            // Null strings contribute 0; each step multiplies by 397 and XORs in the next field,
            // ending with ValueType's numeric value.
            return
                ((((Definition != null ? Definition.GetHashCode() : 0) * 397
                    ^ (Name != null ? Name.GetHashCode() : 0)) * 397
                    ^ (Unit != null ? Unit.GetHashCode() : 0)) * 397)
                ^ (Int32)ValueType;
        }
    }
}
