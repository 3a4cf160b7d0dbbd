namespace MIMENIX.Interfaces
{
	using MIMENIX.Interfaces;

	using MIMENIXDefinesTlb51;

	/// <summary>
	/// Obsolete because Wedge combined several meanings. Use IAcceleratorSettingsImmutable2
	/// instead.
	/// </summary>
	[System.Obsolete("Use latest version of interface with new properties WedgeType, WedgeAngle and Applicator to replace ambigious property Wedge.")]
	public interface IAcceleratorSettingsImmutable : IImmutable<IAcceleratorSettingsImmutable>
	{
		//
		// Summary:
		//     Gets the value of energy.
		//
		// Returns:
		//     A float value containing the value of the energy.
		float Energy { get; }
		
		//
		// Summary:
		//     Gets the size of the field inplane.
		//
		// Returns:
		//     A float value containing the size of the field inplane.
		float FieldInplane { get; }
		
		//
		// Summary:
		//     Gets the size of the field crossplane.
		//
		// Returns:
		//     A float value containing the size of the field crossplane.
		float FieldCrossplane { get; }
		
		//
		// Summary:
		//     Gets the wedge.
		//
		// Returns:
		//     A string containing the wedge.
		string Wedge { get; }
		
		//
		// Summary:
		//     Gets the SSD.
		//
		// Returns:
		//     A float value containing the value of the SSD.
		float SSD { get; }
		
		//
		// Summary:
		//     Gets the angle of the gantry.
		//
		// Returns:
		//     A float value containing the angle of the gantry.
		float GantryAngle { get; }
		
		//
		// Summary:
		//     Gets the angle of the collimator.
		//
		// Returns:
		//     A float value containing the angle of the collimator.
		float CollimatorAngle { get; }
		
		//
		// Summary:
		//     Gets the offset of the collimator inplane.
		//
		// Returns:
		//     A float value containing the offset of the collimator inplane.
		float CollimatorOffsetInplane { get; }
		
		//
		// Summary:
		//     Gets the offset of the collimator crossplane.
		//
		// Returns:
		//     A float value containing the offset of the collimator crossplane.
		float CollimatorOffsetCrossplane { get; }
		
		//
		// Summary:
		//     Gets the filter.
		//
		// Returns:
		//     One of the mimenixFilter values corresponding to the filter.
		mimenixFilter Filter { get; }
	}
}
