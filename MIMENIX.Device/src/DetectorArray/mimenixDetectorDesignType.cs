namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// enum of available detector design types. 
    /// The detector design type of the detector defines how the detector is handled concerning hardware issues (e.g. needed electrometer types) and needed Corrections
    /// </summary>
    [Guid("F741D83C-F3CA-4DFC-93EF-911781FB6A0D")]
    public enum mimenixDetectorDesignType
    {
        /// <summary>
        /// invalid design type
        /// </summary>
        None = 0,

        /// <summary>
        /// detector with 2 dim array structure using Me48 electrometer
        /// </summary>
        TwoDArray = 1,

        /// <summary>
        /// detector with star structure using Me48 electrometer
        /// </summary>
        StarCheck = 2,

        /// <summary>
        /// detector with star structure using new electrometer
        /// </summary>
        StarCheckMaxi = 3,

        /// <summary>
        /// detector La48
        /// </summary>
        LA48 = 4,

        /// <summary>
        /// detector Octavius_1000 
        /// </summary>
        Octavius_1000 = 5,

        /// <summary>
        /// detector Octavius_1500
        /// </summary>
        Octavius_1500 = 6,

        /// <summary>
        /// detector Octavius_3000
        /// </summary>
        Octavius_3000 = 7
    }
}
