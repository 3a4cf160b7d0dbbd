namespace MIMENIX.Interfaces
{
	using MIMENIXDefinesTlb51;
    
    /// <summary>
    /// Obsolete. Chamber flags are short arrays, which is why they are typed short rather than
    /// bool.
    /// </summary>
    [System.Obsolete("Use IDetectorArrayInfo instead (declared in DetectorArrayInfo).")]
	public interface IDetectorArray : IDetectorArrayImmutable
	{
		//
		// Summary:
		//     Gets or sets the ChamberNumbers.
		//
		// Returns:
		//     One short[] containing numbers corresponding to the chambers.
		short[] ChamberNumbers { get;set; }
		//
		// Summary:
		//     Gets or sets the ChamberValid.
		//
		// Returns:
		//     One short[] containing bools corresponding to the validity of the chambers.
		short[] ChamberValid { get;set; }
		//
		// Summary:
		//     Gets or sets the ChamberInterpolated.
		//
		// Returns:
		//     One short[] containing bools corresponding to the interpolation of the chambers.
		short[] ChamberInterpolated { get;set; }
		//
		// Summary:
		//     Gets or sets the CoordinateGun.
		//
		// Returns:
		//     A float value containing the right-left coordinate of the diode gun.
		float CoordinateGun { get;set; }
		//
		// Summary:
		//     Gets or sets the CoordinateLeft.
		//
		// Returns:
		//     A float value containing the right-left coordinate of the first chamber.
		float CoordinateLeft { get;set; }
		//
		// Summary:
		//     Gets or sets the ResolutionGT.
		//
		// Returns:
		//     A float value containing the resolution of the chambers in the gun-target direction.
		float ResolutionGT { get;set; }
		//
		// Summary:
		//     Gets or sets the ResolutionLR.
		//
		// Returns:
		//     A float value containing the resolution of the chambers in the right-left direction.
		float ResolutionLR { get;set; }
		//
		// Summary:
		//     Gets or sets the NumberOfChambersGT.
		//
		// Returns:
		//     An integer value containing the number of chambers in the gun-target direction.
		int NumberOfChambersGT { get;set; }

		//
		// Summary:
		//     Gets or sets the number of chambers in the left-right direction.
		//
		// Returns:
		//     A int value containing the number of chambers in the left-right direction.
		int NumberOfChambersLR { get;set; }
		//
		// Summary:
		//     Gets the dimension of the chambers in the gun-target direction.
		//
		// Returns:
		//     A float value containing the dimension of the chambers in the gun-target direction.
		float ChamberDimensionGT { get;set; }
		//
		// Summary:
		//     Gets the dimension of the chambers in the left-right direction.
		//
		// Returns:
		//     A float value containing the dimension of the chambers in the left-right direction.
		float ChamberDimensionLR { get;set; }
	}
}
