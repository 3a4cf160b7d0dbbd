using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace MIMENIX.Dicom
{
    /// <summary> 
    /// Specifies DICOM treatment delivery type for radiation therapy interface. 
    /// </summary>
    [ComVisible(true)]
    [Guid("D22D46C1-B54A-4658-8A81-9E5E0509EFCE")]
    public enum mimenixDicomTreatmentDeliveryType : int
    {
        /// <summary>
        /// The underlying type is stated as int explicitly, which matches the default for enums;
        /// the COM layout is a 32-bit value.
        /// </summary>
        [Description("Invalid")]
        Invalid = -1,

        [Description("Unknown")]
        Unknown = 0,

        [Description("normal patient treatment")]
        TREATMENT = 1,

        /// <summary>
        /// Both portal-film values leave the radiation source to the separate Radiation Type
        /// attribute, so read mimenixDicomRadiationType alongside them.
        /// </summary>
        [Description("portal image acquisition with open field (the source of radiation is specified by Radiation Type (300A,00C6))")]
        OPEN_PORTFILM = 2,

        [Description("portal image acquisition with treatment port (the source of radiation is specified by Radiation Type (300A,00C6))")]
        TRMT_PORTFILM = 3,

        /// <summary>
        /// This Description contains a tab character between "of" and "interrupted".
        /// </summary>
        [Description("continuation of\tinterrupted treatment")]
        CONTINUATION = 4,

        /// <summary>
        /// SETUP marks a beam with no treatment radiation; it records only machine positions.
        /// </summary>
        [Description("no treatment beam was applied for this RT Beam. To be used for specifying the gantry, couch, and other machine positions where X-Ray set-up images or measurements were taken.")]
        SETUP = 5,

        /// <summary>
        /// VERIFICATION is treatment delivered for quality assurance and has a distinct value from
        /// TREATMENT.
        /// </summary>
        [Description("Treatment used for Quality Assurance rather than patient treatment.")]
        VERIFICATION = 6
    };
}
