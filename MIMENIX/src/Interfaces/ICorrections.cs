using MIMENIX.Interfaces;

namespace MIMENIX.Interfaces
{
    using MIMENIXDefinesTlb51;

    /// <summary>
    /// Obsolete. It combines air density corrections with cross calibration and energy, changed
    /// through Set methods.
    /// </summary>
    [System.Obsolete("Use interface ICorrections4 instead.")]
    public interface ICorrections : ICorrectionsImmutable, IAirDensityCorrections, IAirDensityCorrectionsImmutable
    {
        //
        // Summary:
        //     Gets the value of the cross calibration.
        //
        // Returns:
        //     A float value containing the value of the cross calibration of a specific beam
        //     quality.
        float CrossCalibration { get; }
        //
        // Summary:
        //     Gets the value of the energy.
        //
        // Returns:
        //     A float value containing the value of the energy of a specific beam quality.
        float Energy { get; }

        //
        // Summary:
        //     Sets the cross calibration factor.
        //
        // Parameters:
        //   p_oCrossCalibration:
        //     Value of the cross calibration.
        //
        // Remarks:
        //
        void SetCrossCalibration(float p_oCrossCalibration);
        //
        // Summary:
        //     Sets the energy.
        //
        // Parameters:
        //   p_oEnergy:
        //     Value of energy.
        //
        // Remarks:
        //
        void SetEnergy(float p_oEnergy);

        //
        // Summary:
        //     Command to set the angle corrected flag for angle correction.
        //
        // Remarks:
        //
        void SetAngleCorrectedFlag();
    }
}
