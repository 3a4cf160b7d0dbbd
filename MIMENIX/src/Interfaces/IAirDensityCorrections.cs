using MIMENIX.Interfaces;

namespace MIMENIX.Interfaces
{
    using MIMENIXDefinesTlb51;

    /// <summary>
    /// Obsolete. The getters repeat the parent's, and values are changed through Set methods rather
    /// than property setters.
    /// </summary>
    [System.Obsolete("Use interface ICorrections2 instead.")]
    public interface IAirDensityCorrections : IAirDensityCorrectionsImmutable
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

        //
        // Summary:
        //     Sets the temperature.
        //
        // Parameters:
        //   p_oTemperature:
        //     Value of the temperature.
        //
        // Remarks:
        //
        void SetTemperature(float p_oTemperature);
        //
        // Summary:
        //     Sets the reference temperature.
        //
        // Parameters:
        //   p_oReferenceTemperature:
        //     Value of the reference temperature.
        //
        // Remarks:
        //
        void SetReferenceTemperature(float p_oReferenceTemperature);
        //
        // Summary:
        //     Sets the pressure.
        //
        // Parameters:
        //   p_oPressure:
        //     Value of the pressure.
        //
        // Remarks:
        //
        void SetPressure(float p_oPressure);
        //
        // Summary:
        //     Sets the reference pressure.
        //
        // Parameters:
        //   p_oReferencePressure:
        //     Value of the reference pressure.
        //
        // Remarks:
        //
        void SetReferencePressure(float p_oReferencePressure);
        //
        // Summary:
        //     Sets the user defined k value concerning air density corrections.
        //
        // Parameters:
        //   p_oKUser:
        //     Value of the user defined k value.
        //
        // Remarks:
        //
        void SetKUser(float p_oKUser);
    }
}
