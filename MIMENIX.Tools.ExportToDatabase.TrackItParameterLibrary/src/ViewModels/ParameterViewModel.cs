/*
 * Drives the measurement-parameter editor. It wraps an IParameterModelDataService, exposes the
 * service's parameters and units for binding, and turns user actions into service calls or
 * messenger requests. The constructor starts a BackgroundWorker that calls LoadDatabase off the UI
 * thread. When the load finishes, its completion handler fills TrackItParameters through
 * Initialize and announces DatabaseLoaded. Dialogs, help and errors are never shown directly: each
 * is sent as a request with the ParametersView token, and the answers to message-box and window
 * requests are read back from the request. ValidationErrors, fed by the ValidationError handler,
 * gates Accept, CreateNew and every Reset command through HasError.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;

using log4net;
using MIMENIX.Components.Wpf;
using MIMENIX.Components.Wpf.Controls;
using MIMENIX.Components.Wpf.Messenger;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Views;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using Attributes = MIMENIX.Tools.ExportToDatabase.TrackitDataModel.Attributes;
using Configuration = MIMENIX.Tools.ExportToDatabase.Converter.Interface.Configuration;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
    public class ParameterViewModel : ViewModelBase, IDisposable
    {
        protected static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Runs the one-time database load started in the constructor; nothing else in this class
        /// starts it again.
        /// </summary>
        private BackgroundWorker m_oBackgroundWorkerLoadDatabase;
        private bool m_bShowProperties;
        /// <summary>
        /// Set by SaveChanges when SaveAllChanges throws, and read by OnAcceptAction to decide
        /// whether ApplicationClosing is sent.
        /// </summary>
        private bool m_bSaveFailed;

        public ParameterViewModel(IParameterModelDataService p_oDataService) {
            ParameterModelDataService = p_oDataService;
            // Any change reported by the service is forwarded as change notifications for
            // TrackItParameters and TrackItUnits; Dispose(true) removes this handler.
            ParameterModelDataService.PropertyChanged += ParameterModelDataServicePropertyChanged;
            // BusyState is a static event source, so this subscription keeps the view model
            // reachable until Dispose(true) unsubscribes it.
            BusyState.BusyStateChanged += BusyState_BusyStateChanged;

            ValidationErrors = 0;
            // Accept and CreateNew can execute only while no TextBox validation error is counted;
            // the MvvmLight WPF RelayCommand re-queries these predicates through the
            // CommandManager.
            AcceptCommand = new RelayCommand(OnAcceptAction, () => (HasError == false));
            CancelCommand = new RelayCommand(OnCancelAction);
            // Each reset command passes its own TrackItApplication value to OnResetAction and
            // shares the CanReset predicate, which applies the same HasError rule.
            ResetBeamAdjustCommand = new RelayCommand(() => OnResetAction(TrackItApplication.BeamAdjust), CanReset);
            ResetBeamDoseCommand = new RelayCommand(() => OnResetAction(TrackItApplication.BeamDose), CanReset);
            ResetBeamScanCommand = new RelayCommand(() => OnResetAction(TrackItApplication.BeamScan), CanReset);
            ResetEpidSoftCommand = new RelayCommand(() => OnResetAction(TrackItApplication.EpidSoft), CanReset);
            ResetIsoCheckEpidCommand = new RelayCommand(() => OnResetAction(TrackItApplication.IsoCheckepid), CanReset);
            ResetMultiCheckCommand = new RelayCommand(() => OnResetAction(TrackItApplication.MultiCheck), CanReset);
            ResetNomexCommand = new RelayCommand(() => OnResetAction(TrackItApplication.Nomex), CanReset);
            ResetPqaSoftCommand = new RelayCommand(() => OnResetAction(TrackItApplication.PQASoft), CanReset);
            ResetQuickCheckCommand = new RelayCommand(() => OnResetAction(TrackItApplication.QuickCheck), CanReset);
            ResetVeriSoftCommand = new RelayCommand(() => OnResetAction(TrackItApplication.VeriSoft), CanReset);
            CreateNewCommand = new RelayCommand(OnCreateNewAction, () => (HasError == false));
            HelpCommand = new RelayCommand(OnHelpAction);
            // Receives the selected TrackItParameterViewModel as the command parameter; this is
            // null when nothing is selected.
            DeleteCommand = new RelayCommand<TrackItParameterViewModel>(OnDeleteAction);
            EditUnitsCommand = new RelayCommand(OnEditUnitsAction);
            DisplayName = "Edit measurement parameters";
            
            m_oBackgroundWorkerLoadDatabase = new BackgroundWorker();
            m_oBackgroundWorkerLoadDatabase.WorkerReportsProgress = true;
            m_oBackgroundWorkerLoadDatabase.WorkerSupportsCancellation = true;
            m_oBackgroundWorkerLoadDatabase.DoWork += LoadDatabase_DoWork;
            m_oBackgroundWorkerLoadDatabase.RunWorkerCompleted += LoadDatabase_RunWorkerCompleted;
            // DoWork runs on a thread-pool thread; LoadDatabase_RunWorkerCompleted then calls
            // Initialize, which appends to the collection created below.
            m_oBackgroundWorkerLoadDatabase.RunWorkerAsync();

            TrackItParameters = new ObservableCollection<TrackItParameterViewModel>();
        }

        #region IsBusy

        private void BusyState_BusyStateChanged(object p_oSender, ValueChangedEventArgs<bool> p_oEventArgs) {
            msro_oLogger.Debug("BusyState_BusyStateChanged");
            // Re-raises the static BusyState change as an IsBusy change, so bindings read the new
            // BusyState.IsBusy value.
            RaisePropertyChanged(() => IsBusy);
        }

        public bool IsBusy => BusyState.IsBusy;

        #endregion

        #region TrackItParameters

        public ObservableCollection<TrackItParameterViewModel> TrackItParameters { get; set; }

        #endregion

        #region TrackItUnits
        /// <summary>
        /// Casts to the concrete Models.ParameterModelDataService, so any other
        /// IParameterModelDataService implementation throws InvalidCastException here; Initialize
        /// and OnDeleteAction use the same cast.
        /// </summary>
        public virtual ObservableCollection<TrackItUnit> TrackItUnits => ((Models.ParameterModelDataService)ParameterModelDataService).TrackitUnits;
        #endregion

        #region DeleteCommand
        public RelayCommand<TrackItParameterViewModel> DeleteCommand { get; }
        #endregion

        #region EditUnitsCommand
        public RelayCommand EditUnitsCommand { get; }
        #endregion

        #region AcceptCommand
        public RelayCommand AcceptCommand { get; }
        #endregion

        #region CancelCommand
        public RelayCommand CancelCommand { get; }
        #endregion

        #region Config
        public Configuration Config { get; set; }
        #endregion

        #region CreateNewCommand
        public RelayCommand CreateNewCommand { get; }
        #endregion

        #region HelpCommand
        public RelayCommand HelpCommand { get; }
        #endregion

        #region ResetBeamAdjustCommand
        public RelayCommand ResetBeamAdjustCommand { get; }
        #endregion

        #region ResetBeamDoseCommand
        public RelayCommand ResetBeamDoseCommand { get; }
        #endregion

        #region ResetBeamScanCommand
        public RelayCommand ResetBeamScanCommand { get; }
        #endregion

        #region ResetEpidSoftCommand
        public RelayCommand ResetEpidSoftCommand { get; }
        #endregion

        #region ResetIsoCheckEpidCommand
        public RelayCommand ResetIsoCheckEpidCommand { get; }
        #endregion

        #region ResetMultiCheckCommand
        public RelayCommand ResetMultiCheckCommand { get; }
        #endregion

        #region ResetQuickCheckCommand
        public RelayCommand ResetQuickCheckCommand { get; }
        #endregion

        #region ResetNomexCommand
        public RelayCommand ResetNomexCommand { get; }
        #endregion

        #region ResetPqaSoftCommand
        public RelayCommand ResetPqaSoftCommand { get; }
        #endregion

        #region ResetVeriSoftCommand
        public RelayCommand ResetVeriSoftCommand { get; }
        #endregion

        #region HasError
        /// <summary>
        /// Example: two TextBoxes report Added and then one reports Removed; ValidationErrors goes
        /// 1, 2, 1, and HasError stays true until the count is back at 0.
        /// </summary>
        public bool HasError => (ValidationErrors > 0);
        #endregion

        #region DisplayName
        public string DisplayName { get; set; }
        #endregion

        #region LanguageList
        public ObservableCollection<CultureInfo> LanguageList => WPFLocalizeExtension.Engine.LocalizeDictionary.Instance.MergedAvailableCultures;
        #endregion

        #region ShowProperties
        // ShowProperties is used to hide the properties part when editing a measurement parameter.
        public virtual bool ShowProperties {
            get {
                return m_bShowProperties;
            }
            set {
                m_bShowProperties = value;
                RaisePropertyChanged("ShowProperties");
            }
        }
        #endregion

        #region HasChanges => IsDatabaseAvailable && ParameterModelDataService.HasChanges;
        /// <summary>
        /// While the database is unavailable, the result is false and the service's HasChanges is
        /// not consulted.
        /// </summary>
        public virtual bool HasChanges => IsDatabaseAvailable && ParameterModelDataService.HasChanges;
        #endregion

        #region Properties

        protected bool IsDisposed { get; set; }

        protected IParameterModelDataService ParameterModelDataService { get; set; }

        protected virtual bool IsDatabaseAvailable => ParameterModelDataService.IsDatabaseAvailable;

        /// <summary>
        /// Counts added minus removed TextBox validation errors; after the constructor sets it to
        /// zero, only ValidationError changes it.
        /// </summary>
        private int ValidationErrors { get; set; }

        #endregion

        #region Methods

        protected virtual void OnCancelAction() {
            // Only the Cancel notification is sent; nothing is saved or reverted here.
            Messenger.Default.Send(eNotificationMessage.Cancel, "ParametersView");
        }

        protected virtual void Dispose(bool p_bDisposing) {
            // IsDisposed is set on every call, so only the first call does any work.
            if (!IsDisposed) {
                if (p_bDisposing) {
                    BusyState.BusyStateChanged -= BusyState_BusyStateChanged;
                    ParameterModelDataService.PropertyChanged -= ParameterModelDataServicePropertyChanged;
                    // The service is disposed together with the view model, which therefore owns
                    // the instance passed to the constructor.
                    ParameterModelDataService.Dispose();
                }
            }
            IsDisposed = true;
        }

        protected virtual void Initialize() {
            // Wraps each loaded model parameter in its own TrackItParameterViewModel; it appends
            // without clearing, so it expects to run once, after the load.
            foreach (TrackItParameter parameter in ((Models.ParameterModelDataService)ParameterModelDataService).TrackitParameters) {
                TrackItParameters.Add(new TrackItParameterViewModel(parameter));
            }
        }

        protected virtual void OnCreateNewAction() {
            try {
                // AddParameterNew creates an entry labelled with the localized new-entry text; the
                // result is dynamic, so the TrackItParameterViewModel constructor overload is
                // chosen at run time.
                dynamic oNewTrackItParameter = ParameterModelDataService.AddParameterNew(Resources.CBOX_ITEM_NewEntry);
                TrackItParameters.Add(new TrackItParameterViewModel(oNewTrackItParameter));
            } catch (Exception oException) {
                // Failures are shown in the error window instead of leaving the command.
                SendErrorRequest(oException);
            }
        }

        protected virtual void OnResetAction(TrackItApplication p_eApplication) {
            try {
                MessageBoxRequest oRequest = new MessageBoxRequest
                                             {
                                                 Caption = string.Empty,
                                                 Text = string.Format(Resources.MSGBOX_TEXT_Reset, TrackitDataModel.Attributes.GetAttributeOfEnumValue<System.ComponentModel.DataAnnotations.DisplayAttribute>(p_eApplication).GetName()),
                                                 Icon = MessageBoxImage.Warning,
                                                 Button = MessageBoxButton.YesNo
                                             };
                // Messenger.Default.Send delivers synchronously, so the recipient has shown the
                // message box and stored the answer in oRequest.Result before the next line reads
                // it.
                Messenger.Default.Send(oRequest, "ParametersView");
                MessageBoxResult oResult = oRequest.Result;
                if (oResult == MessageBoxResult.Yes) {
                    // Only an explicit Yes resets that application's parameters to their defaults.
                    ParameterModelDataService.ResetDefaults(p_eApplication);
                }
            } catch (Exception oException) {
                SendErrorRequest(oException);
            }
        }

        private void OnDeleteAction(TrackItParameterViewModel p_oTrackItParameter) {
            // A null parameter means nothing is selected; it is only logged.
            if (p_oTrackItParameter == null) {
                msro_oLogger.Debug("No measurement parameter selected for copying.");
                return;
            }
            try {
                // If it's an template parameter, we can't delete it because EF will throw an exception.
                // See also ParameterModelDataService.DeleteParameter()
                if (p_oTrackItParameter.OriginalParameter.IsTemplate) return;
                // The entry is removed from the bound list first and then deleted through the
                // concrete service.
                TrackItParameters.Remove(p_oTrackItParameter);
                ((Models.ParameterModelDataService)ParameterModelDataService).DeleteParameter(p_oTrackItParameter.OriginalParameter);
            } catch (Exception oException) {
                SendErrorRequest(oException);
            }
        }

        private void OnEditUnitsAction() {
            // The value an accepted unit editor reports; the Result check below compares against
            // it.
            const bool bAccepted = true;
            try {
                // The unit editor receives this view model's service and Config, so its edits go
                // through the same service instance.
                WindowRequest oRequest = new WindowRequest(new UnitEditor(ParameterModelDataService, Config)
                {
                    WindowStartupLocation = WindowStartupLocation.CenterOwner,
                    WindowState = WindowState.Normal
                });
                Messenger.Default.Send(oRequest, "ParametersView");
                // Result is a nullable bool: null or false both undo the unit edits, and only true
                // keeps them.
                if (oRequest.Result == null || !oRequest.Result.GetValueOrDefault().Equals(bAccepted)) {
                    UndoUnitChanges();
                }
            } catch (Exception oException) {
                SendErrorRequest(oException);
            }
        }

        protected virtual void ParameterModelDataServicePropertyChanged(object p_oSender, System.ComponentModel.PropertyChangedEventArgs p_oEventArgs) {
            // Both properties are raised for every service property change, whatever its name, so
            // the parameter list and the unit list refresh together.
            RaisePropertyChanged(() => TrackItParameters);
            RaisePropertyChanged(() => TrackItUnits);
        }

        private void UndoUnitChanges() {
            // ReloadUnits is called only when the service reports pending changes; otherwise
            // nothing happens.
            if (ParameterModelDataService.HasChanges) {
                ParameterModelDataService.ReloadUnits();
            }
        }
        
        public void Dispose() {
            msro_oLogger.Debug("Dispose called programmatically.");
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        #region Error handling
        [ExcludeFromCodeCoverage]
        public virtual void ValidationError(object p_oSender, ValidationErrorEventArgs p_oEventArgs) {
            // Only errors raised by TextBox controls are counted; validation errors from other
            // controls never affect HasError.
            if (p_oEventArgs.OriginalSource is TextBox) {
                switch (p_oEventArgs.Action) {
                    case ValidationErrorEventAction.Added: ValidationErrors++;
                        break;
                    // Any action other than Added, which can only be Removed, lowers the count.
                    default: ValidationErrors--;
                        break;
                }
            }
        }

        protected virtual void SendErrorRequest(Exception p_oException) {
            // States that callers pass the caught exception; the assertion is checked only in
            // debug builds.
            Debug.Assert(p_oException != null);
            // The exception's message and stack trace are copied into the window, which the
            // ParametersView recipient shows.
            WindowRequest oRequest = new WindowRequest(new ExceptionMessageBox(p_oException)
                                                       {
                                                           Image = System.Windows.MessageBoxImage.Error,
                                                           Message = p_oException.Message,
                                                           StackTrace = p_oException.StackTrace
                                                       });
            Messenger.Default.Send(oRequest, "ParametersView");
        }

        protected virtual bool CanReset() {
            return (HasError == false);
        }

        #endregion

        #region Database loading

        /// <summary>
        /// BackgroundWorker catches exceptions thrown by LoadDatabase and hands them to the
        /// completion handler as Error; a null service makes this a no-op.
        /// </summary>
        private void LoadDatabase_DoWork(object p_oSender, DoWorkEventArgs p_oEventArgs) { ParameterModelDataService?.LoadDatabase(); }

        private void LoadDatabase_RunWorkerCompleted(object p_oSender, RunWorkerCompletedEventArgs p_oEventArgs) {
            // On failure the view is notified first and then shown the error, but Initialize and
            // DatabaseLoaded still follow, so the list is built from whatever the service holds.
            if (p_oEventArgs.Error != null) {
                Messenger.Default.Send(eNotificationMessage.DatabaseLoadError, "ParametersView");
                SendErrorRequest(p_oEventArgs.Error);
            }

            Initialize();
            Messenger.Default.Send(eNotificationMessage.DatabaseLoaded, "ParametersView");
        }

        #endregion

        #region OnAcceptAction

        protected virtual void OnAcceptAction() {
            // Saving is skipped entirely while any validation error is counted.
            if (HasError == false) {
                // SaveChanges reports its own failures; the closing notification is only sent
                // when saving succeeded.
                SaveChanges();
                if (!m_bSaveFailed) {
                    Messenger.Default.Send(eNotificationMessage.ApplicationClosing, "ParametersView");
                }
            }
        }

        #endregion

        #region OnHelpAction
        protected virtual void OnHelpAction() {
            // The help file is looked up in the folder of the running executable, not the working
            // directory.
            FileInfo oFileInfo = new FileInfo(Process.GetCurrentProcess().MainModule.FileName);
            string strPath = oFileInfo.DirectoryName;
            // Config must be assigned before this runs; for example, Language "de" gives "Track-it
            // Import Configuration.de.chm".
            string fileName = $"Track-it Import Configuration.{Config.Language}.chm";
            HelpRequest oRequest = new HelpRequest(Path.Combine(strPath, fileName));
            Messenger.Default.Send(oRequest, "ParametersView");
        }
        #endregion

        #region Save Changes
        protected virtual void SaveChanges() {
            // Cleared first, so an earlier failed save does not stop a later successful Accept
            // from closing.
            m_bSaveFailed = false;
            try {
                msro_oLogger.Debug("Saving changes to database...");
                ParameterModelDataService.SaveAllChanges();
                msro_oLogger.Debug("Changes saved to database.");
                // Sent without the ParametersView token, so it reaches only recipients registered
                // for eNotificationMessage without a token.
                Messenger.Default.Send(eNotificationMessage.ChangesSaved);
            } catch (Exception oException) {
                m_bSaveFailed = true;
                SendErrorRequest(oException);
            }
        }
        #endregion
    }
}
