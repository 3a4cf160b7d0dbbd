/*
 * Validates export parameters, builds an HTTP server URI from address and port, and drives
 * ServerInteraction for either a version query or a full export. ExecuteAsync merges command-line
 * credentials into the ones loaded from settings. It checks them against the server under a busy
 * indicator, then saves or deletes them depending on the outcome. Only after that does it send the
 * input XML document. Both methods reject a missing input file, server address or port before
 * contacting the server.
 */
using MIMENIX.Applications.TrackIt.Exporter.Properties;
using MIMENIX.Components.Wpf;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using System;
using System.Threading.Tasks;

namespace MIMENIX.Applications.TrackIt.Exporter
{
    /// <summary>
    /// Provides functionality to export data to Track-it.
    /// </summary>
    public static class ExportLogic
    {
        #region Static Members
        /// <summary>
        /// Reads the version of the configured Track-it application.
        /// </summary>
        public static async Task<Version> CheckVersionAsync(IExportParameters p_oParameters)
        {
            if (p_oParameters == null) throw new ArgumentNullException();

            if (String.IsNullOrWhiteSpace(p_oParameters.InputFile)) {
                throw new InvalidOperationException(Resources.LOGERROR_ErrorMissingInput);
            }
            if (String.IsNullOrWhiteSpace(p_oParameters.ServerAddress)) {
                throw new InvalidOperationException(Resources.LOGERROR_ErrorMissingOutput);
            }
            if (!p_oParameters.ServerPort.HasValue) {
                throw new InvalidOperationException(Resources.LOGERROR_ErrorMissingOutput);
            }

           // Address "host" and port 8080 produce the text "host:8080", which is combined with the
           // Http scheme. A result that is not an absolute URI ends with ExitCodes.Failure.
           if (!Uri.TryCreate(UriTools.CombineSchemeAndUri(RemoteProtocol.Http, $"{p_oParameters.ServerAddress}:{p_oParameters.ServerPort}"), UriKind.Absolute, out Uri l_URIServerAddress))
                throw new ExporterException(Resources.LOGERROR_ErrorServerUriInvalid, ExitCodes.Failure);

            var l_oServer = new ServerInteraction(l_URIServerAddress);
            var l_oVersion = await l_oServer.CheckVersionAsync();
            // A null version is still returned, only without the debug log entry.
            if (l_oVersion != null)
                Logger.Instance.Debug("Check of Track-it version successful: {0}", l_oVersion);

            return l_oVersion;
        }


        /// <summary>
        /// Exports data to to the configured Track-it application.
        /// </summary>
        public static async Task<ImportDescriptor> ExecuteAsync(IExportParameters p_oParameters)
        {
            if (p_oParameters == null) throw new ArgumentNullException();

            if (String.IsNullOrWhiteSpace(p_oParameters.InputFile)) {
                throw new InvalidOperationException(Resources.LOGERROR_ErrorMissingInput);
            }
            if (String.IsNullOrWhiteSpace(p_oParameters.ServerAddress)) {
                throw new InvalidOperationException(Resources.LOGERROR_ErrorMissingOutput);
            }
            if (!p_oParameters.ServerPort.HasValue) {
                throw new InvalidOperationException(Resources.LOGERROR_ErrorMissingOutput);
            }

            if (!Uri.TryCreate(UriTools.CombineSchemeAndUri(RemoteProtocol.Http, $"{p_oParameters.ServerAddress}:{p_oParameters.ServerPort}"), UriKind.Absolute, out Uri l_URIServerAddress))
                throw new ExporterException(Resources.LOGERROR_ErrorServerUriInvalid, ExitCodes.Failure);

            var l_oServer = new ServerInteraction(l_URIServerAddress);
            var l_oXml    = new XmlInteraction(p_oParameters.InputFile);

            // The loaded credentials are disposed when the export finishes or throws.
            using (var l_oCredentials = UserCredentials.LoadFromSettings()) {
                if (!String.IsNullOrWhiteSpace(p_oParameters.UserName)) {
                    // Switching to another user name drops the stored access token, so it is not
                    // sent for that user.
                    if (l_oCredentials.UserName != p_oParameters.UserName)
                        l_oCredentials.AccessToken = null;
                    if (!String.IsNullOrEmpty(p_oParameters.UserName))
                        l_oCredentials.UserName = p_oParameters.UserName;
                }
                if (p_oParameters.Password != null)
                    l_oCredentials.Password = p_oParameters.Password.Copy();

                using (BusyState.GetIndicator(Resources.BUSYSTATE_ProgressAuthentication)) {
                    var l_bIsValid = false;
                    // Authentication is attempted only with a token, or with both name and
                    // password. Otherwise the credentials count as invalid without contacting the
                    // server.
                    if (l_oCredentials.AccessToken != null || (l_oCredentials.UserName != null && l_oCredentials.Password != null))
                        l_bIsValid = await l_oServer.CheckCredentialsAsync(l_oCredentials);

                    if (!l_bIsValid) {
                        // Invalid credentials are removed from storage, and the exception carries
                        // FailureAccessDenied for CommandLineInterface.
                        l_oCredentials.DeleteAndSaveCredentials();
                        throw new ExporterException(Resources.LOGERROR_ErrorUserAuthentication, ExitCodes.FailureAccessDenied);
                    }
                    // Credentials are persisted only after a successful check.
                    l_oCredentials.SaveToSettings();
                }

                // Runs outside the busy-indicator scope, which ended after authentication.
                var l_oChanges = await l_oServer.ExportAsync(l_oXml.Document, l_oCredentials);
                Logger.Instance.Debug("Export successful ({0} changes written).", l_oChanges.DatabaseChanges);
                return l_oChanges;                
            }            
        }
        #endregion
    }
}
