using MIMENIXDefinesTlb51;
using System.Runtime.InteropServices;

namespace MIMENIX.Interfaces
{
    /// <summary>
    /// Not COM-visible, and obsolete: it lacks IsRotationInverseToLinac and the exact inclinometer
    /// type found in IInclinometerConfig2.
    /// </summary>
    [ComVisible(false)]
    [System.Obsolete("Use interface IInclinometerConfig2 instead if either functionality \"inverse rotation direction\"  or exact inclinometer type is of interrest because IInclinometerConfig does neither expose property IsRotationInverseToLinac nor property Inclinometer.")]
    public interface IInclinometerConfig : IInclinometerConfigImmutable
	{
		//
		// Summary:
		//     Gets or sets the used interface of the inclinometer.
		//
		// Returns:
		//     One of the mimenixInterface values corresponding to the type of interface.
		mimenixInclinometerType InclinometerType { get;set; }
		//
		// Summary:
		//     Gets or sets the serial port.
		//
		// Returns:
		//     A long value corresponding to the serial port to be used. (value of 0 is place
		//     holder for COM1)
		long Port { get;set; }
		//
		// Summary:
		//     Gets or sets the baud rate used during the communication with the inclinometer.
		//
		// Returns:
		//     A long value corresponding to the baud rate. (only possible for RS232 and FASA)
		long BaudRate { get;set; }
		//
		// Summary:
		//     Gets or sets the gantry upright position.
		//
		// Returns:
		//     One of the mimenixGantryUpRightPosition values corresponding to the upright position
		//     of the gantry.
		mimenixGantryUpRightPosition GantryUpRightPosition { get;set; }
		//
		// Summary:
		//     Gets or sets the gantry rotation.
		//
		// Returns:
		//     One of the mimenixGantryRotation values corresponding to the direction of rotation
		//     of the gantry.
		mimenixGantryRotation GantryRotation { get;set; }
		//
		// Summary:
		//     Gets or sets the sample rate.
		//
		// Returns:
		//     A long value corresponding to the sample rate in [Hz].
		long SampleRate { get;set; }
		//
		// Summary:
		//     Gets or sets the tare value.
		//
		// Returns:
		//     A float value corresponding to the tare value in [deg]. (adjustment)
		float TareValue { get;set; }
		//
		// Summary:
		//     Gets or sets the correction file.
		//
		// Returns:
		//     A string value corresponding to the name and path of the correction file.
		string CorrectionFile { get;set; }
		//
		// Summary:
		//     Gets or sets if the angle correction file should be used (ON) or not (OFF).
		//
		// Returns:
		//     A bool value corresponding to the correction file usage.
		bool UseAngleCorrection { get;set; }
		//
		// Summary:
		//     Gets or sets whether (TRUE) or not (FALSE) zeroing is allowed.
		//
		// Returns:
		//     A bool value corresponding to whether zeroing is allowed or not.
		bool DoAskForZeroing { get;set; }
		//
		// Summary:
		//     Gets or sets the number of decimal places.
		//
		// Returns:
		//     An int value corresponding to the amount of decimal places.
		int NrOfDecimalPlaces { get;set; }

		//
		// Summary:
		//     Gets or sets th communication type, COM1 - COM255 or ethernet.
		//
		// Returns:
		//     A string value corresponding to the used communication.
		string Connection { get;set; }
	}
}
