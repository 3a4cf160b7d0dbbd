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
		EnableIntegrityCheck = 0x4
	}
}
