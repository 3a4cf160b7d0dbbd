/*
 * Applies one versioned schema update to a SQLite database file and records the new version in a
 * "DatabaseHistory" table. The SQL-string overload wraps its statement in a function for the
 * second overload, which does the work. It reads the highest recorded version through one context,
 * then copies the file to a timestamped backup. It runs the update, then inserts the target
 * version through a fresh context. On failure it copies the backup back if one was made, and
 * either returns false (unknown starting version) or throws DatabaseException.
 */
using System;
using System.Data.Common;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;


namespace MIMENIX.Database.EntityFramework.SQLite {

	public static class SQLiteUpdater {

		private const string BACKUP_DIR = "UpdateBackup";


		public static async Task<bool> Update(Func<ContextBase> p_oContextCreator, Version p_oSourceVersion, Version p_oTargetVersion, string p_strSQLStatement) {

			// The statement runs on its own connection opened from the file path, not through a
			// context, and its affected-row count becomes the result the other overload logs.
			bool bRes =await  Update(p_oContextCreator, p_oSourceVersion, p_oTargetVersion,  async p_strDatabaseFile => {
				using(SQLiteConnection l_oConnection = new SQLiteConnection($"data source={p_strDatabaseFile};datetimeformat=UnixEpoch")) {
					using(SQLiteCommand l_oCommand = l_oConnection.CreateCommand()) {
						l_oCommand.CommandText = p_strSQLStatement;
						await l_oConnection.OpenAsync();
						return await l_oCommand.ExecuteNonQueryAsync();
					}
				}
			});
			return bRes;
		}


		public static async Task<bool> Update(Func<ContextBase> p_oContextCreator, Version p_oSourceVersion, Version p_oTargetVersion, Func<string, Task<int>> p_oUpdateFunc) {

			string l_strBackupFile = null;
			string l_strDatabaseFile = null;
			bool l_bUpdateFromUnknown = false;

			try {
				// This context only reads the version and makes the backup; it is disposed before
				// p_oUpdateFunc runs, and a second context records the new version afterwards.
				using(ContextBase l_oContext = p_oContextCreator()) {
					l_strDatabaseFile = l_oContext.DatabaseName;

					Version l_oLatestVersion;
					try {
                        var l_oDBHistory = await HistoryTable.ReadDatabaseHistory(l_oContext, "DatabaseHistory");

                        var l_oDatabaseVersions = from h in l_oDBHistory
                                                  select h.GetVersion();
					// An empty history makes Max() null, giving version 0.0, so the update is then
					// skipped unless its source version is 0.0.
					l_oLatestVersion = l_oDatabaseVersions.Max() ?? new Version();
					} catch(SQLiteException e) when (e.Message.Contains(string.Format("no such table: {0}", "DatabaseHistory"))) {
						// A missing history table means an unknown version: the table is created,
						// the database is assumed to be at the source version, and a later failure
						// returns false instead of throwing.
						Logger.Instance.Warning("{0}: Database version unknown, the update may fail.", l_strDatabaseFile);
						await HistoryTable.CreateHistoryTableIfNotExists(l_oContext, "DatabaseHistory");
						l_bUpdateFromUnknown = true;
						l_oLatestVersion = p_oSourceVersion;
					}

					// With latest 1.2, source 1.2 and target 1.3 the update runs; with latest 1.3
					// it is skipped because latest differs from source.
					if(l_oLatestVersion != p_oSourceVersion || l_oLatestVersion >= p_oTargetVersion) {
						Logger.Instance.Debug("{0}: Update from {1} to {2} skipped, because latest version is {3}.", l_strDatabaseFile, p_oSourceVersion, p_oTargetVersion, l_oLatestVersion);
						return false;
					}

					l_strBackupFile = GetBackupFilePath(l_strDatabaseFile);
					// Backup names have one-second resolution, so a second backup within the same
					// second overwrites the first.
					File.Copy(l_strDatabaseFile, l_strBackupFile, overwrite: true);
					Logger.Instance.Info("Database backup created: {0}", l_strBackupFile);
				}

				int l_iResult = await p_oUpdateFunc(l_strDatabaseFile);
				Logger.Instance.Debug("{0}: Result of the update: {1}", l_strDatabaseFile, l_iResult);

				using(ContextBase l_oContext = p_oContextCreator()) {
					int l_iResultVersionNumber = await HistoryTable.InsertIntoDatabaseHistory(l_oContext, p_oTargetVersion, "DatabaseHistory");
					Logger.Instance.Debug("{0}: Result of version number insertion: {1}.", l_strDatabaseFile, l_iResultVersionNumber);
				}

			} catch(Exception e) {
				Logger.Instance.Exception(e);
				// Failures before the backup exists, such as reading the history, leave the
				// database file untouched.
				if(l_strBackupFile != null && File.Exists(l_strBackupFile) && !string.IsNullOrWhiteSpace(l_strDatabaseFile)) {
					File.Copy(l_strBackupFile, l_strDatabaseFile, overwrite: true);
				}

				if(l_bUpdateFromUnknown) {
					Logger.Instance.Warning("{0}: Database update from unknown database version failed.", l_strDatabaseFile);
					return false;
				} else {
					throw new DatabaseException($"{l_strDatabaseFile}: Update from version {p_oSourceVersion} to version {p_oTargetVersion} failed. " +
						$"See inner exception for details ({e.Message}).", e);
				}
			}

			Logger.Instance.Info("{0}: Database structure updated from version {1} to version {2}.", l_strDatabaseFile, p_oSourceVersion, p_oTargetVersion);
			return true;
		}


		private static string GetBackupFilePath(string p_strDatabaseFile) {
			// GetDirectoryName returns null for a root path, so the backup directory then goes
			// under the temp path.
			string l_strDir = Path.GetDirectoryName(p_strDatabaseFile) ?? Path.GetTempPath();
			string l_strBackupDir = Path.Combine(l_strDir, BACKUP_DIR);
			Directory.CreateDirectory(l_strBackupDir);

			string l_strBackupName = string.Format("{0}_{1}{2}",
				Path.GetFileNameWithoutExtension(p_strDatabaseFile),
				DateTime.Now.ToString("yyyyMMddTHHmmss", CultureInfo.InvariantCulture),
				Path.GetExtension(p_strDatabaseFile));

			return Path.Combine(l_strBackupDir, l_strBackupName);
		}
	}
}
