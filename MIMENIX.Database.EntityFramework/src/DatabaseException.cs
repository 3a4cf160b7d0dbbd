using System;
using System.Runtime.Serialization;

namespace MIMENIX.Database.EntityFramework
{
	/// <summary>
	/// Base for all database exceptions.
	/// </summary>
	[Serializable]
	public class DatabaseException : Exception
	{
		/// <summary>
		/// Zu öffnende Datenbank.
		/// </summary>
		/// <value>Datenbank.</value>
		public string DatabasePath { get; set; }

		/// <summary>
		/// Initializes a new instance of
		/// the <see cref="DatabaseException" /> class.
		/// </summary>
		public DatabaseException()
		{
		}

		/// <summary>
		/// Initializes a new instance of
		/// the <see cref="DatabaseException" /> class.
		/// </summary>
		/// <param name="p_strMessage">The message that describes the error.</param>
		public DatabaseException(
			string p_strMessage
		)
		 : base(p_strMessage)
		{
		}

		/// <summary>
		/// Initializes a new instance of
		/// the <see cref="DatabaseException" /> class.
		/// </summary>
		/// <param name="p_strMessage">The message that describes the error.</param>
		/// <param name="p_oInnerException">The inner exception.</param>
		public DatabaseException(
			string		p_strMessage,
			Exception	p_oInnerException
		)
		 : base(p_strMessage, p_oInnerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of 
		/// the <see cref="DatabaseException" /> class.
		/// </summary>
		/// <param name="p_oInfo">The <see cref="SerializationInfo" />
		/// that holds the serialized object data about the exception 
		/// being thrown.</param>
		/// <param name="p_oContext">The <see cref="StreamingContext" />
		/// that contains contextual information about the source or 
		/// destination.</param>
		protected DatabaseException(
			SerializationInfo	p_oInfo,
			StreamingContext	p_oContext
		)
		 : base(p_oInfo, p_oContext)
		{
			// Reads the value GetObjectData stores under "DatabasePath", so both keys must stay
			// identical. Data lacking the key makes GetValue throw a SerializationException, and
			// the derived constraint exceptions fail to deserialize with it.
			DatabasePath = (string)p_oInfo.GetValue("DatabasePath", typeof(string));
		}

		/// <summary>
		/// When overridden in a derived class, sets the <see cref="SerializationInfo" />
		/// with information about the exception.
		/// </summary>
		/// <param name="p_oInfo">The <see cref="SerializationInfo" /> that holds the 
		/// serialized object data about the exception being thrown.</param>
		/// <param name="p_oContext">The <see cref="StreamingContext" /> that contains 
		/// contextual information about the source or destination.</param>
		/// <exception cref="System.ArgumentNullException">p_oInfo</exception>
		public override void GetObjectData(
			SerializationInfo	p_oInfo,
			StreamingContext	p_oContext
		)
		{
			// Checked here because AddValue would otherwise fail with a less specific
			// NullReferenceException.
			if (p_oInfo == null)
			{
				throw new ArgumentNullException("p_oInfo");
			}

			// Stored even when null, and the cast on reading turns it back into null. The base
			// call then adds the message and inner exception.
			p_oInfo.AddValue("DatabasePath", DatabasePath);

			base.GetObjectData(p_oInfo, p_oContext);
		}
	}
}
