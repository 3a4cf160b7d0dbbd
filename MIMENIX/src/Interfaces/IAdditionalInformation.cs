using MIMENIX.Interfaces;

namespace MIMENIX.Interfaces
{
	/// <summary>
	/// The mutable comment holder. Unlike most pairs here, it does not derive from IImmutable, so
	/// it has no IsEqual or SaveToConfiguration.
	/// </summary>
	public interface IAdditionalInformation : IMutable<IAdditionalInformationImmutable>, IAdditionalInformationImmutable
	{
		//
		// Summary:
		//     Gets or sets the comment on the measurement.
		//
		// Returns:
		//     A string containing the comment on the dose distribution.
		string Comment { get;set; }
	}
}
