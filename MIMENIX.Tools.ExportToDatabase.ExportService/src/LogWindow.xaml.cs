/*
 * Shows log4net logging events in a data grid, copies them to the clipboard as semicolon-separated
 * lines and opens a localized help file. The constructor first sets the UI culture from the
 * language in the export configuration, then builds the collection, subscribes to LogWatcher
 * updates and binds the window to itself. Each Updated event appends the watcher's LogContent
 * under a shared lock, the same lock WPF uses for the collection and that the export holds while
 * reading. On load the grid scrolls to the last entry and IsBusy drops to false; Dispose detaches
 * from and disposes the watcher.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using GalaSoft.MvvmLight.CommandWpf;
using log4net.Core;
using MahApps.Metro.Controls;
using MIMENIX.Components.Wpf;
using MIMENIX.Components.Wpf.Messenger;
using WPFLocalizeExtension.Engine;

namespace MIMENIX.Tools.ExportToDatabase.ExportService
{
    /// <summary>
    /// Interaction logic for LogWindow.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class LogWindow : MetroWindow, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Static, so every LogWindow instance shares one lock; writers, readers and WPF's
        /// collection view all synchronize on it.
        /// </summary>
        private static readonly object msro_oLock = new object();
        private bool m_bIsBusy;
        private bool m_bIsDisposed;
        private LogWatcher m_oLogWatcher;

        public LogWindow()
        {
            this.m_bIsDisposed = false;
            // Read application configuration settings.
            CultureInfo oCultureInfo;
            // The model is needed only for its Language value; disposing it right away unregisters
            // it from the messenger, so this temporary instance does not also handle SaveSettings.
            using (var oServiceModel = new ExportServiceModel())
            {
                // GetCultureInfo throws if the configured name is not a known culture, so a bad
                // Language value stops the window from being built.
                oCultureInfo = CultureInfo.GetCultureInfo(oServiceModel.ExportConfiguration.Language);
            }

            LocalizeDictionary.Instance.SetCurrentThreadCulture = true;
            LocalizeDictionary.Instance.Culture = oCultureInfo;
            LocalizeDictionary.Instance.IncludeInvariantCulture = false;
            // The culture is set before InitializeComponent, so the XAML it loads starts out
            // localized; a de-DE culture, for example, also gives the window the XmlLanguage
            // de-DE.
            this.Language = System.Windows.Markup.XmlLanguage.GetLanguage(oCultureInfo.IetfLanguageTag);

            this.InitializeComponent();

            LogListCollection = new ObservableCollection<LoggingEvent>();
            // Lets WPF read the collection on its own thread while items are added from another
            // thread, provided writers hold msro_oLock.
            System.Windows.Data.BindingOperations.EnableCollectionSynchronization(LogListCollection, msro_oLock);
            this.m_oLogWatcher = new LogWatcher();
            this.m_oLogWatcher.Updated += this.LogWatcher_Updated;

            this.ExportCommand = new RelayCommand(this.OnExportAction);
            this.HelpCommand = new RelayCommand(this.OnHelpAction);

            this.Request = string.Empty;
            // Set through the field without notification, because DataContext is assigned below
            // and the binding reads the value then.
            this.m_bIsBusy = true;

            // Set last: the collection and the commands raise no change notification.
            this.DataContext = this;
        }

        public ICommand ExportCommand { get; }
        public ICommand HelpCommand { get; }

        public string Request { get; set; }

        public ObservableCollection<LoggingEvent> LogListCollection { get; }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value does not change.
        /// </summary>
        public bool IsBusy
        {
            get => this.m_bIsBusy;
            set
            {
                this.m_bIsBusy = value;
                this.OnPropertyChanged(nameof(this.IsBusy));
            }
        }

        /// <summary>
        /// Appends the whole of LogContent on each update, holding the lock so WPF and
        /// OnExportAction never see the collection mid-change.
        /// </summary>
        public void LogWatcher_Updated(object p_oSender, EventArgs p_oEventArgs)
        {
            lock (msro_oLock)
            {
                foreach (var item in this.m_oLogWatcher.LogContent)
                {
                    this.LogListCollection.Add(item);
                    this.OnPropertyChanged(nameof(this.LogWatcher_Updated));
                }
            }
        }

        public void UpdateDataGrid()
        {
            // Are we the UI thread?
            if (!this.CheckAccess())
            {
                // Invoke is synchronous, so a caller off the UI thread waits until the scroll and
                // the IsBusy reset have run; the null check on MyDatagrid covers a call before the
                // grid exists.
                this.Dispatcher.Invoke(() =>
                {
                    if (this.MyDatagrid?.Items.Count > 0)
                    {
                        this.MyDatagrid.ScrollIntoView(this.MyDatagrid.Items[this.MyDatagrid.Items.Count - 1]);
                    }

                    this.IsBusy = false;
                });

                return;
            }

            // With no items there is nothing to scroll to, but IsBusy is still cleared.
            if (this.MyDatagrid.Items.Count > 0)
                this.MyDatagrid.ScrollIntoView(this.MyDatagrid.Items[this.MyDatagrid.Items.Count - 1]);
            this.IsBusy = false;
        }

        private void OnExportAction()
        {
            // Copy the log entries to the clipboard.
            using (var oStringWriter = new StringWriter())
            {
                lock (msro_oLock)
                {
                    foreach (var oLoggingEvent in this.LogListCollection)
                    {
                        // One line per event: level, timestamp as year-month-day with 24-hour
                        // time, and message object, separated by semicolons.
                        var strOutputLine =
                            $@"{oLoggingEvent.Level};{oLoggingEvent.TimeStamp:yyyy-MM-dd HH:mm:ss};{oLoggingEvent.MessageObject}";
                        if (!string.IsNullOrWhiteSpace(strOutputLine))
                        {
                            oStringWriter.WriteLine(strOutputLine);
                        }
                    }
                }

                oStringWriter.Flush();
                // Replaces the clipboard content with the text as Unicode; an empty collection
                // copies an empty string.
                Clipboard.SetData(System.Windows.DataFormats.UnicodeText, oStringWriter.ToString());
            }
        }

        private void OnHelpAction()
        {
            var cultureInfo = LocalizeDictionary.Instance.Culture;
            var file = new FileInfo(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName);
            var folder = file.DirectoryName;
            // The help file is expected beside the running executable and is named with the
            // current culture's two-letter code, so a culture of fr-FR selects the file ending in
            // .fr.chm.
            var chmFilename = string.Format("Track-it Import Configuration.{0}.chm", cultureInfo.TwoLetterISOLanguageName);
            var helpRequest = new HelpRequest(Path.Combine(folder, chmFilename));
            helpRequest.Show(null);
        }

        private void LogWindow_OnLoaded(object p_oSender, RoutedEventArgs p_oEventArguments)
        {
            this.UpdateDataGrid();
        }

        private void LogWindow_OnClosing(object sender, CancelEventArgs e)
        {
            // Always lets the window close.
            e.Cancel = false;
        }

        #region Implementation of IDisposable

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool p_bDisposing)
        {
            // Check to see if Dispose has already been called.
            if (!m_bIsDisposed)
            {
                // Dispose managed resources.
                if (p_bDisposing && this.m_oLogWatcher != null)
                {
                    // The handler is removed before the watcher is disposed, so no Updated event
                    // reaches this window during or after disposal.
                    this.m_oLogWatcher.Updated -= this.LogWatcher_Updated;
                    this.m_oLogWatcher.Dispose();
                    this.m_oLogWatcher = null;
                }
            }

            this.m_bIsDisposed = true;
        }

        #endregion

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies that a property value has changed.
        /// </summary>
        /// <param name="p_strPropertyName">The name of the property.</param>
        protected virtual void OnPropertyChanged([CallerMemberName] string p_strPropertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p_strPropertyName));
        }

        #endregion
    }
}
