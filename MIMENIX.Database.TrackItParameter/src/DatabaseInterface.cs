/*
 * Reads TrackIt parameters, possible values, application settings and units from a database. Each
 * method opens its own TrackItParametersContext on TrackItParametersDatabase, turns the query into
 * a list with ToList and then disposes the context, so no context lives past a call. When
 * TrackItParametersDatabase is null, the context uses the database named in DatabaseSettings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using MIMENIX.Database.TrackItParameter.Tables;

namespace MIMENIX.Database.TrackItParameter {
	using TrackItParameter = Tables.TrackItParameter;
	public class DatabaseInterface : IDatabaseInterface {
		public DatabaseInterface() {}
		public DatabaseInterface(string p_strTrackItParameters) : this() {
			TrackItParametersDatabase = p_strTrackItParameters;
		}

		public string TrackItParametersDatabase { get; set; }

		#region TrackItParameter
		public int GetTrackItParameterCount() {
			using (var oContext = new TrackItParametersContext(TrackItParametersDatabase)) {
				return oContext.TrackItParameters.Count();
			}
		}

		/// <summary>
		/// Unlike the overload that takes a predicate, this loads each parameter together with its
		/// possible values, unit and application settings.
		/// </summary>
		public IList<TrackItParameter> GetTrackItParameters() {
			using (var oContext = new TrackItParametersContext(TrackItParametersDatabase)) {
				// ToList runs the query while the context is still open; returning the query
				// itself would fail once the context is disposed.
				return oContext.TrackItParametersResolved().ToList();
			}
		}

		public IList<TrackItParameter> GetTrackItParameters(System.Linq.Expressions.Expression<Func<TrackItParameter, bool>> p_oPredicate) {
			using (var oContext = new TrackItParametersContext(TrackItParametersDatabase)) {
				return oContext.TrackItParameters.Where(p_oPredicate).ToList();
			}
		}
		#endregion// TrackItParameter

		#region TrackItPossibleValue
		public IList<TrackItPossibleValue> GetTrackItPossibleValues(System.Linq.Expressions.Expression<Func<TrackItPossibleValue, bool>> p_oPredicate) {
			using (var oContext = new TrackItParametersContext(TrackItParametersDatabase)) {
				return oContext.TrackItPossibleValues?.Where(p_oPredicate).ToList();
			}
		}
		#endregion// TrackItPossibleValue

		#region TrackItApplication
		public IList<TrackItApplication> GetTrackItApplications(System.Linq.Expressions.Expression<Func<TrackItApplication, bool>> p_oPredicate) {
			// Lists every value of the TrackItApplication enumeration instead of reading the
			// database.
			return Enum.GetValues(typeof(TrackItApplication)).Cast<TrackItApplication>().ToList();
		}
		#endregion// TrackItApplication

		#region TrackItApplicationSetting
		public IList<TrackItApplicationSetting> GetTrackItApplicationSettings(System.Linq.Expressions.Expression<Func<TrackItApplicationSetting, bool>> p_oPredicate) {
			// A null predicate returns null rather than all settings.
			if (p_oPredicate == null) {
				return null;
			}

			using (var oContext = new TrackItParametersContext(TrackItParametersDatabase)) {
				return oContext.TrackItApplicationSettings?.Where(p_oPredicate).ToList();
			}
		}
		#endregion // TrackItApplicationSetting

		#region TrackItUnit
		public IList<TrackItUnit> GetTrackItUnits(System.Linq.Expressions.Expression<Func<TrackItUnit, bool>> p_oPredicate) {
			using (var oContext = new TrackItParametersContext(TrackItParametersDatabase)) {
				return oContext.TrackItUnits?.Where(p_oPredicate).ToList();
			}
		}
		#endregion // TrackItUnit
	}
}
