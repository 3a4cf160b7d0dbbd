namespace MIMENIX.Device.DetectorArrayCOM.ChamberCOM
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interface with with the COM access to cartesian Data of a chamber
    /// </summary>
    [Guid("5E4D33F7-F399-4CCC-A50B-3E2AF3A20191")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IRegularChamberInfoCOM
    {
        /// <summary>
        /// Gets the size crossplane.
        /// </summary>
        /// <value>
        /// The size crossplane.
        /// </value>
        float SizeCrossplane { get; }

        /// <summary>
        /// Gets the size inplane.
        /// </summary>
        /// <value>
        /// The size inplane.
        /// </value>
        float SizeInplane { get; }
    }
}
