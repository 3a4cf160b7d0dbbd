using System;
using System.Globalization;
using System.Windows.Data;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Converters
{
  /// <summary>
  /// Converter to show the text corresponding to the IsTemplate value
  /// in the DataGrid grouping header row.
  /// </summary>
  public class IsTemplateConverter : IValueConverter
  {
    /// <summary>
    /// Conversion by argument configuration of the call
    /// </summary>
    /// <param name="p_oValue">IsTemplate Value.</param>
    /// <param name="p_oTargetType">Target Type.</param>
    /// <param name="p_oParameter">Parameter value.</param>
    /// <param name="p_oCulture">Used culture</param>
    /// <returns>string.</returns>
    public object Convert(object p_oValue, Type p_oTargetType, object p_oParameter, CultureInfo p_oCulture)
    {
      // The cast throws if the value is not a bool, while null passes through.
      var bIsTemplate = (bool?)p_oValue;

      // Only true yields the templates label; false and null both fall under user-defined.
      return bIsTemplate == true ? Resources.DGRID_GROUPING_Templates : Resources.DGRID_GROUPING_UserDefined;
    }  // method Convert

    /// <summary>
    /// Only one-way binding is supported, since a group label cannot be turned back into a flag.
    /// </summary>
    public object ConvertBack(object p_oValue, Type p_oTargetType, object p_oParameter, CultureInfo p_oCulture)
    {
      throw new NotSupportedException();
    }  // method ConvertBack
  }    // class IsTemplateConverter
}  // namespace
