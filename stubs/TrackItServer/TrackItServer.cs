// Stand-in for the TrackIt server (not served here): the four calls the exporter (023
// ServerInteraction) and the export service (004) make, on 127.0.0.1 only, for one user.
//   POST /token        body "grant_type=password&UserName=<b64>&password=<b64>&client_id=<id>" -> token
//   GET  /api/account  Bearer token -> 200, or 401 for a missing, unknown or expired token
//   GET  /api/version  -> 3 items, [0].Version is this server's version
//   POST /api/import   Bearer token, multipart/form-data with the TrackIt XML -> counts of the
//                      measurements created and of those skipped because their guid is already held
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml.Linq;

namespace TrackItServer
{
    public sealed class TrackItServer : IDisposable
    {
        private readonly HttpListener m_oListener = new HttpListener();
        private readonly object m_oLock = new object();
        private readonly Dictionary<string, Token> m_oTokens = new Dictionary<string, Token>();
        private readonly Dictionary<string, string> m_oMeasurements = new Dictionary<string, string>();
        private readonly string m_strUser;
        private readonly string m_strPassword;
        private long m_lImports;

        public TrackItServer(int p_iPort, string p_strUser, string p_strPassword, int p_iTokenMinutes = 60, string p_strVersion = "1.1.0.0")
        {
            m_strUser = p_strUser;
            m_strPassword = p_strPassword;
            TokenMinutes = p_iTokenMinutes;
            Version = p_strVersion;
            m_oListener.Prefixes.Add($"http://127.0.0.1:{p_iPort}/");
            m_oListener.Prefixes.Add($"http://localhost:{p_iPort}/");
        }

        public int TokenMinutes { get; }

        public string Version { get; }

        /// <summary>
        /// The measurements held, by guid (the Measurement element as XML).
        /// </summary>
        public IDictionary<string, string> Measurements
        {
            get { lock (m_oLock) { return new Dictionary<string, string>(m_oMeasurements); } }
        }

        public void Start()
        {
            m_oListener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext oContext;
                    try
                    {
                        oContext = m_oListener.GetContext();
                    }
                    catch (Exception)
                    {
                        return; // stopped
                    }

                    ThreadPool.QueueUserWorkItem(x => Handle(oContext));
                }
            }) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            m_oListener.Close();
        }

        private void Handle(HttpListenerContext p_oContext)
        {
            HttpListenerRequest oRequest = p_oContext.Request;
            int iStatus;
            object oBody;
            try
            {
                switch (oRequest.HttpMethod + " " + oRequest.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant())
                {
                    case "POST /token":
                        iStatus = IssueToken(ReadBody(oRequest), out oBody);
                        break;
                    case "GET /api/account":
                        Token oToken = CheckToken(oRequest);
                        iStatus = oToken == null ? 401 : 200;
                        oBody = oToken == null ? Denied() : new { UserName = oToken.User };
                        break;
                    case "GET /api/version":
                        iStatus = 200;
                        // The exporter reads the first item only and wants exactly three.
                        oBody = new[] { new { Name = "Server", Version }, new { Name = "Api", Version }, new { Name = "Database", Version } };
                        break;
                    case "POST /api/import":
                        oToken = CheckToken(oRequest);
                        if (oToken == null)
                        {
                            iStatus = 401;
                            oBody = Denied();
                        }
                        else
                        {
                            iStatus = Import(oRequest, oToken, out oBody);
                        }

                        break;
                    default:
                        iStatus = 404;
                        oBody = new { Message = $"No resource {oRequest.HttpMethod} {oRequest.Url.AbsolutePath}." };
                        break;
                }
            }
            catch (Exception oException)
            {
                iStatus = 500;
                oBody = new { Message = oException.Message };
            }

            Console.WriteLine($"{DateTime.Now:HH:mm:ss} {oRequest.HttpMethod} {oRequest.Url.AbsolutePath} -> {iStatus}");
            byte[] arrBytes = Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(oBody));
            using (HttpListenerResponse oResponse = p_oContext.Response)
            {
                oResponse.StatusCode = iStatus;
                // One request per connection: on Mono a reused connection now and then gave the client an unreadable answer.
                oResponse.KeepAlive = false;
                oResponse.ContentType = "application/json; charset=utf-8";
                oResponse.ContentLength64 = arrBytes.Length;
                oResponse.OutputStream.Write(arrBytes, 0, arrBytes.Length);
            }
        }

        private static object Denied() => new { Message = "Authorization has been denied for this request." };

        private static byte[] ReadBody(HttpListenerRequest p_oRequest)
        {
            using (var oStream = new MemoryStream())
            {
                p_oRequest.InputStream.CopyTo(oStream);
                return oStream.ToArray();
            }
        }

        // The values are base64, not url-encoded, so each pair is split at its first '=' only.
        private int IssueToken(byte[] p_arrBody, out object p_oBody)
        {
            Dictionary<string, string> oParameters = Encoding.UTF8.GetString(p_arrBody).Split('&')
                .Select(x => x.Split(new[] { '=' }, 2)).Where(x => x.Length == 2)
                .GroupBy(x => x[0]).ToDictionary(x => x.Key, x => x.First()[1]);
            string strUser, strPassword;
            if (!oParameters.TryGetValue("grant_type", out string strGrant) || strGrant != "password"
                || !oParameters.TryGetValue("UserName", out strUser) || !oParameters.TryGetValue("password", out strPassword))
            {
                p_oBody = new { error = "unsupported_grant_type" };
                return 400;
            }

            try
            {
                strUser = Encoding.UTF8.GetString(Convert.FromBase64String(strUser));
                strPassword = Encoding.UTF8.GetString(Convert.FromBase64String(strPassword));
            }
            catch (FormatException)
            {
                p_oBody = new { error = "invalid_request" };
                return 400;
            }

            if (strUser != m_strUser || strPassword != m_strPassword)
            {
                p_oBody = new { error = "invalid_grant", error_description = "The user name or password is incorrect." };
                return 401;
            }

            string strToken = Convert.ToBase64String(Guid.NewGuid().ToByteArray()) + Convert.ToBase64String(Guid.NewGuid().ToByteArray());
            oParameters.TryGetValue("client_id", out string strClient);
            lock (m_oLock)
            {
                m_oTokens[strToken] = new Token { User = strUser, Client = strClient, Expires = DateTime.UtcNow.AddMinutes(TokenMinutes) };
            }

            p_oBody = new { access_token = strToken, token_type = "bearer", expires_in = TokenMinutes };
            return 200;
        }

        private Token CheckToken(HttpListenerRequest p_oRequest)
        {
            string strHeader = p_oRequest.Headers["Authorization"];
            if (strHeader == null || !strHeader.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            lock (m_oLock)
            {
                return m_oTokens.TryGetValue(strHeader.Substring(7).Trim(), out Token oToken) && oToken.Expires > DateTime.UtcNow ? oToken : null;
            }
        }

        private int Import(HttpListenerRequest p_oRequest, Token p_oToken, out object p_oBody)
        {
            XDocument oDocument;
            try
            {
                oDocument = XDocument.Parse(Encoding.UTF8.GetString(FirstPart(p_oRequest.ContentType, ReadBody(p_oRequest))));
            }
            catch (Exception oException)
            {
                p_oBody = new { Message = "The import is no multipart/form-data with a TrackIt XML: " + oException.Message };
                return 400;
            }

            int iCreated = 0, iSkipped = 0;
            long lId;
            lock (m_oLock)
            {
                foreach (XElement oMeasurement in oDocument.Descendants("Measurement"))
                {
                    string strGuid = (string)oMeasurement.Attribute("guid");
                    if (string.IsNullOrWhiteSpace(strGuid))
                    {
                        strGuid = Guid.NewGuid().ToString();
                    }

                    if (m_oMeasurements.ContainsKey(strGuid))
                    {
                        iSkipped++;
                        continue;
                    }

                    m_oMeasurements.Add(strGuid, oMeasurement.ToString(SaveOptions.DisableFormatting));
                    iCreated++;
                }

                lId = ++m_lImports;
            }

            IPAddress oAddress = p_oRequest.RemoteEndPoint.Address;
            string strHost;
            try
            {
                strHost = Dns.GetHostEntry(oAddress).HostName;
            }
            catch (Exception)
            {
                strHost = oAddress.ToString();
            }

            p_oBody = new
            {
                Id = lId,
                Guid = Guid.NewGuid().ToString(),
                Date = DateTime.Now.ToString("o"),
                UserName = p_oToken.User,
                IpAddress = oAddress.ToString(),
                HostName = strHost,
                ExportClient = p_oToken.Client,
                MeasurementsCreated = iCreated,
                MeasurementsSkipped = iSkipped,
                DatabaseChanges = iCreated
            };
            return 200;
        }

        // The body of the first part of a multipart/form-data body.
        private static byte[] FirstPart(string p_strContentType, byte[] p_arrBody)
        {
            string strBoundary = p_strContentType.Split(';').Select(x => x.Trim())
                .First(x => x.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase)).Substring(9).Trim('"');
            // Latin-1 maps each byte to one char, so string positions are byte positions.
            string strBody = Encoding.GetEncoding("ISO-8859-1").GetString(p_arrBody);
            int iStart = strBody.IndexOf("--" + strBoundary, StringComparison.Ordinal);
            int iContent = strBody.IndexOf("\r\n\r\n", iStart, StringComparison.Ordinal) + 4;
            int iEnd = strBody.IndexOf("\r\n--" + strBoundary, iContent, StringComparison.Ordinal);
            // A body without a part throws here or leaves no XML, and the import is refused.
            return p_arrBody.Skip(iContent).Take(iEnd - iContent).ToArray();
        }

        private sealed class Token
        {
            public string User;
            public string Client;
            public DateTime Expires;
        }
    }
}
