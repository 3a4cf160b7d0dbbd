namespace MIMENIX.Interfaces
{
	/// <summary>
	/// Read-only comment view with no comparison or save members.
	/// </summary>
	public interface IAdditionalInformationImmutable
	{
		//
		// Summary:
		//     Gets the comment on the measurement.
		//
		// Returns:
		//     A string containing the comment on the dose distribution.
		string Comment { get; }
	}
}
