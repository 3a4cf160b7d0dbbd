#region Using Directives

using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

using Newtonsoft.Json;

using MIMENIX.Applications.TrackIt.Exporter.Properties;

#endregion

namespace MIMENIX.Applications.TrackIt.Exporter
{
    /// <summary>
    ///     This class handles the communication to the web API.
    /// </summary>
    public class ServerInteraction
    {
        #region Constants

        private const string CLIENT_ID = "trackIt.Importer";

        #endregion

        #region Constructors

        /// <summary>
        ///     Collect server uri and certificate handling.
        /// </summary>
        /// <param name="p_oServerUri">
        ///     Uri of the server to sync with.
        ///     For the Database servers:
        ///     The root path of the server without specifying the actual endpoint ('trackItProjekt/' and not 'trackItProjekt/api/import').
        /// </param>
        /// <exception cref="ArgumentNullException">If the server uri is null.</exception>
        public ServerInteraction(Uri p_oServerUri) : this(p_oServerUri, Settings.Default.AcceptSelfSignedCertificates)
        {
        }

        /// <summary>
        ///     Collect server uri and certificate handling.
        /// </summary>
        /// <param name="p_oServerUri">
        ///     Uri of the server to sync with.
        ///     For the Database servers:
        ///     The root path of the server without specifying the actual endpoint ('trackItProjekt/' and not 'trackItProjekt/api/import').
        /// </param>
        /// <param name="p_bAcceptSelfSignedCertificates">If true servers using self signed certificates will be accepted.</param>
        /// <exception cref="ArgumentNullException">If the server uri is null.</exception>
        public ServerInteraction(Uri p_oServerUri, bool p_bAcceptSelfSignedCertificates)
        {
            if (p_oServerUri == null)
            {
                throw new ArgumentNullException();
            }

            if (p_bAcceptSelfSignedCertificates == true)
            {
                ServicePointManager.ServerCertificateValidationCallback = AcceptSelfSignedCertificate;
            }
            else
            {
                ServicePointManager.ServerCertificateValidationCallback = null;
            }
            m_oServerUri = p_oServerUri;
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Proxy information to use if needed.
        /// </summary>
        public IWebProxy Proxy
        {
            get;
            set;
        }

        #endregion

        #region Private Types

        private class AuthenticationResponse
        {
            #region Private Members

            private string m_strExpiresIn;

            #endregion

            #region Properties

            public string access_token
            {
                get;
                set;
            }

            public DateTime expiration_date
            {
                get;
                private set;
            }

            public string expires_in
            {
                get
                {
                    return m_strExpiresIn;
                }
                set
                {
                    int iExpiresIn;
                    if (Int32.TryParse(value, out iExpiresIn) == false)
                    {
                        throw new ArgumentException();
                    }

                    expiration_date = DateTime.Now.AddMinutes(iExpiresIn);
                    m_strExpiresIn = value;
                }
            }

            #endregion
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///     Returns a dynamic http client timeout. Taking 300s steps per 5000 measurements.
        /// </summary>
        public static TimeSpan MeasurementCoundDependentTimeout(int p_iMeasurementCount)
        {
            return TimeSpan.FromSeconds(Math.Max(1, Math.Ceiling(p_iMeasurementCount / 5000.0)) * 300);
        }

        /// <summary>
        ///     Checks if the client credentials are valid and grand access to the server. If necessary a new token will be fetched.
        /// </summary>
        /// <param name="p_oCredentials">Credential information to use. If the token is null a new one will be fetched.</param>
        /// <returns>True if the credentials are valid, false if not.</returns>
        /// <exception cref="ArgumentNullException">If the credentials is null.</exception>
        /// <exception cref="ExporterException">
        ///     If an error occurred while requesting the status.
        ///     Use the error code to decide weather the status couldn't be determined or the credentials are invalid.
        /// </exception>
        public async Task<bool> CheckCredentialsAsync(UserCredentials p_oCredentials)
        {
            try
            {
                using (HttpClient l_oHttpClient = await CreateHttpClient(p_oCredentials))
                {
                    using (HttpResponseMessage l_oResponse = await l_oHttpClient.GetAsync("api/account"))
                    {
                        Logger.Instance.Debug($"Checking user credentials. Server response: '{l_oResponse.StatusCode}'.");
                        if (l_oResponse.StatusCode == HttpStatusCode.Unauthorized || l_oResponse.StatusCode == HttpStatusCode.Forbidden)
                        {
                            p_oCredentials.AccessToken = null;
                            return false;
                        }

                        return true;
                    }
                }
            }
            catch (UnauthorizedAccessException ex)
            {
                Logger.Instance.Exception(ex);
                return false;
            }
            catch (TaskCanceledException ex)
            {
                Logger.Instance.Exception(ex);
                throw new ExporterException(Resources.LOGERROR_ErrorDatabaseTimeout, ExitCodes.FailureDatabase, ex);
            }
            catch (HttpRequestException ex)
            {
                Logger.Instance.Exception(ex);
                throw new ExporterException(Resources.LOGERROR_ErrorDatabaseServer, ExitCodes.FailureDatabase, ex);
            }
            catch (Exception ex)
            {
                Logger.Instance.Exception(ex);
                throw new ExporterException(Resources.LOGERROR_ErrorExportFailed, ExitCodes.FailureDatabase, ex);
            }
        }

        /// <summary>
        ///     Export measurements to a server.
        /// </summary>
        /// <param name="p_oXmlInput">Export data.</param>
        /// <param name="p_oCredentials">
        ///     Credential information to use. If AccessToken is null a new one will be requested with the
        ///     normal credentials.
        /// </param>
        /// <exception cref="ExporterException">
        ///     If an error occured while exporting. Use the error code to decide between communication
        ///     problems, problems while creating the export content or server site errors.
        /// </exception>
        /// <exception cref="ArgumentNullException">If the export xml is null.</exception>
        public async Task<ImportDescriptor> ExportAsync(XContainer p_oXmlInput, UserCredentials p_oCredentials)
        {
            Logger.Instance.Debug("Starting Export ...");
            TimeSpan oMaximumTimeout = MeasurementCoundDependentTimeout(XmlInteraction.GetNumberOfMeasurements(p_oXmlInput));
            string strDataXml = p_oXmlInput.ToString(SaveOptions.DisableFormatting);

            using (MemoryStream oXmlStream = new MemoryStream(Encoding.UTF8.GetBytes(strDataXml)))
            using (StreamContent oStreamContent = new StreamContent(oXmlStream))
            using (MultipartFormDataContent oContent = new MultipartFormDataContent())
            {
                oContent.Add(oStreamContent);
                try
                {
                    using (HttpClient oHttpClient = await CreateHttpClient(p_oCredentials, oMaximumTimeout))
                    using (HttpResponseMessage oResponse = await oHttpClient.PostAsync("api/import", oContent))
                    {
                        if (oResponse.StatusCode == HttpStatusCode.NoContent)
                        {
                            return new ImportDescriptor();
                        }
                        else
                        {
                            dynamic l_oResult = JsonConvert.DeserializeObject(await CheckResponseAsync(oResponse));

                            ImportDescriptor l_oImportDescriptor = new ImportDescriptor
                            {
                                Id = l_oResult.Id,
                                Guid = l_oResult.Guid,
                                Date = l_oResult.Date,
                                UserName = l_oResult.UserName,
                                IpAddress = l_oResult.IpAddress,
                                HostName = l_oResult.HostName,
                                ExportClient = l_oResult.ExportClient,
                                MeasurementsCreated = l_oResult.MeasurementsCreated,
                                MeasurementsSkipped = l_oResult.MeasurementsSkipped,
                                DatabaseChanges = l_oResult.DatabaseChanges,
                            };
                            Logger.Instance.Debug("Export completed successfully.");
                            return l_oImportDescriptor;
                        }
                    }
                }
                catch (ExporterException ex)
                {
                    Logger.Instance.Exception(ex);
                    throw;
                }
                catch (TaskCanceledException ex)
                {
                    Logger.Instance.Exception(ex);
                    throw new ExporterException(Resources.LOGERROR_ErrorDatabaseTimeout, ExitCodes.FailureDatabase, ex);
                }
                catch (HttpRequestException ex)
                {
                    Logger.Instance.Exception(ex);
                    throw new ExporterException(Resources.LOGERROR_ErrorDatabaseServer, ExitCodes.FailureDatabase, ex);
                }
                catch (Exception ex)
                {
                    Logger.Instance.Exception(ex);
                    throw new ExporterException(Resources.LOGERROR_ErrorExportFailed, ExitCodes.FailureDatabase, ex);
                }
            }
        }

        /// <summary>
        ///     Fetches the version number from the server.
        /// </summary>
        /// <returns>The version of the server.</returns>
        /// <exception cref="ExporterException">
        ///     If an error occured while exporting. Use the error code to decide between communication
        ///     problems, problems while creating the export content or server site errors.
        /// </exception>
        public async Task<Version> CheckVersionAsync()
        {
            Logger.Instance.Debug("Starting Export ...");
            using (MemoryStream oXmlStream = new MemoryStream(Encoding.UTF8.GetBytes("<root></root>")))
            using (StreamContent oStreamContent = new StreamContent(oXmlStream))
            using (MultipartFormDataContent oContent = new MultipartFormDataContent())
            {
                oContent.Add(oStreamContent);

                try
                {
                    using (HttpClient oHttpClient = await CreateHttpClient(TimeSpan.FromSeconds(300)))
                    using (HttpResponseMessage oResponse = await oHttpClient.GetAsync("api/version"))
                    {
                        if (oResponse.StatusCode == HttpStatusCode.NoContent)
                        {
                            return null;
                        }
                        else
                        {
                            dynamic l_oResult = JsonConvert.DeserializeObject(await CheckResponseAsync(oResponse));

                            if (l_oResult.Count != 3)
                            {
                                return null;
                            }

                            return new Version( ( (string)l_oResult[0].Version ).Trim( '\"'));
                        }
                    }
                }
                catch (ExporterException ex)
                {
                    Logger.Instance.Exception(ex);
                    throw;
                }
                catch (TaskCanceledException ex)
                {
                    Logger.Instance.Exception(ex);
                    throw new ExporterException(Resources.LOGERROR_ErrorDatabaseTimeout, ExitCodes.FailureDatabase, ex);
                }
                catch (HttpRequestException ex)
                {
                    Logger.Instance.Exception(ex);
                    throw new ExporterException(Resources.LOGERROR_ErrorDatabaseServer, ExitCodes.FailureDatabase, ex);
                }
                catch (Exception ex)
                {
                    Logger.Instance.Exception(ex);
                    throw new ExporterException(Resources.LOGERROR_ErrorExportFailed, ExitCodes.FailureDatabase, ex);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        ///     Accepts self-signed certificates in addition to those signed by a verified source.
        /// </summary>
        private static bool AcceptSelfSignedCertificate(object p_oSender,
                                                        System.Security.Cryptography.X509Certificates.X509Certificate p_oCertificate,
                                                        System.Security.Cryptography.X509Certificates.X509Chain p_oChain,
                                                        System.Net.Security.SslPolicyErrors p_oErrors)
        {
            if (p_oErrors == System.Net.Security.SslPolicyErrors.None)
            {
                return true;
            }

            #region IMPORTANT !!! PLEASE READ !!!
            // This handling accepts the self-signed certificate.
            // Its only use is to make testing easier. Do not use this for production systems.
            if (p_oErrors == System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors)
            {
                if (p_oChain != null)
                {
                    foreach (System.Security.Cryptography.X509Certificates.X509ChainStatus l_oStatus in p_oChain.ChainStatus)
                    {
                        if (p_oCertificate.Subject == p_oCertificate.Issuer && l_oStatus.Status == System.Security.Cryptography.X509Certificates.X509ChainStatusFlags.UntrustedRoot)
                        {
                            // self-signed certificates
                            continue;
                        }

                        if (l_oStatus.Status != System.Security.Cryptography.X509Certificates.X509ChainStatusFlags.NoError)
                        {
                            // any error of other reasons
                            return false;
                        }
                    }
                }

                return true;
            }
            #endregion

            // other ssl failures caused by host name mismatch, etc. - do not ignore
            return false;
        }

        /// <summary>
        ///     Checks the response from the server.
        /// </summary>
        /// <returns>Content of the response if successful</returns>
        /// <exception cref="ExporterException">If the result from the server wasn't OK.</exception>
        private static async Task<string> CheckResponseAsync(HttpResponseMessage p_oResponse)
        {
            string strContent = await p_oResponse.Content.ReadAsStringAsync();

            if (p_oResponse.IsSuccessStatusCode == false)
            {
                string strServerMessage;
                try
                {
                    dynamic l_oException = JsonConvert.DeserializeObject(strContent);
                    strServerMessage = l_oException.Message;
                }
                catch (Exception)
                {
                    strServerMessage = strContent;
                }

                throw new ExporterException($"Export failed with status code {p_oResponse.StatusCode}.{Environment.NewLine}{strServerMessage}", ExitCodes.Failure);
            }

            return strContent;
        }

        /// <summary>
        ///     Request a token from the server.
        /// </summary>
        /// <param name="p_oClient">HttpClient to use for the request</param>
        /// <param name="p_strUser">User name.</param>
        /// <param name="p_oPassword">User password.</param>
        /// <returns>Returns the token to use for any other request.</returns>
        /// <exception cref="UnauthorizedAccessException">
        ///     If server response isn't authorized. Mostly given if the user has no
        ///     rights or if the given credentials are wrong.
        /// </exception>
        private static async Task<AuthenticationResponse> RequestToken(HttpClient p_oClient, string p_strUser, SecureString p_oPassword)
        {
            Func<string, string> l_oFunction = s => Convert.ToBase64String(Encoding.UTF8.GetBytes(s));
            string l_strParams = $"grant_type=password&UserName={l_oFunction(p_strUser)}&password={l_oFunction(Encryption.ConvertToUnsecureString(p_oPassword))}&client_id={CLIENT_ID}";

            using (StringContent l_oQueryParameter = new StringContent(l_strParams))
            using (HttpResponseMessage l_oResponse = await p_oClient.PostAsync("token", l_oQueryParameter))
            {
                if (l_oResponse.IsSuccessStatusCode == false)
                {
                    string l_strContent = null;
                    try
                    {
                        l_strContent = await l_oResponse.Content.ReadAsStringAsync();
                    }
                    catch
                    {
                    }

                    StringBuilder l_oErrorMessageBuilder = new StringBuilder();
                    l_oErrorMessageBuilder.Append("Authentication Request Failed. ");
                    l_oErrorMessageBuilder.AppendFormat("Status code: '{0}'.", l_oResponse.StatusCode);
                    if (!string.IsNullOrWhiteSpace(l_strContent))
                    {
                        l_oErrorMessageBuilder.AppendFormat(" Server response: '{0}'", RemoveInvalidCharacters(l_strContent));
                    }

                    throw new UnauthorizedAccessException(l_oErrorMessageBuilder.ToString());
                }

                return JsonConvert.DeserializeObject<AuthenticationResponse>(await l_oResponse.Content.ReadAsStringAsync());
            }
        }

        private static string RemoveInvalidCharacters(string p_strInput)
        {
            return (new[] { "\"", "{", "}" }).Aggregate(p_strInput, (input, invalid) => input.Replace(invalid, string.Empty));
        }

        /// <summary>
        ///     Creates a new http client and sets necessary default headers like authentication, accept as well as proxy settings.
        /// </summary>
        /// <param name="p_oCredentials">
        ///     Credential information to use. If AccessToken is null a new one will be requested with the
        ///     normal credentials.
        /// </param>
        /// <param name="p_oTimeout">Timeout to set at the http client (Optional)</param>
        /// <returns>A new HTTP client for communication.</returns>
        /// <exception cref="ArgumentNullException">If the credentials are null.</exception>
        private async Task<HttpClient> CreateHttpClient(UserCredentials p_oCredentials, TimeSpan? p_oTimeout = null)
        {
            if (p_oCredentials == null)
            {
                throw new ArgumentNullException(nameof(p_oCredentials));
            }

            HttpClientHandler l_oHttpConfig = null;
            HttpClient l_oClient = null;
            try
            {
                l_oHttpConfig = new HttpClientHandler
                {
                    UseDefaultCredentials = false,
                    UseProxy = Proxy != null,
                    Proxy = Proxy
                };

                l_oClient = new HttpClient(l_oHttpConfig)
                {
                    BaseAddress = m_oServerUri
                };
                if (p_oTimeout.HasValue)
                {
                    l_oClient.Timeout = p_oTimeout.Value;
                }
                Logger.Instance.Debug("Client base address: {0}", m_oServerUri);
                Logger.Instance.Debug("Credentials: User \"{0}\"; Password set \"{1}\"; Token set \"{2}\"", p_oCredentials.UserName, p_oCredentials.Password != null, p_oCredentials.AccessToken != null);
                Logger.Instance.Debug("Client timeout: {0} s", l_oClient.Timeout.TotalSeconds);

                if (string.IsNullOrWhiteSpace(p_oCredentials.UserName) == false && p_oCredentials.Password != null)
                {
                    AuthenticationResponse l_oResponseToken = await RequestToken(l_oClient, p_oCredentials.UserName, p_oCredentials.Password);

                    // write token to secure string
                    p_oCredentials.AccessToken = Encryption.ConvertToSecureString(l_oResponseToken.access_token);
                }

                if (p_oCredentials.AccessToken != null)
                {
                    l_oClient.DefaultRequestHeaders.Add("Authorization", $"Bearer {Encryption.ConvertToUnsecureString(p_oCredentials.AccessToken)}");
                }

                l_oClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            }
            catch (Exception)
            {
                l_oHttpConfig?.Dispose();
                l_oClient?.Dispose();
                throw;
            }

            return l_oClient;
        }

        private async Task<HttpClient> CreateHttpClient(TimeSpan? p_oTimeout = null)
        {
            HttpClientHandler l_oHttpConfig = null;
            HttpClient l_oClient = null;
            try
            {
                l_oHttpConfig = new HttpClientHandler
                {
                    UseDefaultCredentials = false,
                    UseProxy = Proxy != null,
                    Proxy = Proxy
                };

                l_oClient = new HttpClient(l_oHttpConfig)
                {
                    BaseAddress = m_oServerUri
                };
                if (p_oTimeout.HasValue)
                {
                    l_oClient.Timeout = p_oTimeout.Value;
                }
                Logger.Instance.Debug("Client base address: {0}", m_oServerUri);
                Logger.Instance.Debug("Client timeout: {0} s", l_oClient.Timeout.TotalSeconds);

                l_oClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            }
            catch (Exception)
            {
                l_oHttpConfig?.Dispose();
                l_oClient?.Dispose();
                throw;
            }

            return l_oClient;
        }

        #endregion

        #region Private Members

        private readonly Uri m_oServerUri;

        #endregion
    }
}
