/*
 * Abstract base over MVVM Light's ViewModelBase that adds only a protected constructor.
 */
using GalaSoft.MvvmLight;


namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
  /// <summary>
  /// ViewModel Base
  /// </summary>
  public abstract class TrackItParameterViewModelBase : ViewModelBase
  {
    #region CTor

    protected TrackItParameterViewModelBase()
    {
    }

    #endregion CTor
  }
}
