using System;
using System.Globalization;
using System.Windows.Controls;

using MIMENIX.Applications.TrackIt.Exporter.Properties;

using MIMENIX.Tools.ExportToDatabase.Converter.Interface;

namespace MIMENIX.Applications.TrackIt.Exporter.ValidationRules
{
    public class ServerValidationRule : ValidationRule
    {
        /// <summary>
        /// Valid when the address, prefixed with the HTTP scheme, parses as an absolute URI.
        /// Null and non-string values fail with the same message.
        /// </summary>
        public override ValidationResult Validate(object p_oValue, CultureInfo l_oCultureInfo)
        {
            string strMessage = Resources.LOGERROR_ErrorServerUriInvalid;

            if (!(p_oValue is string strIpAddress))
            {
                return new ValidationResult(false, strMessage);
            }

            if (!Uri.TryCreate(UriTools.CombineSchemeAndUri(RemoteProtocol.Http, strIpAddress), UriKind.Absolute, out Uri oIpAddress))
            {
                return new ValidationResult(false, strMessage);
            }

            return new ValidationResult(true, null);
        }
    }
}
