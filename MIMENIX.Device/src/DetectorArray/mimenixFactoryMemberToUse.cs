namespace MIMENIX.Device.DetectorArray
{
  using MIMENIX.Device.DetectorArray.Matrix;

  /// <summary>
  /// Specifies the factory functions to use.
  /// </summary>
  public enum mimenixFactoryMemberToUse
  {
    /// <summary>
    /// Use Create function.
    /// </summary>
    Create,

    /// <summary>
    /// Use CreateFromProfile function - only for <see cref="IDetectorArrayData"/> factory.
    /// </summary>
    CreateFromProfile,

    /// <summary>
    /// Use CreateFromMovieProfiles function - only for <see cref="IDetectorArrayData"/> factory.
    /// </summary>
    CreateFromMovieProfiles
  }
}
