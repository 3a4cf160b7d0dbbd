using MahApps.Metro.Controls;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using CISTSLib = MIMENIX.Tools.ExportToDatabase.Converter.Interface.Configuration;

namespace MIMENIX.Applications.TrackIt.Exporter
{
    /// <summary>
    /// Interaction logic for DlgUserCredentials.
    /// </summary>
    public partial class DlgUserCredentials : MetroWindow
    {
        #region Constructor
        /// <summary>
        /// Creates an instance of the <see cref="DlgUserCredentials"/> class.
        /// </summary>
        /// <param name="p_oViewModel">Reference of the view model to be used.</param>
        public DlgUserCredentials(DlgUserCredentialsModel p_oViewModel)
        {
            // The configured language is applied before InitializeComponent so that localized
            // resources and XAML formatting resolve in that culture. The UI culture is set for the
            // whole calling thread, not only for this dialog.
            var l_oConfiguration = CISTSLib.Load();
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(l_oConfiguration.Language);
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(l_oConfiguration.Language);

            // The DataContext is set before InitializeComponent so that bindings find the model
            // when the XAML loads.
            DataContext = p_oViewModel;
            InitializeComponent();
        }
        #endregion
        #region Public Methods
        /// <summary>
        /// Shows the user interface as a modal dialog.
        /// </summary>
        /// <param name="p_oOwner">The parent window of the user interface.</param>
        public bool? ShowDialog(Window p_oOwner)
        {
            // With a null owner the dialog keeps the default placement and its taskbar entry.
            if (p_oOwner != null) {
                Owner = p_oOwner;
                WindowStartupLocation = WindowStartupLocation.CenterOwner;
                ShowInTaskbar = false;
            }
            return ShowDialog();
        }
        #endregion
        #region Routed Event Handler
        /// <summary>
        /// Sets the credentials entered in the user interface to the output parameter and closes the user interface with success.
        /// </summary>
        private void CloseSuccess(object p_oSender, RoutedEventArgs p_oEventArguments)
        {
            var l_oViewModel = (DlgUserCredentialsModel)DataContext;
            // The password is copied by hand because PasswordBox does not bind its SecurePassword.
            l_oViewModel.Credentials.Password = PasswordBox.SecurePassword;
            l_oViewModel.Result = true;
            // Setting DialogResult closes the modal dialog and makes ShowDialog return true.
            DialogResult = true;
        }
        #endregion
    }
}
