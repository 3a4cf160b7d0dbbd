/*
 * Accepts a value only when it is a non-blank string that parses as a 32-bit integer under the
 * given culture's number format. Null, other types and unparsable text all fail with the formatted
 * resource message.
 */
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Validation
{
    public class LongValidationRule : ValidationRule
    {
        public override ValidationResult Validate(Object p_oValue, CultureInfo l_oCultureInfo)
        {
            string l_sErrorMessage = string.Format(Resources.VALIDATION_PRECISION, "###");

            int l_iValue;
            // The type check comes first, so the string casts that follow never run on a
            // non-string value.
            if (!(p_oValue is string) || string.IsNullOrWhiteSpace((string)p_oValue) || !(int.TryParse((string)p_oValue, System.Globalization.NumberStyles.Integer, l_oCultureInfo.NumberFormat, out l_iValue)))
            {
                return new ValidationResult(false, l_sErrorMessage);
            }
            else
            {
                return new ValidationResult(true, null);
            }
        }
    }
}
