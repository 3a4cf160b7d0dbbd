/*
 * Converts a bound culture into true when it equals the current UI culture, such as for marking
 * the selected language; converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Converters
{
  public class IsLanguageSelectedConverter : IValueConverter
  {
    public object Convert(object p_oValue, Type p_oTargetType, object p_oParameter, CultureInfo p_oCulture)
    {
      // A null value gives false, and so does any value that is not an equal culture.
      return p_oValue != null && CultureInfo.CurrentUICulture.Equals(p_oValue);
    }  // method Convert

    public object ConvertBack(object p_oValue, Type p_oTargetType, object p_oParameter, CultureInfo p_oCulture)
    {
      throw new NotSupportedException();
    }  // method ConvertBack
  }    // class IsLanguageSelectedConverter
}  // namespace
