using MIMENIX.Database.EntityFramework;
using System;
using System.Threading.Tasks;

namespace MIMENIX.Database.EntityFramework.Migration {
	/// <summary>
	/// Specifies to implement a class that performas db updates.
	/// </summary>
	public interface IDatabaseUpdate {
		/// <summary>
		/// Gets the source database version of the update.
		/// </summary>
		Version SourceVersion { get; }
		/// <summary>
		/// Gets the target database version of the update.
		/// </summary>
		Version TargetVersion { get; }
		/// <summary>
		/// Updates the database structure from <see cref="SourceVersion"/> to <see cref="TargetVersion"/>.
		/// </summary>
		/// <returns>True if update was performed, false if database was already up-to-date.</returns>
		/// <exception cref="DatabaseException">A database error occurred or updating the database failed.</exception>
		Task<bool> Update(string p_strDatabaseName);
	}
}
