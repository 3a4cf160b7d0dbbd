using System;
using System.Globalization;
using System.Windows.Data;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Converters
{
    /// <summary>
    /// Converter between string and bool
    /// </summary>
    public class StringToBoolConverter : IValueConverter
    {
        /// <summary>
        /// Convert string to bool
        /// </summary>
        /// <param name="p_oValue">string value</param>
        /// <param name="p_oTargetType">Target type</param>
        /// <param name="p_oParameter">Additional parameter</param>
        /// <param name="p_oCulture">Cultural settings</param>
        /// <returns>true, if string equals true</returns>
        public object Convert(object p_oValue, Type p_oTargetType, object p_oParameter, CultureInfo p_oCulture)
        {
            if (!(p_oValue is string))
            {
                return false;
            }

            // The comparison ignores case, so "TRUE" and "true" both count, while padded text such
            // as " true" does not.
            if (((string)p_oValue).ToLower() == "true")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Convert bool to string
        /// </summary>
        /// <param name="p_oValue">bool value</param>
        /// <param name="p_oTargetType">Target type</param>
        /// <param name="p_oParameter">Additional parameter</param>
        /// <param name="p_oCulture">Cultural settings</param>
        /// <returns>"True", if value is true, "False" otherwise</returns>
        public object ConvertBack(object p_oValue, Type p_oTargetType, object p_oParameter, CultureInfo p_oCulture)
        {
            // Null or a non-bool value writes back "False", never null.
            if (p_oValue as bool? == true)
            {
                return "True";
            }

            return "False";
        }
    }
}
