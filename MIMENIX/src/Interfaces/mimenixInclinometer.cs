using System;
using System.ComponentModel;
using MIMENIX.Attributes;

namespace MIMENIX.Interfaces
{
    /// <summary>
    /// Type of inclinometer accessory
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum mimenixInclinometerType
    {
        /// <summary>
        /// Invalid inclinometer
        /// </summary>
        [Description("Invalid inclinometer")]
        [EnumDisplayName("Invalid")]
        Invalid = -1,

        /// <summary>
        /// Unknown inclinometer
        /// </summary>
        [Description("Unknown inclinometer")]
        [EnumDisplayName("None")]
        Unknown = 0,

        /// <summary>
        /// Fasa inclinometer
        /// </summary>
        [Description("Fasa inclinometer")]
        [EnumDisplayName("Inclinometer")]
        Fasa = 1,

        /// <summary>
        /// Fasa inclinometer demo driver
        /// </summary>
        [Description("Fasa inclinometer demo driver")]
        [EnumDisplayName("Inclinometer Demo")]
        FasaDemo = 2,
        
        /// <summary>
        /// DIS2 inclinometer Rotationunit
        /// </summary>
        [Description("DIS2 inclinometer Rotationunit")]
        [EnumDisplayName("Rotation Unit")]
        Dis2 = 3,

        /// <summary>
        /// DIS2 inclinometer Rotationunit demo
        /// </summary>
        [Description("DIS2 inclinometer Rotationunit demo")]
        [EnumDisplayName("Rotation Unit Demo")]
        Dis2Demo = 4,

    }


    /// <summary>
    /// Type of inclinometer acessory
    /// </summary>
    /// <remarks>
    /// This is a superset of mimenixInclinometerType, additionally including modular Rotationunit devices.
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum mimenixInclinometer
    {
        /// <summary>
        /// None inclinometer
        /// </summary>
        [Description("Unknown inclinometer")]
        [EnumDisplayName("None")]
        Unknown = 0,

        /// <summary>
        /// Fasa inclinometer
        /// </summary>
        [Description("Fasa inclinometer")]
        [EnumDisplayName("Inclinometer")]
        Fasa = 1,

        /// <summary>
        /// Fasa inclinometer demo driver
        /// </summary>
        [EnumDisplayName("Inclinometer Demo")]
        [Description("Fasa inclinometer demo driver")]
        FasaDemo = 2,
        
        /// <summary>
        /// DIS2 inclinometer Rotationunit
        /// </summary>
        [Description("DIS2 inclinometer Rotationunit")]
        [EnumDisplayName("Rotation Unit")]
        Dis2 = 3,

        /// <summary>
        /// DIS2 inclinometer Rotationunit demo
        /// </summary>
        [EnumDisplayName("Rotation Unit Demo")]
        [Description("DIS2 inclinometer Rotationunit demo")]
        Dis2Demo = 4,

        /// <summary>
        /// Modular Rotation Unit with 17cm diameter for use with detector OCTAVIUS Detector 1000 SRS
        /// </summary>
        [Description("Rotation Unit Modular with 17cm Diameter for use with detector OCTAVIUS Detector 1000 SRS")]
        [EnumDisplayName("Rotation Unit SRS")]
        Dis2Modular17Diam = 5,

        /// <summary>
        /// Modular Rotation Unit demo with 17cm diameter for use with detector OCTAVIUS Detector 1000 SRS
        /// </summary>
        [Description("Rotation Unit Modular Demo with 17cm Diameter for use with detector OCTAVIUS Detector 1000 SRS")]
        [EnumDisplayName("Rotation Unit SRS Demo")]
        Dis2Modular17DiamDemo = 6,

        /// <summary>
        /// Modular Rotation Unit with 5cm buildup Planar
        /// </summary>
        [Description("Rotation Unit Modular with 5cm Buildup, Planar")]
        [EnumDisplayName("Rotation Unit planar")]
        Dis2Modular5Planar= 7,

        /// <summary>
        /// Modular Rotation Unit demo with 5cm buildup Planar
        /// </summary>
        [Description("Rotation Unit Modular with 5cm Buildup, Planar Demo")]
        [EnumDisplayName("Rotation Unit planar Demo")]
        Dis2Modular5PlanarDemo = 8,
    }
}
