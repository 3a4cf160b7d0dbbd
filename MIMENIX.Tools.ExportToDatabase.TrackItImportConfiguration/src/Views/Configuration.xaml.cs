/*
 * Main window of the configuration tool, linked to the shared MainViewModel through messenger
 * registrations rather than direct calls. The constructor sets the WPF language and the
 * localization culture, then registers handlers for notification messages, dialog requests,
 * culture changes and validation requests, most of them under the "ConfigurationView" token.
 * ProcessApplicationCommands turns notification messages into window actions such as closing,
 * options, about box and help. Closing asks the view model whether to cancel. Only a close that
 * goes ahead removes the messenger registrations, cleans up the view models and sets the flag that
 * stops ValidationError from forwarding errors.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

using GalaSoft.MvvmLight.Messaging;

using CommonServiceLocator;

using MahApps.Metro.Controls;

using MIMENIX.Components.Wpf.Controls;
using MIMENIX.Components.Wpf.Messenger;
using MIMENIX.Tools.ExportToDatabase.TrackItImportConfiguration.ViewModels;
using WPFLocalizeExtension.Engine;

namespace MIMENIX.Tools.ExportToDatabase.TrackItImportConfiguration.Views
    {
    /// <summary>
    /// Interaction logic for Configuration.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class Configuration : MetroWindow
        {
        public Configuration()
            {
            // Cleared before InitializeComponent, because ValidationError forwards errors only
            // while this flag is false.
            m_bIsClosing = false;

            // Set required language before initialize
            Language = XmlLanguage.GetLanguage( CultureInfo.CurrentCulture.TwoLetterISOLanguageName );
            InitializeComponent();

            // Closing runs for every close attempt, including the Close() triggered by the
            // CloseApplication message.
            Closing += Configuration_Closing;
            Loaded += Configuration_Loaded;

            // Integrate translations into application
            MainViewModel oMainViewModel = ServiceLocator.Current.GetInstance<MainViewModel>();
            // The localization culture comes from the stored configuration language, while
            // Language above comes from CurrentCulture, so the two can differ until a CultureInfo
            // message arrives. An unknown culture name makes GetCultureInfo throw, which aborts
            // construction of the window.
            LocalizeDictionary.Instance.SetCurrentThreadCulture = true;
            LocalizeDictionary.Instance.Culture =
                CultureInfo.GetCultureInfo( oMainViewModel.ExportServiceModel.ExportConfiguration.Language );
            LocalizeDictionary.Instance.IncludeInvariantCulture = false;

            // These handlers only receive messages sent with the "ConfigurationView" token.
            Messenger.Default.Register<eNotificationMessage>( this, "ConfigurationView", ProcessApplicationCommands );
            Messenger.Default.Register<MessageBoxRequest>( this, "ConfigurationView", msg => msg.Show() );
            Messenger.Default.Register<CultureInfo>( this, "ConfigurationView", ChangeXmlLanguage );
            Messenger.Default.Register<WindowRequest>(this, "ConfigurationView", msg => msg.ShowDialog( this ));
            // Unlike the others, this registration has no token, so only CommonDialogRequest
            // messages sent without a token reach it.
            Messenger.Default.Register<CommonDialogRequest>(this, msg => msg.ShowDialog( this ));
            Messenger.Default.Register<HelpRequest>( this, "ConfigurationView", msg => msg.Show() );
            Messenger.Default.Register<ForceValidationRequest>( this, "ConfigurationView", ForceValidation );
            }

        /// <summary>
        /// Opens the manufacturer web page through the shell. A start failure is shown in an error
        /// message box instead of being passed to the caller.
        /// </summary>
        private static void ShowPTWonTheWeb()
            {
            Process oProcess = null;
            try
                {
                // Process.Start can return null when no new process is started, which is why the
                // finally block checks for null.
                oProcess = Process.Start(@"http://www.manufacturer.example");
                }
            catch (Exception oException)
                {
                // Workarround, cause MIMENIX.Components.Wpf not referenced by view model
                MessageBoxRequest oMessageBoxRequest = new MessageBoxRequest();
                oMessageBoxRequest.Button = MessageBoxButton.OK;
                oMessageBoxRequest.Icon = MessageBoxImage.Error;
                oMessageBoxRequest.DefaultResult = MessageBoxResult.OK;
                oMessageBoxRequest.Text = oException.Message;
                oMessageBoxRequest.Caption = string.Empty;
                oMessageBoxRequest.Show();
                }
            finally
                {
                // Disposing only releases this handle; the launched browser keeps running.
                if (oProcess != null)
                    {
                    oProcess.Dispose();
                    }
                }
            }

        #region Value Handler

        /// <summary>
        /// The flag is set only once CheckForExit lets the close go ahead, so a cancelled close
        /// leaves validation errors counted as before.
        /// </summary>
        private void Configuration_Closing( object p_oSender, CancelEventArgs p_oEventArgs )
            {
            // Perform some checks before real close
            MainViewModel oMainViewModel = ServiceLocator.Current.GetInstance<MainViewModel>();
            // The result of CheckForExit becomes Cancel directly, so a true result keeps the
            // window open.
            p_oEventArgs.Cancel = oMainViewModel.CheckForExit();
            m_bIsClosing = !p_oEventArgs.Cancel;

            // Release registrations and view models on real close
            if ( !p_oEventArgs.Cancel )
                {
                // Unregister(this) removes every registration of this window, with or without a
                // token, so no handler runs against a closed window.
                Messenger.Default.Unregister( this );
                ViewModelLocator.Cleanup();
                }
            }

        /// <summary>
        /// Handles the Loaded event of the main window.
        /// </summary>
        /// <param name="p_oSender">The source of the event.</param>
        /// <param name="p_oEventArgs">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Configuration_Loaded
            (
            object p_oSender,
            RoutedEventArgs p_oEventArgs
            )
            {
            // Nothing to do if host is set
            if ( !string.IsNullOrWhiteSpace(TextBoxHost.Text) )
                {
                // Host text with any non-whitespace character is kept. A value such as three
                // spaces falls through and is replaced by an empty string.
                return;
                }

            // Clear previous content
            TextBoxHost.Text = string.Empty;
            }

        /// <summary>
        /// Changes the XML language.
        /// </summary>
        /// <param name="p_oCultureInfo">The p culture information.</param>
        private void ChangeXmlLanguage( CultureInfo p_oCultureInfo )
            {
            // Change WPF language
            Language = XmlLanguage.GetLanguage( p_oCultureInfo.TwoLetterISOLanguageName );

            // Integrate translations into application
            LocalizeDictionary.Instance.SetCurrentThreadCulture = true;
            // These are the same three settings as in the constructor. Here they are driven by a
            // CultureInfo message, so the language can change while the window is open.
            LocalizeDictionary.Instance.Culture = p_oCultureInfo;
            LocalizeDictionary.Instance.IncludeInvariantCulture = false;
            }

        /// <summary>
        /// Processes the application commands.
        /// </summary>
        /// <param name="p_oNotificationMessage">The p notification message.</param>
        private void ProcessApplicationCommands( eNotificationMessage p_oNotificationMessage )
            {
            // Messages without a matching case are ignored.
            switch ( p_oNotificationMessage )
                {
                case eNotificationMessage.CloseApplication:
                    Close();
                    break;
                case eNotificationMessage.ShowMimenixOnTheWeb:
                    ShowPTWonTheWeb();
                    break;
                case eNotificationMessage.ShowOptions:
                    // Options receives the live configuration object. It edits a copy and copies
                    // it back only on OK, and ShowDialog blocks until that window closes.
                    Options oOptionsView = new Options(ServiceLocator.Current.GetInstance<MainViewModel>().ExportServiceModel.ExportConfiguration);
                    oOptionsView.ShowDialog();
                    break;
                case eNotificationMessage.ShowInfo:
                    string strVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
                    string strVersion2 =
                        ( (AssemblyFileVersionAttribute) Attribute.GetCustomAttribute( Assembly.GetExecutingAssembly(), typeof( AssemblyFileVersionAttribute ), false ) ).Version;
                    AboutBox oAboutBox = new AboutBox( "Track-it Import Configuration" );
                    oAboutBox.ProductNameWithVersion = string.Format( "{0} {1} ({2})", "Track-it Import Configuration", strVersion, strVersion2 );
                    oAboutBox.ShowDialog();
                    break;
                case eNotificationMessage.ShowHelp:
                    try
                        {
                        // Get executables path
                        // ReSharper disable once AssignNullToNotNullAttribute
                        FileInfo oFileInfo = new FileInfo( Process.GetCurrentProcess().MainModule.FileName );
                        string strExecPath = oFileInfo.DirectoryName;

                        MainViewModel oMainView = ServiceLocator.Current.GetInstance<MainViewModel>();

                        // Append chm filename
                        string strComma = $"Track-it Import Configuration.{oMainView.ExportServiceModel.ExportConfiguration.Language}.chm";
                        // The help file sits next to the executable and its name carries the
                        // configuration language, so language "de" gives "Track-it Import
                        // Configuration.de.chm".
                        HelpRequest oHelpRequest = new HelpRequest(Path.Combine(strExecPath, strComma));

                        // Show help
                        oHelpRequest.Show();
                        }
                    // Workarround, cause MIMENIX.Components.Wpf not referenced by view model
                    catch ( Exception p_oException )
                        {
                        // Any failure while locating or showing the help file appears in an
                        // exception dialog owned by this window.
                        ExceptionMessageBox oMessageBox = new ExceptionMessageBox( p_oException );
                        oMessageBox.ShowDialog( this );
                        }
                    break;
                }
            }

        /// <summary>
        /// Forces the validation.
        /// </summary>
        /// <param name="p_oRequest">The p_o request.</param>
        private void ForceValidation( ForceValidationRequest p_oRequest )
            {
            // ValidateWithoutUpdate runs the binding's validation rules without writing to the
            // source. A missing binding yields null, which SetHost and SetPort record as not
            // valid.
            p_oRequest.SetHost(TextBoxHost.GetBindingExpression(TextBox.TextProperty)?.ValidateWithoutUpdate());
            p_oRequest.SetPort(TextBoxPort.GetBindingExpression(TextBox.TextProperty)?.ValidateWithoutUpdate());
            // Only a field that passed validation is pushed to its source, so an invalid host or
            // port never overwrites the view model value.
            if ( p_oRequest.Host )
                {
                TextBoxHost.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
                }
            if ( p_oRequest.Port )
                {
                TextBoxPort.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
                }
            }

        /// <summary>
        /// Validation error.
        /// </summary>
        /// <param name="p_oSender">The p o sender.</param>
        /// <param name="p_oEventArgs">The p o event arguments.</param>
        private void ValidationError( object p_oSender, ValidationErrorEventArgs p_oEventArgs )
            {
            // Once a close has been accepted, validation errors raised while the window tears down
            // are dropped instead of reaching the view model after the registrations and view
            // models have been cleaned up.
            if ( m_bIsClosing )
                {
                return;
                }

            // Get main view model
            MainViewModel oMainViewModel = ServiceLocator.Current.GetInstance<MainViewModel>();
            // The null-conditional call skips forwarding if the locator returns no view model.
            oMainViewModel?.ValidationError( p_oSender, p_oEventArgs );
            }
        #endregion

        #region Members ------------------------------------------------------

        /// <summary>
        /// Indicates that a close is requested
        /// </summary>
        private bool m_bIsClosing;

        #endregion Members
        }
    }
