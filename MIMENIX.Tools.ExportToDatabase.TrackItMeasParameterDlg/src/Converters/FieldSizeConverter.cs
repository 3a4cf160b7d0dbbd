using System;
using System.Globalization;
using System.Reflection;
using System.Windows.Data;
using log4net;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Properties;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Converters
{
    /// <summary>
    /// Field size converter
    /// </summary>
    public class FieldSizeConverter : IValueConverter
    {
        private static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Convert database unit to UI unit
        /// </summary>
        /// <param name="p_oValue">field size, e.g.: 5x5 [cm]</param>
        /// <param name="p_oTargetType">target type</param>
        /// <param name="p_oParameter">additional parameter</param>
        /// <param name="p_oCultureInfo">cultural settings</param>
        /// <returns>String of converted value or null if conversion failed</returns>
        public object Convert(object p_oValue, Type p_oTargetType, object p_oParameter, CultureInfo p_oCultureInfo)
        {
            // A null value shows as nothing; a non-string value becomes null below and so shows as
            // an empty string.
            if (p_oValue == null)
            {
                return null;
            }

            string l_sValue = p_oValue as string;

            // The "multiple values" placeholder is passed through without any number formatting.
            if (l_sValue == Resources.CBOX_ITEM_Multiple)
            {
                return Resources.CBOX_ITEM_Multiple;
            }

            if (string.IsNullOrWhiteSpace(l_sValue))
            {
                return string.Empty;
            }

            // Both '.' and ',' become the culture's decimal separator, e.g. "5.5x5,5" reads
            // "5,5x5,5" in German before formatting.
            string l_sSeparator = p_oCultureInfo.NumberFormat.NumberDecimalSeparator;
            return ConverterUtilities.FieldSizeDisplayToLanguageSpecificDisplay(
                l_sValue.Replace(".", l_sSeparator).Replace(",", l_sSeparator), p_oCultureInfo);
        }

        /// <summary>
        /// Convert UI unit to database unit
        /// </summary>
        /// <param name="p_oValue">value</param>
        /// <param name="p_oTargetType">target type</param>
        /// <param name="p_oParameter">additional parameter</param>
        /// <param name="p_oCulture">cultural settings</param>
        /// <returns>String of converted value or null if conversion failed</returns>
        public object ConvertBack(object p_oValue, Type p_oTargetType, object p_oParameter, CultureInfo p_oCulture)
        {
            // Only null is caught here; a non-string value reaches the utility as null.
            if (p_oValue == null)
            {
                return null;
            }

            return ConverterUtilities.FieldSizeDisplayStringToStoreString(p_oValue as string, p_oCulture);
        }
    }
}
