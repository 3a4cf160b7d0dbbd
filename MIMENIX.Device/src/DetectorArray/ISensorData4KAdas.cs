namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Data to be accessed for the 4K Adas.
    /// </summary>
    [ComVisible(false)]
    public interface ISensorData4KAdas
    {
        /// <summary>
        /// Gets the temperature seen by the sensor in °C
        /// </summary>
        /// <value>
        /// The temperature.
        /// </value>
        double Temperature { get; }

        /// <summary>
        /// Gets the air pressure in Bar
        /// </summary>
        /// <value>
        /// The air pressure.
        /// </value>
        double AirPressure { get; }

        /// <summary>
        /// Gets the current inclination angle as reported by the inclinometer.
        /// </summary>
        /// <value>
        /// The inclinometer angle.
        /// </value>
        double InclinometerAngle { get; }
    }
}
