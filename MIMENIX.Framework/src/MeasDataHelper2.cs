using System;
using MIMENIX.Framework.Conversion;
using MIMENIX.Framework.MeasData;
using MIMENIX.Interfaces;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Framework
{
  /// <summary>
  /// The optional parameters let a caller drop any element: a null argument simply leaves its part
  /// out of the title.
  /// </summary>
  public static class MeasDataHelper2
  {

    #region methods

    public static string GetFileTitle(IAcceleratorImmutable2 p_oAcceleratorParams = null,
                                      mimenixCurveType? p_eCurveType = null,
                                      mimenixProfileType? p_eProfileType = null,
                                      mimenixScanDevice? p_eScanDevice = null,
                                      DateTime? p_oDateTime = null,
                                      string p_strProgramNameAndVersion = null)
    {
      var l_strFileTitle = string.Empty;

      if (p_oAcceleratorParams != null)
      {
        // Each element brings its own trailing blank, and the Trim at the end removes the last
        // one.
        l_strFileTitle += p_oAcceleratorParams.Modality.ToTitleElement(p_oAcceleratorParams.Energy);
        l_strFileTitle += ToTitleElement(p_oAcceleratorParams.Applicator);
        l_strFileTitle += ToTitleElement(p_oAcceleratorParams.WedgeType, p_oAcceleratorParams.WedgeAngleDeg);
        l_strFileTitle += MeasDataHelperV53.ToTitleElement(p_oAcceleratorParams.FieldInplane, p_oAcceleratorParams.FieldCrossplane);
      }

      // Runs even without accelerator parameters; with modality Off a missing curve type leaves no
      // "~" placeholder.
      l_strFileTitle += MeasDataHelperV53.ToTitleElement(p_eCurveType, p_eProfileType,
                       (p_oAcceleratorParams != null) ? p_oAcceleratorParams.Modality : mimenixModality.mimenixModality_Off);

      if (p_oAcceleratorParams != null)
      {
        l_strFileTitle += MeasDataHelperV53.ToTitleElement(p_oAcceleratorParams.CollimatorAngle);
      }

      // Keeps the title from starting with the software name or date when no measurement element
      // was produced.
      if (l_strFileTitle.Length == 0)
      {
        l_strFileTitle = "Measurement ";
      }

      l_strFileTitle += MeasDataHelperV53.ToTitleElement(p_strProgramNameAndVersion);
      // Same format as the older helper, e.g. "240305 14'07 ".
      l_strFileTitle += p_oDateTime.HasValue ? p_oDateTime.Value.ToString("yyMMdd HH:mm").Replace(":", "'") + " " : string.Empty;   // replace it by a ' to maintain sortable file names in DAN
      l_strFileTitle += p_eScanDevice.HasValue ? p_eScanDevice.Value.ToTitleElement() : string.Empty;

      l_strFileTitle = l_strFileTitle.Trim();

      return l_strFileTitle;
    }

    /// <summary>
    ///  Gets the scan-device-related element of the file title.
    /// </summary>
    /// <param name="p_eScanDevice">The scan devive that has been used to measure the profile/ curve.</param>
    /// <returns>Element of the file title corresponding to the scanning device.</returns>
    public static string ToTitleElement(this mimenixScanDevice p_eScanDevice)
    {
      // Unlike the older helper the "4D" goes last with a trailing blank, which the final Trim in
      // GetFileTitle removes.
      switch (p_eScanDevice)
      {
        case mimenixScanDevice.mimenixScanDevice_Rotation4D:
        case mimenixScanDevice.mimenixScanDevice_RotationSRS:
          return MeasDataHelperV53.L_STR_4D + MeasDataHelperV53.L_STR_SEP;
        default:
          return string.Empty;
      }
    }

    /// <summary>
    /// <para>Generates the applicator-related element of the file title.</para>
    /// <para><b>Attention: Providing "NONE" due to lack of information (likely as a result of missing acc parameters) is a strictly designated failure condition.
    /// There is no need to recommend it.</b></para>
    /// </summary>
    /// <param name="p_strApplicator">The p_str applicator.</param>
    /// <returns>Element of the file title corresponding to the applicator.</returns>
    internal static string ToTitleElement(string p_strApplicator)
    {
      if (string.IsNullOrEmpty(p_strApplicator))
        return string.Empty;

      return MeasDataHelperV53.LimitLenghtAndTransformToUpper(p_strApplicator, 9) + MeasDataHelperV53.L_STR_SEP;
    }

    internal static string ToTitleElement(mimenixWedgeType? p_eWedgeType, double p_dWedgeAngleDeg)
    {
      if (!p_eWedgeType.HasValue)
        return string.Empty;

      switch (p_eWedgeType.Value)
      {
        case mimenixWedgeType.mimenixWedgeType_OpenField:
          return "OPEN" + MeasDataHelperV53.L_STR_SEP;
        case mimenixWedgeType.mimenixWedgeType_Dynamic:
          return "DYNAMIC" + MeasDataHelperV53.L_STR_SEP;
        case mimenixWedgeType.mimenixWedgeType_Hard:
          // The hard wedge gets its angle only when it is a number, e.g. 45 gives "HARD45"; NaN
          // gives just "HARD".
          return "HARD" + ((!double.IsNaN(p_dWedgeAngleDeg)) ? BaseTypes.ToString(p_dWedgeAngleDeg, 2) : string.Empty) + MeasDataHelperV53.L_STR_SEP;
        default:
          // Any other wedge type gets "~" so an unknown type still shows in the title.
          return "~" + MeasDataHelperV53.L_STR_SEP;
      }
    }
    #endregion

    /// <summary>
    /// Energy NaN or -10000 is treated as unset and left out, e.g. photon arc 10 gives "X10 ".
    /// </summary>
    internal static string ToTitleElement(this mimenixModality p_eModality, float p_fEnergy)
    {
      string l_strEnergy = string.Empty;
      if (!float.IsNaN(p_fEnergy) && !CompareTools.IsEqual(p_fEnergy, -10000d, 0.0001))
      {
        l_strEnergy = string.Format("{0}{1}", l_strEnergy, BaseTypes.ToString(p_fEnergy, 2, 0));
      }
      switch (p_eModality)
      {
        case mimenixModality.mimenixModality_PhotonStatic:
        case mimenixModality.mimenixModality_PhotonArc:
          return "X" + l_strEnergy + MeasDataHelperV53.L_STR_SEP;
        case mimenixModality.mimenixModality_Electron:
          return "E" + l_strEnergy + MeasDataHelperV53.L_STR_SEP;
        case mimenixModality.mimenixModality_Proton:
          return "p" + l_strEnergy + MeasDataHelperV53.L_STR_SEP;
        case mimenixModality.mimenixModality_Neutron:
          return "n" + l_strEnergy + MeasDataHelperV53.L_STR_SEP;
      }
      // With a modality outside the cases above, a set energy is still written without a letter.
      if (l_strEnergy.Length > 0)
        return l_strEnergy + MeasDataHelperV53.L_STR_SEP; // for tube X-rays and no modality the energy shall anyhow be printed
      return string.Empty;
    }
  }
}
