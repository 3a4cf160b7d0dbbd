/*
 * Registers the configuration view models with MVVM Light's SimpleIoc container and exposes them
 * for binding. Outside design mode, it creates one configuration model that is shared: it is
 * registered under the key "ExportServiceModel" and also handed to MainViewModel, which is created
 * at once. Cleanup removes both registrations.
 */
namespace MIMENIX.Tools.ExportToDatabase.TrackItImportConfiguration.ViewModels
{
    using System.Diagnostics.CodeAnalysis;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Ioc;
    using CommonServiceLocator;
    using Models;

    public class ViewModelLocator
    {
        static ViewModelLocator()
        {
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            if (!ViewModelBase.IsInDesignModeStatic)
            {
                TrackItImportConfigurationModel loExportServiceModel = new TrackItImportConfigurationModel();
                if (!SimpleIoc.Default.IsRegistered<TrackItImportConfigurationModel>())
                {
                    // This key must match the one the ExportServiceModel property resolves with;
                    // nameof gives "ExportServiceModel" in both places.
                    SimpleIoc.Default.Register(() => loExportServiceModel, nameof(ExportServiceModel));
                }

                if (!SimpleIoc.Default.IsRegistered<MainViewModel>())
                {
                    SimpleIoc.Default.Register(() => new MainViewModel(loExportServiceModel), true);
                }
            }
        }

        /// <summary>
        /// Returns the instance SimpleIoc caches, so every binding to Main gets the same view
        /// model.
        /// </summary>
        public MainViewModel Main => ServiceLocator.Current.GetInstance<MainViewModel>();

        public TrackItImportConfigurationModel ExportServiceModel => ServiceLocator.Current.GetInstance<TrackItImportConfigurationModel>(nameof(ExportServiceModel));

        [SuppressMessage("ReSharper", "InconsistentNaming")]
        public static void Cleanup()
        {
            SimpleIoc.Default.Unregister<TrackItImportConfigurationModel>();
            SimpleIoc.Default.Unregister<MainViewModel>();
        }
    }
}
