/*
 * Sets up logging and a handler for unhandled UI-thread exceptions, then reads the startup
 * arguments to decide how the exporter runs. Parse errors exit with code 2, and a help request
 * shows the help text and exits with 0. Otherwise it either opens the main window or runs the
 * command-line interface and exits with that run's result. On a normal exit the process exit code
 * is read from the application's "ExitCode" property.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Threading;
using MIMENIX.Applications.TrackIt.Exporter.Properties;

namespace MIMENIX.Applications.TrackIt.Exporter
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        #region Fields

        private InputParameters m_oParameters;

        #endregion

        #region Constructors

        public App()
        {
            // log4net is configured in the constructor, before startup processing, so parse
            // failures can already be logged.
            log4net.Config.XmlConfigurator.Configure();
            this.Dispatcher.UnhandledException += new DispatcherUnhandledExceptionEventHandler(OnDispatcherUnhandledException);
        }

        #endregion

        #region Methods

        internal async void ProcessCommandLine(object p_oSender, StartupEventArgs p_oEventArguments)
        {
            try
            {
                // Only ArgumentException is caught here. Environment.Exit ends the process, so a
                // null m_oParameters is never read below.
                m_oParameters = CommandLine.Parse(p_oEventArguments.Args);
            }
            catch (ArgumentException p_oException)
            {
                Logger.Instance.Exception(p_oException);
                Environment.Exit(2);
            }

            // Help takes precedence over any interface mode.
            if (m_oParameters.ShowHelp)
            {
                MessageBox.Show(MIMENIX.Applications.TrackIt.Exporter.Properties.Resources.MSGBOX_TEXT_Help);
                Environment.Exit(0);
            }

            switch (m_oParameters.UserInterface)
            {
                case UserInterfaceMode.Gui:
                {
                    var mainWindow = new MainWindow(m_oParameters, null);
                    mainWindow.Show();
                }
                break;

                case UserInterfaceMode.Cli:
                {
                    var model = new CommandLineInterface(m_oParameters);
                    // The awaited result is cast to int and becomes the process exit code, so the
                    // break below is never reached.
                    Environment.Exit((int)await model.Execute());
                }
                break;
            }

            // In GUI mode the application ends when the main window closes.
            this.ShutdownMode = ShutdownMode.OnMainWindowClose;
        }

        protected override void OnExit(ExitEventArgs p_oEventArguments)
        {
            // Convert.ToInt32 returns 0 for null, so an unset "ExitCode" gives exit code 0.
            p_oEventArguments.ApplicationExitCode = Convert.ToInt32(this.Properties["ExitCode"]);
            base.OnExit(p_oEventArguments);
        }

        private static void OnDispatcherUnhandledException(object p_oSender, DispatcherUnhandledExceptionEventArgs p_oEventArguments)
        {
            try
            {
                try
                {
                    Logger.Instance.Exception(p_oEventArguments.Exception);
                }
                // ReSharper disable once EmptyGeneralCatchClause
                catch
                {
                    // Continue, exception will be displayed to the user via a message box.
                }

                // Get the most inner exception to display the message.
                var innermostException = p_oEventArguments.Exception;
                string message;
                // Walks the InnerException chain to its end. If A wraps B and B wraps C, C's
                // message is shown.
                while (true)
                {
                    message = innermostException.Message;

                    if (innermostException.InnerException == null)
                    {
                        break;
                    }

                    innermostException = innermostException.InnerException;
                }

                var stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("An error occured:");
                stringBuilder.AppendLine(message);
                MessageBox.Show(stringBuilder.ToString(), "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                // Set in finally so the exception counts as handled even if the message box
                // throws, and the dispatcher does not end the application.
                p_oEventArguments.Handled = true;
            }
        }

        #endregion
    }
}
