using System;
using System.Security;

namespace MIMENIX.Applications.TrackIt.Exporter
{
    /// <summary>
    /// Holds parameters provided through the command line.
    /// </summary>
    public sealed class InputParameters : IExportParameters, ICredentials, IDisposable
    {
        #region Constants
        /// <summary>
        /// These are the single-letter command line option keys and must stay distinct from one
        /// another.
        /// </summary>
        public const string INPUT                   = "i";
        public const string OUTPUT                  = "o";
        public const string USER_INTERFACE          = "m";
        public const string CREDENTIALS_NAME        = "u";
        public const string CREDENTIALS_PASSWORD    = "p";
        public const string HELP                    = "h";
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the mode that is used for the user interface.
        /// </summary>
        public UserInterfaceMode UserInterface { get; set; }

        /// <summary>
        /// Gets or sets the flag whether to show the command line help in the screen output.
        /// </summary>
        public bool ShowHelp { get; set; }

        /// <summary>
        /// Gets or sets the path to the input file.
        /// </summary>
        public string InputFile { get; set; }

        /// <summary>
        /// Gets or sets the server address to the server's web service.
        /// </summary>
        public string ServerAddress { get; set; }

        /// <summary>
        /// Gets or sets the port of the server's web service.
        /// </summary>
        public int? ServerPort { get; set; }

        /// <summary>
        /// Gets or sets the user name to access the Track-it server.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Gets or sets the password to access the Track-it server.
        /// </summary>
        public SecureString Password { get; set; }
        #endregion

        #region IDisposable interface
        /// <summary>
        /// Dispose releases only the password and sets it to null, so a second call does nothing.
        /// ExecuteAsync works on its own copy of the password, which is not affected by this
        /// disposal.
        /// </summary>
        public void Dispose()
        {
            if (Password != null)
            {
                Password.Dispose();
                Password = null;
            }
        }
        #endregion
    }
}
