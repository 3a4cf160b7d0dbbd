/*
 * Backs the exporter window. It holds the export parameters, restores the last input file and
 * server from user settings, and runs an export when the window loads or the export command fires.
 * Input, server address and port are stored directly on the shared InputParameters object, so what
 * the view edits is what ExportLogic receives. Busy state, status, progress and the application
 * exit code are updated around each export. An access-denied failure opens a credentials dialog
 * and then retries. On closing, the input history and the current server are written back to
 * settings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Win32;

using MIMENIX.Applications.TrackIt.Exporter.Properties;
using MIMENIX.Components.Wpf;
using MIMENIX.Components.Wpf.Messenger;

using MIMENIX.Tools.ExportToDatabase.Converter.Interface;

namespace MIMENIX.Applications.TrackIt.Exporter
{
    #region public sealed class MainViewModel : ViewModelBase, IDisposable

    public sealed class MainViewModel : ViewModelBase, IDisposable
    {
        #region private / protected

        // this number defines the number of items in the most-recently used collection
        private const int HISTORY_LENGTH = 10;

        // are source and target set externally (command-line or environment variables)
        private bool m_bIsInputSetExternally;
        private bool m_bIsOutputSetExternally;

        /// <summary>
        /// Set to Info when an export starts and to Success or Error when it ends.
        /// </summary>
        private Status m_eStatus;

        /// <summary>
        /// Backs ExportProgress; this class only sets it to 0 (at start or failure) or 100 (on
        /// success).
        /// </summary>
        private int m_iExportProgress;
        /// <summary>
        /// Owned by this view model: replacing it through Credentials disposes the previous
        /// instance, and Dispose releases the current one.
        /// </summary>
        private UserCredentials m_oCredentials;
        /// <summary>
        /// Parameter object handed to ExportLogic; Input, TrackItIpAddress and TrackItIpPort read
        /// and write its fields, so it must stay non-null while bound; Dispose sets it to null.
        /// </summary>
        private InputParameters m_oParameters = new InputParameters();

        /// <summary>
        /// Started from OnLoaded or the export command without being awaited, so every failure is
        /// handled inside and reported through Status, the exit code and a message box.
        /// </summary>
        private async void ExportAsync()
        {
            ExportProgress = 0;
            Status = Status.Info;
            // While the indicator is held IsBusy is true, so CheckCanExecute keeps a second export
            // from starting.
            using (BusyState.GetIndicator(Resources.BUSYSTATE_ProgressExport))
            {
                try
                {
                    bool bRetry;
                    // A completed export sets bRetry to true and leaves the loop; the loop runs
                    // again only after the user confirms new credentials (bRetry false).
                    do
                    {
                        try
                        {
                            await ExportLogic.ExecuteAsync(Parameters);
                            bRetry = true;
                        }
                        catch (ExporterException oException) when ((oException.ExitCodes & ExitCodes.FailureAccessDenied) == ExitCodes.FailureAccessDenied)
                        {
                            // ask for correct user credentials
                            var oModel = new DlgUserCredentialsModel(Parameters);
                            // oModel.Result is read right after Send, so the receiving view must
                            // show the dialog and set Result before Send returns.
                            Messenger.Default.Send<DlgUserCredentialsModel>(oModel);
                            if (oModel.Result != true)
                            {
                                // When the dialog is declined this leaves the loop; the outer
                                // handler below then sets Status to Error and the exit code to
                                // FailureAccessDenied.
                                throw new ExporterException(Resources.LOGERROR_ErrorUserAuthentication, ExitCodes.FailureAccessDenied);
                            }
                            bRetry = false;
                        }
                    } while (bRetry == false);
                    Status = Status.Success;
                    SetExitCode(ExitCodes.Success);
                    // Keeps the export command disabled until Input or Output changes (see
                    // PropertyObserver), so an unchanged input is not exported again.
                    IsResetNeeded = true;
                    ExportProgress = 100;
                }
                catch (ExporterException oException)
                {
                    Status = Status.Error;
                    SetExitCode(oException.ExitCodes);
                    ExportProgress = 0;
                    ShowExportExceptionMessage(oException);
                }
                catch (Exception oException)
                {
                    Status = Status.Error;
                    SetExitCode(ExitCodes.Failure);
                    ExportProgress = 0;
                    // Any other exception is logged and then shown with its bare message, with
                    // exit code Failure.
                    Logger.Instance.Exception(oException);
                    ShowErrorMessage("{0}", oException.Message);
                }
            }
            // The credentials were possible changed while trying to authenticate, i.e. they need to be reloaded...
            Credentials = UserCredentials.LoadFromSettings();
        }

        private bool CheckCanExecute()
        {
            // Every condition must hold. For example, one validation error, a blank Input or
            // address, a null port, a running export or a finished export not yet reset each keeps
            // the command disabled.
            if (ValidationErrors == 0 && !string.IsNullOrWhiteSpace(Input) && !string.IsNullOrWhiteSpace(TrackItIpAddress) && TrackItIpPort != null && IsBusy == false && IsResetNeeded == false)
            {
                return true;
            }

            return false;
        }

        #endregion

        #region event handler

        private static void ShowExportExceptionMessage(ExporterException p_oException)
        {
            string strMessage = p_oException.Message;

            // The exit codes are appended in parentheses after the message, formatted by the
            // enum's ToString.
            ShowErrorMessage("{0} ({1})", strMessage, p_oException.ExitCodes);
        }

        private void OnExportCommand()
        {
            ExportAsync();
        }

        /// <summary>
        /// Registered in the constructor on this object's own PropertyChanged. A change
        /// notification for Input or Output lifts the block set after a successful export.
        /// </summary>
        private void PropertyObserver(object p_oSender, PropertyChangedEventArgs p_oEventArguments)
        {
            if ((p_oEventArguments.PropertyName == "Input") || (p_oEventArguments.PropertyName == "Output"))
            {
                IsResetNeeded = false;
            }
        }

        #endregion
        #region helpers

        private static void ShowErrorMessage(string p_strMessage, params object[] p_oParameters)
        {
            // p_strMessage is a composite format string filled from p_oParameters; the box itself
            // is shown by whoever receives the request.
            Messenger.Default.Send(new MessageBoxRequest()
            {
                Caption = Resources.MSGBOX_CAPTION_Error,
                Text = string.Format(p_strMessage, p_oParameters),
                Icon = MessageBoxImage.Error,
                Button = MessageBoxButton.OK
            });
        }

        /// <summary>
        /// Whitespace values are ignored. An existing value moves to index 0 with the count
        /// unchanged. A new value in a full list of 10 drops the last entry, then goes in at index
        /// 0, leaving 10.
        /// </summary>
        private static void InsertOrMoveToTop(IList<string> p_oCollection, string p_strValue)
        {
            if (string.IsNullOrWhiteSpace(p_strValue))
            {
                return;
            }

            if (p_oCollection.Contains(p_strValue))
            {
                p_oCollection.Remove(p_strValue);
            }
            else if (p_oCollection.Count >= HISTORY_LENGTH)
            {
                p_oCollection.RemoveAt(p_oCollection.Count - 1);
            }

            p_oCollection.Insert(0, p_strValue);
        }

        private static void SetExitCode(ExitCodes p_iExitCode)
        {
            // Stores the code as an int under "ExitCode" in the application properties; nothing
            // happens when there is no current Application.
            Application oApplication = Application.Current;
            if (oApplication != null)
            {
                oApplication.Properties["ExitCode"] = (int)p_iExitCode;
            }
        }

        #endregion

        internal UserCredentials Credentials
        {
            get
            {
                return m_oCredentials;
            }
            set
            {
                // The old instance is disposed before the new one is stored, so assigning passes
                // ownership of value to this view model.
                m_oCredentials?.Dispose();

                Set(() => Credentials, ref m_oCredentials, value);
                // AreCredentialsAvailabe and UserName are computed from Credentials, so their
                // bindings are refreshed here.
                RaisePropertyChanged(() => AreCredentialsAvailabe);
                RaisePropertyChanged(() => UserName);
            }
        }

        /// <summary>
        /// Initializes a new instance of the MainViewModel class.
        /// </summary>
        public MainViewModel()
        {
            ValidationErrors = 0;

            // Two handlers run for each busy change: one refreshes the IsBusy binding, the other
            // broadcasts the old and new value through the Messenger.
            BusyState.BusyStateChanged += (s, a) => { RaisePropertyChanged(() => IsBusy); };
            BusyState.BusyStateChanged += (s, a) => { Messenger.Default.Send(new PropertyChangedMessage<bool>(this, a.OldValue, a.NewValue, nameof(IsBusy))); };
            BusyState.StatusMessageChanged += (s, a) => { RaisePropertyChanged(() => StatusMessage); };

            IsInputSetExternally = false;
            IsOutputSetExternally = false;
            IsResetNeeded = false;

            PropertyChanged += PropertyObserver;

            // A missing setting yields an empty history, so Input below becomes null.
            StringCollection hist = Properties.Settings.Default.InputFileHistory ?? new StringCollection();
            InputFileHistory = new ObservableCollection<string>(hist.Cast<string>());

            // The most recent entry, at index 0, becomes the preselected input.
            Input = InputFileHistory.FirstOrDefault();

            StringCollection uris = Properties.Settings.Default.ServerUriHistory ?? new StringCollection();
            if (uris.Count > 0)
            {
                Uri serverUri;
                if (!Uri.TryCreate(uris[0], UriKind.Absolute, out serverUri))
                {
                    TrackItIpAddress = null;
                    TrackItIpPort = null;
                }
                else
                {
                    TrackItIpAddress = serverUri.Host;
                    TrackItIpPort = serverUri.Port;
                }
            }
            else
            {
                TrackItIpAddress = null;
                TrackItIpPort = null;
            }

            // Assigned through the setter so that the availability properties are raised.
            Credentials = UserCredentials.LoadFromSettings();

            // Created last, once everything CheckCanExecute reads is initialised.
            ExportCommand = new RelayCommand(OnExportCommand, CheckCanExecute);
        }

        #region properties

        public ICommand ExportCommand { get; set; }

        /// <summary>
        /// Each access builds a new RelayCommand instance.
        /// </summary>
        public ICommand OpenFileCommand => new RelayCommand(OpenFile);

        public ICommand HelpCommand => new RelayCommand(ShowHelp);

        /// <summary>
        /// Can execute only while complete credentials are stored.
        /// </summary>
        public ICommand ResetCredentialsCommand => new RelayCommand(ResetCredentials, ()=>{ return AreCredentialsAvailabe; });

        public InputParameters Parameters
        {
            get
            {
                return m_oParameters;
            }

            // Replacing the object would lose a value the new parameters lack. The current input,
            // address and port are therefore captured first and copied back where the new object
            // has none.
            set
            {
                // handle values of IP address, port number and input file that may not be part of runtime parameters
                string strInput = Input;
                string strIpAddress = TrackItIpAddress;
                int? iIpPort = TrackItIpPort;

                m_oParameters = value;

                // For example, new parameters with a blank InputFile keep the previously selected
                // file; a non-blank one replaces it.
                if (string.IsNullOrWhiteSpace(Input))
                {
                    Input = strInput;
                }

                if (TrackItIpAddress == null)
                {
                    TrackItIpAddress = strIpAddress;
                }

                if (TrackItIpPort == null)
                {
                    TrackItIpPort = iIpPort;
                }

                RaisePropertyChanged(() => Input);
                RaisePropertyChanged(() => TrackItIpAddress);
                RaisePropertyChanged(() => TrackItIpPort);
            }
        }

        public string Input
        {
            get
            {
                // Reads through Parameters, so the shown value is the one ExportLogic receives.
                return Parameters.InputFile;
            }

            set
            {
                // An equal value returns early, so no notification is raised and PropertyObserver
                // does not clear IsResetNeeded.
                if (value == Parameters.InputFile)
                {
                    return;
                }

                Parameters.InputFile = value;

                RaisePropertyChanged(() => Input);
            }
        }

        public string TrackItIpAddress
        {
            get
            {
                return Parameters.ServerAddress;
            }

            set
            {
                if (value == Parameters.ServerAddress)
                {
                    return;
                }

                Parameters.ServerAddress = value;

                RaisePropertyChanged(() => TrackItIpAddress);
            }
        }

        public int? TrackItIpPort
        {
            get
            {
                return Parameters.ServerPort;
            }

            set
            {
                if (value == Parameters.ServerPort)
                {
                    return;
                }

                Parameters.ServerPort = value;

                RaisePropertyChanged(() => TrackItIpPort);
            }
        }

        public bool IsInputSetExternally
        {
            get
            {
                return m_bIsInputSetExternally;
            }

            set
            {
                Set(() => IsInputSetExternally, ref m_bIsInputSetExternally, value);
            }
        }

        public bool IsOutputSetExternally
        {
            get
            {
                return m_bIsOutputSetExternally;
            }

            set
            {
                Set(() => IsOutputSetExternally, ref m_bIsOutputSetExternally, value);
            }
        }

        public bool AreCredentialsAvailabe
        {
            get
            {
                // Requires Credentials to be non-null. A non-blank user name plus either an access
                // token or a password counts as available.
                bool hasAnyPassword = ((Credentials.AccessToken != null) || (Credentials.Password != null));
                return ((!string.IsNullOrWhiteSpace(Credentials.UserName)) && hasAnyPassword);
            }
        }

        /// <summary>
        /// Null when the stored credentials are incomplete, even if a user name is present.
        /// </summary>
        public string UserName => AreCredentialsAvailabe ? Credentials.UserName : null;

        /// <summary>
        /// IsBusy and StatusMessage read the shared BusyState; the constructor's handlers raise
        /// their change notifications.
        /// </summary>
        public bool IsBusy => BusyState.IsBusy;

        public string StatusMessage => BusyState.StatusMessage;

        public Status Status
        {
            get
            {
                return m_eStatus;
            }

            private set
            {
                Set(() => Status, ref m_eStatus, value);
            }
        }

        /// <summary>
        /// Gets the progress of export as value in range [0,...,100].
        /// </summary>
        public int ExportProgress
        {
            get
            {
                return m_iExportProgress;
            }

            private set
            {
                Set(() => ExportProgress, ref m_iExportProgress, value);
            }
        }

        /// <summary>
        /// Most recent entry first; reordered by InsertOrMoveToTop when settings are saved.
        /// </summary>
        public ObservableCollection<string> InputFileHistory { get; }

        // counts validation errors for convenience
        public int ValidationErrors { get; set; }

        /// <summary>
        /// True after a successful export; cleared by PropertyObserver and checked by
        /// CheckCanExecute.
        /// </summary>
        private bool IsResetNeeded { get; set; }

        #endregion

        public void Dispose()
        {
            // m_oParameters is nulled afterwards, so a second Dispose call does nothing.
            if (m_oParameters != null)
            {
                Credentials?.Dispose();
                m_oParameters?.Dispose();
                m_oParameters = null;
            }
        }

        public void OnLoaded(object p_oSender, RoutedEventArgs p_oEventArguments)
        {
            // if no validation errors, we start the export automatically
            if (ValidationErrors == 0)
            {
                ExportAsync();
            }
        }

        public void OnClosing(object p_oSender, CancelEventArgs p_oEventArguments)
        {
            // Persists the history and server each time the window closes, whether or not an
            // export ran.
            SaveSettings();
        }

        #region commands

        public void OpenFile()
        {
            // FileName preselects the current input in the dialog.
            OpenFileDialog oDlg = new OpenFileDialog()
            {
                FileName = Input,
                Filter = Resources.DIALOG_FileFilterXml
            };

            var oMessage = new CommonDialogRequest(oDlg);

            // The receiving view opens the dialog; Input changes only when it reports Result true.
            Messenger.Default.Send(oMessage);
            if (oMessage.Result == true)
            {
                Input = oDlg.FileName;
            }
        }

        public void ResetCredentials()
        {
            // Stored credentials are deleted first; reloading then yields an incomplete set, which
            // disables this command and clears UserName through the Credentials setter.
            Credentials.DeleteAndSaveCredentials();
            Credentials = UserCredentials.LoadFromSettings();
        }

        public void ShowHelp()
        {
            Messenger.Default.Send(new MessageBoxRequest()
            {
                Caption = Resources.MSGBOX_CAPTION_General,
                Text = Resources.MSGBOX_TEXT_CommandHelp,
                Icon = MessageBoxImage.Information,
                Button = MessageBoxButton.OK
            });
        }

        public void ValidationError(object p_oSender, ValidationErrorEventArgs p_oEventArgs)
        {
            // Added increments the counter; any other action (a removal) decrements it, so the
            // count is the number of currently failing bindings.
            if (p_oEventArgs.Action == ValidationErrorEventAction.Added)
            {
                ValidationErrors++;
            }
            else
            {
                ValidationErrors--;
            }
        }

        #endregion

        private void SaveSettings()
        {
            // Values are read before the history is changed, which does not touch Parameters.
            string strInput = Input;
            string strIpAddress = TrackItIpAddress;
            int? iIpPort = TrackItIpPort;

            InsertOrMoveToTop(InputFileHistory, strInput);

            StringCollection oList1 = new StringCollection();
            oList1.AddRange(InputFileHistory.ToArray());
            // StringCollection is the type the settings store, so the observable history is copied
            // into a new one.
            Properties.Settings.Default.InputFileHistory = oList1;

            // The server history holds only one entry, the current address with the HTTP scheme
            // and the port appended.
            Properties.Settings.Default.ServerUriHistory?.Clear();
            // For example, address "server" with port 8080 gives "server:8080" before the HTTP
            // scheme is added; a null port leaves a trailing colon.
            string strAddressWithPort = UriTools.CombineSchemeAndUri(RemoteProtocol.Http, $"{strIpAddress}:{iIpPort}");
            if (Properties.Settings.Default.ServerUriHistory == null)
            {
                Properties.Settings.Default.ServerUriHistory = new StringCollection();
            }

            Properties.Settings.Default.ServerUriHistory.Add(strAddressWithPort);

            // Writes all user settings at once, after both histories are updated.
            Properties.Settings.Default.Save();
        }
    }
    #endregion
}
