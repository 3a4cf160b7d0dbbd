/*
 * Validates WPF input for an area written as two numbers joined by "x". Each side must parse as a
 * double under German, English or the binding's culture. Empty or whitespace-only text passes. On
 * failure the message is VALIDATION_AREA filled with a format hint that uses the binding culture's
 * decimal separator.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Properties;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ValidationRules
{
    public class AreaValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object l_oValue, CultureInfo l_oCultureInfo)
        {
            string l_strDecimalSeparator = l_oCultureInfo.NumberFormat.NumberDecimalSeparator;
            // With a comma separator the hint becomes "##,#x##,#", and with a point it becomes
            // "##.#x##.#".
            string l_strValidationResultSyntax = String.Format(Resources.VALIDATION_AREA, String.Format("##{0}#x##{1}#", l_strDecimalSeparator, l_strDecimalSeparator));
            // A null or non-string value is rejected with the hint, not accepted as empty.
            if (!(l_oValue is string)) return new ValidationResult(false, l_strValidationResultSyntax);
            var l_strString = l_oValue as string;
            if (String.IsNullOrWhiteSpace(l_strString)) return new ValidationResult(true, null);

            // The split is on lowercase 'x' only. "2X3" yields one part and "1x2x3" yields three,
            // and both fail the length check below.
            string[] l_strValues = l_strString.Split('x');

            if (l_strValues.Length != 2)
            { return new ValidationResult(false, l_strValidationResultSyntax); }

            CultureInfo l_oGerman = CultureInfo.GetCultureInfoByIetfLanguageTag("de");
            CultureInfo l_oEnglish = CultureInfo.GetCultureInfoByIetfLanguageTag("en");
            double l_dValue;
            // The formats are tried in order: German, then English, then the binding culture.
            // NumberStyles.Float allows no group separators, so "1,5" passes through German and
            // "1.5" through English. The parsed number is discarded, because only whether it
            // parses matters.
            if (!Double.TryParse(l_strValues[0].Trim(), NumberStyles.Float, l_oGerman.NumberFormat, out l_dValue) && 
                !Double.TryParse(l_strValues[0].Trim(), NumberStyles.Float, l_oEnglish.NumberFormat, out l_dValue) &&
                !Double.TryParse(l_strValues[0].Trim(), NumberStyles.Float, l_oCultureInfo.NumberFormat, out l_dValue))
            {
                return new ValidationResult(false, l_strValidationResultSyntax);
            }
            // The second side gets the same three attempts. No check compares the two sides or
            // limits their size.
            if (!Double.TryParse(l_strValues[1].Trim(), NumberStyles.Float, l_oGerman.NumberFormat, out l_dValue) && 
                !Double.TryParse(l_strValues[1].Trim(), NumberStyles.Float, l_oEnglish.NumberFormat, out l_dValue) &&
                !Double.TryParse(l_strValues[1].Trim(), NumberStyles.Float, l_oCultureInfo.NumberFormat, out l_dValue))
            {
                return new ValidationResult(false, l_strValidationResultSyntax);
            }
            return new ValidationResult(true, null);
        }
    }
}
