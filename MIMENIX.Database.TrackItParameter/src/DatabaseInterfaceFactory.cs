/*
 * Hands out database interfaces for local databases only, with one cached instance for each
 * database string.
 */
using System.Collections.Concurrent;
using MIMENIX.Database.EntityFramework.SQLite;

namespace MIMENIX.Database.TrackItParameter {
	public class DatabaseInterfaceFactory {
		private static readonly ConcurrentDictionary<string, IDatabaseInterface> msro_oTrackItParameterInterfaces = new ConcurrentDictionary<string, IDatabaseInterface>();


		public static IDatabaseInterface CreateTrackItParametersInterface(string p_strDatabase) {
			// A blank name is not cached; the new interface keeps a null database, so its contexts
			// use the database from the settings.
			if (string.IsNullOrWhiteSpace(p_strDatabase)) {
				return SelectInterface(null);
			}

			// The key is the exact string, so two spellings of one path give two separate
			// instances.
			return msro_oTrackItParameterInterfaces.GetOrAdd(p_strDatabase, s => {
				var oInterface = SelectInterface(s);
				oInterface.TrackItParametersDatabase = s;
				return oInterface;
			});
		}

		private static IDatabaseInterface SelectInterface(string p_strDatabase) {
			var eConnectionType = ContextFactory.GetConnectionType(p_strDatabase);
			switch (eConnectionType) {
				case ConnectionType.Local:
					Logger.Instance.Debug("Creating local database interface.");
					return new DatabaseInterface();
				// Web API addresses and invalid paths end up here and throw.
				default:
					Logger.Instance.Error(Properties.InternalMessages.LOGERROR_DatabaseInterfaceFactory_Fail);
					throw new System.ArgumentException(Properties.InternalMessages.LOGERROR_DatabaseInterfaceFactory_Fail);
			}
		}
	}
}
