/*
 * Derives from ParameterViewModel and empties the hooks it overrides, so create, reset, cancel,
 * disposal and reactions to service changes do nothing. The base constructor still subscribes to
 * the service and starts the background load, and the empty Initialize leaves TrackItParameters
 * empty.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
    [ExcludeFromCodeCoverage]
    public class ParameterDesignViewModel : ParameterViewModel
    {
        public ParameterDesignViewModel(IParameterModelDataService p_oDataService) : base(p_oDataService) {}

        protected override void Dispose(bool p_bDisposing) {}

        protected override void Initialize() {}

        protected override void ParameterModelDataServicePropertyChanged(object p_oSender, System.ComponentModel.PropertyChangedEventArgs p_oEventArgs) {}

        protected override void OnCreateNewAction() {}

        protected override void OnResetAction(TrackItApplication p_eApplication) {}

        protected override void OnCancelAction() {}
    }
}
