using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel.Properties;

namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel
{
    /// <summary>
    /// The measured value of the Parameter. A parameter can have multiple data types. Example: A measured value an be a double and a string.
    /// </summary>
    [DataContract]
    public enum AnalyzeValueType
    {
        /// <summary>
        /// Boolean
        /// </summary>
        [EnumMember, Display(Name = "Boolean")]
        Boolean = 1,

        /// <summary>
        /// Integer
        /// </summary>
        [EnumMember, Display(Name = "Integer")]
        Long = 2,

        /// <summary>
        /// Floating-point Number
        /// </summary>
        [EnumMember, Display(Name = "Floating-point number")]
        Double = 3,

        /// <summary>
        /// String
        /// </summary>
        [EnumMember, Display(Name = "String")]
        String = 4,
    }

    /// <summary>
    /// The measured value of the Parameter. A parameter can have multiple data types. Example: A measured value an be a double and a string.
    /// </summary>
    [DataContract]
    public enum MeasValueType
    {
        /// <summary>
        /// String
        /// </summary>
        [EnumMember, Display(Name = "String")]
        String = 1,

        /// <summary>
        /// Boolean
        /// </summary>
        [EnumMember, Display(Name = "Boolean")]
        Boolean = 2,

        /// <summary>
        /// Integer
        /// </summary>
        [EnumMember, Display(Name = "Integer")]
        Long = 3,

        /// <summary>
        /// Floating-point Number
        /// </summary>
        [EnumMember, Display(Name = "Floating-point number")]
        Double = 4,

        /// <summary>
        /// Profile
        /// </summary>
        [EnumMember, Display(Name = "Profile")]
        Profile = 5,

        /// <summary>
        /// Percentage Depth Dose Curve
        /// </summary>
        [EnumMember, Display(Name = "PDD")]
        PDD = 6,

        /// <summary>
        /// MCC
        /// </summary>
        [EnumMember, Display(Name = "MCC")]
        MCC = 7,

        /// <summary>
        /// XCC
        /// </summary>
        [EnumMember, Display(Name = "XCC")]
        XCC = 8,

        /// <summary>
        /// User defined
        /// </summary>
        [EnumMember, Display(Name = "User-defined")]
        UserDefined = 9,

        /// <summary>
        /// Image file
        /// </summary>
        [EnumMember, Display(Name = "Image")]
        Image = 10,

        /// <summary>
        /// XY value
        /// </summary>
        [EnumMember, Display(Name = "XY value")]
        XYValue = 11,

        /// <summary>
        /// XY value series
        /// </summary>
        [EnumMember, Display(Name = "XY value series")]
        XYValueSeries = 12,

        /// <summary>
        /// Spectral value
        /// </summary>
        [EnumMember, Display(Name = "Spectral value")]
        SpectralValue = 13,

        /// <summary>
        /// Spectral value series
        /// </summary>
        [EnumMember, Display(Name = "Spectral value series")]
        SpectralValueSeries = 14,
    }

    /// <summary>
    /// Modality. Electrons, Photons, etc.
    /// </summary>
    [DataContract]
    public enum Modality
    {
        /// <summary>
        /// Photons
        /// </summary>
        [EnumMember, Display(Name = "Photons")]
        Photons = 1,

        /// <summary>
        /// Electrons
        /// </summary>
        [EnumMember, Display(Name = "Electrons")]
        Electrons,

        /// <summary>
        /// Cobalt
        /// </summary>
        [EnumMember, Display(Name = "Cobalt")]
        Cobalt,

        /// <summary>
        /// Protons
        /// </summary>
        [EnumMember, Display(Name = "Protons")]
        Protons,

        /// <summary>
        /// Neutrons
        /// </summary>
        [EnumMember, Display(Name = "Neutrons")]
        Neutrons,

        /// <summary>
        /// Carbon ions
        /// </summary>
        [EnumMember, Display(Name = "Carbon ions")]
        Carbon12Ions,

        /// <summary>
        /// Heavy particles
        /// </summary>
        [EnumMember, Display(Name = "Heavy particles")]
        HeavyParticles,

        /// <summary>
        /// RAD/FLU/DENT
        /// </summary>
        [EnumMember, Display(Name = "RAD/FLU/DENT")]
        RadFluDent,

        /// <summary>
        /// CT
        /// </summary>
        [EnumMember, Display(Name = "CT")]
        CT,

        /// <summary>
        /// DENT-PAN
        /// </summary>
        [EnumMember, Display(Name = "DENT-PAN")]
        DentPan,

        /// <summary>
        /// MAM
        /// </summary>
        [EnumMember, Display(Name = "MAM")]
        Mam,

        /// <summary>
        /// EPID
        /// </summary>
        [EnumMember, Display(Name = "EPID")]
        EPID,

        /// <summary>
        /// Cone beam CT
        /// </summary>
        [EnumMember, Display(Name = "CBCT")]
        CBCT,

        /// <summary>
        /// KDK
        /// </summary>
        [EnumMember, Display(Name = "KDK")]
        KDK,

        /// <summary>
        /// MR
        /// </summary>
        [EnumMember, Display(Name = "MR")]
        MR,

        /// <summary>
        /// Nuclear medicine
        /// </summary>
        [EnumMember, Display(Name = "NM")]
        NM,

        /// <summary>
        /// kV imaging
        /// </summary>
        [EnumMember, Display(Name = "kV")]
        KV,

        /// <summary>
        /// X-ray
        /// </summary>
        [EnumMember, Display(Name = "X-ray")]
        XRAY,
    }

    /// <summary>
    /// Value type of a ParameterValue
    /// </summary>
    [DataContract]
    public enum ParameterValueType
    {
        /// <summary>
        /// String
        /// </summary>
        [EnumMember, Display(Name = "String")]
        String = 0,

        /// <summary>
        /// Boolean
        /// </summary>
        [EnumMember, Display(Name = "Boolean")]
        Boolean = 1,

        /// <summary>
        /// Integer
        /// </summary>
        [EnumMember, Display(Name = "Integer")]
        Long,

        /// <summary>
        /// Floating-point Number
        /// </summary>
        [EnumMember, Display(Name = "Floating-point number")]
        Double,

        /// <summary>
        /// RectArea
        /// </summary>
        [EnumMember, Display(Name = "Area")]
        Area,

        /// <summary>
        /// Modality
        /// </summary>
        [EnumMember, Display(Name = "Modality")]
        Modality,

        /// <summary>
        /// One of the parameter's possible values
        /// </summary>
        [EnumMember, Display(Name = "Selection")]
        Enum,
        // Kinds of a unit's quantity (measurement-parameter dialog, 025)
        [EnumMember, Display(Name = "Charge")]
        Charge = 7,
        [EnumMember, Display(Name = "Distance")]
        Distance = 8,
        [EnumMember, Display(Name = "Energy")]
        Energy = 9,
        [EnumMember, Display(Name = "Angle")]
        Angle = 10,
        [EnumMember, Display(Name = "Number without unit")]
        NumberUnitless = 11
    }

    /// <summary>
    /// The semantical sub type of a SequenceObject
    /// </summary>
    public enum SequenceSubType
    {
        /// <summary>
        /// Default
        /// </summary>
        None = 0,

        /// <summary>
        /// Sequence visualized by its values
        /// </summary>
        Values = 1,

        /// <summary>
        /// Sequence visualized by its positions
        /// </summary>
        Positions = 2,

        /// <summary>
        /// The secondcodomain values contain the physical chamber numbers
        /// </summary>
        ChamberNumbers = 3
    }

    /// <summary>
    /// Describes the TrackIt executable if several applications read from the same database
    /// </summary>
    public enum TrackItApplication : long
    {
        /// <summary>
        /// Unknown application
        /// </summary>
        [Display(Name = "Enum_Application_None", ResourceType = typeof(Resources))]
        None = 0,

        /// <summary>
        /// BeamDose
        /// </summary>
        [Display(Name = "Enum_Application_Beamdose", ResourceType = typeof(Resources))]
        BeamDose = 1,

        /// <summary>
        /// EpidSoft
        /// </summary>
        [Display(Name = "Enum_Application_Epidsoft", ResourceType = typeof(Resources))]
        EpidSoft = 2,

        /// <summary>
        /// IsoCheck_Epid
        /// </summary>
        [Display(Name = "Enum_Application_Isocheckepid", ResourceType = typeof(Resources))]
        IsoCheckepid = 3,

        /// <summary>
        /// MultiCheck
        /// </summary>
        [Display(Name = "Enum_Application_Multicheck", ResourceType = typeof(Resources))]
        MultiCheck = 4,

        /// <summary>
        /// Nomex
        /// </summary>
        [Display(Name = "Enum_Application_Nomex", ResourceType = typeof(Resources))]
        Nomex = 5,

        /// <summary>
        /// MIMENIX Analyze
        /// </summary>
        [Display(Name = "Enum_Application_Ptwanalyze", ResourceType = typeof(Resources))]
        MimenixAnalyze = 6,

        /// <summary>
        /// QuickCheck
        /// </summary>
        [Display(Name = "Enum_Application_Qcw", ResourceType = typeof(Resources))]
        QuickCheck = 7,
        [Display(Name = "BeamScan")]
        BeamScan = 8,
        
        /// <summary>
        /// VeriSoft
        /// </summary>
        [Display(Name = "Enum_Application_Verisoft", ResourceType = typeof(Resources))]
        VeriSoft = 10,
        
        /// <summary>
        /// PQASoft
        /// </summary>
        [Display(Name = "Enum_Application_PQASoft", ResourceType = typeof(Resources))]
        PQASoft = 11,

        /// <summary>
        /// BeamAdjust
        /// </summary>
        [Display(Name = "Enum_Application_BeamAdjust", ResourceType = typeof(Resources))]
        BeamAdjust = 12,
        [Display(Name = "SBA")]
        SBA = 13,
        [Display(Name = "PDD")]
        PDD = 14,
        [Display(Name = "Profile")]
        Profile = 15,
        [Display(Name = "Verifier Cube Beam")]
        VerifierCubeBeam = 16,
        [Display(Name = "Homogeneity test")]
        HomogeneityTest = 17,
        [Display(Name = "Leakage")]
        Leakage = 18,
        [Display(Name = "Verifier Cube Machine QC")]
        VerifierCubeMachineQC = 19,
        [Display(Name = "MLC weekly QC test")]
        MLCWeeklyQCTest = 20,
        [Display(Name = "RFW QA")]
        RFWQAA = 21,
        [Display(Name = "RFA300Instrument")]
        RFA300Instrument = 22,
        [Display(Name = "RTEMEBT1GUI")]
        RTEMEBT1GUI = 23,
        [Display(Name = "RT63300")]
        RT63300 = 24,
        [Display(Name = "RTmyqa")]
        RTmyqa = 25,
        [Display(Name = "RTPlacheck")]
        RTPlacheck = 26,
        [Display(Name = "MRAccept")]
        MRAccept = 27,
        [Display(Name = "MRHomogeneity")]
        MRHomogeneity = 28,
        [Display(Name = "MPQLab")]
        MPQLab = 29,
        [Display(Name = "MPQControl")]
        MPQControl = 30,
        [Display(Name = "MammoAccept")]
        MammoAccept = 31,
        [Display(Name = "DentalAccept")]
        DentalAccept = 32,
        [Display(Name = "OmniProLink")]
        OmniProLink = 33,
    }
}
