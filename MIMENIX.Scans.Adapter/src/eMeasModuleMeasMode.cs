/*
 * Measurement modes; DOSERATE and STARTUP are both classified as dose rate data.
 */
namespace MIMENIX.Scans.Adapter
{
	public enum eMeasModuleMeasMode
	{
		NONE = 0,
		DOSERATE = 1, 
		DOSE = 2,
		STARTUP = 3,
		ZERO = 4
	}
}
