/*
 * Lists DICOM modalities as a COM-visible enum. Each member carries three labels: a display name
 * for people, a three-character short name and a longer description. Values run from 0 through 52,
 * with Invalid at -1. COM callers exchange the numbers, not the names, so renumbering a member
 * changes its meaning for them. Short names pad two-letter codes with an underscore, so CT becomes
 * CT_, while longer member names are shortened or replaced to fit three characters.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using MIMENIX.Attributes;

namespace MIMENIX.Dicom
{
    /// <summary>
    /// Specifies the DICOM modality for the MIMENIX Radiation Therapy Interface.
    /// </summary>
    [Guid("DE5CCE74-9A8D-4dfe-BEF4-00D1A5BF19B0")]
    [ComVisible(true)]
    public enum mimenixDicomModality
	{
		/// <summary>
		/// Sentinel kept at -1, outside the 0 to 52 range of the other members.
		/// </summary>
		[EnumDisplayName("Invalid")]
		[EnumShortName("IVD")]
		[Description("Invalid DICOM modality")]
		Invalid = -1,

		/// <summary>
		/// Zero is the default value of the enum type, so an unset field of this type reads as
		/// Unknown.
		/// </summary>
		[EnumDisplayName("Unknown")]
		[EnumShortName("UNK")]
		[Description("Unknown DICOM modality")]
		Unknown = 0,

		/// <summary>
		/// A selector covering every modality rather than a DICOM modality code of its own.
		/// </summary>
		[EnumDisplayName("All")]
		[EnumShortName("ALL")]
		[Description("All DICOM modalities")]
		All = 1,

		/// <summary>
		/// First real modality; from here on each short name is three characters, padded with an
		/// underscore when the code has two letters.
		/// </summary>
		[EnumDisplayName("Computed Radiography")]
		[EnumShortName("CR_")]
		[Description("DICOM modality Computed Radiography")]
		CR = 2,

		[EnumDisplayName("Computed Tomography")]
		[EnumShortName("CT_")]
		[Description("DICOM modality Computed Tomography")]
		CT = 3,

		[EnumDisplayName("Magnetic Resonance")]
		[EnumShortName("MR_")]
		[Description("DICOM modality Magnetic Resonance")]
		MR = 4,

		[EnumDisplayName("Nuclear Medicine")]
		[EnumShortName("NM_")]
		[Description("DICOM modality Nuclear Medicine")]
		NM = 5,

		[EnumDisplayName("Ultrasound")]
		[EnumShortName("US_")]
		[Description("DICOM modality Ultrasound")]
		US = 6,

		[EnumDisplayName("Other")]
		[EnumShortName("OT_")]
		[Description("DICOM modality Other")]
		OT = 7,

		[EnumDisplayName("Biomagnetic imaging")]
		[EnumShortName("BI_")]
		[Description("DICOM modality Biomagnetic imaging")]
		BI = 8,

		[EnumDisplayName("Color flow Doppler")]
		[EnumShortName("CD_")]
		[Description("DICOM modality Color flow Doppler")]
		CD = 9,

		[EnumDisplayName("Duplex Doppler")]
		[EnumShortName("DD_")]
		[Description("DICOM modality Duplex Doppler")]
		DD = 10,

		[EnumDisplayName("Diaphanography")]
		[EnumShortName("DG_")]
		[Description("DICOM modality Diaphanography")]
		DG = 11,

		[EnumDisplayName("Endoscopy")]
		[EnumShortName("ES_")]
		[Description("DICOM modality Endoscopy")]
		ES = 12,

		[EnumDisplayName("Laser surface scan")]
		[EnumShortName("LS_")]
		[Description("DICOM modality Laser surface scan")]
		LS = 13,

		/// <summary>
		/// PT is the DICOM code, so the short name is PT_, built from the code rather than from the
		/// PET abbreviation in the display name.
		/// </summary>
		[EnumDisplayName("Positron emission tomography (PET)")]
		[EnumShortName("PT_")]
		[Description("DICOM modality Positron emission tomography (PET)")]
		PT = 14,

		[EnumDisplayName("Radiographic imaging (conventional film/screen)")]
		[EnumShortName("RG_")]
		[Description("DICOM modality Radiographic imaging (conventional film/screen)")]
		RG = 15,

		/// <summary>
		/// The same holds here: the code ST gives ST_, not a form of SPECT.
		/// </summary>
		[EnumDisplayName("Single-photon emission computed tomography (SPECT)")]
		[EnumShortName("ST_")]
		[Description("DICOM modality Single-photon emission computed tomography (SPECT)")]
		ST = 16,

		[EnumDisplayName("Thermography")]
		[EnumShortName("TG_")]
		[Description("DICOM modality Thermography")]
		TG = 17,

		[EnumDisplayName("X-Ray Angiography")]
		[EnumShortName("XA_")]
		[Description("DICOM modality X-Ray Angiography")]
		XA = 18,

		[EnumDisplayName("Radio Fluoroscopy")]
		[EnumShortName("RF_")]
		[Description("DICOM modality Radio Fluoroscopy")]
		RF = 19,

		/// <summary>
		/// Radiotherapy members have names longer than three characters, so their short names use R
		/// plus a second letter, as RI_ for RTIMAGE.
		/// </summary>
		[EnumDisplayName("Radiotherapy Image")]
		[EnumShortName("RI_")]
		[Description("DICOM modality Radiotherapy Image")]
		RTIMAGE = 20,

		[EnumDisplayName("Radiotherapy Dose")]
		[EnumShortName("RD_")]
		[Description("DICOM modality Radiotherapy Dose")]
		RTDOSE = 21,

		[EnumDisplayName("Radiotherapy Structure Set")]
		[EnumShortName("RS_")]
		[Description("DICOM modality Radiotherapy Structure Set")]
		RTSTRUCT = 22,

		[EnumDisplayName("Radiotherapy Plan")]
		[EnumShortName("RP_")]
		[Description("DICOM modality Radiotherapy Plan")]
		RTPLAN = 23,

		/// <summary>
		/// RTRECORD takes RT_, which does not follow the R-plus-letter pattern of its neighbours
		/// and matches no other member's short name.
		/// </summary>
		[EnumDisplayName("RT Treatment Record")]
		[EnumShortName("RT_")]
		[Description("DICOM modality RT Treatment Record")]
		RTRECORD = 24,

		[EnumDisplayName("Hard Copy")]
		[EnumShortName("HC_")]
		[Description("DICOM modality Hard Copy")]
		HC = 25,

		[EnumDisplayName("Digital Radiography")]
		[EnumShortName("DX_")]
		[Description("DICOM modality Digital Radiography")]
		DX = 26,

		[EnumDisplayName("Mammography")]
		[EnumShortName("MG_")]
		[Description("DICOM modality Mammography")]
		MG = 27,

		[EnumDisplayName("Intra-oral Radiography")]
		[EnumShortName("IO_")]
		[Description("DICOM modality Intra-oral Radiography")]
		IO = 28,

		[EnumDisplayName("DICOM modality Panoramic X-Ray")]
		[EnumShortName("PX_")]
		[Description("DICOM modality Panoramic X-Ray")]
		PX = 29,

		[EnumDisplayName("General Microscopy")]
		[EnumShortName("GM_")]
		[Description("DICOM modality General Microscopy")]
		GM = 30,

		[EnumDisplayName("Slide Microscopy")]
		[EnumShortName("SM_")]
		[Description("DICOM modality Slide Microscopy")]
		SM = 31,

		[EnumDisplayName("External-camera Photography")]
		[EnumShortName("XC_")]
		[Description("DICOM modality External-camera Photography")]
		XC = 32,

		[EnumDisplayName("Presentation State")]
		[EnumShortName("PR_")]
		[Description("DICOM modality Presentation State")]
		PR = 33,

		[EnumDisplayName("Audio")]
		[EnumShortName("AU_")]
		[Description("DICOM modality Audio")]
		AU = 34,

		/// <summary>
		/// Three-letter codes such as ECG use the code itself as the short name, with no padding.
		/// </summary>
		[EnumDisplayName("Electrocardiography")]
		[EnumShortName("ECG")]
		[Description("DICOM modality Electrocardiography")]
		ECG = 35,

		[EnumDisplayName("Cardiac Electrophysiology")]
		[EnumShortName("EPS")]
		[Description("DICOM modality Cardiac Electrophysiology")]
		EPS = 36,

		[EnumDisplayName("emodynamic Waveform")]
		[EnumShortName("HD_")]
		[Description("DICOM modality emodynamic Waveform")]
		HD = 37,

		[EnumDisplayName("SR Document")]
		[EnumShortName("SR_")]
		[Description("DICOM modality SR Document")]
		SR = 38,

		/// <summary>
		/// The four-letter code IVUS is cut to IVU so the short name stays three characters; BDUS
		/// below is cut to BDU the same way.
		/// </summary>
		[EnumDisplayName("Intravascular Ultrasound")]
		[EnumShortName("IVU")]
		[Description("DICOM modality Intravascular Ultrasound")]
		IVUS = 39,

		[EnumDisplayName("Ophthalmic Photography")]
		[EnumShortName("OP_")]
		[Description("DICOM modality Ophthalmic Photography")]
		OP = 40,

		/// <summary>
		/// SMR, OCT, OPR and the other three-letter codes that follow keep their code unchanged as
		/// the short name.
		/// </summary>
		[EnumDisplayName("Stereometric Relationship")]
		[EnumShortName("SMR")]
		[Description("DICOM modality Stereometric Relationship")]
		SMR = 41,

		[EnumDisplayName("Optical Coherence Tomography (non-Ophthalmic)")]
		[EnumShortName("OCT")]
		[Description("DICOM modality Optical Coherence Tomography (non-Ophthalmic)")]
		OCT = 42,

        [EnumDisplayName("Ophthalmic Refraction")]
        [EnumShortName("OPR")]
        [Description("DICOM modality Ophthalmic Refraction")]
        OPR = 43,

        [EnumDisplayName("Ophthalmic Visual Field")]
        [EnumShortName("OPV")]
        [Description("DICOM modality Ophthalmic Visual Field")]
        OPV = 44,

		[EnumDisplayName("Ophthalmic Mapping")]
		[EnumShortName("OPM")]
		[Description("DICOM modality Ophthalmic Mapping")]
		OPM = 45,

		[EnumDisplayName("Key Object Selection")]
		[EnumShortName("KO_")]
		[Description("DICOM modality Key Object Selection")]
		KO = 46,

		[EnumDisplayName("Segmentation")]
		[EnumShortName("SEG")]
		[Description("DICOM modality Segmentation")]
		SEG = 47,

		[EnumDisplayName("Registration")]
		[EnumShortName("REG")]
		[Description("DICOM modality Registration")]
		REG = 48,

		[EnumDisplayName("Ophthalmic Tomography")]
		[EnumShortName("OPT")]
		[Description("DICOM modality Ophthalmic Tomography")]
		OPT = 49,

		[EnumDisplayName("Bone Densitometry (ultrasound)")]
		[EnumShortName("BDU")]
		[Description("DICOM modality Bone Densitometry (ultrasound)")]
		BDUS = 50,

		[EnumDisplayName("Bone Densitometry (X-Ray)")]
		[EnumShortName("BMD")]
		[Description("DICOM modality Bone Densitometry (X-Ray)")]
		BMD = 51,
		
        /// <summary>
        /// Highest value, 52; appending a new member after it keeps every existing number stable
        /// for COM callers.
        /// </summary>
        [EnumDisplayName("Document")]
		[EnumShortName("DOC")]
		[Description("DICOM modality Document")]
		DOC = 52
	};
}
