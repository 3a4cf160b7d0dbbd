using System;
using System.IO;
using System.Reflection;
using GalaSoft.MvvmLight.Ioc;
using log4net;
using CommonServiceLocator;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Model;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel
{
	/// <summary>   This class contains static references to all the view models in the application and provides an entry point for the bindings. </summary>
	public class ViewModelLocator : IDisposable
    {
        #region private static readonly constants

	    private static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

	    #endregion
	    #region private static members
	    private static ViewModelLocator ms_oViewModelLocator;
		#endregion

		#region private members
		private bool m_bDisposed;
		#endregion

		#region private constructors

		/// <summary>   Initializes a new instance of the ViewModelLocator class. </summary>
		private ViewModelLocator()
		{
			msro_oLogger.Debug(@"Initializing ...");

			m_bDisposed = false;
            // Must run before any ServiceLocator.Current lookup, because the properties and
            // Cleanup resolve through it.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            #region Model, DataService

		    msro_oLogger.Debug("Registering view models (local)...");
            // The database file lives under the common application data folder, which all users of
            // the machine share.
            string l_strSqLiteDatabaseFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"MIMENIX\Database\TrackItParameters.sqlite3");
            ParameterModelDataService l_oModelDataService = new ParameterModelDataService(l_strSqLiteDatabaseFile);
            // True creates the instance at registration. The factory returns the single service
            // built here, and the view model receives that same service.
            SimpleIoc.Default.Register(() => l_oModelDataService, true);
		   
            // Skips the registration if the shared container already holds a ParameterViewModel.
            if (!SimpleIoc.Default.IsRegistered<ParameterViewModel>())
		    {
                SimpleIoc.Default.Register(() => new ParameterViewModel(l_oModelDataService), true);
		    }

			#endregion

			msro_oLogger.Debug("Initializing completed.");
		}

		#endregion

		#region public static methods
		/// <summary>
		/// Returns the single shared locator and builds it, with its registrations, only when no
		/// undisposed locator exists.
		/// </summary>
		public static ViewModelLocator CreateViewModelLocator()
		{
			if (ms_oViewModelLocator == null)
			{
				ms_oViewModelLocator = new ViewModelLocator();
				return ms_oViewModelLocator;
			}
			else
			{
				return ms_oViewModelLocator;
			}
		}
		#endregion
		#region public properties
		public ParameterViewModel ParameterViewModel
		{
			get
			{
				return ServiceLocator.Current.GetInstance<ParameterViewModel>();
			}
		}

		public ParameterModelDataService DataModel
		{
			get
			{
				return ServiceLocator.Current.GetInstance<ParameterModelDataService>();
			}
		}

		#endregion

		#region public methods

		/// <summary>   Disposes the ViewModelLocator and its owned resources. </summary>
		/// <remarks>   Calls <see cref="Dispose(bool)"/> in order to do the actual work.</remarks>
		/// <seealso cref="M:System.IDisposable.Dispose()"/>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		#region protected methods

		/// <summary>   Executes the actual cleanup. </summary>
		/// <remarks>   In order to implement proper disposing, this method must be overridden by derived classes.</remarks>
		/// <param name="p_oDisposing">   is the disposing operation already running. </param>
		protected virtual void Dispose(bool p_oDisposing)
		{
			if (!m_bDisposed)
			{
				if (p_oDisposing)
				{
					// View models are disposed before the data service they were constructed with.
					Cleanup();
					if (ms_oViewModelLocator == this)
						ms_oViewModelLocator = null;
				}
			    m_bDisposed = true;
			}
		}
		#endregion

		#region private methods
		private void Cleanup()
		{
			msro_oLogger.Debug("Cleaning up ...");
			// Without a provider, ServiceLocator.Current can resolve nothing, so there is nothing
			// to dispose.
			if(!ServiceLocator.IsLocationProviderSet) return;

		    foreach (ParameterViewModel l_oViewModel in ServiceLocator.Current.GetAllInstances<ParameterViewModel>())
				l_oViewModel.Dispose();

            foreach (ParameterModelDataService l_oDataProvider in ServiceLocator.Current.GetAllInstances<ParameterModelDataService>())
				l_oDataProvider.Dispose();

            // Removes the registrations from the shared SimpleIoc.Default so it no longer hands
            // out disposed instances.
            SimpleIoc.Default.Unregister<ParameterViewModel>();
            SimpleIoc.Default.Unregister<ParameterModelDataService>();

			msro_oLogger.Debug("Cleaning up completed.");
		}

		#endregion
	}
}
