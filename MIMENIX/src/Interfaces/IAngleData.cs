using MIMENIXDefinesTlb51;
using System.Runtime.InteropServices;


namespace MIMENIX.Interfaces
{
    /// <summary>
    /// Not COM-visible, so COM clients cannot receive this interface.
    /// </summary>
    [ComVisible(false)]
	public interface IAngleData : IAngleDataImmutable
	{
		//
		// Summary:
		//     Gets or sets the angle value.
		//
		// Returns:
		//     A float value containing the angle value in degrees.
		float Angle { get;set; }
		//
		// Summary:
		//     Gets or sets the error.
		//
		// Returns:
		//     An ELLETRAError interface containing a reference to a mimenix Error object.
		ELLETRAError Error { get;set; }

	}
}
