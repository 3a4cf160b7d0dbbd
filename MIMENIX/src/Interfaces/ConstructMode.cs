/*
 * Two construction choices; zero, the enum default, is ContructToDefaults.
 */
namespace MIMENIX.Interfaces
{
	public enum ConstructMode
	{
		ContructToDefaults = 0,
		ConstructToInvalid = 1,
	}
}
