namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// Enum to define the physical chamber numbering of the LA48 detector.
    /// </summary>
    [ComVisible(false)]
    public enum mimenixLA48Orientation
    {
        /// <summary>
        /// Value to be set, when the orientation is undetectable, or detector has not yet been initialized by the firmware.
        /// </summary>
        None = 0,
        
        /// <summary>
        /// LA48 with Plugs to the target.
        /// </summary>
        Target = 1,
        
        /// <summary>
        /// LA48 with target at the side of the Gun 
        /// </summary>
        Gun = 2,
        
        /// <summary>
        /// LA48 with target pointing left (To the side of the gun).
        /// </summary>
        Left = 3,
        
        /// <summary>
        /// LA48 with target pointing right (To the opposite side of the gun).
        /// </summary>
        Right = 4,
    }
}
