using System;
using System.Runtime.Serialization;

namespace MIMENIX.Database.EntityFramework
{
	/// <summary>
	/// Exception for all violated foreign key constraints on the database.
	/// </summary>
	[Serializable]
	public class ForeignKeyConstraintException : DatabaseConstraintException
	{
		/// <summary>
		/// Initializes a new instance of
		/// the <see cref="ForeignKeyConstraintException" /> class.
		/// </summary>
		public ForeignKeyConstraintException()
		{
		}

		/// <summary>
		/// Initializes a new instance of
		/// the <see cref="ForeignKeyConstraintException" /> class.
		/// </summary>
		/// <param name="p_strMessage">The message that describes the error.</param>
		public ForeignKeyConstraintException(
			string p_strMessage
		)
		 : base(p_strMessage)
		{
		}

		/// <summary>
		/// Initializes a new instance of
		/// the <see cref="ForeignKeyConstraintException" /> class.
		/// </summary>
		/// <param name="p_strMessage">The message that describes the error.</param>
		/// <param name="p_oInnerException">The inner exception.</param>
		public ForeignKeyConstraintException(
			string		p_strMessage,
			Exception	p_oInnerException
		)
		 : base(p_strMessage, p_oInnerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of 
		/// the <see cref="ForeignKeyConstraintException" /> class.
		/// </summary>
		/// <param name="p_oInfo">The <see cref="SerializationInfo" />
		/// that holds the serialized object data about the exception 
		/// being thrown.</param>
		/// <param name="p_oContext">The <see cref="StreamingContext" />
		/// that contains contextual information about the source or 
		/// destination.</param>
		protected ForeignKeyConstraintException(
			SerializationInfo	p_oInfo,
			StreamingContext	p_oContext
		)
		 : base(p_oInfo, p_oContext)
		{
		}
	}
}
