namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Enum of the available electrometers
    /// </summary>
    [ComVisible(false)]
    public enum mimenixDetectorElectrometer
    {
        /// <summary>
        /// invalid electrometer type
        /// </summary>
        None = 0,

        /// <summary>
        /// dummy  
        /// </summary>
        MultidosMe48 = 3,

        /// <summary>
        /// Electrometer for Detector Type TwoDArrayInterface
        /// </summary>
        TwoDArrayInterface = 6,

        /// <summary>
        /// electrometer for detectors with star type interface
        /// </summary>
        DetectorInterface = 10,

        /// <summary>
        /// electrometer BeamScan
        /// </summary>
        BeamScan = 11,

        Windstib = 1,

        Keithley = 2,

        Mephista = 4
    }
}
