/*
 * Code-behind for the unit editor window: it applies the configured language, creates the view
 * model as DataContext and reacts to messenger messages. Messages select a unit in the grid, set
 * the view model's error flag from validation results, show help, exception and request windows
 * owned by this window, and close the dialog with a result. On closing it removes the grid view's
 * filter, disposes the view model and unregisters from the messenger.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using GalaSoft.MvvmLight.Messaging;

using MahApps.Metro.Controls;

using MIMENIX.Components.Wpf.Controls;
using MIMENIX.Components.Wpf.Messenger;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Views
{
    [ExcludeFromCodeCoverage]
    public partial class UnitEditor : MetroWindow, IDisposable
    {
        private readonly UnitEditorViewModel m_oViewModel;

        /// <summary>
        /// Makes repeated Dispose calls no-ops.
        /// </summary>
        private bool m_bDisposed;

        public UnitEditor(IParameterModelDataService p_oParameterModelDataService, Configuration p_oConfiguration)
        {
            var lang = p_oConfiguration.Language;
            // Set before InitializeComponent so the elements built from the XAML inherit this
            // language for culture-dependent formatting in bindings.
            Language = System.Windows.Markup.XmlLanguage.GetLanguage(lang);
            InitializeComponent();
            Title = Properties.Resources.WINDOW_TITLE_UNITS;

            m_oViewModel = new UnitEditorViewModel(p_oParameterModelDataService, p_oConfiguration);
            DataContext = m_oViewModel;

            // A TrackItUnit message selects and focuses that unit in the user-defined units grid.
            Messenger.Default.Register<TrackItUnit>(this, HandleEvent);
            Messenger.Default.Register<ValidationResult>(this, UnitsDataGrid_OnError);
            Messenger.Default.Register<HelpRequest>(this, x => { x.Show(null); });
            Messenger.Default.Register<ExceptionMessageBox>(this, x => { x.ShowDialog(this); });
            Messenger.Default.Register<WindowRequest>(this, x => { x.ShowDialog(this); });
            // Only messages sent with the "UnitEditor" token reach HandleDialogClose, so other
            // windows' close messages are ignored.
            Messenger.Default.Register<eNotificationMessage>(this, "UnitEditor", HandleDialogClose);
        }

        public void UnitsDataGrid_OnError(ValidationResult p_oArguments) => HandleErrorLocal(p_oArguments);

        private void HandleEvent<T>(T p_oObj)
        {
            // Clearing first makes the assignment a real change even when the same item is sent
            // again.
            DataGrid_UserDefinedUnits.SelectedItem = null;
            DataGrid_UserDefinedUnits.SelectedItem = p_oObj;
            DataGrid_UserDefinedUnits.Focus();
        }

        private void HandleErrorLocal(ValidationResult p_oArguments)
        {
            if (DataContext != null && p_oArguments != null)
            {
                // Only clear-cut results change the flag: invalid with error content sets it,
                // valid without content clears it, and mixed results leave it as it was.
                if (p_oArguments.ErrorContent != null && !p_oArguments.IsValid)
                {
                    ((UnitEditorViewModel)DataContext).HasError = true;
                }
                else if (p_oArguments.ErrorContent == null && p_oArguments.IsValid)
                {
                    ((UnitEditorViewModel)DataContext).HasError = false;
                }
            }
        }

        private void UnitsView_Closing(object p_oSender, CancelEventArgs p_oEventArgs)
        {
            if (m_oViewModel?.TrackItUnits != null)
            {
                // A collection's default view is shared by every binding to that collection, so
                // the filter is removed before the view model goes away.
                CollectionViewSource.GetDefaultView(m_oViewModel.TrackItUnits).Filter = null;
                m_oViewModel.Dispose();
            }

            Messenger.Default.Unregister(this);
        }

        /// <summary>
        ///     Closes the dialog with the result of the latest user action.
        /// </summary>
        /// <param name="p_oAction">Latest user action.</param>
        private void HandleDialogClose(eNotificationMessage p_oAction)
        {
            // Setting DialogResult closes a window shown with ShowDialog; any other message value
            // leaves the window open.
            switch (p_oAction)
            {
                case eNotificationMessage.Cancel:
                    DialogResult = false;
                    break;
                case eNotificationMessage.OK:
                    DialogResult = true;
                    break;
            }
        }

        protected virtual void Dispose(bool p_bDisposing)
        {
            if (!m_bDisposed)
            {
                if (p_bDisposing)
                {
                    m_oViewModel.Dispose();
                }

                m_bDisposed = true;
            }
        }
        public void Dispose() => Dispose(true);
    }
}
