namespace MIMENIX.Interfaces
{
	/// <summary>
	/// Mutable accelerator with the settings of version 2.
	/// </summary>
	public interface IAccelerator2 : IAcceleratorImmutable2, IAcceleratorData, IAcceleratorSettings2, IAdditionalInformation
	{
	}
}
