using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace MIMENIX.Applications.Navigator
{
	/// <summary>
	/// Wraps one "modul" element and keeps it holding every default child element, so readers never
	/// meet a missing name, icon or visible entry.
	/// </summary>
	public class ConfigurationModule
	{
		private static readonly Dictionary<string, string> msro_oDefaultElements =
			new Dictionary<string, string>
			{
				{ "name", string.Empty },
				{ "version", string.Empty },
				{ "description", string.Empty },
				{ "icon", string.Empty },
				{ "param", string.Empty },
				{ "program", string.Empty },
				{ "visible", "1" },
				{ "guid", string.Empty },
			};

		public const string IGNORE_LICENSE_CHECK_ATTRIBUTE = "ignorelicensecheck";

		public XElement Module { get; private set; }

		/// <summary>
		/// Null starts an empty "modul"; any other element name is refused, so Module is always a
		/// "modul" element.
		/// </summary>
		public ConfigurationModule(XElement p_oModule = null)
		{
			if (p_oModule != null && p_oModule.Name != "modul")
			{
				throw new ArgumentException("Given XElement must have the name 'modul' or be null.");
			}

			Module = p_oModule ?? new XElement("modul");
		}

		/// <summary>
		/// Yields a "modul" element with every default child at its default value, visible set to
		/// "1".
		/// </summary>
		public static XElement CreateDefaultModule()
		{
			ConfigurationModule oTmpConfigModule = new ConfigurationModule();
			oTmpConfigModule.Complete();
			return oTmpConfigModule.Module;
		}

		/// <summary>
		/// Override the values of the own module element with the values of the given module element
		/// </summary>
		public void Update(XElement p_oSource)
		{
			// This attribute might not exist so we have to take this into account.
			XAttribute oAttribute = p_oSource.Attribute(IGNORE_LICENSE_CHECK_ATTRIBUTE);

			if (oAttribute != null)
			{
				Module.SetAttributeValue(IGNORE_LICENSE_CHECK_ATTRIBUTE, oAttribute.Value);
			}
			else
			{
				// Setting null removes the attribute, so a source without it clears the flag
				// instead of keeping the old one.
				Module.SetAttributeValue(IGNORE_LICENSE_CHECK_ATTRIBUTE, null);
			}

			foreach (XElement oElement in p_oSource.Elements())
			{
				XName sElementName = oElement.Name;
				XElement oTmpElement = Module.Element(sElementName);

				if (oTmpElement == null)
				{
					// The source element itself is added, not a copy; if it already has a parent,
					// LINQ to XML clones it.
					Module.Add(oElement);
					continue;
				}

				// Preserve module visibility now
				switch (sElementName.LocalName)
				{
					// The existing visible value stays as it is, keeping the user's choice when a
					// module definition is refreshed.
					case "visible":
						/* Ignore visibility */
						break;
					default:
						oTmpElement.Value = oElement.Value;
						break;
				}
			}

			// Runs last so default elements missing from both source and target are still added.
			Complete();
		}

		/// <summary>
		/// Ensure that our module element has all default elements defined
		/// </summary>
		public void Complete()
		{
			foreach (KeyValuePair<string, string> oElement in msro_oDefaultElements)
			{
				// Add missing default elements
				if (Module.Element(oElement.Key) == null)
				{
					Module.Add(new XElement(oElement.Key, oElement.Value));
				}
			}
		}
	}
}
