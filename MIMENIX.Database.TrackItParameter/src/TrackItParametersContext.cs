/*
 * Entity Framework context for the TrackIt parameters SQLite database. A static constructor
 * registers the schema initializer and the migration from version 1 to 2 once per process, before
 * any instance is built. Instances expose the tables for parameters, possible values, units and
 * application settings. They also offer a query that loads each parameter's related rows up front
 * and a way to copy a parameter under a new, unique name.
 */
using System;
using System.Data.Entity;
using System.Linq;
using MIMENIX.Database.EntityFramework;
using MIMENIX.Database.EntityFramework.SQLite;
using MIMENIX.Database.TrackItParameter.Migration;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Database.TrackItParameter.Properties;

namespace MIMENIX.Database.TrackItParameter {
	using TrackItParameter = Tables.TrackItParameter;
	public class TrackItParametersContext : ContextBase {
		static TrackItParametersContext() {
			var oSQLiteDatabaseInitializer = new SQLiteInitializer<TrackItParametersContext>(Resources.MeasurementParameters_SQLite);
			SQLiteConfiguration.SetInitializer(typeof(TrackItParametersContext), oSQLiteDatabaseInitializer);
			SQLiteConfiguration.AddMigration(typeof(TrackItParametersContext), new UpdateTrackItParameters1To2());
		}


		/// <summary>
		/// A null name selects the database from DatabaseSettings.
		/// </summary>
		public TrackItParametersContext(string p_strDatabaseName, DatabaseContextFlags p_eConfigFlags = DatabaseContextFlags.None) : base(p_strDatabaseName ?? DatabaseSettings.Instance.TrackItParametersDatabase, p_eConfigFlags) { }


		public DbSet<TrackItParameter> TrackItParameters { get; set; }

		public DbSet<TrackItPossibleValue> TrackItPossibleValues { get; set; }

		public DbSet<TrackItUnit> TrackItUnits { get; set; }

		public DbSet<TrackItApplicationSetting> TrackItApplicationSettings { get; set; }


		public IQueryable<TrackItParameter> TrackItParametersResolved() {
			// Include loads the possible values, unit and application settings in the same query,
			// so they can still be used after the context is disposed.
			var oResult = TrackItParameters.Include(l => l.TrackItPossibleValues)
				.Include(l => l.TrackItUnit)
				.Include(l => l.TrackItApplicationSettings);
			return oResult;
		}


		public TrackItParameter CopyTrackItParameters(long p_iReferenceId, string p_strNewName) {
			// Find looks at entities this context already tracks before it queries the database.
			var oParameter = TrackItParameters.Find(p_iReferenceId);

			if (oParameter == null) {
				throw new ArgumentOutOfRangeException(nameof(p_iReferenceId), p_iReferenceId, String.Format(Properties.InternalMessages.LOGERROR_TrackItParameterContext_IdNotFound, p_iReferenceId));
			}

			return CopyTrackItParameters(oParameter, p_strNewName);
		}

		public TrackItParameter CopyTrackItParameters(TrackItParameter p_oParameter, string p_strNewName) {
			if (p_oParameter == null) {
				throw new ArgumentNullException(nameof(p_oParameter));
			}

			if (string.IsNullOrWhiteSpace(p_strNewName)) {
				throw new ArgumentNullException(nameof(p_strNewName));
			}

			// An existing name is rejected before anything is copied.
			if (TrackItParameters.Any(d => d.Name == p_strNewName)) {
				throw new ArgumentException(string.Format(Properties.InternalMessages.LOGERROR_TrackItParameterContext_MeasurementParameterWithNameExists, p_strNewName), nameof(p_strNewName));
			}

			var oParameterCopy = p_oParameter.CreateCopy();
			oParameterCopy.Name = p_strNewName;
			// Add only stages the copy; the copy reaches the database when the caller calls
			// SaveChanges on this context.
			TrackItParameters.Add(oParameterCopy);

			return oParameterCopy;
		}
	}
}
