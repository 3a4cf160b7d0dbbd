using System;
using System.Globalization;
using System.Linq;
using MIMENIX.Framework.Conversion;
using MIMENIXDefinesTlb51;

namespace MIMENIX.Framework.MeasData
{
  /// <summary>
  /// Helper class for measurement data
  /// </summary>
  internal class MeasDataHelperV53
  {
    /// <summary>
    /// String separator: Usually only a blank (" ") is needed
    /// </summary>
    internal const string L_STR_SEP = " ";

    /// <summary>
    /// String for 4D (rotation) measements
    /// </summary>
    internal const string L_STR_4D = "4D";

    /// <summary>
    /// Placeholder for missing required elements. Elementes like curve type/ profile type, for which one can't be possibly sure whether no element for its value should be used to assemble a file name or if that parameter has not been empty due to a bug/ wrong configuration/ bad luck.
    /// "~" is the default character for such placeholders.
    /// </summary>
    internal const string L_STR_PLACEHOLDER_FILENAME_REQUIREDELEMETN = "~";

    /// <summary>
    /// Name that should be applied in cases where there can be no doubt that no applicators are required/ possible at all.
    /// </summary>
    internal const string L_STR_NOAPPLICATORAPPLIED = "NONE";

    /// <summary>
    /// Name that should be applied in cases where there an acc paramter set "simply" does not know about the concept of wedges, filters etc.
    /// </summary>
    internal const string L_STR_NOWEDGEUSED = "OPEN";

    /// <summary>
    /// Gets the product name and version.
    /// </summary>
    /// <param name="p_strProductNameVersion">Combined product name / version string. 
    /// Usually Computer.Info.AssemblyInfo.ProductName Computer.Info.AssemblyInfo.Version was used to get the combined string.</param>
    /// <param name="p_strVersion">output of version</param>
    /// <param name="p_strProductName">output o product name</param>
    private static void GetProductNameAndVersion(string p_strProductNameVersion, out string p_strProductName, out string p_strVersion)
    {
      // Same splitting rules as in MeasDataHelper: exactly one blank gives name and version, a
      // lone dotted token gives nothing.
      string[] l_oVersionStringArray = p_strProductNameVersion.Split(L_STR_SEP[0]);

      if (l_oVersionStringArray.Length != 2)
      {
        if (l_oVersionStringArray.Length == 1)
        {
          if (p_strProductNameVersion.Contains("."))
          {
            p_strProductName = string.Empty;
            p_strVersion = string.Empty;
            return;
          }

          p_strProductName = p_strProductNameVersion.Trim();
          p_strVersion = string.Empty;
          return;
        }
        p_strProductName = string.Empty;
        p_strVersion = string.Empty;
        return;
      }
      p_strProductName = l_oVersionStringArray[0].Trim();
      p_strVersion = l_oVersionStringArray[1].Trim();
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
        throw new Exception("Can not get combined product name/ version string. Product is null or empty.");
      }

      if (p_strProductName.Contains(L_STR_SEP))
      {
        throw new Exception(string.Format("Can not get combined product name/ version string. Product name \"{0}\" must not contain any blanks.", p_strProductName));
      }

      return string.Format("{0} {1}", p_strProductName, p_strVersion);
    }

    /// <summary>
    /// "0" and empty follow the same rules as in MeasDataHelper: "NONE" for electrons, "OPEN" for
    /// other modalities, nothing when Off.
    /// </summary>
    internal static string ToTitleElement(string p_strWedge, mimenixModality p_eModality)
    {
      var l_strWedge = p_strWedge;
      //DAN 1.8: "0" is not allowed for applicator & wedge entries - for x-ray open chaner and open wedge is used. Thus we ignored it
      if (l_strWedge == "0")
      {
        l_strWedge = string.Empty;
      }
      if (l_strWedge == string.Empty)
      {
        switch (p_eModality)
        {
          case mimenixModality.mimenixModality_Off:
            break;
          case mimenixModality.mimenixModality_Electron:
            return L_STR_NOAPPLICATORAPPLIED + L_STR_SEP;
          default:
            return L_STR_NOWEDGEUSED + L_STR_SEP;
        }
      }
      // A null wedge is not caught above and throws in this call.
      l_strWedge = LimitLenghtAndTransformToUpper(l_strWedge, 9, p_eModality != mimenixModality.mimenixModality_Off); // There is yet some point in setting the content to something meaningfull, when modality is off - in that case we closed the file and no one cares about the name.
      
      if (l_strWedge.Length > 0)
        return l_strWedge + L_STR_SEP;

      return string.Empty;
    }

    internal static string ToTitleElement(float p_fFieldSizeInplane, float p_fFieldSizeCrossplane)
    {
      // A missing, zero or negative axis drops the whole field size rather than writing half of
      // it.
      if (float.IsNaN(p_fFieldSizeInplane) || float.IsNaN(p_fFieldSizeCrossplane) || p_fFieldSizeInplane < 0.0001f || p_fFieldSizeCrossplane < 0.0001f)
        return string.Empty;

      // Invariant culture keeps a dot as decimal sign, e.g. 105 x 100 gives "10.5x10"; the "#"
      // argument is not used by Format.
      return string.Format("{0}x{1}", //  <float:inplane>x<float:crossplane> 
        string.Format(  (p_fFieldSizeInplane / 10).ToString(CultureInfo.InvariantCulture), "#"),
        string.Format((p_fFieldSizeCrossplane / 10).ToString(CultureInfo.InvariantCulture), "#")
        ).ToUpper() + L_STR_SEP;
    }

    internal static string ToTitleElement(mimenixCurveType? p_eCurveType, mimenixProfileType? p_eProfileType, mimenixModality? p_eModality)
    {
      if (!p_eCurveType.HasValue)
        return string.Empty;

      switch (p_eCurveType.Value)
      {
        case mimenixCurveType.mimenixCurveType_2d:
          return "VEC" + L_STR_SEP;
        case mimenixCurveType.mimenixCurveType_PDD:
          return "PDD" + L_STR_SEP;
        case mimenixCurveType.mimenixCurveType_Point:
          return "POI" + L_STR_SEP;
        case mimenixCurveType.mimenixCurveType_Profile:
          {
            if (p_eProfileType.HasValue)
            {
              switch (p_eProfileType.Value)
              {
                case mimenixProfileType.mimenixProfileType_InlinePlane:
                  return "IN" + L_STR_SEP;
                case mimenixProfileType.mimenixProfileType_CrossPlane:
                  return "CR" + L_STR_SEP;
              }
            }
            break;
          }
      }

      // A curve type that gives no text, such as a profile without a usable plane, yields "~"
      // unless modality is Off.
      if (p_eModality != mimenixModality.mimenixModality_Off)
      {
        return L_STR_PLACEHOLDER_FILENAME_REQUIREDELEMETN + L_STR_SEP;
      }
      return string.Empty;
    }

    internal static string ToTitleElement(float p_fCollimatorAngle)
    {
      if (float.IsNaN(p_fCollimatorAngle) || CompareTools.IsEqual(p_fCollimatorAngle, -10000d, 0.0001))
        return string.Empty;

      // The "00" argument is not used by Format, so 5 degrees gives "5", not "05".
      return string.Format(p_fCollimatorAngle.ToString(CultureInfo.InvariantCulture), "00") + L_STR_SEP;
    }

    internal static string ToTitleElement(string p_strProgramNameAndVersion)
    {
      if (string.IsNullOrEmpty(p_strProgramNameAndVersion))
        return string.Empty;

      // blank not needed ...
      if (p_strProgramNameAndVersion.Length < 3)
        return p_strProgramNameAndVersion + L_STR_SEP;

      if (p_strProgramNameAndVersion.Length == 3)
        return p_strProgramNameAndVersion.ToUpper() + L_STR_SEP;

      return p_strProgramNameAndVersion.Substring(0, 3) // i.e. 3 = max
                   .ToUpper() +
             L_STR_SEP;
    }

    /// <summary>
    /// Gets the deactivated chambers list.
    /// </summary>
    /// <param name="p_strDeactivatedChambers">The deactivated chambers, separated by ';'.</param>
    /// <returns>List of deactivated chambers</returns>
    public static int[] GetDeactivatedChambers(string p_strDeactivatedChambers)
    {
      if (string.IsNullOrEmpty(p_strDeactivatedChambers))
      {
        return new int[0];
      }

      string[] l_strDeactivatedChamberArray = p_strDeactivatedChambers.Split(';');
      System.Collections.Generic.IList<int> l_oDeactivatedChambersList = new System.Collections.Generic.List<int>();

      // Same parsing as in MeasDataHelper: empty entries are skipped and entries that fail to
      // convert are dropped.
      foreach (var l_strDeactivatedChamber in l_strDeactivatedChamberArray)
      {
        try
        {
          if (l_strDeactivatedChamber == string.Empty)
          {
            continue;
          }
          l_oDeactivatedChambersList.Add((int)BaseTypes.ToLong(l_strDeactivatedChamber));
        }
        catch (Exception)
        {
        }
      }
      return l_oDeactivatedChambersList.ToArray();
    }

    /// <summary>
    /// Gets the deactivated chambers that are missing in the file name
    /// </summary>
    /// <param name="p_oDeactivatedChambers">The p_o deactivated chambers.</param>
    /// <returns></returns>
    public static string GetDeactivatedChambers(int[] p_oDeactivatedChambers)
    {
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
    /// <param name="p_lMaxLength">The p_l max lenght.</param>
    /// <param name="p_bForceContent">if true at least one (the first) char of the string will be copied to the target string also
    /// if p_lMaxLenght is  equal to 0</param>
    /// <returns></returns>
    public static string LimitLenghtAndTransformToUpper(string p_strSourceString, long p_lMaxLength, bool p_bForceContent = false)
    {
      // Unlike the older helper there is no Trim call; the same clamp and "~" rule apply, and a
      // null source throws.
      if (p_strSourceString.Length < p_lMaxLength)
      {
        p_lMaxLength = p_strSourceString.Length;
      }

      string l_strTargetString = p_strSourceString.Substring(0, (int)p_lMaxLength);

      if (l_strTargetString == string.Empty)
      {
        if (p_bForceContent)
        {
          l_strTargetString = L_STR_PLACEHOLDER_FILENAME_REQUIREDELEMETN;
        }
      }
      return l_strTargetString.ToUpper();
    }
  }
}
