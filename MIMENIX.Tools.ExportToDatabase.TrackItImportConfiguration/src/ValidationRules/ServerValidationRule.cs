namespace MIMENIX.Tools.ExportToDatabase.TrackItImportConfiguration.ValidationRules
{
    using System;
    using System.Globalization;
    using System.Windows.Controls;
    using Converter.Interface;
    using Properties;

    /// <summary>
    /// Accepts a host when prefixing it with the HTTP scheme gives a valid absolute URI; an empty
    /// string fails because the result has no host.
    /// </summary>
    public class ServerValidationRule : ValidationRule
    {
        /// <summary>
        ///   When overridden in a derived class, performs validation checks on a value.
        /// </summary>
        /// <param name="p_oValue"> The value from the binding target to check. </param>
        /// <param name="l_oCultureInfo"> The culture to use in this rule. </param>
        /// <returns> A <see cref="T:System.Windows.Controls.ValidationResult" /> object. </returns>
        public override ValidationResult Validate(object p_oValue, CultureInfo l_oCultureInfo)
        {
            string lsMessage = Resources.VALIDATION_URI;

            // Null or non-string input is invalid.
            if (!(p_oValue is string lsValue))
            {
                return new ValidationResult(false, lsMessage);
            }

            if (!Uri.TryCreate(
                              UriTools.CombineSchemeAndUri(RemoteProtocol.Http, lsValue),
                              UriKind.Absolute,
                              out var _))
            {
                return new ValidationResult(false, lsMessage);
            }

            return new ValidationResult(true, null);
        }
    }
}
