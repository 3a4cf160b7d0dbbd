using System;


namespace MIMENIX.Database.EntityFramework {

	/// <summary>
	/// Contextflags
	/// </summary>
	[Flags]
	public enum DatabaseContextFlags {
		None = 0,

		DisableLazyLoading = 0x1,

		DisableAutoDetectChanges = 0x2,

		/// <summary>
		/// Values are distinct bits so flags can be combined.
		/// </summary>
		EnableIntegrityCheck = 0x4,

		/// <summary>
		/// A context on a SQLite database file. Every context here is one, so it sets no option.
		/// </summary>
		SQLite = None,

		/// <summary>
		/// The options a context has unless it asks for others.
		/// </summary>
		Default = None
	}
}
