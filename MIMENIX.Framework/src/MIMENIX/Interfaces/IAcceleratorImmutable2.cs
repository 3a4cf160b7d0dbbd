namespace MIMENIX.Interfaces
{
	/// <summary>
	/// Read-only view of a whole accelerator with the settings of version 2.
	/// </summary>
	public interface IAcceleratorImmutable2 : IAcceleratorDataImmutable, IAcceleratorSettingsImmutable2, IAdditionalInformationImmutable
	{
	}
}
