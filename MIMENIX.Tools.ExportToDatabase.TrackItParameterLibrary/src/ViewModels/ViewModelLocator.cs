/*
 * Lazily created singleton that connects the MVVM Light SimpleIoc container to the common service
 * locator. It registers either design-time or runtime parameter data services and view models,
 * depending on whether the code runs in a designer. Callers get it through GetViewModelLocator,
 * resolve the main view model via ParametersViewModel, and call Cleanup to dispose and unregister
 * the instances and drop the singleton.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using log4net;
using CommonServiceLocator;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models;
using System.Reflection;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
  public class ViewModelLocator
  {
    private static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private static ViewModelLocator ms_oLocator;

    #region Constructor

    /// <summary>
    /// Private, so construction happens only through GetViewModelLocator. It must finish before
    /// ParametersViewModel resolves anything, because it sets the locator provider.
    /// </summary>
    private ViewModelLocator()
    {
      msro_oLogger.Debug("Initializing ...");

      ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

      

      msro_oLogger.Debug("Registering view models (local)...");


      // ViewModels registrations

      if (ViewModelBase.IsInDesignModeStatic)
      {
        // Register seed design data service for design time
        ParameterModelDesignDataService l_oModelDataService = new ParameterModelDesignDataService();
        // The true flag creates the instance at registration time. The factory returns the single
        // data service built just above, which the view model also receives.
        SimpleIoc.Default.Register<IParameterModelDataService>(
                  () => l_oModelDataService, true
        );

        // Register main view model for design time
        if (!SimpleIoc.Default.IsRegistered<ParameterDesignViewModel>())
        {
          SimpleIoc.Default.Register<ParameterDesignViewModel>(
                      () => new ParameterDesignViewModel(l_oModelDataService),
                      true);
        }
      }
      else
      {
        // Register real modelDataService at runtime
        ParameterModelDataService l_oModelDataService = new ParameterModelDataService();
        SimpleIoc.Default.Register<IParameterModelDataService>(
                  () => l_oModelDataService, true
        );

        // Register main view model
        if (!SimpleIoc.Default.IsRegistered<ParameterViewModel>())
        {
          SimpleIoc.Default.Register<ParameterViewModel>(
                      () => new ParameterViewModel(l_oModelDataService),
                      true);
        }
      }

      msro_oLogger.Debug("Initializing completed.");
    }

    #endregion Constructor

    #region Properties

    public ParameterViewModel ParametersViewModel
    {
      get
      {
        // The design view model is returned through this ParameterViewModel-typed property, so it
        // must be assignable to ParameterViewModel.
        if (ViewModelBase.IsInDesignModeStatic)
          return ServiceLocator.Current.GetInstance<ParameterDesignViewModel>();

        return ServiceLocator.Current.GetInstance<ParameterViewModel>();
      }
    }

    #endregion Properties


    #region Overrides

    public static ViewModelLocator GetViewModelLocator()
    {
      // The instance is created on the first call; later calls reuse it until Cleanup clears it.
      if (ms_oLocator == null)
      {
        ms_oLocator = new ViewModelLocator();
        return ms_oLocator;
      }

      return ms_oLocator;
    }

    #endregion Overrides


    #region Methods

    public void Cleanup()
    {
      msro_oLogger.Debug("Cleaning up ...");

      // Without a provider, ServiceLocator.Current cannot be used, so only the singleton reference
      // is cleared.
      if (!ServiceLocator.IsLocationProviderSet)
      {
        ms_oLocator = null;
        return;
      }

      // Instances are disposed before their registrations are removed, while the container can
      // still return them.
      foreach (ParameterViewModel l_oViewModel in ServiceLocator.Current.GetAllInstances<ParameterViewModel>())
      {
        l_oViewModel.Dispose();
      }

      foreach (IParameterModelDataService l_oModelDataService in ServiceLocator.Current.GetAllInstances<IParameterModelDataService>())
      {
        l_oModelDataService.Dispose();
      }

      if (SimpleIoc.Default.IsRegistered<ParameterViewModel>())
        SimpleIoc.Default.Unregister<ParameterViewModel>();


      if (SimpleIoc.Default.IsRegistered<IParameterModelDataService>())
        SimpleIoc.Default.Unregister<IParameterModelDataService>();    

      // Clearing the reference lets the next GetViewModelLocator call build and register
      // everything again.
      ms_oLocator = null;

      msro_oLogger.Debug("Cleaning up completed.");
    }

    #endregion Methods
  }
}
