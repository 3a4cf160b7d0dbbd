using System.Runtime.InteropServices;
using System.ComponentModel;

namespace MIMENIX.Dicom
{
    /// <summary>
    /// Specifies the beham types for the MIMENIX Radiation Therapy Interface.
    /// </summary>
    [ComVisible(true)]
    [Guid("829A0A6D-8AAD-4dd1-959F-E4659B4824BE")]
    public enum mimenixDicomBeamType
    {
        /// <summary>
        /// Invalid is -1 and Unknown is 0, the same sentinel pair used by the other DICOM enums
        /// here.
        /// </summary>
        [Description("Invalid")]
        Invalid = -1,

        [Description("Unknown")]
        Unknown = 0,

        /// <summary>
        /// The Description holds a readable explanation rather than the term, so code that needs
        /// the term must use the member name.
        /// </summary>
        [Description("all beam parameters remain unchanged during delivery")]
        STATIC = 1,

        /// <summary>
        /// This Description contains a tab character between "parameters" and "changes"; anything
        /// that displays or compares the text will see it.
        /// </summary>
        [Description("one or more beam parameters\tchanges during delivery")]
        DYNAMIC = 2,
    };
}
