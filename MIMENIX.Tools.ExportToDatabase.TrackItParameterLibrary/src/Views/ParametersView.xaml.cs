/*
 * Builds the WPF parameters window. The constructor applies the configured language, binds the
 * shared parameter view model and gives it the configuration, registers messenger handlers under
 * the "ParametersView" token, and restores the saved size and position. After that, notifications
 * drive the window: loading disables it and loaded re-enables it. Closing, saving or cancelling
 * unregisters this window from the messenger and runs the locator's cleanup. Validation errors
 * from text boxes in the grid are passed to the view model.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MIMENIX.Components.Wpf.Messenger;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels;
using GalaSoft.MvvmLight.Messaging;
using JetBrains.Annotations;
using CommonServiceLocator;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Markup;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Views
{
    [ExcludeFromCodeCoverage]
    public partial class ParametersView: INotifyPropertyChanged
    {
        public ParametersView(Configuration p_oConfiguration)
        {
            // Set language according to WPF standard and stated in admin settings
            var sCultureVb = p_oConfiguration.Language;

            // XmlLanguage.GetLanguage takes an IETF language tag such as "de-DE". The window's
            // Language is inherited by its child elements and governs how bindings format values.
            Language = XmlLanguage.GetLanguage(sCultureVb);

            // The view model gets its Config before InitializeComponent runs, so bindings created
            // from the XAML resolve against a configured instance.
            DataContext = ViewModelLocator.GetViewModelLocator().ParametersViewModel;
            ((ParameterViewModel)DataContext).Config = p_oConfiguration;

            InitializeComponent();

            // Each handler only receives messages sent with this same token, so senders must use
            // "ParametersView" to reach this window.
            Messenger.Default.Register<HelpRequest>(this, "ParametersView", x => x.Show());

            Messenger.Default.Register<eNotificationMessage>(this, "ParametersView", CloseApplicationCommands);

            // Window and message box requests receive this window as their argument.
            Messenger.Default.Register<WindowRequest>(this, "ParametersView", x => x.ShowDialog(this));

            Messenger.Default.Register<MessageBoxRequest>(this, "ParametersView", x => x.Show(this));

            var w = p_oConfiguration.WindowWidth;
            var h = p_oConfiguration.WindowHeight;
            var l = p_oConfiguration.WindowLeft;
            var t = p_oConfiguration.WindowTop;
            var s = p_oConfiguration.WindowState;

            Width = w;
            Height = h;

            // Int32.MinValue in either coordinate means no position was saved. For example, Left =
            // Int32.MinValue and Top = 100 still centers the window, and the saved state is
            // ignored.
            if (l == Int32.MinValue || t == Int32.MinValue)
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
                WindowState = WindowState.Normal;
            }
            else
            {
                // WindowState.Normal is 0, so only a non-normal saved value such as Maximized (2)
                // is cast and applied.
                if (s != 0)
                {
                    WindowState = (WindowState) s;
                }

                Left = l;
                Top = t;
            }
        }

        /// <summary>
        /// Gives XAML bindings access to the locator.
        /// </summary>
        [UsedImplicitly]
        public ViewModelLocator GetLocator => ViewModelLocator.GetViewModelLocator();

        private void CloseApplicationCommands(eNotificationMessage p_oNotificationMessage)
        {
            switch (p_oNotificationMessage)
            {
                case eNotificationMessage.ApplicationClosing:
                    Messenger.Default.Unregister(this);
                    ViewModelLocator.GetViewModelLocator().Cleanup();
                    Close();
                    break;

                // On save or cancel the handlers are removed and cleanup runs; cancel also closes
                // the window.
                case eNotificationMessage.ChangesSaved:
                case eNotificationMessage.Cancel:
                    Messenger.Default.Unregister(this);
                    ViewModelLocator.GetViewModelLocator().Cleanup();
                    if (p_oNotificationMessage == eNotificationMessage.Cancel) Close();
                    break;

                case eNotificationMessage.DatabaseLoaded:
                    // Messages can arrive on a background thread. CheckAccess is false there, so
                    // IsEnabled is set synchronously through the window's dispatcher.
                    if (!CheckAccess())
                    {
                        Dispatcher?.Invoke(() => IsEnabled = true);
                    }
                    else
                    {
                        IsEnabled = true;
                    }
                    break;

                case eNotificationMessage.DatabaseLoading:
                    if (!CheckAccess())
                    {
                        Dispatcher.Invoke(() => IsEnabled = false);
                    }
                    else
                    {
                        IsEnabled = false;
                    }
                    break;
            }
        }

        private void ParametersDataGrid_OnError(object p_oSender, ValidationErrorEventArgs p_oEventArgs)
        {
            // Only errors that come from TextBox editors are forwarded. Errors from any other
            // source are ignored.
            if (! (p_oEventArgs.OriginalSource is TextBox )) return;

            // The view model is resolved from the service locator rather than read from
            // DataContext.
            ServiceLocator.Current.GetInstance<ParameterViewModel>().ValidationError(p_oSender, p_oEventArgs);
        }

        private void ParametersView_Closing(object p_oSender, CancelEventArgs p_oEventArgs)
        {

        }

        ///<summary>Occurs when a property value changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raises the PropertyChanged event.</summary>
        /// <param name="p_oPropertyName">The name of the property that changed. If omitted, the compiler will provide the calling member's name.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string p_oPropertyName = null)
        {
            // The null-conditional call skips raising the event when there are no subscribers.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p_oPropertyName));
        }
    }
}
