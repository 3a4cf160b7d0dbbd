/*
 * Holds the parameter data an editing dialog works on. The constructor stores a connection string
 * and loads the export configuration at once. LoadDatabase then opens an Entity Framework context,
 * eagerly loads every parameter with its application settings and possible values, and exposes the
 * context's local tracked collection, so edits made through it are written by SaveDatabase.
 * SetApplicationSpecificData records the application and completion data and broadcasts a message
 * so listeners can build their view model. LoadDatabase must run before SaveDatabase, because
 * saving iterates TrackitParameters and uses Context.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.Entity;
using System.Linq;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Messaging;
using log4net;
using MIMENIX.Components.Wpf;
using MIMENIX.Database.EntityFramework;
using MIMENIX.Database.TrackItParameter;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Model
{
    /// <summary>
    /// The service stores data retrieved from datasource.
    /// </summary>
    public sealed class ParameterModelDataService : IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so every instance shares one logger named after the declaring type found by
        /// reflection.
        /// </summary>
        private static readonly ILog msro_oLogger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private ObservableCollection<TrackItParameter> m_oTrackItParameters;
        private TrackItApplication m_eApplicationIdentifier;
        private TrackitDataModel.TrackitDataModel m_oParametersForCompletion;

        public ParameterModelDataService(string p_strDatabasePath)
        {
            this.DatabaseConnectionString = p_strDatabasePath;
            // Runs inside the constructor, so ExportConfiguration is set before any database load,
            // and an exception from Configuration.Load propagates out of construction.
            this.LoadExportConfiguration();
        }

        /// <summary>
        /// Gets the database context.
        /// </summary>
        /// <value>
        /// The context that is used for parameter editing.
        /// </value>
        public TrackItParametersContext Context { get; private set; }

        /// <summary>
        /// Gets the trackit parameters.
        /// </summary>
        /// <value>
        /// The embedded trackit parameters only (aynmore).
        /// </value>
        public ObservableCollection<TrackItParameter> TrackitParameters
        {
            get
            {
                return this.m_oTrackItParameters;
            }
            private set
            {
                // Reference comparison: the event fires only when a different collection instance
                // is assigned. Item changes are reported by the collection's own CollectionChanged
                // instead.
                if (value != this.m_oTrackItParameters)
                {
                    this.m_oTrackItParameters = value;
                    this.OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// False before LoadDatabase has run (collection null) and when the loaded table is empty.
        /// </summary>
        public bool HasParameters { get { return (this.TrackitParameters != null) && this.TrackitParameters.Any(); } }

        /// <summary>
        /// Gets the export configuration.
        /// </summary>
        /// <value>
        /// The export configuration.
        /// </value>
        public Configuration ExportConfiguration { get; private set; }

        /// <summary>
        /// Gets the database connection string.
        /// </summary>
        /// <value>
        /// The database connection string.
        /// </value>
        public string DatabaseConnectionString { get; private set; }

        /// <summary>
        /// holds key-value pairs of application data
        /// (not trackit parameters/definition)
        /// </summary>
        /// <value>
        /// The application dictionary.
        /// </value>
        public IDictionary<string, object> AppDictionary { get; set; }

        /// <summary>
        /// Gets or sets the application identifier. (For example: eDropTool: IEC-Medtx/U-IEC-Factors, NCCTDTool: NCCT, AOD: AOD)
        /// </summary>
        /// <value>
        /// The application identifier.
        /// </value>
        public TrackItApplication ApplicationIdentifier
        {
            get
            {
                return this.m_eApplicationIdentifier;
            }
            set
            {
                // Assigning the current value raises no PropertyChanged.
                if (this.m_eApplicationIdentifier == value)
                    return;

                this.m_eApplicationIdentifier = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the parameters for completion.
        /// </summary>
        /// <value>
        /// The parameters for completion.
        /// </value>
        public TrackitDataModel.TrackitDataModel ParametersForCompletion
        {
            get
            {
                return this.m_oParametersForCompletion;
            }
            set
            {
                // Unlike the other setters, this raises PropertyChanged even when the same
                // reference is assigned again.
                this.m_oParametersForCompletion = value;
                this.OnPropertyChanged();
            }
        }

        private bool IsDisposed { get; set; }

        public void LoadDatabase()
        {
            // The busy indicator is released when the using block ends, even if loading throws.
            using (BusyState.GetIndicator())
            {
                Messenger.Default.Send(NotificationMessage.DatabaseLoading);

                // Reloading discards the previous context, so any unsaved edits tracked by it are
                // lost.
                this.Context?.Dispose();
                this.Context = new TrackItParametersContext(this.DatabaseConnectionString, DatabaseContextFlags.Default);
                // Include pulls the related rows in the same query, and Load fills the context's
                // Local collection used on the next line.
                this.Context.TrackItParameters.Include(p => p.TrackItApplicationSettings).Include(x => x.TrackItPossibleValues).Load();
                // Local is bound to the context: items added or removed here become inserts or
                // deletes on the next SaveChanges.
                this.TrackitParameters = this.Context.TrackItParameters.Local;

                Messenger.Default.Send(NotificationMessage.DatabaseLoaded);
            }
        }

        public void SaveDatabase()
        {
            foreach (TrackItParameter param in this.TrackitParameters)
            {
                // Long-valued parameters keep no possible values, so their list is emptied before
                // saving.
                if (param.ValueType == ParameterValueType.Long)
                {
                    param.TrackItPossibleValues.Clear();
                }
            }
            // Two passes: this save records the cleared links, then values whose
            // TrackItParameterId is null are removed from Local, which marks them deleted, and the
            // second SaveChanges deletes those rows.
            Context.SaveChanges();
            //clean up orphaned possible values
            ObservableCollection<TrackItPossibleValue> possibleValues = Context.TrackItPossibleValues.Local;
            // ToList copies the entries first, so removing from possibleValues in the loop does
            // not change the sequence being iterated.
            List<TrackItPossibleValue> orphanedValues = possibleValues.ToList().FindAll(x => x.TrackItParameterId == null);
            foreach (TrackItPossibleValue value in orphanedValues)
            {
                possibleValues.Remove(value);
            }
            Context.SaveChanges();
        }

        public void ResertToInitialDatabase()
        {
            // The collection is the context's Local view, so it is cleared while the context is
            // still alive and nothing is saved before disposal.
            this.TrackitParameters.Clear();
            this.Context?.Dispose();
        }

        public bool IsTemplate(object p_oParameter)
        {
            // A null argument and an object of any other type both end in ArgumentNullException.
            TrackItParameter param = p_oParameter as TrackItParameter;
            if (param is null)
            {
                throw new System.ArgumentNullException();
            }
            return param.IsTemplate;
        }

        public void SaveExportConfiguration()
        {
            msro_oLogger.Debug("Saving configuration...");
            // Writes the configuration object loaded in the constructor, including any changes
            // made to it since.
            Configuration.Save(this.ExportConfiguration);
            msro_oLogger.Debug("Configuration saved successfully.");
        }

        public void SetApplicationSpecificData(TrackitDataModel.TrackitDataModel p_oApplicationData)
        {
            this.ApplicationIdentifier = p_oApplicationData.TrackItApplicationIdentifier;
            this.ParametersForCompletion = p_oApplicationData;
            // Sent after both properties are set, so receivers already see the new application and
            // completion data.
            Messenger.Default.Send<string>("ReadyToCreateViewModel");

        }

        #region IDisposable

        public void Dispose()
        {
            this.Dispose(true);
            // The finalizer is no longer needed once managed cleanup has run.
            GC.SuppressFinalize(this);
        }

        private void LoadExportConfiguration()
        {
            msro_oLogger.Debug("Loading configuration...");
            this.ExportConfiguration = Configuration.Load();
            msro_oLogger.Debug("Configuration loaded successfully.");
        }

        ~ParameterModelDataService()
        {
            // Passes false, so the finalizer never touches the context or the messenger; it only
            // sets the flag.
            this.Dispose(false);
        }

        private void Dispose(bool p_bDisposing)
        {
            // Cleanup runs once, on an explicit Dispose. Because Context is set to null
            // afterwards, nothing disposes it twice.
            if (!this.IsDisposed & p_bDisposing)
            {
                // Free other state (managed objects).
                if (this.Context != null)
                {
                    this.Context.Dispose();
                    this.Context = null;
                }

                // Tidy-up
                Messenger.Default.Unregister(this);
            }

            this.IsDisposed = true;
        }

        #endregion IDisposable

        #region INotifyPropertyChanged

        /// <summary>
        /// Raised when a property on this object has a new value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="PropertyChanged" /> event.
        /// </summary>
        /// <param name="p_oPropertyName">Name of the p_o property.</param>
        private void OnPropertyChanged([CallerMemberName] string p_oPropertyName = null)
        {
            // CallerMemberName supplies the calling property's name, e.g. "TrackitParameters" from
            // that setter.
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p_oPropertyName));
        }

        #endregion INotifyPropertyChanged
    }
}
