namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Enum of modifications to Properties
    /// </summary>
    [ComVisible(false)]
    public enum PropertyModification
    {
        /// <summary>
        /// No modification.
        /// </summary>
        None = 0,

        /// <summary>
        /// Value with key was changed.
        /// </summary>
        ValueChanged = 1,

        /// <summary>
        /// New property was added.
        /// </summary>
        PropertyAdded = 2,

        /// <summary>
        /// Property was removed.
        /// </summary>
        PropertyRemoved = 3,
    }
}
