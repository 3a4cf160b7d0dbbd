using MIMENIX.Interfaces;

namespace MIMENIX.Interfaces
{
    using MIMENIXDefinesTlb51;

    /// <summary>
    /// Adds one validity flag per value, so an unset value can be told apart from a real zero.
    /// </summary>
    [System.Obsolete("Use interface IAirDensityCorrectionsImmutable3 instead.")]
    public interface IAirDensityCorrectionsImmutable2 : IAirDensityCorrectionsImmutable
    {
        //
        // Summary:
        //     Gets if the value of the temperature is valid.
        //
        // Returns:
        //     True if the value of the temperature is valid, otherwise false.
        bool IsTemperatureValid { get; }
        //
        // Summary:
        //     Gets if the value of the reference temperature is valid.
        //
        // Returns:
        //     True if the value of the reference temperature is valid, otherwise false.
        bool IsReferenceTemperatureValid { get; }
        //
        // Summary:
        //     Gets if the value of the pressure is valid.
        //
        // Returns:
        //     True if the value of the pressure is valid, otherwise false.
        bool IsPressureValid { get; }
        //
        // Summary:
        //     Gets if the value of the reference presssure is valid.
        //
        // Returns:
        //     True if the value of the reference pressure is valid, otherwise false.
        bool IsReferencePressureValid { get; }
        //
        // Summary:
        //     Gets if the value of the user defined k value is valid.
        //
        // Returns:
        //     True if the value of the user defined k value is valid, otherwise false.
        bool IsKUserValid { get; }
    }
}
