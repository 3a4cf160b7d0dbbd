/*
 * Abstract base for a parameter data service: it sets the SQLite file path under the common
 * application data folder, declares the load, save, add and delete operations that subclasses
 * implement, and shares the dispose pattern and property-change notification. Both Dispose and the
 * finalizer route to Dispose(bool), but only the explicit path unregisters the instance from the
 * default messenger.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Messaging;
using log4net;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models
{
    public abstract class ParameterModelDataServiceBase : IParameterModelDataService, IDisposable, INotifyPropertyChanged
    {
        protected ParameterModelDataServiceBase()
        {
            IsDisposed = false;
            string pathToDatabase = System.IO.Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), 
                "MIMENIX\\Database\\TrackItParameters.sqlite3");

            // Stores the bare file path, not key=value connection syntax.
            DatabaseConnectionString = pathToDatabase;
            msro_oLogger.Debug("Data service base created.");
        }

        public abstract void LoadDatabase();
        public abstract void ReloadUnits();
        public abstract object AddParameterNew(string p_strParameterName);

        public abstract bool HasChanges { get; }

        public abstract bool HasParameters { get; }

        public abstract bool IsDatabaseAvailable { get; protected set; }

        public abstract void SaveAllChanges();

        public abstract void ResetDefaults(TrackItApplication p_iColumnIndex);
        public abstract void DeleteParameter(object p_oParameter);
        public abstract void AddUnitNew(string p_strUnitName, string p_strDescription);
        public abstract void DeleteUnit(object p_oTrackItUnit);
        public string DatabaseConnectionString { get; set; }

        /// <summary>
        /// Static, so one logger named after this base type serves every subclass instance.
        /// </summary>
        protected static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        protected bool IsDisposed { get; set; }
        protected abstract string GetNameForCopy(string p_strOriginalName);
        protected abstract string GetNameForCopyOfUnit(string p_strOriginalName);

        ~ParameterModelDataServiceBase()
        {
            msro_oLogger.Debug("Data service finalized.");
            // Passing false skips the messenger call, since finalization order makes other managed
            // objects unreliable here.
            Dispose(false);
        }
        public void Dispose()
        {
            msro_oLogger.Debug("Dispose called programmatically.");
            Dispose(true);
            // Stops the finalizer from running again once cleanup is done.
            GC.SuppressFinalize(this);
        }
        protected virtual void Dispose(bool p_bDisposing)
        {
            // Unregisters at most once and only on explicit disposal; IsDisposed is set on both
            // paths.
            if ((!IsDisposed) && (p_bDisposing))
            {
                Messenger.Default.Unregister(this);
            }
            IsDisposed = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// When no name is passed, the compiler fills in the calling member, so a call from a
        /// property setter raises that property's name.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string p_oPropertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p_oPropertyName));
        }
    }
}
