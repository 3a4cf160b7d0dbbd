using MIMENIX.Interfaces;

namespace MIMENIX.Interfaces
{
    using MIMENIXDefinesTlb51;

    /// <summary>
    /// Obsolete read-only corrections: cross calibration and energy on top of air density.
    /// </summary>
    [System.Obsolete("Use interface ICorrectionsImmutable3 instead.")]
    public interface ICorrectionsImmutable : IAirDensityCorrectionsImmutable
    {
        //
        // Summary:
        //     Gets the value of the cross calibration.
        //
        // Returns:
        //     A float value containing the value of the cross calibration.
        float CrossCalibration { get; }
        //
        // Summary:
        //     Gets the value of the energy.
        //
        // Returns:
        //     A float value containing the value of the energy.
        float Energy { get; }
    }
}
