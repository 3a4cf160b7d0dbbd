using System;

namespace MIMENIX.Attributes
{
    /// <summary>
    /// Assigns a data type
    /// </summary>
    public class DatatypeAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute with the given data type
        /// </summary>
        /// <param name="p_oType">data type</param>
        public DatatypeAttribute(Type p_oType)
        {
            // The setter is protected, so only subclasses can change the type after construction.
            Datatype = p_oType;
        }

        /// <summary>
        /// Assigned data type
        /// </summary>
        public Type Datatype { get; protected set; }
    }

    /// <summary>
    /// Assigns a display name to an enumeration value
    /// </summary>
    public class EnumDisplayNameAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute with the given display name
        /// </summary>
        /// <param name="p_oEnumDisplayName">display name</param>
        public EnumDisplayNameAttribute(string p_oEnumDisplayName)
        {
            // Read through reflection on enumeration fields, as in the store mode enumeration.
            EnumDisplayName = p_oEnumDisplayName;
        }

        /// <summary>
        /// Display name
        /// </summary>
        public string EnumDisplayName { get; protected set; }
    }

    /// <summary>
    /// Assigns a short name to an enumeration value
    /// </summary>
    public class EnumShortNameAttribute : Attribute
    {
        /// <summary>
        /// Creates the attribute with the given short name
        /// </summary>
        /// <param name="p_oEnumShortName">short name</param>
        public EnumShortNameAttribute(string p_oEnumShortName)
        {
            // The short name is kept as passed; a null value is not rejected.
            EnumShortName = p_oEnumShortName;
        }

        /// <summary>
        /// Short name
        /// </summary>
        public string EnumShortName { get; protected set; }
    }
}
