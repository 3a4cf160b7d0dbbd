/*
 * Adds setters for k cross calibration and k energy to the older corrections interfaces, plus a
 * copy from the version-3 immutable view, which carries those values and their validity flags.
 */
namespace MIMENIX.Interfaces
{
    using MIMENIX.Interfaces;

    using MIMENIXDefinesTlb51;

    public interface ICorrections4 : ICorrections3, ICorrections2, ICorrections, IAirDensityCorrections, ICorrectionsImmutable3, ICorrectionsImmutable2, ICorrectionsImmutable, IAirDensityCorrectionsImmutable3, IAirDensityCorrectionsImmutable2, IAirDensityCorrectionsImmutable
    { 
        void SetKCrossCalibration(float p_oCrossCalibration);
        void SetKEnergy(float p_oEnergy);
        void CopyFrom(ICorrectionsImmutable3 p_oSorce);
    }
}
