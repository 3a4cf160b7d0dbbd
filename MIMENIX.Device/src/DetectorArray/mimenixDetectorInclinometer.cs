/*
 * Lists the inclinometers and rotation units a detector setup can use, with None = 0 for an
 * unknown or invalid one. Each member carries a longer Description and a short display name.
 * DisplayName here is the project's EnumDisplayNameAttribute brought in by the using alias, not
 * the System.ComponentModel attribute of the same name. From 1 up, members come in pairs: an odd
 * value for the real device and the next even value for its demo.
 */
namespace MIMENIX.Device.DetectorArray
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using DisplayNameAttribute = MIMENIX.Attributes.EnumDisplayNameAttribute;

    /// <summary>
    /// Enum of the available inclinometers
    /// </summary>
    [Guid("38D89BBE-B6E6-472C-B2D2-2BC50ECAA46A")]
    public enum mimenixDetectorInclinometer
    {
        /// <summary>
        /// invalid inclinometer
        /// </summary>
        [Description("Unknown or invalid inclinometer")]
        [DisplayName("Unknown")]
        None = 0,

        /// <summary>
        /// inclinometer
        /// </summary>
        [Description("Inclinometer")]
        [DisplayName("Inclinometer")]
        Inclinometer = 1,

        /// <summary>
        /// inclinometer
        /// </summary>
        [Description("Inclinometer demo")]
        [DisplayName("Inclinometer Demo")]
        InclinometerDemo = 2, 

        /// <summary>
        /// inclinometer
        /// </summary>
        [Description("Rotation Unit")]
        [DisplayName("Rotation Unit")]
        RotationUnit = 3,

        /// <summary>
        /// inclinometer
        /// </summary>
        [Description("Rotation Unit demo")]
        [DisplayName("Rotation Unit Demo")]
        RotationUnitDemo = 4,

        /// <summary>
        /// inclinometer
        /// </summary>
        [Description("Rotation Unit Modular with 17cm Diameter for use with detector OCTAVIUS Detector 1000 SRS")]
        [DisplayName("Rotation Unit SRS")]
        RotationUnitModular17Diam = 5,

        /// <summary>
        /// inclinometer
        /// </summary>
        [Description("Rotation Unit Modular Demo with 17cm Diameter for use with detector OCTAVIUS Detector 1000 SRS")]
        [DisplayName("Rotation Unit SRS Demo")]
        RotationUnitModular17DiamDemo = 6,

        /// <summary>
        /// inclinometer
        /// </summary>
        [Description("Rotation Unit Modular with 5cm Buildup, Planar")]
        [DisplayName("Rotation Unit planar")]
        RotationUnitModular5Planar = 7,

        /// <summary>
        /// inclinometer
        /// </summary>
        [Description("Rotation Unit Modular with 5cm Buildup, Planar Demo")]
        [DisplayName("Rotation Unit planar Demo")]
        RotationUnitModular5PlanarDemo = 8,

        /// <summary>
        /// External inclinometer takes the next odd value, 9, and has no XML summary, unlike the
        /// members above.
        /// </summary>
        [Description("External inclinometer")]
        [DisplayName("Inclinometer External")]
        InclinometerExternal = 9,

        /// <summary>
        /// Demo counterpart of the external inclinometer at 10, one above its real device.
        /// </summary>
        [Description("External inclinometer demo")]
        [DisplayName("Inclinometer External Demo")]
        InclinometerExternalDemo = 10
    }
}
