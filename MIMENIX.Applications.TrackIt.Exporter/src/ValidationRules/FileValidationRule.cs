/*
 * Binding validation for an input file path: valid only when the value is a string naming an
 * existing file.
 */
using System.Globalization;
using System.IO;
using System.Windows.Controls;

using MIMENIX.Applications.TrackIt.Exporter.Properties;

namespace MIMENIX.Applications.TrackIt.Exporter.ValidationRules
{
    public class FileValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object p_oValue, CultureInfo l_oCultureInfo)
        {
            // Null or non-string values fail before any file-system check; only strings reach
            // File.Exists.
            if (!(p_oValue is string strFile))
            {
                return new ValidationResult(false, "Input not valid.");
            }

            if (!File.Exists(strFile))
            {
                return new ValidationResult(false, "File not found.");
            }

            return new ValidationResult(true, null);
        }
    }
}
