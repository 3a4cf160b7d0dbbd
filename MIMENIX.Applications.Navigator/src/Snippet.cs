using System.Xml.Linq;

namespace MIMENIX.Applications.Navigator
{
	/// <summary>
	/// A snippet is a module definition as an XElement with a module tag
	/// and is stored in its own file with the .xml extension under the ProgramData/config folder.
	/// </summary>
	public class Snippet
	{
		/// <summary>
		/// Gets and sets the XML-Element of the snippet
		/// </summary>
		public XElement Xml { get; private set; }

		/// <summary>
		/// Gets and sets the file name of the snippet file
		/// </summary>
		public string FileName { get; private set; }

		/// <summary>
		/// An unreadable file leaves Xml null; LoadSnippets drops such snippets, and Save would
		/// fail on them.
		/// </summary>
		public Snippet(string p_strFileName)
		{
			FileName = p_strFileName;

			try
			{
				Xml = XElement.Load(p_strFileName);
			}
			catch
			{
				Xml = null;
			}
		}

		public void Save()
		{
			Xml.Save(FileName);
		}
	}
}
