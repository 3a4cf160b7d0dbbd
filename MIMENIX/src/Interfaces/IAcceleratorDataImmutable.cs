namespace MIMENIX.Interfaces
{
	using MIMENIX.Interfaces;

	using MIMENIXDefinesTlb51;
	/// <summary>
	/// Read-only view of accelerator identity. IsEqual compares against another instance of the
	/// same view.
	/// </summary>
	public interface IAcceleratorDataImmutable : IImmutable<IAcceleratorDataImmutable>
	{
		//
		// Summary:
		//     Gets the Linac.
		//
		// Returns:
		//     A string containing the linac.
		string Linac { get; }
		
		//
		// Summary:
		//     Gets the Modality.
		//
		// Returns:
		//     One of the mimenixModality values corresponding to the modality of the linac.
		mimenixModality Modality { get; }
	}
}
