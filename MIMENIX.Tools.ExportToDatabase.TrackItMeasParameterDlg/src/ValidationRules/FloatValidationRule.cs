/*
 * Validates floating-point input for a WPF binding. Blank text passes, and other text must parse
 * as a double under German, English or the binding's culture. NumberOfDecimalsDependency exposes
 * the precision as a dependency property so it can be set or bound in XAML. Precision only shapes
 * the hint in the error message. It does not limit how many decimals the input may have.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Properties;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ValidationRules
{
    public class FloatValidationRule : ValidationRule
    {
        #region public properties
        /// <summary>
        /// This must be assigned before Validate runs, because Validate reads its Precision
        /// directly.
        /// </summary>
        public NumberOfDecimalsDependency NumberOfDecimals { get; set; }
        #endregion

        public override ValidationResult Validate(object p_oValue, CultureInfo l_oCultureInfo)
        {
            string l_strDecimalSeparator = l_oCultureInfo.NumberFormat.NumberDecimalSeparator;
            string l_strFloateSection = String.Empty;
            // With Precision 2 and a "." separator, the section becomes "##" and then ".##", so
            // the hint is "###.##". A Precision of 0 or less leaves the hint as "###".
            if (NumberOfDecimals.Precision > 0)
            {
                // Padding an empty string to the length Precision yields exactly Precision '#'
                // characters.
                l_strFloateSection = l_strFloateSection.PadLeft(NumberOfDecimals.Precision, '#');
                l_strFloateSection = l_strDecimalSeparator + l_strFloateSection;
            }
            string l_strValidationResultSyntax = String.Format(Resources.VALIDATION_AREA, String.Format("###{0}", l_strFloateSection));
            if (!(p_oValue is string)) return new ValidationResult(false, l_strValidationResultSyntax);
            var l_strString = p_oValue as string;
            // Blank input counts as valid, so the field may be cleared.
            if (String.IsNullOrWhiteSpace(l_strString)) return new ValidationResult(true, null);

            



            CultureInfo l_oGerman = CultureInfo.GetCultureInfoByIetfLanguageTag("de");
            CultureInfo l_oEnglish = CultureInfo.GetCultureInfoByIetfLanguageTag("en");

            double l_dValue;
            // The same fallback order as the area rule: German, then English, then the binding
            // culture. "2,5" succeeds through German and "2.5" through English. The parsed value
            // is unused, and no range check follows.
            if (!Double.TryParse(l_strString, NumberStyles.Float, l_oGerman.NumberFormat, out l_dValue) && 
                !Double.TryParse(l_strString, NumberStyles.Float, l_oEnglish.NumberFormat, out l_dValue) &&
                !Double.TryParse(l_strString, NumberStyles.Float, l_oCultureInfo.NumberFormat, out l_dValue))
            {
                return new ValidationResult(false, l_strValidationResultSyntax);
            }
            return new ValidationResult(true, null);
        }
    }

    /// <summary>
    /// This is a DependencyObject so that Precision can be bound from XAML. Its default is 0.
    /// </summary>
    public class NumberOfDecimalsDependency : DependencyObject
    {
        #region public properties
        public static readonly DependencyProperty PrecisionProperty = DependencyProperty.Register(nameof(Precision), typeof(int), typeof(NumberOfDecimalsDependency), new FrameworkPropertyMetadata(0)
        );
        public int Precision
        {
            get { return (int)GetValue(PrecisionProperty); }
            set { SetValue(PrecisionProperty, value); }
        }
        #endregion
    }
}
