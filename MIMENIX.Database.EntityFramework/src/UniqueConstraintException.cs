using System;
using System.Runtime.Serialization;

namespace MIMENIX.Database.EntityFramework
{
	/// <summary>
	/// Exception for all violated unique constraints on the database.
	/// </summary>
	[Serializable]
	public class UniqueConstraintException : DatabaseConstraintException
	{
		/// <summary>
		/// Initializes a new instance of
		/// the <see cref="UniqueConstraintException" /> class.
		/// </summary>
		public UniqueConstraintException()
		{
		}

		/// <summary>
		/// Initializes a new instance of 
		/// the <see cref="UniqueConstraintException" /> class.
		/// </summary>
		/// <param name="p_strMessage">The message that describes the error.</param>
		public UniqueConstraintException(
			string p_strMessage
		)
		 : base(p_strMessage)
		{
		}

		/// <summary>
		/// Initializes a new instance of
		/// the <see cref="UniqueConstraintException" /> class.
		/// </summary>
		/// <param name="p_strMessage">The message that describes the error.</param>
		/// <param name="p_oInnerException">The inner exception.</param>
		public UniqueConstraintException(
			string		p_strMessage,
			Exception	p_oInnerException
		)
		 : base(p_strMessage, p_oInnerException)
		{
		}

		/// <summary>
		/// Initializes a new instance of 
		/// the <see cref="UniqueConstraintException" /> class.
		/// </summary>
		/// <param name="p_oInfo">The <see cref="SerializationInfo" />
		/// that holds the serialized object data about the exception 
		/// being thrown.</param>
		/// <param name="p_oContext">The <see cref="StreamingContext" />
		/// that contains contextual information about the source or 
		/// destination.</param>
		protected UniqueConstraintException(
			SerializationInfo	p_oInfo,
			StreamingContext	p_oContext
		)
		 : base(p_oInfo, p_oContext)
		{
		}
	}
}
