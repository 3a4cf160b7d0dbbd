/*
 * Copies and compares the four administrative fields against another administrative object: file
 * creation date, module, task name and measurement date. Loading from and saving to the
 * configuration are not supported and throw NotSupportedException.
 */
using System;
using MIMENIX.Interfaces;
namespace MIMENIX.Framework
{
	public partial class Administrative
	{
		public void CopyFrom(IAdministrativeImmutable p_oDerivedInterface)
		{
			FileCreationDate = p_oDerivedInterface.FileCreationDate;
			Module = p_oDerivedInterface.Module;
			TaskName = p_oDerivedInterface.TaskName;
			MeasDate = p_oDerivedInterface.MeasDate;
		}

		/// <summary>
		/// Returns 0 when all fields match and -1 otherwise.
		/// </summary>
		public long IsEqual(IAdministrativeImmutable p_oDerivedInterface)
		{
			// Checks one field at a time with != and returns -1 at the first mismatch, applying no
			// tolerance.
			if (p_oDerivedInterface.FileCreationDate != FileCreationDate) return -1L;
			if (p_oDerivedInterface.Module != Module) return -1L;
			if (p_oDerivedInterface.TaskName != TaskName) return -1L;
			if (p_oDerivedInterface.MeasDate != MeasDate) return -1L;
			return 0L;
		}

		public void LoadFromConfiguration()
		{
			throw new NotSupportedException();
		}

		public void SaveToConfiguration()
		{
			throw new NotSupportedException();
		}
	}
}
