namespace MIMENIX.Interfaces
{
	using MIMENIX.Interfaces;

	using MIMENIXDefinesTlb51;

	/// <summary>
	/// Read-only settings that replace Wedge with Applicator, WedgeType and WedgeAngleDeg.
	/// </summary>
	public interface IAcceleratorSettingsImmutable2 : IImmutable<IAcceleratorSettingsImmutable2>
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
		/// <summary>
		/// Applicator is a free-text string.
		/// </summary>
		string Applicator { get; }
		/// <summary>
		/// Null means no wedge type is set.
		/// </summary>
		mimenixWedgeType? WedgeType { get; }
		/// <summary>
		/// The wedge angle is in degrees. It has no null state, so its meaning when WedgeType is
		/// null depends on the implementation.
		/// </summary>
		double WedgeAngleDeg { get; }
	}
}
