/*
 * Validates integer input. Blank text passes, and any other string must parse as an Int32 under
 * the binding's culture. Failure returns VALIDATION_AREA filled with the hint "###".
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Properties;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ValidationRules
{
    public class LongValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object p_oValue, CultureInfo l_oCultureInfo)
        {
            string l_strValidationResultSyntax = String.Format(Resources.VALIDATION_AREA, "###");
            // A null or non-string value fails.
            if (!(p_oValue is string)) return new ValidationResult(false, l_strValidationResultSyntax);
            var l_strString = p_oValue as string;
            if (String.IsNullOrWhiteSpace(l_strString)) return new ValidationResult(true, null);
            int l_iValue;
            // NumberStyles.Integer allows surrounding whitespace and a leading sign, but no group
            // separators or decimals. Values outside -2147483648 to 2147483647 fail to parse.
            if (!Int32.TryParse(l_strString, NumberStyles.Integer, l_oCultureInfo.NumberFormat, out l_iValue))
            {
                return new ValidationResult(false, l_strValidationResultSyntax);
            }
            return new ValidationResult(true, null);
        }
    }
}
