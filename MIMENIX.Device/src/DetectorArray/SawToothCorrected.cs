namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// Holds the status if data was corrected or not.
    /// </summary>
    [ComVisible(false)]
    public enum SawToothCorrected
    {
        /// <summary>
        /// Not applicable (MovingMode is not CorrectSawTeeth)
        /// </summary>
        NotApplicable = 0,
        
        /// <summary>
        /// Data is not saw tooth corrected
        /// </summary>
        Uncorrected = 1,
        
        /// <summary>
        /// Saw tooth corrected
        /// </summary>
        Corrected = 2,
    }
}
