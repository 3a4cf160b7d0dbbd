/*
 * Holds four administrative text values: file creation date, module, task name and measurement
 * date. The constructor sets each to an empty string rather than null. An XML node string can be
 * set but not read back through a property.
 */
using MIMENIX.Interfaces;
namespace MIMENIX.Framework
{
	/// <summary>
	/// The basic class inherits the interface <see cref="IAdministrative" />
	/// </summary>
	public partial class Administrative : IAdministrative, IMutable<IAdministrativeImmutable>, IAdministrativeImmutable, IImmutable<IAdministrativeImmutable>
	{
		protected string m_oXMLNode;
		protected string m_oFileCreationDate;
		protected string m_oModule;
		protected string m_oTaskName;
		protected string m_oMeasDate;

		public Administrative() : base()
		{
			FileCreationDate = string.Empty;
			MeasDate = string.Empty;
			Module = string.Empty;
			TaskName = string.Empty;
			m_oXMLNode = string.Empty;
		}

		#region IMutable Members

		/// <summary>
		/// Write-only: the value is kept in the protected m_oXMLNode, which only this class and
		/// derived classes can read.
		/// </summary>
		public string XMLNode
		{
			set
			{
				m_oXMLNode = value;
			}
		}

		#region IImmutable

		public string FileCreationDate
		{
			get
			{
				return m_oFileCreationDate;
			}

			set
			{
				m_oFileCreationDate = value;
			}
		}

		public string Module
		{
			get
			{
				return m_oModule;
			}

			set
			{
				m_oModule = value;
			}
		}

		public string TaskName
		{
			get
			{
				return m_oTaskName;
			}

			set
			{
				m_oTaskName = value;
			}
		}

		public string MeasDate
		{
			get
			{
				return m_oMeasDate;
			}

			set
			{
				m_oMeasDate = value;
			}
		}
		#endregion
		#endregion
	}
}
