namespace MIMENIX.Interfaces
{
	/// <summary>
	/// Mutable accelerator: data, settings and additional information.
	/// </summary>
	public interface IAccelerator : IAcceleratorImmutable, IAcceleratorData, IAcceleratorSettings, IAdditionalInformation
	{
	}
}
