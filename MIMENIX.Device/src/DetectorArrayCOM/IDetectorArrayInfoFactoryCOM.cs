namespace MIMENIX.Device.DetectorArrayCOM
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Factory for building DetectorArrayData objects.
    /// Queries the detector type and sets up a its interface to read its Data.
    /// </summary>
    [Guid("35E314C5-B024-4913-9208-3B2B61362FBE")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDetectorArrayInfoFactoryCOM
    {
        /// <summary>
        /// Creates information for the detector with the given detector key.
        /// </summary>
        /// <param name="p_eDetectorKey">The detector key.</param>
        /// <returns>The detector information.</returns>
        IDetectorArrayInfoCOM GetDetectorArrayInfo(MIMENIX.Device.DetectorArray.mimenixDetectorKey p_eDetectorKey);
    }
}
