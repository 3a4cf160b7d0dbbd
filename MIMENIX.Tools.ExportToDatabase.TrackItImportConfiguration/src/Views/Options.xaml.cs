using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

using GalaSoft.MvvmLight.CommandWpf;

using MahApps.Metro.Controls;

using MIMENIX.Components.Wpf.Messenger;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Views;

namespace MIMENIX.Tools.ExportToDatabase.TrackItImportConfiguration.Views
    {
    /// <summary>
    /// Interaction logic for Options.xaml
    /// </summary>
    public partial class Options : MetroWindow
        {
        /// <summary>
        /// Holds the caller's configuration object; it is overwritten only on OK, so Cancel leaves
        /// it untouched.
        /// </summary>
        private readonly Converter.Interface.Configuration m_oBackupConfiguration;

        [ExcludeFromCodeCoverage]
        public Options( Converter.Interface.Configuration p_oConfiguration )
            {
            // Backup configuration, if cancel is pressed
            m_oBackupConfiguration = p_oConfiguration;

            // Show editable configuration to user
            EditConfiguration = m_oBackupConfiguration.Copy();

            // Currently, options dialog kept its own language (if it is opened)
            Language = XmlLanguage.GetLanguage( p_oConfiguration.Language );
            // Language is set before InitializeComponent so bindings created during loading use
            // that culture.
            InitializeComponent();

            Title = Properties.Resources.WINDOW_TITLE_OPTIONS;

            // Command initialization
            OkCommand = new RelayCommand(OnOkCommand);
            // The parameters view edits the working copy, so its changes are also discarded on
            // Cancel.
            EditParametersCommand = new RelayCommand( OnEditParameters );
            HelpCommand = new RelayCommand( OnHelpCommand );

            // Bindings in the XAML resolve against this window's own properties; set after the
            // commands exist, as the properties raise no change notification.
            DataContext = this;
            }

        /// <summary>
        /// Gets or sets the edit configuration.
        /// </summary>
        /// <value>
        /// The configuration.
        /// </value>
        public Converter.Interface.Configuration EditConfiguration
            {
            get;
            set;
            }

        /// <summary>
        /// Gets or sets the ok command.
        /// </summary>
        /// <value>
        /// The ok command.
        /// </value>
        public ICommand OkCommand
            {
            get;
            set;
            }

        /// <summary>
        /// Gets or sets the help command.
        /// </summary>
        /// <value>
        /// The help command.
        /// </value>
        public ICommand HelpCommand
            {
            get;
            set;
            }        

        /// <summary>
        /// Gets or sets the edit parameters command.
        /// </summary>
        /// <value>
        /// The edit parameters command.
        /// </value>
        public ICommand EditParametersCommand
            {
            get;
            set;
            }        

        #region Command Methods

        /// <summary>
        /// Called when [ok command].
        /// </summary>
        private void OnOkCommand()
            {
            // Backup customer provided setup
            EditConfiguration.Copy( m_oBackupConfiguration );
            DialogResult = true;
            }

        /// <summary>
        /// Called when [help command].
        /// </summary>
        private void OnHelpCommand()
            {
            FileInfo oFileInfo = new FileInfo( Process.GetCurrentProcess().MainModule.FileName );
            string strExecPath = oFileInfo.DirectoryName;
            // Help file name embeds the language, e.g. "Track-it Import Configuration.de.chm" next
            // to the executable.
            string strComma = $"Track-it Import Configuration.{this.EditConfiguration.Language}.chm";
            // ReSharper disable once UseObjectOrCollectionInitializer
            HelpRequest oHelpRequest = new HelpRequest(Path.Combine(strExecPath, strComma));
            // Unlike the main window's help, no exception is caught here.
            oHelpRequest.Show( this );
            }

        /// <summary>
        /// Raises the <see cref="E:EditParameters" /> event.
        /// </summary>
        private void OnEditParameters()
            {
            // Modal, so the copy is not changed by OK while the parameters view is open.
            ParametersView oParametersView = new ParametersView(EditConfiguration);
            oParametersView.ShowDialog();
            }

        #endregion
        }
    }
