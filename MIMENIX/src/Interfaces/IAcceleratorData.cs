using MIMENIX.Interfaces;

using MIMENIXDefinesTlb51;

namespace MIMENIX.Interfaces
{

	/// <summary>
	/// Mutable accelerator identity. It restates the getters as get/set and inherits IsEqual and
	/// SaveToConfiguration through IImmutable.
	/// </summary>
	public interface IAcceleratorData : IMutable<IAcceleratorDataImmutable>, IAcceleratorDataImmutable, IImmutable<IAcceleratorDataImmutable>
	{
		//
		// Summary:
		//     Gets or sets the Linac.
		//
		// Returns:
		//     A string containing the linac.
		string Linac { get;set; }
		
		//
		// Summary:
		//     Gets or sets the Modality.
		//
		// Returns:
		//     One of the mimenixModality values corresponding to the modality of the linac.
		mimenixModality Modality { get;set; }
	}
}
