namespace MIMENIX.ApplicationData
{
	using System;

	/// <summary>
	/// Raised when an application data file could not be loaded.
	/// </summary>
	[Serializable]
	public class DataLoadException : Exception
	{
		private readonly string m_strFilename;

		public DataLoadException(string p_strFilename, Exception p_oInnerException) :
			base(string.Format("File {0} could not be loaded successfully.", p_strFilename),
			     p_oInnerException)
		{
			// A null file name is stored as an empty string, so Filename never returns null; the
			// message text still shows the name as passed.
			m_strFilename = p_strFilename ?? string.Empty;
		}

		public string Filename
		{
			get { return m_strFilename; }
		}
	}
}
