/*
 * Extends the inclinometer contract with RU rotation direction and mounting setters that return
 * bool, plus a check for inverse rotation.
 */
namespace MIMENIX.Interfaces
{
	using MIMENIXDefinesTlb51;
	
	public interface IInclinometer2 : IInclinometer
	{
		mimenixRURotationDirection GetRURotationDirection();
		bool SetRURotationDirection(mimenixRURotationDirection p_eDirection);
		bool IsRURotationInversePossible();
		bool SetRUAndAngleOrientation(mimenixRURotationDirection p_eRuRotationDirection, mimenixInclinometerMounting p_eInclinometerMounting);
	}
}
