using System.Linq;
using System.Threading.Tasks;

namespace MIMENIX.Database.EntityFramework.Migration {

	public static class Migration<T> where T : ContextBase {

		/// <summary>
		/// Performs all database updates/migrations for a given context.
		/// </summary>
		/// <returns><c>true</c> if database updates were performed; <c>false</c> if database was already up-to-date.</returns>
		/// <exception cref="DatabaseException">A database error occurred or updating the database failed.</exception>
		public static async Task<bool> PerformMigrations(IMigrationResolver p_oMigrationResolver, string p_strDatabaseName) {
			var migrations = p_oMigrationResolver.GetMigrations(typeof(T));
			bool l_bAnyUpdated = false;

			// Ascending source order lets each update produce the version the next one expects, so
			// several steps can run in one pass.
			foreach(var l_oDbUpdate in migrations.OrderBy(m => m.SourceVersion)) {
				try {
					Logger.Instance.Debug($"Attempting to update database {p_strDatabaseName}.");

					// A false result only means the step did not apply; the loop continues with
					// the next one.
					if(!await l_oDbUpdate.Update(p_strDatabaseName)) {
						Logger.Instance.Debug("Database update was not performed.");
					} else {
						Logger.Instance.Debug("Database update was successful.");
						l_bAnyUpdated = true;
					}
				} catch(DatabaseException e) {
					Logger.Instance.Error($"Database update failed: {e.Message}");
					// The first failure stops all later migrations.
					throw;
				}
			}

			return l_bAnyUpdated;
		}

	}
}
