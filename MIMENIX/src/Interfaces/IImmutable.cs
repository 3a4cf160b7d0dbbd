namespace MIMENIX.Interfaces
{
	
	/// <summary>
	/// Base for the read-only views. IsEqual returns a bit mask, one bit per compared field, not a
	/// single bool.
	/// </summary>
	public interface IImmutable<T>
	{
		//
		// Summary:
		//     Returns a long where each bit comes from comparing the chamber data structure
		//     with an external one.
		//
		// Parameters:
		//   p_oDerivedInterface:
		//     Derived interface object whose fields will be compared with this object's property
		//     values an resulting in the returned long value.
		//
		// Returns:
		//     Long value containing a yes/no statement about every single field of the chamber
		//     data structures.
		//
		// Remarks:
		//     Each bit in the output long represents a specific field of the chamber data structure,
		//     and all bits correspond to a member of the mimenixCompareFlags structure.
		long IsEqual(T p_oDerivedInterface);

		//
		// Summary:
		//     Command to save all the settings to the system configiritation file.
		//
		// Remarks:
		//
		void SaveToConfiguration();
	}

}
