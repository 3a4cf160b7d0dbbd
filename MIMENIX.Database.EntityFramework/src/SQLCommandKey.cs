namespace MIMENIX.Database.EntityFramework {
	/// <summary>
	/// Defines the available SQL commands.
	/// </summary>
	public enum SQLCommandKey {
		/// <summary>
		/// Only these keys are defined; adding one changes the numbering of later members.
		/// </summary>
		ShrinkDatabase,
		Update
	}
	
}
