using MIMENIX.Interfaces;

using MIMENIXDefinesTlb51;
namespace MIMENIX.Interfaces
{
	/// <summary>
	/// Replacement for IAcceleratorSettings. It has no Wedge string; wedge data is split into
	/// Applicator, WedgeType and WedgeAngleDeg.
	/// </summary>
	public interface IAcceleratorSettings2 : 
		IMutable<IAcceleratorSettingsImmutable2>, 
		IAcceleratorSettingsImmutable2, 
		IImmutable<IAcceleratorSettingsImmutable2>
	{
		//
		// Summary:
		//     Gets or sets the value of energy.
		//
		// Returns:
		//     A float value containing the value of the energy.
		float Energy { get;set; }
		//
		// Summary:
		//     Gets or sets the size of the field inplane.
		//
		// Returns:
		//     A float value containing the size of the field inplane.
		float FieldInplane { get;set; }
		//
		// Summary:
		//     Gets or sets the size of the field crossplane.
		//
		// Returns:
		//     A float value containing the size of the field crossplane.
		float FieldCrossplane { get;set; }
		//
		// Summary:
		//     Gets or sets the SSD.
		//
		// Returns:
		//     A float value containing the value of the SSD.
		float SSD { get;set; }
		//
		// Summary:
		//     Gets or sets the angle of the gantry.
		//
		// Returns:
		//     A float value containing the angle of the gantry.
		float GantryAngle { get;set; }
		//
		// Summary:
		//     Gets or sets the angle of the collimator.
		//
		// Returns:
		//     A float value containing the angle of the collimator.
		float CollimatorAngle { get;set; }
		//
		// Summary:
		//     Gets or sets the offset of the collimator inplane.
		//
		// Returns:
		//     A float value containing the offset of the collimator inplane.
		float CollimatorOffsetInplane { get;set; }
		//
		// Summary:
		//     Gets or sets the offset of the collimator crossplane.
		//
		// Returns:
		//     A float value containing the offset of the collimator crossplane.
		float CollimatorOffsetCrossplane { get;set; }
		//
		// Summary:
		//     Gets or sets the filter.
		//
		// Returns:
		//     One of the mimenixFilter values corresponding to the filter.
		mimenixFilter Filter { get;set; }
		/// <summary>
		/// Read and write access to the applicator, paired with the getter in
		/// IAcceleratorSettingsImmutable2.
		/// </summary>
		string Applicator { get;set; }
		/// <summary>
		/// Nullable, so null can stand for "no wedge type given", apart from any enum value.
		/// </summary>
		mimenixWedgeType? WedgeType { get;set; }
		/// <summary>
		/// The angle is in degrees and is a double, unlike the float properties above.
		/// </summary>
		double WedgeAngleDeg { get;set; }
	}
}
