namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Provides generic attributes handling.
    /// </summary>
    public static class Attributes
    {
        /// <summary>
        /// Gets an attribute of the specified type to the value of the enumeration.
        /// </summary>
        /// <typeparam name="T">Attribute type</typeparam>
        /// <param name="p_oEnum">An enumeration value</param>
        /// <returns>Attribute of the specified type</returns>
        public static T GetAttributeOfEnumValue<T>(this Enum p_oEnum) where T : Attribute
        {
            // Reads T declared on the named enum member; throws IndexOutOfRangeException if the
            // value names no member (combined flags, undefined numbers) or the member lacks T.
            return (T)p_oEnum.GetType().GetMember(p_oEnum.ToString())[0].
                GetCustomAttributes(typeof(T), false)[0];
        }
    }
}
