namespace MIMENIX.Device.DetectorArray
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using DisplayNameAttribute = MIMENIX.Attributes.EnumDisplayNameAttribute;

    /// <summary>
    /// Enum of the types available inclinometers
    /// </summary>
    [ComVisible(false)]
    public enum mimenixDetectorInclinometerType
    {
        /// <summary>
        /// invalid
        /// </summary>
        [Description("Invalid inclinometer")]
        [DisplayName("Invalid")]
        Invalid = -1,

        /// <summary>
        /// default
        /// </summary>
        [Description("Unknown inclinometer")]
        [DisplayName("None")]
        Unknown = 0,

        /// <summary>
        /// Fasa inclinometer
        /// </summary>
        [Description("Fasa inclinometer")]
        [DisplayName("Inclinometer")]
        Fasa = 1,

        /// <summary>
        /// Fasa demo 
        /// </summary>
        [Description("Fasa inclinometer demo driver")]
        [DisplayName("Inclinometer Demo")]      
        FasaDemo = 2,

        /// <summary>
        /// DIS2 for Rotationunit
        /// </summary>
        [Description("DIS2 inclinometer Rotationunit")]
        [DisplayName("Rotation Unit")]
        Dis2 = 3,

        /// <summary>
        /// DIS2 for Rotationunit demo
        /// </summary>
        [Description("DIS2 inclinometer Rotationunit demo")]
        [DisplayName("Rotation Unit Demo")]
        Dis2Demo = 4
    }
}
