namespace MIMENIX.Tools.ExportToDatabase.TrackItImportConfiguration.ValidationRules
{
    using System.Globalization;
    using System.Windows.Controls;
    using Properties;

    /// <summary>
    /// Accepts any string that parses as an int in the binding culture and is not negative; zero
    /// and values above 65535 pass.
    /// </summary>
    public class PortValidationRule : ValidationRule
    {
        /// <summary>
        ///   When overridden in a derived class, performs validation checks on a value.
        /// </summary>
        /// <param name="p_oValue"> The value from the binding target to check. </param>
        /// <param name="l_oCultureInfo"> The culture to use in this rule. </param>
        /// <returns> A <see cref="T:System.Windows.Controls.ValidationResult" /> object. </returns>
        public override ValidationResult Validate(object p_oValue, CultureInfo l_oCultureInfo)
        {
            // "#####" fills the placeholder in the localized port message.
            string lsMessage = string.Format(Resources.VALIDATION_PORT, "#####");

            // Non-string values, including null, are rejected with the same message.
            if (!(p_oValue is string lsValue))
            {
                return new ValidationResult(false, lsMessage);
            }

            if (!int.TryParse(lsValue, NumberStyles.Integer, l_oCultureInfo.NumberFormat, out var liPort))
            {
                return new ValidationResult(false, lsMessage);
            }

            if (liPort < 0)
            {
                return new ValidationResult(false, lsMessage);
            }

            return new ValidationResult(true, null);
        }
    }
}
