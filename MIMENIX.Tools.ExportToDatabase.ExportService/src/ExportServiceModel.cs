/*
 * Holds the export configuration loaded at construction and writes it back when a SaveSettings
 * notification arrives through the MVVM Light default messenger, clearing HasChanges afterwards.
 * The constructor registers the instance with the messenger, so it keeps receiving notifications
 * until Dispose unregisters it. Callers that only read the configuration can dispose it at once.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight.Messaging;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;

namespace MIMENIX.Tools.ExportToDatabase.ExportService
{
    public class ExportServiceModel : IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Guards Dispose so the messenger unregistration runs only once; the flag is set on every
        /// call.
        /// </summary>
        private bool m_bIsDisposed;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ExportServiceModel()
        {
            m_bIsDisposed = false;
            
            // Each eNotificationMessage sent through the default messenger is routed to
            // ApplicationCommands for this instance.
            Messenger.Default.Register<eNotificationMessage>(this, ApplicationCommands);

            ExportConfiguration = MIMENIX.Tools.ExportToDatabase.Converter.Interface.Configuration.Load();
            HasChanges = false;
        }

        public Configuration ExportConfiguration { get; }

        /// <summary>
        /// Set to false after loading and after each save; nothing in this class sets it to true.
        /// </summary>
        public bool HasChanges { get; set; }

        private void ApplicationCommands(eNotificationMessage p_oNotificationMessage)
        {
            switch (p_oNotificationMessage)
            {
                case eNotificationMessage.CloseApplication:
                    break;

                case eNotificationMessage.ShowMimenixOnTheWeb:
                    break;

                case eNotificationMessage.SaveSettings:
                {
                    // Saves the same Configuration instance that was loaded, so edits made through
                    // ExportConfiguration are what get written; if Save throws, HasChanges is left
                    // unchanged.
                    MIMENIX.Tools.ExportToDatabase.Converter.Interface.Configuration.Save(this.ExportConfiguration);
                    this.HasChanges = false;
                }
                    break;
            }
        }

        #region IDisposable members

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// An override must call this base method so the messenger unregistration still happens.
        /// </summary>
        protected virtual void Dispose(bool p_bDisposing)
        {
            if (!this.m_bIsDisposed)
            {
                // Unregister messengers.
                Messenger.Default.Unregister(this);
            }

            this.m_bIsDisposed = true;
        }

        #endregion

        #region INotifyPropertyChanged members

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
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
