using System;
using MIMENIX.Database.EntityFramework;

namespace MIMENIX.Database.TrackItParameter {
	/// <summary>
	/// Only TrackItParametersContext is supported; any other ContextBase type throws. A null file
	/// name falls back to the database in DatabaseSettings.
	/// </summary>
	public static class ContextFactory {
		public static T Create<T>(string p_strFileName = null, DatabaseContextFlags p_eConfigFlags = DatabaseContextFlags.None) where T : ContextBase {
			if (typeof(T) == typeof(TrackItParametersContext)) {
				return new TrackItParametersContext(p_strFileName ?? DatabaseSettings.Instance.TrackItParametersDatabase, p_eConfigFlags) as T;
			}

			throw new InvalidOperationException(string.Format(Properties.InternalMessages.LOGERROR_ContextFactory_InvalidContextType, typeof(T).FullName));
		}
	}
}
