/*
 * Notifications the view model sends through the messenger to request window actions.
 */
namespace MIMENIX.Tools.ExportToDatabase.TrackItImportConfiguration.ViewModels
{
    public enum eNotificationMessage
    {
        CloseApplication,
        SaveSettings,
        ShowMimenixOnTheWeb,
        ForceValidation,
        ShowOptions,
        ShowInfo,
        ShowHelp
    }
}
