using System;

using MIMENIX.Framework.Conversion;
using MIMENIX.Interfaces;

using MIMENIXDefinesTlb51;

namespace MIMENIX.Framework.MeasData
{
  /// <summary>
  /// Helper class for measurement data
  /// </summary>
  public class MeasDataHelper
  {
    /// <summary>
    /// String separator: Usually only a blank (" ") is needed
    /// </summary>
    private const string L_STR_SEP = " ";

    /// <summary>
    /// String for 4D (rotation) measements
    /// </summary>
    private const string L_STR_4D = "4D";

    /// <summary>
    /// Gets the product name and version.
    /// </summary>
    /// <param name="p_strProductNameVersion">Combined product name / version string. 
    /// Usually Computer.Info.AssemblyInfo.ProductName Computer.Info.AssemblyInfo.Version was used to get the combined string.</param>
    /// <param name="p_strVersion">output of version</param>
    /// <param name="p_strProductName">output o product name</param>
    private static void GetProductNameAndVersion(string p_strProductNameVersion, out string p_strProductName, out string p_strVersion)
    {
      string[] l_oVersionStringArray = p_strProductNameVersion.Split(L_STR_SEP[0]);

      if (l_oVersionStringArray.Length != 2)
      {
        if (l_oVersionStringArray.Length == 1)
        {
          // A lone token holding a dot is taken for a bare version with no name, so nothing is
          // returned rather than treating the version as the product name.
          if (p_strProductNameVersion.Contains("."))
          {
            p_strProductName = string.Empty;
            p_strVersion = string.Empty;
            return;
          }
          else
          {
            // A lone token without a dot is taken as the product name alone, e.g. "DAN" gives name
            // "DAN" and an empty version.
            p_strProductName = p_strProductNameVersion.Trim();
            p_strVersion = string.Empty;
            return;
          }
        }
        // Reached for an empty string as well: splitting "" yields one element, so it goes through
        // the branch above, while three or more parts land here.
        p_strProductName = string.Empty;
        p_strVersion = string.Empty;
        return;
      }
      else
      {
        p_strProductName = l_oVersionStringArray[0].Trim();
        p_strVersion = l_oVersionStringArray[1].Trim();
      }
    }

    /// <summary>
    /// Gets the product name and version.
    /// </summary>
    /// <param name="p_strProductNameVersion">Combined product name / version string. 
    /// Usually Computer.Info.AssemblyInfo.ProductName Computer.Info.AssemblyInfo.Version was used to get the combined string.</param>
    /// <param name="p_strVersion">output of version</param>
    /// <param name="p_strProductName">output o product name</param>
    public static void GetProductNameAndVersion(string p_strProductNameVersion, 
                                                out string p_strProductName, 
                                                out Version p_oVersion)
    {
      string l_strVersion;
      GetProductNameAndVersion(p_strProductNameVersion, out p_strProductName, out l_strVersion);

      if (string.IsNullOrEmpty(l_strVersion))
      {
        p_oVersion = new Version(0, 0, 0, 0);
        return;
      }

      // Version parsing throws for text such as "1" or "1.x"; every such failure also becomes
      // 0.0.0.0.
      try
      {
        p_oVersion = new Version(l_strVersion);
      }
      catch (Exception)
      {
        p_oVersion = new Version(0, 0, 0, 0);
      }
    }
     
    /// <summary>
    /// Creates a combined product name and version string for MIMENIX products.
    /// </summary>
    /// <param name="p_strProductName">The name of the product. &lt;br/&gt; 
    /// Should only contain letters and digits. &lt;br/&gt;
    /// For sub product names, a "." can be used as a seperator but must be followed by a digit.</param>
    /// <returns>Combined product name / version string. Product name and version are seperated by a blank.</returns>
    public static string GetProductNameVersion(string p_strProductName, 
                                               Version p_oVersion)
    {
      // A null version throws here before any name check runs.
      return GetProductNameVersion(p_strProductName, p_oVersion.ToString());
    }

    /// <summary>
    /// Creates a combined product name and version string for MIMENIX products.
    /// </summary>
    /// <param name="p_strProductName">The name of the product. &lt;br/&gt; 
    /// Should only contain letters and digits. &lt;br/&gt;
    /// For sub product names, a "." can be used as a seperator but must be followed by a digit.</param>
    /// <returns>Combined product name / version string. Product name and version are seperated by a blank.</returns>
    public static string GetProductNameVersion(string p_strProductName, 
                                               string p_strVersion)
    {
      if (string.IsNullOrEmpty(p_strProductName))
      {
        throw new Exception("Can not get combinded product name/ version string. Product is null or empty.");
      }

      // The blank is the separator that GetProductNameAndVersion splits on, so a name with a blank
      // could not be split back into name and version.
      if (p_strProductName.Contains(L_STR_SEP))
      {
        throw new Exception("Can not get combinded product name/ version string. Product name must not contain any blanks.");
      }

      return string.Format("{0} {1}", p_strProductName, p_strVersion);
    }

    /// <summary>
    /// Gets the file title to be used for data export.
    /// </summary>
    /// <param name="p_oAcceleratorParams">Measurement parameters of acclerator</param>
    /// <param name="p_eScanDevice">Scan device to be used</param>
    /// <param name="p_strProgramNameAndVersion">The name of the product that creates the export file. 
    /// You can use \MIMENIX.Framework.MeasData.MeasDataHelper.GetProductNameVersion(..) to generate a 
    /// combinded product name / version string, see example.</param>
    /// <returns>File title to be used for data export.</returns>
    public static string GetFileTitle(IAcceleratorImmutable p_oAcceleratorParams, 
                                      mimenixScanDevice p_eScanDevice, 
                                      string p_strProgramNameAndVersion)
    {
      // Rotation4D and RotationSRS are both marked as 4D here, as in the scan-device overloads
      // below.
      return GetFileTitle(p_oAcceleratorParams,
                          default(mimenixCurveType),  // will be ignored
                          default(mimenixProfileType),  // will be ignored
                          GetScanDeviceFileNamePart(p_eScanDevice),
                          DateTime.Now,
                          p_strProgramNameAndVersion);
    }

    /// <summary>
    /// Gets the file title to be used for data export.
    /// </summary>
    /// <param name="p_oAcceleratorParams">Measurement parameters of acclerator</param>
    /// <param name="p_bIsRotationUnitOrRotationUnitSRSUsed">Is a rotation unit or rotation unit SRS used</param>
    /// <param name="p_strProgramNameAndVersion">The name of the product that creates the export file. 
    /// You can use \MIMENIX.Framework.MeasData.MeasDataHelper.GetProductNameVersion(..) to generate a 
    /// combinded product name / version string, see example.</param>
    /// <returns>File title to be used for data export.</returns>
    public static string GetFileTitle(IAcceleratorImmutable p_oAcceleratorParams,
                                      bool p_bIsRotationUnitOrRotationUnitSRSUsed, 
                                      string p_strProgramNameAndVersion)
    {
      return GetFileTitle(p_oAcceleratorParams,
                          default(mimenixCurveType),  // will be ignored
                          default(mimenixProfileType),  // will be ignored
                          p_bIsRotationUnitOrRotationUnitSRSUsed ? L_STR_SEP + L_STR_4D : string.Empty,
                          DateTime.Now,
                          p_strProgramNameAndVersion);
    }

    /// <summary>
    /// Same as the rotation-flag overload above, with a caller-given time so titles can be
    /// reproduced.
    /// </summary>
    public static string GetFileTitle(IAcceleratorImmutable p_oAcceleratorParams,
                                      bool p_bIsRotationUnitOrRotationUnitSRSUsed,
                                      DateTime p_oDateTime,
                                      string p_strProgramNameAndVersion)
    {
      return GetFileTitle(p_oAcceleratorParams,
                          default(mimenixCurveType),  // will be ignored
                          default(mimenixProfileType),  // will be ignored
                          p_bIsRotationUnitOrRotationUnitSRSUsed ? L_STR_SEP + L_STR_4D : string.Empty,
                          p_oDateTime,
                          p_strProgramNameAndVersion);
    }

    public static string GetFileTitle(IAcceleratorImmutable p_oAcceleratorParams,
                                      mimenixScanDevice p_eScanDevice,
                                      DateTime p_oDateTime,
                                      string p_strProgramNameAndVersion)
    {
      return GetFileTitle(p_oAcceleratorParams,
                           default(mimenixCurveType),  // will be ignored
                           default(mimenixProfileType),  // will be ignored
                           GetScanDeviceFileNamePart(p_eScanDevice),
                           p_oDateTime,
                           p_strProgramNameAndVersion);
    }

    /// <summary>
    /// Gets the file title to be used for data export.
    /// </summary>
    /// <param name="p_oAcceleratorParams">Measurement parameters of acclerator</param>
    /// <param name="p_eCurveType">Curve type</param>
    /// <param name="p_eProfileType">Profile type</param>
    /// <param name="p_bIsRotationUnitOrRotationUnitSRSUsed">Is a rotation unit or rotation unit SRS used</param>
    /// <param name="p_strProgramNameAndVersion">The name of the product that creates the export file. 
    /// You can use \MIMENIX.Framework.MeasData.MeasDataHelper.GetProductNameVersion(..) to generate a 
    /// combinded product name / version string, see example.</param>
    /// <returns>File title to be used for data export.</returns>
    public static string GetFileTitle(IAcceleratorImmutable p_oAcceleratorParams,
                                      mimenixCurveType p_eCurveType,
                                      mimenixProfileType p_eProfileType,
                                      bool p_bIsRotationUnitOrRotationUnitSRSUsed,
                                      string p_strProgramNameAndVersion)
    {
      return GetFileTitle(p_oAcceleratorParams,
                          p_eCurveType,
                          p_eProfileType,
                          p_bIsRotationUnitOrRotationUnitSRSUsed ? L_STR_SEP + L_STR_4D : string.Empty,
                          DateTime.Now,
                          p_strProgramNameAndVersion);
    }

    public static string GetFileTitle(IAcceleratorImmutable p_oAcceleratorParams, mimenixCurveType p_eCurveType, mimenixProfileType p_eProfileType, bool p_bIsRotationUnitOrRotationUnitSRSUsed, DateTime p_oDateTime, string p_strProgramNameAndVersion)
    {
      return GetFileTitle(p_oAcceleratorParams,
                          p_eCurveType,
                          p_eProfileType,
                          p_bIsRotationUnitOrRotationUnitSRSUsed ? L_STR_SEP + L_STR_4D : string.Empty,
                          p_oDateTime,
                          p_strProgramNameAndVersion);
    }

    public static string GetFileTitle(IAcceleratorImmutable p_oAcceleratorParams,
                                      mimenixCurveType p_eCurveType,
                                      mimenixProfileType p_eProfileType,
                                      mimenixScanDevice p_eScanDevice,
                                      DateTime p_oDateTime,
                                      string p_strProgramNameAndVersion)
    {
      return GetFileTitle(p_oAcceleratorParams,
                          p_eCurveType,
                          p_eProfileType,
                          GetScanDeviceFileNamePart(p_eScanDevice),
                          p_oDateTime,
                          p_strProgramNameAndVersion);
    }

    /// <summary>
    /// Returns " 4D" with a leading blank because the marker is appended straight after the date
    /// with no separator of its own.
    /// </summary>
    private static string GetScanDeviceFileNamePart(mimenixScanDevice p_eScanDevice)
    {
      switch (p_eScanDevice)
      {
        case mimenixScanDevice.mimenixScanDevice_Rotation4D:
        case mimenixScanDevice.mimenixScanDevice_RotationSRS:
          return L_STR_SEP + L_STR_4D;
      }

      return string.Empty;
    }

    /// <summary>
    /// Gets the file title to be used for data export.
    /// </summary>
    /// <param name="p_oAcceleratorParams">Measurement parameters of acclerator</param>
    /// <param name="p_eCurveType">Curve type</param>
    /// <param name="p_eProfileType">Profile type</param>
    /// <param name="p_strScanDeviceMarker">Scan Device Marker e.g. "4D" or a blank for direct drive </param>
    /// <param name="p_strProgramNameAndVersion">The name of the product that creates the export file.
    /// You can use \MIMENIX.Framework.MeasData.MeasDataHelper.GetProductNameVersion(..) to generate a 
    /// combinded product name / version string, see example.</param>
    /// <returns>File title to be used for data export.</returns>
    private static string GetFileTitle(IAcceleratorImmutable p_oAcceleratorParams,
                                       mimenixCurveType p_eCurveType,
                                       mimenixProfileType p_eProfileType,
                                       string p_strScanDeviceMarker,
                                       DateTime p_oDateTime,
                                       string p_strProgramNameAndVersion)
    {
      #region define local variascles

      string l_strFieldSize = string.Empty;
      string l_strAxis = string.Empty;
      string l_strCrossplaneA = string.Empty;
      string l_strInplaneA = string.Empty;

      #endregion

      // Example: 5 March 2024 14:07 gives "240305 14:07", then "240305 14'07"; a colon is not
      // allowed in Windows file names, and year first keeps the titles sortable by text.
      string l_strDateTime = p_oDateTime.ToString("yyMMdd HH:mm");
      l_strDateTime = l_strDateTime.Replace(":", "'"); // replace it by a ' to maintain sortable file names in DAN

      string l_strPID;
      // A null parameter set is handled as modality Off throughout, so the title still gets a date
      // and software part.
      switch ((p_oAcceleratorParams != null) ? p_oAcceleratorParams.Modality : mimenixModality.mimenixModality_Off)
      {
        case mimenixModality.mimenixModality_PhotonStatic:
          l_strPID = "X";
          break;
        case mimenixModality.mimenixModality_PhotonArc:
          l_strPID = "X";
          break;
        case mimenixModality.mimenixModality_Electron:
          l_strPID = "E";
          break;
        case mimenixModality.mimenixModality_Proton:
          l_strPID = "p";
          break;
        case mimenixModality.mimenixModality_Neutron:
          l_strPID = "n";
          break;
        default:
          l_strPID = string.Empty;
          break;
      }

      // -10000 is the value taken to mean the energy is not set; only other values are appended,
      // e.g. photon 6 gives "X6".
      if ((p_oAcceleratorParams != null) && !CompareTools.IsEqual(p_oAcceleratorParams.Energy, -10000d, 0.0001))
      {
        l_strPID = string.Format("{0}{1}", l_strPID, BaseTypes.ToString(p_oAcceleratorParams.Energy, 2, 0));
      }

      // A null Wedge from the parameter set would throw in the trim and comparisons below.
      string l_strCone = (p_oAcceleratorParams != null) ? p_oAcceleratorParams.Wedge : string.Empty;
      // The trimmed string is discarded, so surrounding blanks in the wedge stay in the title.
      l_strCone.Trim();
      //DAN 1.8: "0" is not allowed for applicator & wedge entries - for x-ray open chaner and open wedge is used. Thus we ignored it
      if (l_strCone == "0")
      {
        l_strCone = string.Empty;
      }
      // An empty wedge becomes "NONE" for electrons and "OPEN" for any other modality except Off,
      // which stays empty.
      if (l_strCone == string.Empty)
      {
        switch ((p_oAcceleratorParams != null) ? p_oAcceleratorParams.Modality : mimenixModality.mimenixModality_Off)
        {
          case mimenixModality.mimenixModality_Off:
            break;
          case mimenixModality.mimenixModality_Electron:
            l_strCone = "NONE";
            break;
          default:
            l_strCone = "OPEN";
            break;
        }
      }
      // With modality not Off an empty result becomes "~", so the element is never silently left
      // out; longer wedge names are cut to 9 characters.
      l_strCone = LimitLenghtAndTransformToUpper(l_strCone, 9, (p_oAcceleratorParams != null) && !(p_oAcceleratorParams.Modality == mimenixModality.mimenixModality_Off));

      if (p_oAcceleratorParams != null)
      {
        // The field size is written when either axis is set, so an unset axis would show as -1000
        // (-10000 / 10).
        if ((!CompareTools.IsEqual(p_oAcceleratorParams.FieldInplane, -10000d, 0.0001))
          || (!CompareTools.IsEqual(p_oAcceleratorParams.FieldCrossplane, -10000d, 0.0001)))
        {
          // Sizes are divided by 10, e.g. 100 x 200 gives "10x20"; the "#" argument is not used by
          // Format, and ToString follows the current culture, so the decimal sign may be a comma.
          l_strFieldSize = string.Format("{0}x{1}", string.Format((p_oAcceleratorParams.FieldInplane / 10).ToString(), "#"),
                               string.Format((p_oAcceleratorParams.FieldCrossplane / 10).ToString(), "#")).ToUpper();
        }
      }

      l_strCrossplaneA = string.Empty;
      l_strInplaneA = string.Empty;
      l_strAxis = string.Empty;

      switch (p_eCurveType)
      {
        case mimenixCurveType.mimenixCurveType_PDD:
          l_strAxis = "PDD";
          break;
        case mimenixCurveType.mimenixCurveType_Point:
          l_strAxis = "POI";
          break;
        case mimenixCurveType.mimenixCurveType_Profile:
          if (p_eProfileType == mimenixProfileType.mimenixProfileType_InlinePlane)
          {
            l_strInplaneA = "IN";
          }
          if (p_eProfileType == mimenixProfileType.mimenixProfileType_CrossPlane)
          {
            l_strCrossplaneA = "CR";
          }
          break;
        case mimenixCurveType.mimenixCurveType_2d:
          l_strAxis = "VEC";
          break;
      }

      // For a profile with neither inplane nor crossplane, or an unknown curve type, this is empty
      // and becomes "~" unless modality is Off.
      string lstrAxis = LimitLenghtAndTransformToUpper(l_strAxis + l_strCrossplaneA + l_strInplaneA, 7, (p_oAcceleratorParams != null) && !(p_oAcceleratorParams.Modality == mimenixModality.mimenixModality_Off));

      string l_strToA = string.Empty;
      if ((p_oAcceleratorParams != null) && !CompareTools.IsEqual(p_oAcceleratorParams.CollimatorAngle, -10000d, 0.0001))
      {
        // The "00" argument is not used by Format; the angle is written as plain ToString in the
        // current culture, e.g. 90 gives "90".
        l_strToA = string.Format(p_oAcceleratorParams.CollimatorAngle.ToString(), "00");
      }

      // Only the first three characters of the program name are kept; a null name throws here.
      string l_strSoftwareName = (p_strProgramNameAndVersion.Length >= 3) ? p_strProgramNameAndVersion.Substring(0, 3) : string.Empty;
      if (l_strSoftwareName == string.Empty)
      {
        // Names shorter than three characters are replaced by "DAN" rather than used as they are.
        l_strSoftwareName = "DAN";
      }
      string l_strSoftware = LimitLenghtAndTransformToUpper(l_strSoftwareName, 3, (p_oAcceleratorParams != null) && !(p_oAcceleratorParams.Modality == mimenixModality.mimenixModality_Off));

      string l_strFileTitle="";
      // Each element carries its own trailing blank only when present, so empty elements leave no
      // double blanks.
      l_strFileTitle = (l_strPID.Length > 0) ? l_strPID + L_STR_SEP : string.Empty;
      l_strFileTitle += (l_strCone.Length > 0) ? l_strCone + L_STR_SEP : string.Empty;
      l_strFileTitle += (l_strFieldSize.Length > 0) ? l_strFieldSize + L_STR_SEP : string.Empty;
      l_strFileTitle += (lstrAxis.Length > 0) ? lstrAxis + L_STR_SEP : string.Empty;
      l_strFileTitle += (l_strToA.Length > 0) ? l_strToA + L_STR_SEP : string.Empty;
      l_strFileTitle += (l_strSoftware.Length > 0) ? l_strSoftware + L_STR_SEP : string.Empty;
      l_strFileTitle += l_strDateTime;
      // The marker is either empty or " 4D", so the title ends with the date or with "4D".
      l_strFileTitle += p_strScanDeviceMarker;

      return l_strFileTitle;
    }

    /// <summary>
    /// Gets the deactivated chambers list.
    /// </summary>
    /// <param name="p_strDeactivatedChambers">The deactivated chambers, separated by ';'.</param>
    /// <returns>List of deactivated chambers</returns>
    public static int[] GetDeactivatedChambers(string p_strDeactivatedChambers)
    {
      // Null and empty input both give an empty array, never null.
      if (string.IsNullOrEmpty(p_strDeactivatedChambers))
      {
        return new int[0];
      }

      string[] l_strDeactivatedChamberArray = p_strDeactivatedChambers.Split(';');
      System.Collections.Generic.IList<int> l_oDeactivatedChambersList = new System.Collections.Generic.List<int>();

      for (int i = 0; i < l_strDeactivatedChamberArray.Length; i++)
      {
        try
        {
          // Empty entries from ";;" or a trailing ";" are skipped.
          if (l_strDeactivatedChamberArray[i] == string.Empty)
          {
            continue;
          }
          // Entries that fail to convert are dropped silently, so "1;x;3" gives {1, 3}; order and
          // duplicates are kept.
          l_oDeactivatedChambersList.Add((int)BaseTypes.ToLong(l_strDeactivatedChamberArray[i]));
        }
        catch (Exception)
        {
        }
      }
      return System.Linq.Enumerable.ToArray(l_oDeactivatedChambersList);
    }

    /// <summary>
    /// Gets the deactivated chambers that are missing in the file name
    /// </summary>
    /// <param name="p_oDeactivatedChambers">The p_o deactivated chambers.</param>
    /// <returns></returns>
    public static string GetDeactivatedChambers(int[] p_oDeactivatedChambers)
    {
      // Inverse of the string overload: {1, 3} gives "1;3", and an empty array gives "".
      string l_oDeactivatedChambers = string.Empty;

      if (p_oDeactivatedChambers == null)
      {
        return l_oDeactivatedChambers;
      }

      foreach (int l_Chamber in p_oDeactivatedChambers)
      {
        if (l_oDeactivatedChambers.Length > 0)
        {
          l_oDeactivatedChambers += ";";
        }
        l_oDeactivatedChambers += l_Chamber;
      }
      return l_oDeactivatedChambers;
    }

    /// <summary>
    /// Limits the lenght and transform to upper.
    /// </summary>
    /// <param name="p_strSourceString">The p_str source string.</param>
    /// <param name="p_lMaxLenght">The p_l max lenght.</param>
    /// <param name="p_bForceContent">if true at least one (the first) char of the string will be copied to the target string also
    /// if p_lMaxLenght is  equal to 0</param>
    /// <returns></returns>
    public static string LimitLenghtAndTransformToUpper(string p_strSourceString, long p_lMaxLenght, bool p_bForceContent)
    {
      // The result of Trim is discarded; the source is used untrimmed and a null source throws.
      p_strSourceString.Trim();

      // Clamps the length so Substring cannot run past the end; a negative maximum still makes
      // Substring throw.
      if (p_strSourceString.Length < p_lMaxLenght)
      {
        p_lMaxLenght = p_strSourceString.Length;
      }

      string l_strTargetString = p_strSourceString.Substring(0, (int)p_lMaxLenght);

      // "~" is used only when the cut result is empty and content is forced; a maximum of 0 on a
      // non-empty source also yields "~", not the first character.
      if (l_strTargetString == string.Empty)
      {
        if (p_bForceContent)
        {
          l_strTargetString = "~";
        }
      }
      return l_strTargetString.ToUpper();
    }
  }
}
