using System;
using System.Collections.Generic;
using System.Linq;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;

namespace MIMENIX.Applications.TrackIt.Exporter
{
    /// <summary>
    /// Handler for command line arguments and its values
    /// </summary>
    internal static class CommandLine
    {
        /// <summary>
        /// Char collection, where command line argument identifier is to find.
        /// Each can be used as identifier prefix.
        /// </summary>
        private static readonly char[] msro_oIdentifierPrefixes = { '-', '/' };

        /// <summary>
        /// Creates a interface to the command line directives.
        /// If help request by IConsole was given exporter will eventually close application.
        /// </summary>
        /// <param name="p_oArguments">Commandline arguments, which were given on application start.</param>
        /// <returns>A struct interface of directives.</returns>
        public static InputParameters Parse(string[] p_oArguments)
        {
            if (p_oArguments == null)
            {
                throw new ArgumentNullException();
            }

            // A leading help flag wins over everything else, even an odd argument count or unknown
            // keys after it.
            string strFirstIdentifier = p_oArguments.FirstOrDefault();
            if (strFirstIdentifier != null &&
                ParseKey(strFirstIdentifier) == "h")
            {
                return new InputParameters { ShowHelp = true };
            }

            // Arguments must come as key and value pairs, e.g. "-i file.xml -m Console" has four
            // entries.
            if (p_oArguments.Length % 2 != 0)
            {
                throw new ArgumentException(Properties.Resources.LOGERROR_CommandErrorNumberOfArguments);
            }

            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            for (int i = 0; i < p_oArguments.Length; i += 2)
            {
                string strArgumentKey = p_oArguments[i];
                string strArgumentValue = p_oArguments[i + 1];
                string strParsedKey = ParseKey(strArgumentKey);
                // Keys are compared after stripping the prefix, so "-i" and "/i" are duplicates.
                if (dictionary.ContainsKey(strParsedKey))
                {
                    throw new ArgumentException(Properties.Resources.LOGERROR_CommandErrorIdentifierNotUnique);
                }

                dictionary.Add(strParsedKey, strArgumentValue);
            }

            dictionary.TryGetValue("i", out string strInputFile);
            dictionary.TryGetValue("o", out string strOutputAddress);
            dictionary.TryGetValue("u", out string strUsr);
            dictionary.TryGetValue("p", out string strPwd);

            string strServerAddress = null;
            int? iServerPort = null;
            // Any failure while building the address leaves server address and port null instead
            // of aborting the parse.
            try
            {
                // The address is combined with the HTTP scheme, so an address given without a port
                // gets the scheme's default port.
                if (Uri.TryCreate(UriTools.CombineSchemeAndUri(RemoteProtocol.Http, strOutputAddress),
                                  UriKind.Absolute, out var oTargetUri))
                {
                    strServerAddress = oTargetUri.Host;
                    iServerPort = oTargetUri.Port;
                }
            }
            catch (Exception)
            {
            }


            return new InputParameters
            {
                UserInterface = GetUserInterface(dictionary),
                InputFile = strInputFile,
                ServerAddress = strServerAddress,
                ServerPort = iServerPort,
                UserName = strUsr,
                Password = Encryption.ConvertToSecureString(strPwd)
            };
        }

        /// <summary>
        /// Gets the read key without its prefix.
        /// </summary>
        /// <param name="p_strKey">Key from command line properties.</param>
        /// <returns>Key without prefix.</returns>
        private static string ParseKey(string p_strKey)
        {            
            // An empty key string makes First throw rather than report the missing prefix.
            if (!msro_oIdentifierPrefixes.Any(c => p_strKey.First() == c))
            {
                throw new ArgumentException(Properties.Resources.LOGERROR_CommandErrorIdentifierHyphenMissing);
            }

            if (p_strKey.Length < 2)
            {
                throw new ArgumentException(Properties.Resources.LOGERROR_CommandErrorIdentifierToShort);
            }

            return p_strKey.Substring(1);
        }

        /// <summary>
        /// Parses <paramref name="p_oArguments"/> after key for interface value. Returns <see cref="UserInterfaceMode.Gui"/> if key could not be found.
        /// </summary>
        /// <param name="p_oArguments">Dictionary of command-line arguments (Key and entry)</param>
        /// <returns>interface mode</returns>
        private static UserInterfaceMode GetUserInterface(IReadOnlyDictionary<string, string> p_oArguments)
        {
            if (!p_oArguments.ContainsKey("m"))
            {
                return UserInterfaceMode.Gui;
            }

            // An unknown mode value falls back to the window instead of failing.
            return Enum.TryParse(p_oArguments["m"], out UserInterfaceMode eMode) ? eMode : UserInterfaceMode.Gui;
        }
    }
}
