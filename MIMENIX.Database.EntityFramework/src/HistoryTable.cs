/*
 * Reads and writes a per-database version history table through raw SQL on the context's
 * connection. The table is created if missing, each reached version is appended with a UTC time
 * stamp, and the rows are read back as HistoryTable objects whose Version text is parsed only on
 * demand.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SQLite;
using System.Threading.Tasks;

namespace MIMENIX.Database.EntityFramework {
	/// <summary>
	/// One row of a database's history table: the structure version the database reached and when.
	/// </summary>
	public class HistoryTable {
		public long Id { get; set; }

		public string Version { get; set; }

		public DateTime Date { get; set; }

		public System.Version GetVersion() {
			// Throws if the stored text does not parse: "1.2.0" parses, while "1.x" does not.
			return System.Version.Parse(Version);
		}

		public static async Task<IList<HistoryTable>> ReadDatabaseHistory(ContextBase p_oContext, string p_strTableName) {
			return await p_oContext.Database.SqlQuery<HistoryTable>($"SELECT Id, Version, Date FROM {p_strTableName}").ToListAsync();
		}

		public static Task<int> CreateHistoryTableIfNotExists(ContextBase p_oContext, string p_strTableName) {
			// Id is declared INTEGER PRIMARY KEY, so SQLite assigns it when the insert below
			// leaves it out.
			return p_oContext.Database.ExecuteSqlCommandAsync($"CREATE TABLE IF NOT EXISTS {p_strTableName}(Id INTEGER NOT NULL PRIMARY KEY, Version TEXT NOT NULL, Date DATETIME NOT NULL)");
		}

		public static Task<int> InsertIntoDatabaseHistory(ContextBase p_oContext, Version p_oVersion, string p_strTableName) {
			return p_oContext.Database.ExecuteSqlCommandAsync($"INSERT INTO {p_strTableName}(Version, Date) VALUES(@version, @date)",
				new SQLiteParameter("@version", p_oVersion.ToString()), new SQLiteParameter("@date", DateTime.UtcNow));
		}
	}
}
