using System;
using System.Collections.Generic;

namespace MIMENIX.Database.EntityFramework.Migration {
	/// <summary>
	/// Keeps database updates per context type; the order of returned migrations does not matter
	/// because the caller sorts them by source version.
	/// </summary>
	public interface IMigrationResolver {
		/// <summary>
		/// Adds the specified migration to the registered ones for the specified context type.
		/// </summary>
		void AddMigration(Type p_oContextType, IDatabaseUpdate p_oUpdate);
		/// <summary>
		/// Gets registered migrations for the specified type.
		/// </summary>
		/// <param name="p_oContextType">Context type to get migrations for.</param>
		/// <returns>A list of migrations for the specified context type.</returns>
		IEnumerable<IDatabaseUpdate> GetMigrations(Type p_oContextType);
	}
}
