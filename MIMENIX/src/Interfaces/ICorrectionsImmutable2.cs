using MIMENIX.Interfaces;

namespace MIMENIX.Interfaces
{
    using MIMENIXDefinesTlb51;

    /// <summary>
    /// Adds validity flags for cross calibration and energy.
    /// </summary>
    [System.Obsolete("Use interface ICorrectionsImmutable3 instead.")]
    public interface ICorrectionsImmutable2 : ICorrectionsImmutable, IAirDensityCorrectionsImmutable2, IAirDensityCorrectionsImmutable
    {
        //
        // Summary:
        //     Gets if the value of cross calibration is valid.
        //
        // Returns:
        //     True if the value of cross calibration is valid, otherwise false.
        bool IsCrossCalibrationValid { get; }
        //
        // Summary:
        //     Gets if the value of energy is valid.
        //
        // Returns:
        //     True if the value of energy is valid, otherwise false.
        bool IsEnergyValid { get; }
    }

}
