using System;
using System.Linq;
using System.Xml.Serialization;

namespace MIMENIX.Applications.Navigator.Data
{
	/// <summary>
	/// The sections of Navigator.xml; the value is the section digit of an element Uid. Programs has
	/// no section of its own: it is the panel of the modules of the chosen group.
	/// </summary>
	public enum Sections
	{
		Favorites,
		Applications,
		Toolbox,
		Programs
	}

	public interface ISection
	{
		mephystonavigatorSectionGroupGroup GetSubgroup(int p_iIndex);

		int GetSubgroupCount();
	}

	public interface IGroup<T>
	{
		T[] modul { get; }
		string description { get; }
		byte visible { get; set; }

		string GetImageOrIcon();
	}

	public interface IModul
	{
		string program { get; set; }
		string param { get; set; }
		string icon { get; set; }
		string name { get; set; }
		string description { get; set; }
		string version { get; set; }
		byte visible { get; set; }
		byte ignorelicensecheck { get; }
		byte showonlyregistered { get; }
		bool showonlyregisteredSpecified { get; }
	}

	/// <summary>
	/// Root of Navigator.xml: the settings and one section per Sections name.
	/// </summary>
	[XmlRoot("mephysto-navigator")]
	public class mephystonavigator
	{
		public mephystonavigatorSettings settings { get; set; }

		[XmlElement("section")]
		public mephystonavigatorSection[] section { get; set; }

		/// <summary>
		/// The section named like the enum member; null when the file has none.
		/// </summary>
		public ISection GetSection(Sections p_oSection)
		{
			return section?.FirstOrDefault(s => s != null && s.name == p_oSection.ToString());
		}

		/// <summary>
		/// The section at the given position of the file; null outside the range.
		/// </summary>
		public ISection GetSection(int p_iSection)
		{
			return section?.ElementAtOrDefault(p_iSection);
		}

		public mephystonavigatorSettings GetSettings()
		{
			return settings;
		}
	}

	/// <summary>
	/// Version of the file and the texts the window shows.
	/// </summary>
	public class mephystonavigatorSettings
	{
		public string version { get; set; }
		public string startProgramMessage { get; set; }
		public string infoConfig { get; set; }
		public string infoMinimize { get; set; }
		public string infoClose { get; set; }
		public string infoShowFullNavigator { get; set; }
		public string infoMIMENIXLogo { get; set; }
		public string infoAbout { get; set; }
		public string quickSwitchNext { get; set; }
		public string quickSwitchPrevious { get; set; }
		public string popupDeleteFavorites { get; set; }
		public string questionEnterConfig { get; set; }
		public string textOk { get; set; }
		public string textCancel { get; set; }
		public string textDelete { get; set; }
		public string textVersion { get; set; }
	}

	/// <summary>
	/// A section holds one root group; the groups under it are the rows of the section.
	/// </summary>
	public class mephystonavigatorSection : ISection
	{
		public string name { get; set; }

		public mephystonavigatorSectionGroup group { get; set; }

		public mephystonavigatorSectionGroupGroup GetSubgroup(int p_iIndex)
		{
			return group?.group?.ElementAtOrDefault(p_iIndex);
		}

		public int GetSubgroupCount()
		{
			return group?.group?.Length ?? 0;
		}
	}

	public class mephystonavigatorSectionGroup
	{
		[XmlElement("group")]
		public mephystonavigatorSectionGroupGroup[] group { get; set; }
	}

	/// <summary>
	/// What every group level holds: texts, image or icon, visibility, subgroups and modules.
	/// </summary>
	public abstract class mephystonavigatorGroupBase : IGroup<IModul>
	{
		[XmlAttribute]
		public string type { get; set; }

		public string name { get; set; }
		public string description { get; set; }
		public string image { get; set; }
		public string icon { get; set; }
		public byte visible { get; set; }

		[XmlElement("group")]
		public mephystonavigatorSectionGroupGroupGroup[] group { get; set; }

		[XmlElement("modul")]
		public mephystonavigatorSectionGroupGroupModul[] modul { get; set; }

		IModul[] IGroup<IModul>.modul
		{
			get { return modul; }
		}

		/// <summary>
		/// The image when one is given, else the icon.
		/// </summary>
		public string GetImageOrIcon()
		{
			return string.IsNullOrWhiteSpace(image) ? icon : image;
		}
	}

	/// <summary>
	/// A row of a section; type SingleSelection lists its modules, ComposedSelection its subgroups as
	/// toolbars.
	/// </summary>
	public class mephystonavigatorSectionGroupGroup : mephystonavigatorGroupBase
	{
	}

	/// <summary>
	/// A subgroup; as a toolbar of a ComposedSelection group, selected is the index of the subgroup
	/// chosen last.
	/// </summary>
	public class mephystonavigatorSectionGroupGroupGroup : mephystonavigatorGroupBase
	{
		[XmlAttribute]
		public byte selected { get; set; }
	}

	public class mephystonavigatorSectionGroupGroupModul : IModul
	{
		[XmlAttribute]
		public byte ignorelicensecheck { get; set; }

		public string name { get; set; }
		public string version { get; set; }
		public string description { get; set; }
		public string icon { get; set; }
		public string param { get; set; }
		public string program { get; set; }
		public byte visible { get; set; }
		public string guid { get; set; }
		public byte showonlyregistered { get; set; }

		[XmlIgnore]
		public bool showonlyregisteredSpecified { get; set; }
	}
}
