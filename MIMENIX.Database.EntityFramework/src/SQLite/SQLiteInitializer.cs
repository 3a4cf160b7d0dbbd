using System.Data.Entity;
using System.IO;
using MIMENIX.Database.EntityFramework.Migration;

namespace MIMENIX.Database.EntityFramework.SQLite {
	/// <summary>
	/// Creates a missing or empty database file with the given SQL script, then performs the
	/// database updates registered for the context type.
	/// </summary>
	public class SQLiteInitializer<T> : IDatabaseInitializer<T> where T : ContextBase {
		private readonly string m_strSQLStatement;

		public SQLiteInitializer(string p_strSQLStatement) {
			m_strSQLStatement = p_strSQLStatement;
		}

		public void InitializeDatabase(T p_oContext) {
			string strDatabaseFile = p_oContext.DatabaseName;
			if (!File.Exists(strDatabaseFile) || new FileInfo(strDatabaseFile).Length == 0) {
				Logger.Instance.Info("{0}: Creating database.", strDatabaseFile);
				Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(strDatabaseFile)));
				p_oContext.Database.ExecuteSqlCommand(m_strSQLStatement);
			}

			Migration<T>.PerformMigrations(SQLiteConfiguration.MigrationResolver, strDatabaseFile).GetAwaiter().GetResult();
		}
	}
}
