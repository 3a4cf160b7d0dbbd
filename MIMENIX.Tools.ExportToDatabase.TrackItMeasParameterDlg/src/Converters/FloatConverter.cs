using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Properties;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Converters
{
    /// <summary>
    /// Converter that converts strings with a defined precision
    /// </summary>
    public class FloatConverter : IMultiValueConverter
    {
        #region Properties

        /// <summary>
        /// Precision last used by Convert, kept for ConvertBack; this state is shared by every
        /// binding that uses the same converter instance.
        /// </summary>
        int m_iPrecision;

        #endregion

        #region Methods

        /// <summary>
        /// Converter from double string with default precision to current language strings
        /// </summary>
        /// <param name="values">bound values</param>
        /// <param name="targetType">target type (UI)</param>
        /// <param name="parameter">additional parameter</param>
        /// <param name="p_oCultureInfo">cultural settings</param>
        /// <returns>converted string</returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo p_oCultureInfo)
        {
            // Expects exactly two values: the number text first, then the precision.
            if (values == null || values.Length != 2)
            {
                return null;
            }

            // Without a bound precision three decimals are used, e.g. so "1.23456" is formatted
            // with 3 decimals.
            if (values[1] == null || values[1] == DependencyProperty.UnsetValue)
            {
                return Convert(values[0], 3, p_oCultureInfo);
            }

            return Convert(values[0], values[1], p_oCultureInfo);
        }

        /// <summary>
        /// Returns the value unchanged
        /// </summary>
        /// <param name="p_oValue">value</param>
        /// <param name="p_oTargetTypes">target types</param>
        /// <param name="p_oParameter">additional parameter</param>
        /// <param name="p_oCultureInfo">cultural settings</param>
        /// <returns>the value or null</returns>
        public object[] ConvertBack(object p_oValue, Type[] p_oTargetTypes, object p_oParameter,
            CultureInfo p_oCultureInfo)
        {
            // With a null value or no target types the source is not updated.
            if (p_oValue == null || p_oTargetTypes == null || p_oTargetTypes.Length == 0)
            {
                return null;
            }

            // Only one element is returned, so only the first binding of the multi-binding
            // receives the value.
            return new[] {ConvertBack(p_oValue, m_iPrecision, p_oCultureInfo)};
        }

        /// <summary>
        /// Converter from double string with default precision to current language strings
        /// </summary>
        /// <param name="p_oValue">value string</param>
        /// <param name="p_oParameter">additional parameter</param>
        /// <param name="p_oCultureInfo">cultural settings</param>
        /// <returns>converted string</returns>
        private object Convert(object p_oValue, object p_oParameter, CultureInfo p_oCultureInfo)
        {
            if (!(p_oValue is string))
            {
                return null;
            }

            var l_sValue = p_oValue as string;

            // The "multiple values" placeholder passes through as is, because it is not a number.
            if (l_sValue == Resources.CBOX_ITEM_Multiple)
            {
                return Resources.CBOX_ITEM_Multiple;
            }

            if (string.IsNullOrWhiteSpace(l_sValue))
            {
                return string.Empty;
            }
		

            // The cast throws unless the precision value is a boxed int.
            m_iPrecision = (int) p_oParameter;
            return ConverterUtilities.DoubleDisplayToLanguageSpecificDisplay(
                         l_sValue, p_oCultureInfo, (int) p_oParameter);
        }

        /// <summary>
        /// Returns the value unchanged
        /// </summary>
        /// <param name="p_oValue">value: current language string</param>
        /// <param name="p_oParameter">additional parameter</param>
        /// <param name="p_oCultureInfo">cultural settings</param>
        /// <returns>the unchanged value</returns>
        private object ConvertBack(object p_oValue, object p_oParameter, CultureInfo p_oCultureInfo)
        {
            return p_oValue;
        }

        #endregion
    }
}
