using System;
using System.Globalization;
using System.Windows.Data;

namespace MIMENIX.Tools.ExportToDatabase.ExportService
{
  /// <summary>
  /// class for setting image at logging viewer dependings on logging level
  /// </summary>
  public class LoggingLevelConverter : IValueConverter
  {
    /// <summary>
    /// convert image name from level string to file path
    /// </summary>
    /// <param name="p_oValue">level string value</param>
    /// <param name="p_oTargetType">target type</param>
    /// <param name="p_oParameter">not used</param>
    /// <param name="p_oCultureInfo">culture</param>
    /// <returns>image path</returns>
    public object Convert(object p_oValue, Type p_oTargetType, object p_oParameter, CultureInfo p_oCultureInfo)
    {
      // The cast throws for a non-string value, and a null value falls through to the default
      // icon. Matching is case-sensitive, so "warn" also gets the default.
      switch ((string)p_oValue)
      {
        // The level strings match log4net level names. FATAL and ERROR use the same outline icon,
        // red only for FATAL.
        case "FATAL":
          {
            return "Images/ic_error_outline_red_36pt.png";
          }
        case "ERROR":
          {
            return "Images/ic_error_outline_36pt.png";
          }
        case "WARN":
          {
            return "Images/ic_warning_36pt.png";
          }
        case "INFO":
          {
            return "Images/ic_info_outline_36pt.png";
          }
        case "DEBUG":
          {
            return "Images/ic_bug_report_36pt.png";
          }
        // Any unknown level shows the info icon, the same as INFO.
        default:
          {
            return "Images/ic_info_outline_36pt.png";
          }
      }
    }

    /// <summary>
    /// not used
    /// </summary>
    /// <param name="p_oValue"></param>
    /// <param name="p_oTargetType"></param>
    /// <param name="p_oParameter"></param>
    /// <param name="p_oCultureInfo"></param>
    /// <returns></returns>
    public object ConvertBack(object p_oValue, Type p_oTargetType, object p_oParameter, CultureInfo p_oCultureInfo)
    {
      // The binding must be one-way, since converting back always throws.
      throw new NotImplementedException();
    }
  }
}
