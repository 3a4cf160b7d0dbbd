namespace MIMENIX.Device.DetectorArray.Mutable
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Interface for mutable detector data
    /// </summary>
    [ComVisible(false)]
    public interface IDetectorArrayDataMutable : IDetectorArrayData
    {
        /// <summary>
        /// Gets the gantry angle.
        /// </summary>
        /// <value>
        /// The gantry angle.
        /// </value>
        new float GantryAngle { get; set; }

        /// <summary>
        /// Gets the inclinometer.
        /// </summary>
        /// <value>
        /// The inclinometer.
        /// </value>
        new mimenixDetectorInclinometer Inclinometer { get; set; }

        /// <summary>
        /// Gets the electrometer.
        /// </summary>
        /// <value>
        /// The electrometer.
        /// </value>
        new mimenixDetectorElectrometer Electrometer { get; set; }

        /// <summary>
        /// Changes the values of the detector.
        /// </summary>
        /// <param name="p_oValues">The new values.</param>
        /// <param name="p_eDoseType">The dose type.</param>
        void SetValues(IEnumerable<float> p_oValues, mimenixDetectorDataTypes p_eDoseType);

        /// <summary>
        /// Smoothes the measurement data to STARCHECK maxi multi range.
        /// </summary>
        void SmoothDataStarCheckMaxi();
    }
}
