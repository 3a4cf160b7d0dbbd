namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary
{
  /// <summary>
  /// Enumeration for the referenced implementation of the Notification function of the MvvmLight library (Messaging).
  /// </summary>
  public enum eNotificationMessage
  {
    /// <summary>
    /// Database was successfully saved.
    /// </summary>
    ChangesSaved,

    /// <summary>
    /// Database start loading.
    /// </summary>
    DatabaseLoading,

    /// <summary>
    /// Database was successfully loaded.
    /// </summary>
    DatabaseLoaded,

    /// <summary>
    /// Database could not be loaded.
    /// </summary>
    DatabaseLoadError,

    /// <summary>
    /// Application is closing.
    /// </summary>
    ApplicationClosing,

    /// <summary>
    /// Cancel operation.
    /// </summary>
    Cancel,

    /// <summary>
    /// Confirm operation.
    /// </summary>
    OK
  } // end enum eNotificationMessage
} // end namespace
