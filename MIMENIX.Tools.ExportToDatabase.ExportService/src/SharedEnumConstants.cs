namespace MIMENIX.Tools.ExportToDatabase.ExportService
{
    #region Enumerations

    /// <summary>Application exit code.</summary>
    public enum eExportServiceResult
    {
        /// <summary>Successful finished.</summary>
        // ReSharper disable once UnusedMember.Global
        Success = 0,

        /// <summary>Parameter is missing in the start parameter list.</summary>
        ParameterMissing = 1 << 0,

        /// <summary>Request file not found.</summary>
        RequestFileNotFound = 1 << 1,

        /// <summary>No Database is selected.</summary>
        NoDatabaseSelected = 1 << 2,

        /// <summary>No converter found.</summary>
        ConverterNotFound = 1 << 3,

        /// <summary>General exception.</summary>
        GeneralException = 1 << 4,

        /// <summary>Exception from external dll.</summary>
        ExporterException = 1 << 5,

        /// <summary>Another instance is already running.</summary>
        InstanceAlreadyRunning = 1 << 6,

        /// <summary>Server (OLE object) not available.</summary>
        ServerNotAvailable = 1 << 7,

        /// <summary>Server (OLE object) has wrong version.</summary>
        WrongServerVersion = 1 << 8
    }

    /// <summary>
    /// A notification message.
    /// </summary>
    /// <remarks>used for an interface between two applications.</remarks>
    public enum eNotificationMessage
    {
        /// <summary>
        /// Application shall close.
        /// </summary>
        CloseApplication,

        /// <summary>
        /// Instruct the application to save its settings.
        /// </summary>
        SaveSettings,

        /// <summary>
        /// Show the MIMENIX home page in a browser.
        /// </summary>
        ShowMimenixOnTheWeb
    }

    #endregion Enumerations
}
