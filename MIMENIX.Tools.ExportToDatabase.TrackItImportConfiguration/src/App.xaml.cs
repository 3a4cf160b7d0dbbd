/*
 * Sets up application-wide error handling and a single-instance check for a WPF program. The
 * constructor routes unhandled UI-thread exceptions to a handler that shows the innermost
 * exception's message and marks it handled, so the application keeps running. Startup stops early
 * when another instance is found and activated.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows;
using System.Windows.Threading;

// log4net reads its settings from the program's App.config.
[assembly: log4net.Config.XmlConfigurator]

namespace MIMENIX.Tools.ExportToDatabase.TrackItImportConfiguration
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class App : Application
    {
        #region Constructors
        public App()
        {
            // Subscribing in the constructor catches UI-thread exceptions from the earliest
            // dispatcher work onward.
            Dispatcher.UnhandledException += OnDispatcherUnhandledException;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method which is called on startup.
        /// Checks for another instance of the App and activates the window if found.
        /// </summary>
        /// <param name="p_oEventArgs">EventArgs of the OnStartUp call.</param>
        protected override void OnStartup(StartupEventArgs p_oEventArgs)
        {
            // When this returns true, the process shuts down before base startup runs, so the
            // Startup event is not raised.
            if(SingleInstanceHelper.ActivateExistingInstance("TrackItImportConfiguration"))
            {
                Current.Shutdown();

                return;
            }

            base.OnStartup(p_oEventArgs);
        }

        private static void OnDispatcherUnhandledException(object p_oSender, DispatcherUnhandledExceptionEventArgs p_oEventArguments)
        {
            try
            {
                Exception oExceptionToHandle = p_oEventArguments.Exception;

                string sMessage;

                // Walks the InnerException chain so sMessage ends with the deepest message; for a
                // wrapper holding an IOException, the IOException's message is shown.
                do
                {
                    sMessage = oExceptionToHandle.Message;

                    Exception oInnerException = oExceptionToHandle.InnerException;

                    oExceptionToHandle = oInnerException;
                }
                while(oExceptionToHandle != null);

                StringBuilder oSBMessageBoxText = new StringBuilder();

                oSBMessageBoxText.AppendLine("An error occurred:");
                oSBMessageBoxText.AppendLine(sMessage);

                MessageBox.Show(oSBMessageBoxText.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Set in finally so the exception counts as handled even if building or showing
                // the message box throws.
                p_oEventArguments.Handled = true;
            }
        }
        #endregion
    }
}
