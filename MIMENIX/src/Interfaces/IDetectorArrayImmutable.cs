namespace MIMENIX.Interfaces
{
	using MIMENIXDefinesTlb51;
    
    /// <summary>
    /// Obsolete read-only detector geometry. The GT values run in the gun-target direction and the
    /// LR values in the left-right direction.
    /// </summary>
    [System.Obsolete("Use IDetectorArrayInfo instead (declared in DetectorArrayInfo).")]
	public interface IDetectorArrayImmutable
	{
		//
		// Summary:
		//     Gets the ChamberNumbers.
		//
		// Returns:
		//     One short[] containing numbers corresponding to the chambers.
		short[] ChamberNumbers { get; }
		
		//
		// Summary:
		//     Gets the ChamberValid.
		//
		// Returns:
		//     One short[] containing bools corresponding to the validity of the chambers.
		short[] ChamberValid { get; }
		
		//
		// Summary:
		//     Gets the ChamberInterpolated.
		//
		// Returns:
		//     One short[] containing bools corresponding to the interpolation of the chambers.
		short[] ChamberInterpolated { get; }
		
		//
		// Summary:
		//     Gets the CoordinateGun.
		//
		// Returns:
		//     A float value containing the right-left coordinate of the diode gun.
		float CoordinateGun { get; }
		
		//
		// Summary:
		//     Gets the CoordinateLeft.
		//
		// Returns:
		//     A float value containing the right-left coordinate of the first chamber.
		float CoordinateLeft { get; }
		
		//
		// Summary:
		//     Gets the ResolutionGT.
		//
		// Returns:
		//     A float value containing the resolution of the chambers in the gun-target direction.
		float ResolutionGT { get; }
		
		//
		// Summary:
		//     Gets the ResolutionLR.
		//
		// Returns:
		//     A float value containing the resolution of the chambers in the right-left direction.
		float ResolutionLR { get; }
		
		//
		// Summary:
		//     Gets the NumberOfChambersGT.
		//
		// Returns:
		//     An integer value containing the number of chambers in the gun-target direction.
		int NumberOfChambersGT { get; }

		//
		// Summary:
		//     Gets the number of chambers in the left-right direction.
		//
		// Returns:
		//     A int value containing the number of chambers in the left-right direction.
		int NumberOfChambersLR { get; }
		//
		// Summary:
		//     Gets the dimension of the chambers in the gun-target direction.
		//
		// Returns:
		//     A float value containing the dimension of the chambers in the gun-target direction.
		float ChamberDimensionGT { get; }
		//
		// Summary:
		//     Gets the dimension of the chambers in the left-right direction.
		//
		// Returns:
		//     A float value containing the dimension of the chambers in the left-right direction.
		float ChamberDimensionLR { get; }
	}
}
