using System.Collections.Generic;
using MIMENIX.Interfaces;

namespace MIMENIX.Interfaces
{
    using MIMENIXDefinesTlb51;

    /// <summary>
    /// Obsolete read-only air density values. Flags reports which corrections apply.
    /// </summary>
    [System.Obsolete("Use interface IAirDensityCorrectionsImmutable3 instead.")]
    public interface IAirDensityCorrectionsImmutable
    {
        //
        // Summary:
        //     Gets the Temperature.
        //
        // Returns:
        //     A float value containing the Temperature.
        float Temperature { get; }
        //
        // Summary:
        //     Gets the reference temperature.
        //
        // Returns:
        //     A float value containing the reference temperature.
        float ReferenceTemperature { get; }
        //
        // Summary:
        //     Gets the pressure.
        //
        // Returns:
        //     A float value containing the pressure.
        float Pressure { get; }
        //
        // Summary:
        //     Gets the reference pressure.
        //
        // Returns:
        //     A float value containing the reference pressure.
        float ReferencePressure { get; }
        //
        // Summary:
        //     Gets the user defined k value concerning air density corrections.
        //
        // Returns:
        //     A float value containing the user defined k value.
        float KUser { get; }
        /// <summary>
        /// The list has a getter only, but a returned List can still be changed by the caller
        /// unless the implementation hands out a copy.
        /// </summary>
        List<mimenixCorrections> Flags { get; }
    }
}
