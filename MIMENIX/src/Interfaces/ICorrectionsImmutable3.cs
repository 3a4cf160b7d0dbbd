using MIMENIX.Interfaces;

namespace MIMENIX.Interfaces
{
    using MIMENIXDefinesTlb51;

    /// <summary>
    /// Current read-only corrections view, adding k values with their own validity flags.
    /// </summary>
    public interface ICorrectionsImmutable3 : ICorrectionsImmutable2, ICorrectionsImmutable, IAirDensityCorrectionsImmutable3, IAirDensityCorrectionsImmutable2, IAirDensityCorrectionsImmutable
    {
        //
        // Summary:
        //     Gets the value of k cross calibration.
        //
        // Returns:
        //     A float value containing the value of k cross calibration.
        float KCrossCalibration { get; }
        //
        // Summary:
        //     Gets the value of k energy.
        //
        // Returns:
        //     A float value containing the value of k energy.
        float KEnergy { get; }
        //
        // Summary:
        //     Gets if the value of k cross calibration is valid.
        //
        // Returns:
        //     True if the value of k cross calibration is valid, otherwise false.
        bool IsKCrossCalibrationValid { get; }
        //
        // Summary:
        //     Gets if the value of k energy is valid.
        //
        // Returns:
        //     True if the value of k energy is valid, otherwise false.
        bool IsKEnergyValid { get; }
    }
}
