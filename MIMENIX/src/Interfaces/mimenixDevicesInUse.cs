using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace MIMENIX.Interfaces
{
    /// <summary>
    /// Device that is currently in use for RPM or QuickCheck
    /// </summary>
    [Guid("97992443-8405-4a96-83D7-F4E217D4BD8A")]
    [ComVisible(true)]
    [Flags]
    public enum mimenixDevicesInUse
    {
        /// <summary>
        /// Invalid flag
        /// </summary>
        [Description("Invalid flag")]
        Invalid = -1,
        /// <summary>
        /// None flag
        /// </summary>
        [Description("None flag")]
        None = 0,
        /// <summary>
        /// Perform a dose (dose rate) measurement only
        /// </summary>
        [Description("Perform a dose (dose rate) measurement only")]     
        PanelDetector  = 1,
        /// <summary>
        /// Perform an inclinometer measurement only
        /// </summary>
        [Description("Perform an inclinometer measurement only")]     
        Inclinometer   = 2,
        /// <summary>
        /// Perform a dose and an inclinometer measurement
        /// </summary>
        [Description("Perform a dose and an inclinometer measurement")]     
        Both           = 3,
        
    }
}
