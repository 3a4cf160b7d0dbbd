namespace MIMENIX.Device.DetectorArray
{
    using System.Runtime.InteropServices;
    using DisplayNameAttribute = MIMENIX.Attributes.EnumDisplayNameAttribute;

    /// <summary>
    /// enum of the detectors
    /// </summary>
    [Guid("EBBCA28F-825E-42CD-AFA6-AC0EB24E1DA5")]
    public enum mimenixDetectorKey
    {
        /// <summary>
        /// Invalid Detector Key
        /// </summary>
        [DisplayName("")]
        None = 0,

        /// <summary>
        /// LA48-Detector reserved for internal use. 
        /// </summary>
        [DisplayName("LA48")]
        LA48 = 6,

        /// <summary>
        /// 2D-ARRAY seven29.
        /// </summary>
        [DisplayName("2D-ARRAY seven29")]
        TwoDArray = 7,

        /// <summary>
        /// 2D-ARRAY seven29 for XDR.
        /// </summary>
        [DisplayName("2D-ARRAY seven29 XDR")]
        TwoDArrayXDR = 18,

        /// <summary>
        /// 2d-array Demo
        /// </summary>
        [DisplayName("Device Demo")]
        TwoDArrayDemo = 19,

        /// <summary>
        /// StarCheck
        /// </summary>
        [DisplayName("STARCHECK")]
        StarCheck = 11,

        /// <summary>
        /// StarCheckMaxi
        /// </summary>
        [DisplayName("STARCHECKmaxi")]
        StarCheckMaxi = 15,

        /// <summary>
        /// OCTAVIUS Detector 729
        /// </summary>
        [DisplayName("OCTAVIUS Detector 729")]
        Octavius_729 = 16,

        /// <summary>
        /// Octavius_729 for XDR.
        /// </summary>
        [DisplayName("OCTAVIUS Detector 729 XDR")]
        Octavius_729XDR = 17,

        /// <summary>
        /// OCTAVIUS Detector 1000 SRS
        /// </summary>
        [DisplayName("OCTAVIUS Detector 1000 SRS")]
        Octavius_1000 = 20,

        /// <summary>
        /// OCTAVIUS Detector 1500
        /// </summary>
        [DisplayName("OCTAVIUS Detector 1500")]
        Octavius_1500 = 21,

        /// <summary>
        /// OCTAVIUS Detector 3000
        /// </summary>
        [DisplayName("OCTAVIUS Detector 3000")]
        Octavius_3000 = 22,

        /// <summary>
        /// Octavius_1500 for XDR.
        /// </summary>
        [DisplayName("OCTAVIUS Detector 1500 XDR")]
        Octavius_1500XDR = 23,

        /// <summary>
        /// Multi range STARCHECKmaxi.
        /// </summary>
        [DisplayName("STARCHECKmaxi MR")]
        StarCheckMaxiMR = 24,

        /// <summary>
        /// Octavius_1000 for XDR.
        /// </summary>
        [DisplayName("OCTAVIUS Detector 1000 SRS XDR")]
        Octavius_1000XDR = 25,

        /// <summary>
        /// OCTAVIUS Detector 1500 MR
        /// </summary>
        [DisplayName("OCTAVIUS Detector 1500 MR")]
        Octavius_1500MR = 26,

        /// <summary>
        /// Single diode detector
        /// </summary>
        [DisplayName("SFD")]
        SFD = 27,

        /// <summary>
        /// Detector of the linac itself
        /// </summary>
        [DisplayName("Linac")]
        Linac = 28
    }
}
