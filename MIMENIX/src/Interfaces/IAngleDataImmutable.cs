using MIMENIX.Interfaces;

using MIMENIXDefinesTlb51;


namespace MIMENIX.Interfaces
{
	using System.Runtime.InteropServices;
    /// <summary>
    /// Read-only angle sample. It pairs the angle with two tick timestamps and an error object, and
    /// is not COM-visible.
    /// </summary>
    [ComVisible(false)]
	public interface IAngleDataImmutable
	{
		//
		// Summary:
		//     Gets the time of the last angle data request in ticks.
		//
		// Returns:
		//     A long value representing the time of the last angle data request in ticks.
		long SynchronizationTicks { get; }
		//
		// Summary:
		//     Gets the angle value.
		//
		// Returns:
		//     A float value containing the angle value in degrees.
		float Angle { get; }
		//
		// Summary:
		//     Gets the absolute ticks timestamp whitch was read at the time of the angle data
		//     responses.
		//
		// Returns:
		//     A long value representing the absolute ticks timestamp of the angle data responses.
		long AbsoluteTicks { get; }
		//
		// Summary:
		//     Gets the error.
		//
		// Returns:
		//     An ELLETRAError interface containing a reference to a mimenix Error object.
		ELLETRAError Error { get; }
	}
}
