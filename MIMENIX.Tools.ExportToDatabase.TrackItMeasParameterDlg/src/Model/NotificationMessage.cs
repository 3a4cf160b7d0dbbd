/*
 * Declares four notification kinds: database loading, database loaded, storing settings, and a
 * validation error.
 */
namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Model
{
    /// <summary>
    /// Possible notification messages
    /// </summary>
    public enum NotificationMessage
    {
        DatabaseLoading,
        DatabaseLoaded,
        StoreSettings,
        ValidationError
    }
}
