namespace MIMENIX.Tools.ExportToDatabase.Converter.Interface
{
    /// <summary>
    /// Constants for the configuration
    /// </summary>
    public static class ConfigurationConstants
    {
        #region Fields

        /// <summary>
        /// Key for databse URL from TrackIt
        /// </summary>
        public const string DATABASEURLTRACKIT = "DatabaseUrlTrackIt";


        /// <summary>
        /// Key for IsTrackItActivated
        /// </summary>
        public const string ISTRACKITACTIVATED = "IsTrackItActivated";

        /// <summary>
        /// Key for Show properties
        /// </summary>
        public const string ISSHOWPROPERTIES = "IsShowProperties";

        /// <summary>
        /// Key for Is delete temporary files
        /// </summary>
        public const string ISDELETETEMPORARYFILES = "IsDeleteTemporaryFiles";

        /// <summary>
        /// Key for MeasParaLibExport
        /// </summary>
        public const string MEASPARALIBEXPORT = "MeasParaLibExport";

        /// <summary>
        /// Key for MeasParaLibGUI
        /// </summary>
        public const string MEASPARALIBGUI = "MeasParaLibGUI";

        /// <summary>
        /// Key for export limits
        /// </summary>
        public const string LIMITS = "Limits";

        /// <summary>
        /// Key for Language
        /// </summary>
        public const string LANGUAGE = "Language";

        /// <summary>
        /// DataGrid Column Visibility
        /// </summary> 
        public const string VISIBILITY = "Visibility";

        /// <summary>
        /// Key for WindowTop
        /// </summary>
        public const string WINDOWTOP = "WindowTop";

        /// <summary>
        /// Key for WindowWidth
        /// </summary>
        public const string WINDOWWIDTH = "WindowWidth";

        /// <summary>
        /// Key for WindowHeight
        /// </summary>
        public const string WINDOWHEIGHT = "WindowHeight";

        /// <summary>
        /// Key for WindowState
        /// </summary>
        public const string WINDOWSTATE = "WindowState";

        /// <summary>
        /// Key for WindowLeft
        /// </summary>
        public const string WINDOWLEFT = "WindowLeft";
        #endregion Fields
    }
}
