using System;
using System.Globalization;
using System.Windows.Data;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Converters
{
    /// <summary>
    /// Converter for radio buttons
    /// </summary>
    public class RadioOptionToBooleanConverter : IValueConverter
    {
        #region Data Members

        /// <summary>
        /// Constant for true string
        /// </summary>
        private const string TRUE = "True";

        /// <summary>
        /// Constant for false string
        /// </summary>
        private const string FALSE = "False";

        #endregion

        #region Methods

        /// <summary>
        /// Convert string to bool
        /// </summary>
        /// <param name="p_oValue">String value</param>
        /// <param name="p_oTargetType">Target Type</param>
        /// <param name="p_oParameter">Additional parameter</param>
        /// <param name="p_oCultureInfo">Cultural settings</param>
        /// <returns>True, if string is true for the first option or false for the second option. False otherwise.</returns>
        public object Convert(object p_oValue, Type p_oTargetType, object p_oParameter, CultureInfo p_oCultureInfo)
        {
            // Either side missing leaves the radio button unchanged instead of forcing it off.
            if (p_oParameter == null || p_oValue == null)
            {
                return Binding.DoNothing;
            }

            // The casts throw if the bound value is not a string or the parameter is not a
            // RadioOptions, so the binding must supply exactly these types.
            if ((string)p_oValue == TRUE && (RadioOptions)p_oParameter == RadioOptions.Option1)
            {
                return true;
            }
            else if ((string)p_oValue == FALSE && (RadioOptions)p_oParameter == RadioOptions.Option2)
            {
                // "False" selects the second option, so the two buttons of one pair always show
                // opposite states for a "True"/"False" value.
                return true;
            }
            else
            {
                // Any other text, including a different case such as "true", leaves both buttons
                // unchecked.
                return false;
            }
        }

        /// <summary>
        /// Convert bool of the selected option to string
        /// </summary>
        /// <param name="p_oValue">Value</param>
        /// <param name="p_oTargetType">Target Type</param>
        /// <param name="p_oParameter">Additional parameter</param>
        /// <param name="culture">cultural settings</param>
        /// <returns>True or False string, DoNothing otherwise</returns>
        public object ConvertBack(object p_oValue, Type p_oTargetType, object p_oParameter, CultureInfo culture)
        {
            if (p_oParameter == null || p_oValue == null)
            {
                return Binding.DoNothing;
            }

            // Only the button that becomes checked writes back; the one that is cleared returns
            // DoNothing so it cannot overwrite the value just set.
            if ((bool)p_oValue && (RadioOptions)p_oParameter == RadioOptions.Option1)
            {
                return TRUE;
            }
            else if ((bool)p_oValue && (RadioOptions)p_oParameter == RadioOptions.Option2)
            {
                return FALSE;
            }
            else
            {
                return Binding.DoNothing;
            }
        }

        #endregion
    }
}
