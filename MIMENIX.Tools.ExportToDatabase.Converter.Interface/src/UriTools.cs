using System;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface.Properties;
using System.Text.RegularExpressions;

namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    /// <summary>
    /// Provides additional functionality for the uri string
    /// </summary>
    public static class UriTools
    {
        #region public methods
        /// <summary>
        /// Returns the RemoteProtocol from uri string
        /// If the uri doesn't have a scheme returns RemoteProtocol.Http
        /// </summary>
        /// <param name="p_strUri">The uri as string</param>
        /// <returns>RemoteProtocol read from uri</returns>
        public static RemoteProtocol GetScheme(this string p_strUri)
        {
            // A null, blank or scheme-less URI is treated as Http.
            if (string.IsNullOrWhiteSpace(p_strUri) ||
                !HasScheme(p_strUri))
            {
                return RemoteProtocol.Http;
            }

            // Matching is case-insensitive, so "HTTPS" maps to Https. A scheme such as "ftp" fails
            // to parse and falls back to Http.
            RemoteProtocol l_eProtocol;
            // Enum.TryParse also accepts numeric text, but HasScheme lets through only letters
            // before "://".
            bool l_isResult = Enum.TryParse(p_strUri.CreateUriBuilder().Scheme, true, out l_eProtocol);
            return l_isResult ? l_eProtocol : RemoteProtocol.Http;
        }

        /// <summary>
        /// Returns a string containing Host and Port from an uri
        /// </summary>
        /// <param name="p_strUri">The uri as string</param>
        /// <returns>host:port as string read from uri</returns>
        public static string GetHostAndPort(this string p_strUri)
        {
            // A null or blank input is returned unchanged, null included.
            if (string.IsNullOrWhiteSpace(p_strUri))
            {
                return p_strUri;
            }

            // UriBuilder throws on text it cannot parse; in that case the input is returned
            // unchanged.
            try
            {
                var l_lsBuilder = p_strUri.CreateUriBuilder();
                // Port is filled from the scheme when none is given, so "example.org" gives
                // "example.org:80".
                return l_lsBuilder.Host + ":" + l_lsBuilder.Port;
            }
            catch (Exception)
            {
                return p_strUri;
            }
        }

        /// <summary>
        /// Will change the scheme of an URI to the scheme provided, if a scheme exists
        /// If the uri is null or empty an empty String will be return
        /// If no scheme exists the uri will be returned as is
        /// </summary>
        /// <param name="p_eProtocol">Scheme to set</param>
        /// <param name="p_strUri">Uri containing a scheme</param>
        /// <returns>Uri with the new scheme, if a scheme exists</returns>
        public static string CombineSchemeAndUri(RemoteProtocol p_eProtocol, string p_strUri)
        {
            // Only Http and Https are accepted; None or any cast value throws.
            if (!(p_eProtocol == RemoteProtocol.Http || p_eProtocol == RemoteProtocol.Https))
            {
                throw new ArgumentOutOfRangeException("p_eProtocol", p_eProtocol, Resource.LOGERROR_ErrorProtocolOutOfRange);
            }

            // The summary says an empty input gives an empty string, but null or blank input is
            // returned unchanged.
            if (!string.IsNullOrWhiteSpace(p_strUri))
            {
                try
                {
                    var l_lsBuilder = p_strUri.CreateUriBuilder();
                    // A scheme-less URI is parsed with an http prefix first, so it also receives
                    // the new scheme, despite what the summary says.
                    l_lsBuilder.Scheme = p_eProtocol.ToString();
                    // The text UriBuilder returns can differ from the input, for example a
                    // trailing slash is added after the host.
                    return l_lsBuilder.ToString();
                }
                catch (Exception)
                {
                    return p_strUri;
                }
            }

            return p_strUri;
        }

        /// <summary>
        /// Convert a string to UriBuilder
        /// </summary>
        /// <param name="p_strUri">Uri as string</param>
        /// <returns>UriBuilder object containing the uri</returns>
        public static UriBuilder CreateUriBuilder(this string p_strUri)
        {
            if (string.IsNullOrWhiteSpace(p_strUri))
            {
                // An empty UriBuilder has host "localhost" and the http scheme.
                return new UriBuilder();
            }
            else if (!p_strUri.HasScheme())
            {
                // Without a prefix, text such as "host:8080" would be read with "host" as the
                // scheme.
                return new UriBuilder("http://" + p_strUri);
            }
            else
            {
                return new UriBuilder(p_strUri);
            }
        }

        /// <summary>
        /// Checks if a scheme exists in the uri.
        /// </summary>
        /// Uses regex to check if a scheme exists in the uri.
        /// The pattern used currently is: ^[a-zA-Z]+://
        /// Returns false if no match found.
        /// <param name="p_strUri">String Uri to check for scheme</param>
        /// <returns>Bool for match found or not</returns>
        public static bool HasScheme(this string p_strUri)
        {
            if (string.IsNullOrWhiteSpace(p_strUri))
            {
                return false;
            }

            // The scheme must be letters only, directly at the start and followed by "://";
            // leading spaces or a "+" in the scheme give false.
            return Regex.IsMatch(p_strUri, @"^[a-zA-Z]+://");
        }
        #endregion // public methods
    }
}
