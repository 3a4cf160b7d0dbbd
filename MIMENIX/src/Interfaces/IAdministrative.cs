using MIMENIX.Interfaces;

namespace MIMENIX.Interfaces
{
	/// <summary>
	/// Mutable administrative metadata. All dates are plain strings, so their format is not
	/// enforced by type.
	/// </summary>
	public interface IAdministrative : IMutable<IAdministrativeImmutable>, IAdministrativeImmutable, IImmutable<IAdministrativeImmutable>
	{
		//
		// Summary:
		//     Gets or sets the time and date of the file creation.
		//
		// Returns:
		//     A string representing time and date of file creation.
		string FileCreationDate { get;set; }
		//
		// Summary:
		//     Gets or sets the module.
		//
		// Returns:
		//     A string containing information about the producer of the dose distribution.
		string Module { get;set; }
		//
		// Summary:
		//     Gets or sets the task name.
		//
		// Returns:
		//     A string containing the name of the task.
		string TaskName { get;set; }
		//
		// Summary:
		//     Gets or sets the date of the finishing time of the measurement.
		//
		// Returns:
		//     A string representing time and date of the finishing time of the measurement.
		string MeasDate { get;set; }
	}
}
