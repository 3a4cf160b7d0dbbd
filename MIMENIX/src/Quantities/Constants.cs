namespace MIMENIX.Quantities
{
    /// <summary>
    /// Physical default values
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// Energy of Cobalt 60 [MeV]
        /// </summary>
        public const float ENERGY_COBALT60_MEV = 1.2f;

        /// <summary>
        /// Default temperature [°C]
        /// </summary>
        public const float TEMPERATURE_DEFAULT_CELSIUS = 20f;

        /// <summary>
        /// Default reference temperature [°C]
        /// </summary>
        public const float REFERENCE_TEMPERATURE_DEFAULT_CELSIUS = 20f;

        /// <summary>
        /// Default pressure [hPa]
        /// </summary>
        public const float PRESSURE_DEFAULT_HPASCAL = 1013.25f;

        /// <summary>
        /// Default reference pressure [hPa]
        /// </summary>
        public const float REFERENCE_PRESSURE_DEFAULT_HPASCAL = 1013.25f;
    }
}
