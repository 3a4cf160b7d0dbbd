using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    /// <summary>
    /// Measurement equipment such as a dosimeter or a detector. 
    /// </summary>
    public class MeasuringEquipment : IEquatable<MeasuringEquipment>
    {
        /// <summary>
        /// Initializes a new instance of the MeasuringEquipment class with the specified name.
        /// </summary>
        /// <param name="p_strName">The name of the measurement equipment.</param>
        public MeasuringEquipment(string p_strName)
            : this()
        {
            this.Name = p_strName;
        }

        /// <summary>
        /// Initializes a new instance of the MeasuringEquipment class. Only used internally by MeasurementParser and EF Core.
        /// </summary>
        protected MeasuringEquipment()
        {
            // Each new instance gets a fresh random Guid, so two objects built with the same name
            // still carry different Guids.
            this.Guid = System.Guid.NewGuid().ToString();

            // The collections start empty, never null, whichever constructor is used.
            this.Measurements = new HashSet<Measurement>(new EqualityComparer.ObjectReference());
            this.Limits = new HashSet<Limit>(new EqualityComparer.ObjectReference());
        }

        /// <summary>
        /// An automatically created guid. Should be used as the unique global identifier.
        /// </summary>
        public string Guid { get; set; }

        /// <summary>
        /// The internal primary key database identifier of the measurement equipment. Must not be used for identification between multiple databases and backups!
        /// </summary>
        public long Id { get; set; }

        /// <summary>
        /// Collection of limits that are used to build limit scales.
        /// </summary>
        public virtual ICollection<Limit> Limits { get; set; }

        /// <summary>
        /// Collection of measurement objects that are associated with this measurement equipment.
        /// </summary>
        public virtual ICollection<Measurement> Measurements { get; set; }

        /// <summary>
        /// The name of the measurement equipment. Should be a unique identifier but is not enforced.
        /// </summary>
        [Validation.Name]
        public string Name { get; set; }

        /// <summary>
        /// Determines whether the specified MeasuringEquipment instance has the same value.
        /// </summary>
        /// <param name="p_oOther">The second value to compare.</param>
        /// <returns>true if the value of the value parameter is the same as the value instance; otherwise, false.</returns>
        public bool Equals(MeasuringEquipment p_oOther)
        {
            if (p_oOther == null) { return false; }

            // Equality uses only Name, compared ordinally and case-sensitively; Guid and Id are
            // ignored. Two instances with null names are equal.
            return this.Name == p_oOther.Name;
        }

        /// <summary>
        /// Compares this object for equality with another object.
        /// </summary>
        /// <param name="p_oOther">The object to compare this object with.</param>
        /// <returns>Returns true if "obj" is equal to this object; otherwise, false.</returns>
        public override bool Equals(object p_oOther)
        {
            // Any object that is not a MeasuringEquipment, including null, compares as unequal.
            MeasuringEquipment oOther = p_oOther as MeasuringEquipment;
            if (oOther == null) { return false; }

            return this.Equals(oOther);
        }

        /// <summary>
        /// Gets the hash code of this object. Objects that are considered to be equal always produce the same hash code.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash depends only on Name, matching Equals. A null name hashes like an empty
            // string, and the seed is 37 * 29 = 1073.
            return unchecked(37 * 29) + (this.Name ?? string.Empty).GetHashCode();
        }

        /// <summary>
        /// Returns the name of the measuring equipment.
        /// </summary>
        /// <returns>The name of the measuring equipment.</returns>
        public override string ToString()
        {
            // This returns null when Name is unset.
            return this.Name;
        }
    }
}
