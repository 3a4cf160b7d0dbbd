namespace MIMENIX.Interfaces
{
	/// <summary>
	/// Read-only view of a whole accelerator: data, settings and additional information.
	/// </summary>
	public interface IAcceleratorImmutable : IAcceleratorDataImmutable, IAcceleratorSettingsImmutable, IAdditionalInformationImmutable
	{
	}
}
