using MIMENIX.Interfaces;

using MIMENIXDefinesTlb51;
namespace MIMENIX.Interfaces
{
	/// <summary>
	/// Obsolete because its parent, with its single Wedge string, is obsolete. Using this interface
	/// produces compiler warnings.
	/// </summary>
	[System.Obsolete("User lastest verion of interface beause parent interface IAcceleratorSettingsImmutable is obsolete.")]
	public interface IAcceleratorSettings : IMutable<IAcceleratorSettingsImmutable>, IAcceleratorSettingsImmutable, IImmutable<IAcceleratorSettingsImmutable>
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
		//     Gets or sets the wedge.
		//
		// Returns:
		//     A string containing the wedge.
		string Wedge { get;set; }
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

	}
}
