namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel
{
    /// <summary>
    /// Radio options
    /// </summary>
    internal enum RadioOptions
    {
        /// <summary>
        /// First option
        /// </summary>
        Option1,

        /// <summary>
        /// Second option
        /// </summary>
        Option2
    }
}
