/*
 * Opens an Entity Framework context on a SQLite file, configures it from flags, and turns failed
 * saves into typed constraint exceptions. The constructor builds the connection, sets lazy loading
 * and change detection, and can run an integrity check before the context is handed out. Both save
 * methods send a DbUpdateException through ToDatabaseException. That method reads the innermost
 * exception's message to pick a unique or foreign-key subclass, records the database path on it
 * and logs it. Any other failure is rethrown as it came.
 */
using System;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MIMENIX.Database.EntityFramework.SQLite;

namespace MIMENIX.Database.EntityFramework {
	/// <summary>
	/// Base of every context: opens the SQLite database file <see cref="DatabaseName"/> with
	/// foreign keys enforced, applies the <see cref="DatabaseContextFlags"/> and reports violated
	/// constraints as <see cref="DatabaseConstraintException"/>s.
	/// </summary>
	[DbConfigurationType(typeof(SQLiteConfiguration))]
	public abstract class ContextBase : DbContext {
		/// <summary>
		/// The context owns the connection passed here and disposes it along with itself.
		/// </summary>
		protected ContextBase(string p_strDatabaseName, DatabaseContextFlags p_eConfigFlags)
			: base(new SQLiteConnection($"data source={p_strDatabaseName};datetimeformat=UnixEpoch;foreign keys=true"), true) {
			DatabaseName = p_strDatabaseName;
			Configuration.LazyLoadingEnabled = !p_eConfigFlags.HasFlag(DatabaseContextFlags.DisableLazyLoading);
			Configuration.AutoDetectChangesEnabled = !p_eConfigFlags.HasFlag(DatabaseContextFlags.DisableAutoDetectChanges);

			// Any first row other than "ok", or no row at all, fails the check, so a damaged file
			// throws before the caller gets the context.
			if (p_eConfigFlags.HasFlag(DatabaseContextFlags.EnableIntegrityCheck) && Database.SqlQuery<string>("PRAGMA integrity_check").FirstOrDefault() != "ok") {
				throw new DatabaseException($"{p_strDatabaseName}: Integrity check failed.") { DatabasePath = p_strDatabaseName };
			}
		}

		/// <summary>
		/// Gets the path of the database file.
		/// </summary>
		public string DatabaseName { get; }

		public override int SaveChanges() {
			try {
				return base.SaveChanges();
			} catch (DbUpdateException e) {
				throw ToDatabaseException(e);
			}
		}

		public override async Task<int> SaveChangesAsync(CancellationToken p_oCancellationToken) {
			try {
				return await base.SaveChangesAsync(p_oCancellationToken);
			} catch (DbUpdateException e) {
				throw ToDatabaseException(e);
			}
		}

		private Exception ToDatabaseException(DbUpdateException p_oException) {
			Exception oInner = p_oException.GetBaseException();
			DatabaseException oResult;
			// Matching is by substring of the SQLite message, so other constraint kinds fall
			// through to the unchanged exception.
			if (oInner is SQLiteException && oInner.Message.Contains("UNIQUE constraint failed")) {
				oResult = new UniqueConstraintException(oInner.Message, p_oException);
			} else if (oInner is SQLiteException && oInner.Message.Contains("FOREIGN KEY constraint failed")) {
				oResult = new ForeignKeyConstraintException(oInner.Message, p_oException);
			} else {
				return p_oException;
			}

			oResult.DatabasePath = DatabaseName;
			// Only the two mapped constraint cases are logged.
			Logger.Instance.Error("{0}: {1}", DatabaseName, oInner.Message);
			return oResult;
		}
	}
}
