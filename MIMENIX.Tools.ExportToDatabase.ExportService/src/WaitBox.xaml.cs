/*
 * Shows a message in a bindable window. The constructor binds the window to itself, loads the XAML
 * and then sets Message, whose setter raises PropertyChanged only when the text actually changes,
 * so the bound display refreshes.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using MahApps.Metro.Controls;

namespace MIMENIX.Tools.ExportToDatabase.ExportService
{
    /// <summary>
    /// Interaction logic for WaitBox.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class WaitBox : MetroWindow, INotifyPropertyChanged
    {
        private string m_strMessage;

        public WaitBox(string p_strMessage)
        {
            // Bindings resolve against this window as soon as InitializeComponent creates them;
            // the Message assigned afterwards reaches them through PropertyChanged.
            this.DataContext = this;
            
            this.InitializeComponent();
            
            this.Message = p_strMessage;
        }

        public string Message
        {
            get => this.m_strMessage;
            set
            {
                // Setting the current value again, including null on a new window, raises no
                // notification.
                if (value == this.m_strMessage)
                    return;

                this.m_strMessage = value;
                this.OnPropertyChanged(nameof(this.Message));
            }
        }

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
