using System;
using System.ComponentModel;
using System.Reflection;

namespace MIMENIX.Framework.Conversion
{
	/// <summary>
	/// Enums conversion functions
	/// </summary>
	public static class Enums
	{
		#region Enum conversion

		/// <summary>
		/// Gets a DescriptionAttribute for an enum if existing or returns the string representation for that enum if not.
		/// </summary>
		/// <param name="p_oEnum">The enum</param>
		/// <returns>The description attribute text of the enum or the string representation of the enum if not available.</returns>
		public static string GetDescription(this Enum p_oEnum)
		{
			// Relies on p_oEnum.ToString() naming a single declared field. A combined [Flags]
			// value or an undefined numeric value gives no field, so oFieldInfo is null and the
			// string representation is returned.
			FieldInfo oFieldInfo = p_oEnum.GetType().GetField(p_oEnum.ToString());

			if (oFieldInfo == null)
				return p_oEnum.ToString();

			DescriptionAttribute[] oDescriptionAttributes = (DescriptionAttribute[])oFieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);

			// Only the first DescriptionAttribute is used; without one, the member name is
			// returned unchanged.
			if (oDescriptionAttributes.Length > 0)
				return oDescriptionAttributes[0].Description;

			return p_oEnum.ToString();
		}

		/// <summary>
		/// Gets a specific attribute for a specific property keyword like "Description".
		/// </summary>
		/// <typeparam name="T">Attribute type</typeparam>
		/// <param name="p_oEnum">The enum</param>
		/// <param name="p_strPropertyName">The name of the attribute property the value shall be taken from.</param>
		/// <returns>The value of the enums attribute</returns>
		public static object GetAttribute<T>(Enum p_oEnum, string p_strPropertyName) where T : Attribute
		{
			FieldInfo oFieldInfo;

			oFieldInfo = p_oEnum.GetType().GetField(p_oEnum.ToString());

			// Only attributes declared directly on the field count, because inherit is false.
			var regAttributes = (T[])oFieldInfo.GetCustomAttributes(typeof(T), false);

			// A member without an attribute of type T is reported with the same message as a
			// missing property, so callers cannot tell the two apart.
			if (regAttributes.Length <= 0)
				throw new Exception(string.Format(ErrorStringsFramework.GetEnumAttribute, p_strPropertyName, p_oEnum.GetType(), p_oEnum));

			try
			{
				Type attributeType = regAttributes[0].GetType();

				// A missing or non-public property makes prop null, and the NullReferenceException
				// is turned into the generic message in the catch.
				PropertyInfo prop = attributeType.GetProperty(p_strPropertyName, BindingFlags.Public | BindingFlags.Instance);

				return prop.GetValue(regAttributes[0], null);
			}
			catch (Exception)
			{
				throw new Exception(string.Format(ErrorStringsFramework.GetEnumAttribute, p_strPropertyName, p_oEnum.GetType(), p_oEnum));
			}
		}

		/// <summary>
		/// Finds the appropriate value of a enum-type according to a specific enums description-attribute.
		/// </summary>
		/// <param name="p_oType">A type</param>
		/// <param name="p_strEnumDescription">The enums description value</param>
		/// <returns>The enums value</returns>
		public static object GetValueForDescription(Type p_oType, string p_strEnumDescription)
		{
			try
			{
				// GetFields() also returns the enum's value__ instance field; it has no
				// DescriptionAttribute, so it is never matched and GetValue(null) is never called
				// on it.
				FieldInfo[] oFields = p_oType.GetFields();

				foreach (FieldInfo info in oFields)
				{
					var regDescriptionAttributes = (DescriptionAttribute[])info.GetCustomAttributes(typeof(DescriptionAttribute), false);

					// Descriptions are compared by exact, case-sensitive string equality, and the
					// first matching field in declaration order wins, so duplicate descriptions
					// resolve to the earlier member.
					if ((regDescriptionAttributes.Length > 0) && (regDescriptionAttributes[0].Description == p_strEnumDescription))
						return info.GetValue(null);
				}
			}
			catch (Exception)
			{
			}
			// Every failure, including a null type or a reflection error swallowed above, ends
			// here with the same "not found" exception.
			throw new Exception(string.Format(ErrorStringsFramework.GetEnumValueForDescription, p_strEnumDescription, p_oType));
		}

		/// <summary>
		/// Finds the appropriate value of a enum-type according to a specific enums description-attribute.
		/// </summary>
		/// <typeparam name="T">Attribute type</typeparam>
		/// <param name="p_oType">A type</param>
		/// <param name="p_strEnumAttributeName">The name of the attribute</param>
		/// <param name="p_strEnumAttributeValue">The attributes value</param>
		/// <returns>The enums value</returns>
		public static object GetValueForAttribute<T>(Type p_oType, string p_strEnumAttributeName, string p_strEnumAttributeValue) where T : Attribute
		{
			PropertyInfo oProperty;

			try
			{
				var oFields = p_oType.GetFields();

				foreach (FieldInfo info in oFields)
				{
					var oAttributes = (T[])info.GetCustomAttributes(typeof(T), false);

					if (oAttributes.Length > 0)
					{
						var oAttributeType = oAttributes[0].GetType();

						oProperty = oAttributeType.GetProperty(p_strEnumAttributeName, BindingFlags.Public | BindingFlags.Instance);

						// The property value is compared through ToString(), so non-string
						// properties match on their text form. A null property value throws inside
						// the try and is reported as "not found".
						if (oProperty.GetValue(oAttributes[0], null).ToString() == p_strEnumAttributeValue)
							return info.GetValue(null);
					}
				}
			}
			catch (Exception)
			{
			}
			throw new Exception(string.Format(ErrorStringsFramework.GetEnumValueForAttribute, p_strEnumAttributeName, p_strEnumAttributeValue, p_oType.ToString()));
		}

		#endregion
	}
}
