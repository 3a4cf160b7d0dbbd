namespace MIMENIX.Device.DetectorArrayCOM.ChamberCOM
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// detail stuff about a physical chamber
    /// </summary>
    [Guid("74ED40B2-E849-42F8-ACEE-65D7E4D7DA4E")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IChamberInfoCOM : IRegularChamberInfoCOM
    {
        /// <summary>
        /// Gets the chamber number.
        /// </summary>
        /// <value>
        /// The chamber number.
        /// </value>
        int ChamberNumber { get; }
        
        /// <summary>
        /// Gets the offset crossplane.
        /// </summary>
        /// <value>
        /// The offset crossplane.
        /// </value>
        float OffsetCrossplane { get; }
        
        /// <summary>
        /// Gets the offset inplane.
        /// </summary>
        /// <value>
        /// The offset inplane.
        /// </value>
        float OffsetInplane { get; }
        
        /// <summary>
        /// Gets the orientation.
        /// </summary>
        /// <value>
        /// The orientation.
        /// </value>
        float Orientation { get; }
        
        /// <summary>
        /// Gets a value indicating whether this instance is interpolated.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is interpolated; otherwise, <c>false</c>.
        /// </value>
        bool IsInterpolated { get; }
    }
}
