/*
 * Declares an obsolete inclinometer contract: connect and disconnect, read single angles or start
 * and stop continuous reading announced by NewAngleArrived, zero the sensor and optionally log.
 */
using System.Collections.Generic;

namespace MIMENIX.Interfaces
{
	using MIMENIXDefinesTlb51;
	
	[System.Obsolete("Use interface IInclinometer2 instead.")]
	public interface IInclinometer
	{
		void Connect();
		void Disconnect();
		IAngleData GetAngle();
		void StartGetAngles();
		void StopGetAngles();
		float Zeroing();

		event System.EventHandler NewAngleArrived;
		List<IAngleData> Angles { get; }
		bool EnableLogging { get;set; }
		string LogFilePath { get;set; }
		string SerialNumber { get; }
	}
}
