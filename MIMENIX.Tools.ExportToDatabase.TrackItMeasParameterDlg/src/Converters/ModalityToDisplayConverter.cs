using System;
using System.Globalization;
using System.Windows.Data;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Converters
{
    /// <summary>
    /// Converter for modality
    /// </summary>
    public class ModalityToDisplayConverter : IValueConverter
    {
        /// <summary>
        /// Convert database modality to UI modality
        /// </summary>
        /// <param name="p_oValue">modality store string</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">additional parameter</param>
        /// <param name="culture">cultural settings</param>
        /// <returns>
        /// String of converted value or null if conversion failed
        /// </returns>
        public object Convert(object p_oValue, Type targetType, object parameter, CultureInfo culture)
        {
            // Null and non-string values show as nothing rather than raising an error.
            if (!(p_oValue is string))
            {
                return null;
            }

            return ConverterUtilities.ModalityStoreStringToDisplayString((string) p_oValue);
        }

        /// <summary>
        /// Returns the value unchanged
        /// </summary>
        /// <param name="value">modality display string</param>
        /// <param name="targetType">target type</param>
        /// <param name="parameter">additional parameter</param>
        /// <param name="culture">cultural settings</param>
        /// <returns>
        /// The unchanged value
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The display text is not mapped back to the store string, so this binding should only
            // be used one way.
            return value;
        }
    }
}
