/*
 * Creates database contexts and sorts database names by connection type. Create supports only
 * TrackItParametersContext, and when no file name is given it uses the database from the settings.
 * GetConnectionType tells a blank name, an http or https address and a plain path apart, and logs
 * which case it chose.
 */
using System;
using MIMENIX.Database.EntityFramework;

namespace MIMENIX.Database.TrackItParameter {
	public static class ContextFactory {
		public static T Create<T>(string p_strFileName = null, DatabaseContextFlags p_eConfigFlags = DatabaseContextFlags.None) where T : ContextBase {
			// Any other context type falls through to the InvalidOperationException below.
			if (typeof(T) == typeof(TrackItParametersContext)) {
				return new TrackItParametersContext(p_strFileName ?? DatabaseSettings.Instance.TrackItParametersDatabase, p_eConfigFlags) as T;
			}

			throw new InvalidOperationException(string.Format(Properties.InternalMessages.LOGERROR_ContextFactory_InvalidContextType, typeof(T).FullName));
		}

		/// <summary>
		/// No name means the local default database, an http(s) address a database served over
		/// the web API and any other valid path a local database file.
		/// </summary>
		public static ConnectionType GetConnectionType(string p_strDatabase) {
			if (string.IsNullOrWhiteSpace(p_strDatabase)) {
				Logger.Instance.Info(Properties.InternalMessages.LOGINFO_ContextFactory_ConnectionType_Default);
				return ConnectionType.Local;
			}

			if (Uri.TryCreate(p_strDatabase, UriKind.Absolute, out Uri oUri) && (oUri.Scheme == Uri.UriSchemeHttp || oUri.Scheme == Uri.UriSchemeHttps)) {
				Logger.Instance.Info(Properties.InternalMessages.LOGINFO_ContextFactory_ConnectionType_Http, p_strDatabase);
				return ConnectionType.WebApi;
			}

			if (p_strDatabase.IndexOfAny(System.IO.Path.GetInvalidPathChars()) < 0) {
				Logger.Instance.Info(Properties.InternalMessages.LOGINFO_ContextFactory_ConnectionType_Local, p_strDatabase);
				return ConnectionType.Local;
			}

			Logger.Instance.Info(Properties.InternalMessages.LOGINFO_ContextFactory_ConnectionType_Fail, p_strDatabase);
			return ConnectionType.None;
		}
	}
}
