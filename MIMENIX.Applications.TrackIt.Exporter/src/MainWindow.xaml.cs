using System.Windows.Controls;
using MahApps.Metro.Controls;
using GalaSoft.MvvmLight.Messaging;
using MIMENIX.Components.Wpf.Messenger;
using System.Globalization;
using System.Threading;
using System.Windows.Input;
using System.Windows.Markup;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using Configuration = MIMENIX.Tools.ExportToDatabase.Converter.Interface.Configuration;

namespace MIMENIX.Applications.TrackIt.Exporter
{
    /// <summary>
    /// Contains a metro window for TrackItExporter application.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Constructor WPF requires
        /// </summary>
        protected MainWindow()
        {
            Configuration oConfig = Configuration.Load();
            // The culture is applied before InitializeComponent so resources loaded by the XAML
            // use the configured language.
            Language = XmlLanguage.GetLanguage(oConfig.Language);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(oConfig.Language);

            InitializeComponent();
        }

        /// <summary>
        /// Constructor for main window.
        /// </summary>
        /// <param name="p_oParameters">Console arguments.</param>
        /// <param name="p_oCredentials">Login credentials</param>
        public MainWindow(InputParameters p_oParameters, UserCredentials p_oCredentials = null)
            : this()
        {
            Messenger.Default.Register<PropertyChangedMessage<bool>>(this, SetWaitCursor);
            Messenger.Default.Register<CommonDialogRequest>(
                this,
                (d) => d.ShowDialog(this));
            Messenger.Default.Register<MessageBoxRequest>(
                this,
                (d) => d.Show(this));
            Messenger.Default.Register<DlgUserCredentialsModel>(
                this,
                (m) => new DlgUserCredentials(m).ShowDialog(this));
            // The view model is only available after InitializeComponent, which the chained
            // constructor has already run.
            MainViewModel oViewModel = (MainViewModel)DataContext;
            if (p_oParameters != null)
            {
                // Input counts as external only when a non-blank file was given; output counts as
                // external whenever an address could be parsed.
                oViewModel.IsInputSetExternally = !string.IsNullOrWhiteSpace(p_oParameters.InputFile);
                oViewModel.IsOutputSetExternally = p_oParameters.ServerAddress != null;
                oViewModel.Parameters = p_oParameters;
            }
            // Without passed credentials the view model keeps whatever it created itself.
            if (p_oCredentials != null)
            {
                oViewModel.Credentials = p_oCredentials;
            }

            Loaded += oViewModel.OnLoaded;
            Closing += oViewModel.OnClosing;
        }

        /// <summary>
        /// Sets wait cursor if view model working.
        /// </summary>
        /// <param name="p_oBusyEventArgs"> Changes whether there is something going on in view model.</param>
        private void SetWaitCursor(PropertyChangedMessage<bool> p_oBusyEventArgs)
        {
            // Other boolean property messages share this message type and are ignored.
            if (p_oBusyEventArgs.PropertyName != nameof(MainViewModel.IsBusy))
            {
                return;
            }

            // Messages may arrive from worker threads, so the cursor is changed on the window's
            // dispatcher.
            Dispatcher.Invoke(() =>
            {
                // A null override restores the normal cursor of each control.
                Mouse.OverrideCursor = p_oBusyEventArgs.NewValue ? Cursors.AppStarting : null;
            });
        }

        /// <summary>
        /// Forwards events to MainViewModel's <see cref="MainViewModel.ValidationError"/>.
        /// </summary>
        /// <param name="p_oSender">Sender: Object of ValidationErrorEventSource.Element.</param>
        /// <param name="p_oEventArgs">Required information about the event.</param>
        private void ValidationError(object p_oSender, ValidationErrorEventArgs p_oEventArgs)
        {
            ((MainViewModel)DataContext)?.ValidationError(p_oSender, p_oEventArgs);
        }
    }
}
