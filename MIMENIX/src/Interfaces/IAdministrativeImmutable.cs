using MIMENIX.Interfaces;

namespace MIMENIX.Interfaces
{
	/// <summary>
	/// Read-only administrative metadata. FileCreationDate and MeasDate are strings that callers
	/// must parse themselves.
	/// </summary>
	public interface IAdministrativeImmutable : IImmutable<IAdministrativeImmutable>
	{
		//
		// Summary:
		//     Gets the time and date of the file creation.
		//
		// Returns:
		//     A string representing time and date of file creation.
		string FileCreationDate { get; }
		
		//
		// Summary:
		//     Gets the module.
		//
		// Returns:
		//     A string containing information about the producer of the dose distribution.
		string Module { get; }
		
		//
		// Summary:
		//     Gets the task name.
		//
		// Returns:
		//     A string containing the name of the task.
		string TaskName { get; }
		
		//
		// Summary:
		//     Gets the date of the finishing time of the measurement.
		//
		// Returns:
		//     A string representing time and date of the finishing time of the measurement.
		string MeasDate { get; }
	}
}
