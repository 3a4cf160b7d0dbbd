/*
 * Drives the TrackIt import configuration window. It exposes the shared model's host and port,
 * turns menu commands into messenger notifications, and decides whether the window may close.
 * Every request goes through the default MVVM Light Messenger with the token "ConfigurationView",
 * and results such as the validation flags or the chosen button are read from the request object
 * right after Send returns. Binding errors are counted into ValidationErrors, which gates
 * HasChanges, while ForceValidationRequest asks the view to recheck host and port before saving or
 * exiting. A nullable flag records whether the options dialog altered the export configuration.
 */
namespace MIMENIX.Tools.ExportToDatabase.TrackItImportConfiguration.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Components.Wpf.Controls;
    using Components.Wpf.Messenger;
    using Converter.Interface;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.CommandWpf;
    using GalaSoft.MvvmLight.Messaging;
    using log4net;
    using Models;
    using Properties;
    using Views;
    using WPFLocalizeExtension.Engine;

    public class MainViewModel : ViewModelBase
    {
        /// <summary> logger for log4net. </summary>
        protected static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public MainViewModel(TrackItImportConfigurationModel p_oTrackItImportConfigurationModel)
        {
            // Starting at zero means HasChanges reflects only the model until the view reports
            // binding errors through ValidationError.
            ValidationErrors = 0;
            OptionsCommand = new RelayCommand(OnShowOptionsAction);
            ExitCommand = new RelayCommand(OnExitAction);
            ChangeLanguage = new RelayCommand<CultureInfo>(OnChangeLanguage);
            HelpCommand = new RelayCommand(OnHelp);
            MIMENIXCommand = new RelayCommand(OnMIMENIX);
            InfoCommand = new RelayCommand(OnInfo);
            SaveCommand = new RelayCommand(OnSaveAction);
            ResetUserCredentialsCommand = new RelayCommand(OnResetAction);
            this.m_oModel = p_oTrackItImportConfigurationModel;
        }

        [ExcludeFromCodeCoverage]
        public void ValidationError(object p_oSender, ValidationErrorEventArgs p_oEventArgs)
        {
            if (p_oEventArgs.Action == ValidationErrorEventAction.Added)
            {
                ValidationErrors++;
            }
            else
            {
                ValidationErrors--;
            }
        }

        public ICommand OptionsCommand
        {
            get;
        }

        public ICommand ExitCommand
        {
            get;
        }

        public ICommand ChangeLanguage
        {
            get;
        }

        public ICommand HelpCommand
        {
            get;
        }

        public ICommand MIMENIXCommand
        {
            get;
        }

        public ICommand InfoCommand
        {
            get;
        }

        public ICommand SaveCommand
        {
            get;
        }

        public ICommand ResetUserCredentialsCommand
        {
            get;
        }

        /// <summary>
        /// Built again on each get from the localization engine's merged cultures, with the
        /// invariant culture taken out so it is not offered as a language.
        /// </summary>
        public ObservableCollection<CultureInfo> LanguageList
        {
            get
            {
                ObservableCollection<CultureInfo> loLanguageLocalizationBindingList = LocalizeDictionary.Instance.MergedAvailableCultures;
                loLanguageLocalizationBindingList.Remove(CultureInfo.InvariantCulture);
                return loLanguageLocalizationBindingList;
            }
        }

        /// <summary>
        /// True only when the model reports edits and no binding error is pending. With
        /// ValidationErrors at 1, unsaved edits still read as false, so the exit prompt depends on
        /// the options flag alone.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                return ExportServiceModel.HasChanges && ValidationErrors == 0;
            }
        }

        public string TrackItHost
        {
            get
            {
                return ExportServiceModel.TrackItIPAdress;
            }

            set
            {
                ExportServiceModel.TrackItIPAdress = value;
            }
        }

        public int? TrackItPort
        {
            get
            {
                return ExportServiceModel.TrackItPort;
            }

            set
            {
                ExportServiceModel.TrackItPort = value;
            }
        }

        /// <summary>
        /// This is the same instance the constructor received; TrackItHost and TrackItPort read and
        /// write it directly without raising change notifications here.
        /// </summary>
        public TrackItImportConfigurationModel ExportServiceModel
        {
            get
            {
                return this.m_oModel;
            }
        }

        /// <summary>
        /// counter for ValidationErrors
        /// </summary>
        public int ValidationErrors
        {
            get; set;
        }

        /// <summary>
        /// This only sends the close notification; it does not validate or prompt about unsaved
        /// changes.
        /// </summary>
        public void OnExitAction()
        {
            // tell the application we are closing.
            Messenger.Default.Send(eNotificationMessage.CloseApplication, "ConfigurationView");
        }

        /// <summary>
        /// Checks if the application can exit.
        /// </summary>
        public bool CheckForExit()
        {
            // Recipients fill in Host and Port during Send, because the default Messenger delivers
            // synchronously. When both are true, the method goes straight to the ordinary
            // unsaved-changes prompt.
            ForceValidationRequest loForceValidationRequest = new ForceValidationRequest();
            Messenger.Default.Send(loForceValidationRequest, "ConfigurationView");

            if (loForceValidationRequest.Host && loForceValidationRequest.Port)
            {
                return this.CheckForExitWithoutForceValidation();
            }

            // a validation error occurred so we have to warn the user to let him decide whether he wants to save his changes
            MessageBoxRequest loMessageBoxRequest = new MessageBoxRequest
            {
                Button = MessageBoxButton.YesNo,
                Icon = MessageBoxImage.Exclamation
            };

            // The warning lists only the failing fields. If only the host fails, the text is
            // HostNotValid, a line break, then QuitAnyWay. If only the port fails, it is
            // PortNotValid, a line break, then QuitAnyWay. If both fail, it is HostNotValid, a
            // line break, PortNotValid, a line break, then QuitAnyWay.
            string lsMessageText = string.Empty;

            if (!loForceValidationRequest.Host)
            {
                lsMessageText += Resources.MSGBOX_TEXT_HostNotValid;

                if (loForceValidationRequest.Port)
                {
                    lsMessageText += "\r\n";
                }
            }

            if (!loForceValidationRequest.Port)
            {
                if (!loForceValidationRequest.Host)
                {
                    lsMessageText += "\r\n";
                }

                lsMessageText += Resources.MSGBOX_TEXT_PortNotValid;
                lsMessageText += "\r\n";
            }

            lsMessageText += Resources.MSGBOX_QuitAnyWay;

            loMessageBoxRequest.Text = lsMessageText;

            Messenger.Default.Send(loMessageBoxRequest, "ConfigurationView");

            // A true result means the window stays open, which matches
            // CheckForExitWithoutForceValidation. Yes (quit anyway) returns false, so the window
            // closes without saving. No, Cancel, None and OK return true, and any other value
            // returns false.
            switch (loMessageBoxRequest.Result)
            {
                case MessageBoxResult.Yes:
                    return false;

                case MessageBoxResult.No:
                case MessageBoxResult.Cancel:
                case MessageBoxResult.None:
                case MessageBoxResult.OK:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Checks if the application can exit.
        /// </summary>
        public bool CheckForExitWithoutForceValidation()
        {
            // If there has been a change, ask if they want to save it or not.
            if (HasChanges ||
                this.m_bOptionsChanged != null && this.m_bOptionsChanged.Value)
            {
                // Reached when the model has edits with no pending binding errors, or when the
                // options dialog changed the configuration. A null flag, meaning the options were
                // never opened or saved, counts as unchanged.
                MessageBoxRequest loMessageBoxRequest = new MessageBoxRequest
                {
                    Button = MessageBoxButton.YesNoCancel,
                    Icon = MessageBoxImage.Question,
                    DefaultResult = MessageBoxResult.Cancel,
                    Text = Resources.MSGBOX_TEXT_SaveDialog,
                    Caption = string.Empty
                };

                Messenger.Default.Send(loMessageBoxRequest, "ConfigurationView");

                // Yes saves the settings and No discards them; both close the window. Cancel keeps it
                // open.
                switch (loMessageBoxRequest.Result)
                {
                    // SaveSettings re-runs the forced validation and may only show a not-saved
                    // warning; the window still closes after either outcome.
                    case MessageBoxResult.Yes:
                        SaveSettings();
                        break;

                    case MessageBoxResult.No:
                        break;

                    case MessageBoxResult.Cancel:
                    case MessageBoxResult.None:
                        return true;

                    default:
                        return false;
                }
            }

            // Reached when nothing changed, or after Yes or No; false lets the window close.
            return false;
        }

        /// <summary>
        /// Writes the model only when both forced checks pass. Otherwise it shows a warning and
        /// leaves the model unsaved, and the caller gets no return value saying which of the two
        /// happened.
        /// </summary>
        public void SaveSettings()
        {
            ForceValidationRequest loForceValidationRequest = new ForceValidationRequest();
            Messenger.Default.Send(loForceValidationRequest, "ConfigurationView");

            if (loForceValidationRequest.Host && loForceValidationRequest.Port)
            {
                ExportServiceModel.SaveSettings();
                return;
            }

            // a validation error occurred so we have to warn the user
            MessageBoxRequest loMessageBoxRequest = new MessageBoxRequest
            {
                Button = MessageBoxButton.OK,
                Icon = MessageBoxImage.Exclamation
            };

            // Unlike the exit warning, no line break follows the port text. If only the port
            // fails, the text is PortNotValid followed directly by SettingsNotSaved. If only the
            // host fails, it is HostNotValid, a line break, then SettingsNotSaved.
            string lsMessageText = string.Empty;

            if (!loForceValidationRequest.Host)
            {
                lsMessageText += Resources.MSGBOX_TEXT_HostNotValid;

                if (loForceValidationRequest.Port)
                {
                    lsMessageText += "\r\n";
                }
            }

            if (!loForceValidationRequest.Port)
            {
                if (!loForceValidationRequest.Host)
                {
                    lsMessageText += "\r\n";
                }

                lsMessageText += Resources.MSGBOX_TEXT_PortNotValid;
            }

            lsMessageText += Resources.MSGBOX_TEXT_SettingsNotSaved;

            loMessageBoxRequest.Text = lsMessageText;

            Messenger.Default.Send(loMessageBoxRequest, "ConfigurationView");
        }

        /// <summary>
        /// Packs the exception's message and stack trace into an ExceptionMessageBox with the Hand
        /// icon and hands it to the view for display.
        /// </summary>
        private static void SendErrorRequest(Exception p_oException)
        {
            ExceptionMessageBox loException = new ExceptionMessageBox(p_oException)
            {
                Image = MessageBoxImage.Hand,
                Message = p_oException.Message,
                StackTrace = p_oException.StackTrace
            };
            Messenger.Default.Send(loException, "ConfigurationView");
        }

        private static void OnMIMENIX()
        {
            Messenger.Default.Send(eNotificationMessage.ShowMimenixOnTheWeb, "ConfigurationView");
        }

        private static void OnInfo()
        {
            Messenger.Default.Send(eNotificationMessage.ShowInfo, "ConfigurationView");
        }

        private void OnSaveAction()
        {
            // at first we want to force validation in the individual views so that a validation error may be seen, too
            ForceValidationRequest loForceValidationRequest = new ForceValidationRequest();
            Messenger.Default.Send(loForceValidationRequest, "ConfigurationView");

            SaveSettings();

            // The options flag is cleared whether or not SaveSettings actually wrote the model.
            this.m_bOptionsChanged = false;
        }

        private void OnShowOptionsAction()
        {
            // The flag is cleared first, so an exception below leaves it false rather than holding
            // a value from an earlier dialog.
            this.m_bOptionsChanged = false;
            msro_oLogger.Debug("Opening options dialog...");

            try
            {
                // The snapshot is taken before the dialog opens. Because Send runs recipients
                // synchronously, the Equals check afterwards sees every change made to the
                // configuration before Send returned. If Copy or Equals throws, the flag stays
                // false and the error is displayed instead.
                Converter.Interface.Configuration loConfigCopy = m_oModel.ExportConfiguration.Copy();

                Messenger.Default.Send(eNotificationMessage.ShowOptions, "ConfigurationView");

                this.m_bOptionsChanged = !m_oModel.ExportConfiguration.Equals(loConfigCopy);
            }
            catch (Exception loException)
            {
                SendErrorRequest(loException);
            }
        }

        /// <summary>
        /// Starts ExportService.exe from this assembly's folder with the /r argument, but only when
        /// no process of that name is running. Otherwise it just tells the user the service is
        /// running. Any exception is shown through SendErrorRequest.
        /// </summary>
        private void OnResetAction()
        {
            Process loExportServiceProcess = null;
            try
            {
                // CodeBase is a file URI, and LocalPath turns it into a file system path. An empty
                // or blank path ends the reset without any message.
                Uri loUri = new Uri(Assembly.GetExecutingAssembly().CodeBase);
                string lsPath = loUri.LocalPath;

                if (string.IsNullOrWhiteSpace(lsPath))
                {
                    return;
                }

                FileInfo loAssemblyInfo = new FileInfo(lsPath);

                if (!SingleInstanceHelper.IsProcessRunning("ExportService"))
                {
                    loExportServiceProcess = new Process
                    {
                        StartInfo =
                        {
                            UseShellExecute = true,
                            FileName = Path.Combine(loAssemblyInfo.DirectoryName, "ExportService.exe"),
                            CreateNoWindow = true,
                            Arguments = "/r"
                        }
                    };

                    loExportServiceProcess.Start();

                    bool lbProcessExit = false;

                    for (int liCounter = 6; !lbProcessExit && liCounter <= 6; liCounter++)
                    {
                        lbProcessExit = loExportServiceProcess.WaitForExit(1000);
                    }

                    // This confirmation follows the wait and does not look at the process exit
                    // code.
                    MessageBoxRequest loMessageBoxRequest = new MessageBoxRequest
                    {
                        Button = MessageBoxButton.OK,
                        Icon = MessageBoxImage.Asterisk,
                        DefaultResult = MessageBoxResult.OK,
                        Text = Resources.MSGBOX_TEXT_ResetSuccessful,
                        Caption = string.Empty
                    };

                    Messenger.Default.Send(loMessageBoxRequest, "ConfigurationView");
                }
                else
                {
                    MessageBoxRequest loMessageBoxRequest = new MessageBoxRequest
                    {
                        Button = MessageBoxButton.OK,
                        Icon = MessageBoxImage.Asterisk,
                        DefaultResult = MessageBoxResult.OK,
                        Text = Resources.MSGBOX_TEXT_ResetExportRunning,
                        Caption = string.Empty
                    };

                    Messenger.Default.Send(loMessageBoxRequest, "ConfigurationView");
                }
            }
            catch (Exception loException)
            {
                SendErrorRequest(loException);
            }
            finally
            {
                // Disposes the Process only when one was created. The running-service branch and
                // the early return leave it null.
                loExportServiceProcess?.Dispose();
            }
        }

        private void OnChangeLanguage(CultureInfo p_oParameter)
        {
            // Stores the two-letter code in the configuration, for example "de" for the de-DE
            // culture, and then forwards the CultureInfo itself to the view. A null parameter
            // throws here, before anything is sent.
            m_oModel.ExportConfiguration.Language = p_oParameter.TwoLetterISOLanguageName;

            Messenger.Default.Send(p_oParameter, "ConfigurationView");
        }

        private void OnHelp()
        {
            Messenger.Default.Send(eNotificationMessage.ShowHelp, "ConfigurationView");
        }

        /// <summary>
        /// readonly access model
        /// </summary>
        private readonly TrackItImportConfigurationModel m_oModel;

        /// <summary>
        /// Null until the options dialog or a save sets it; the exit check treats null like false.
        /// </summary>
        private bool? m_bOptionsChanged;
    }
}
