/*
 * Code-behind for the parameter dialog window. The constructor builds the view-model locator,
 * binds the window to the parameter view model and sets the UI culture from the configuration. It
 * then subscribes to messenger requests for message boxes, help and common dialogs. The host
 * passes application data through SetApplicationSpecificData, which hands it to the data service
 * and takes the window title from the view model. Focused grid cells switch to edit mode and focus
 * their first control, and Dispose releases the locator.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Model;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using MIMENIX.Components.Wpf.Messenger;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Windows.Markup;
using WPFLocalizeExtension.Engine;
using MainWindow = MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Views.MainWindow;
using MahApps.Metro.Controls;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Views
{
   [ExcludeFromCodeCoverage]
   public partial class MainWindow : IDisposable
   {
      public MainWindow(Configuration p_oConfiguration)
      {
         m_bDisposed               = false;
         // The locator must exist before DataContext is read from it.
         m_oViewModelLocator       = ViewModelLocator.CreateViewModelLocator();
         DataContext               = m_oViewModelLocator.ParameterViewModel;

         // Culture and Language are set before InitializeComponent, so localized text loaded from
         // the markup uses the configured language.
         LocalizeDictionary.Instance.SetCurrentThreadCulture = true;
         LocalizeDictionary.Instance.Culture                 = CultureInfo.GetCultureInfo(p_oConfiguration.Language);
         LocalizeDictionary.Instance.IncludeInvariantCulture = false;
         Language                                            = XmlLanguage.GetLanguage(p_oConfiguration.Language);

         InitializeComponent();

         // Handlers are registered with this window as recipient; a common dialog receives the
         // window as its owner.
         Messenger.Default.Register<MessageBoxRequest>(this, x => x.Show());
         Messenger.Default.Register<HelpRequest>(this, x => x.Show());
         Messenger.Default.Register<CommonDialogRequest>(this, x => x.ShowDialog(this));
      }

      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      public void SetApplicationSpecificData(TrackitDataModel.TrackitDataModel p_oApplicationData)
      {
         ServiceLocator.Current.GetInstance<ParameterModelDataService>().SetApplicationSpecificData(p_oApplicationData);
         // The title is read after the data is set, so DisplayName can reflect the application
         // data.
         Title = ServiceLocator.Current.GetInstance<ParameterViewModel>().DisplayName;
      }

      protected virtual void Dispose(bool p_bDisposing)
      {
         // The flag makes repeated Dispose calls do nothing after the first.
         if (!m_bDisposed)
         {
            if (p_bDisposing)
            {
               m_oViewModelLocator.Dispose();
            }
            m_bDisposed = true;
         }
      }

      private void ValidationError(object p_oSender, ValidationErrorEventArgs p_oEventArgs)
      {
         // When no ParameterViewModel is registered in the container, validation events are
         // ignored instead of resolving a missing instance.
         if (!SimpleIoc.Default.IsRegistered<ParameterViewModel>())
         {
            return;
         }

         // Only errors raised by combo boxes are forwarded to the view model.
         if (p_oSender is ComboBox oComboBox)
         {
            ServiceLocator.Current.GetInstance<ParameterViewModel>().ValidationError(p_oSender, p_oEventArgs);
         }
      }

      /// <summary>
      /// A button raises Click before it runs its command, and the window ends ShowDialog only
      /// after both, so the export command has updated the data model when the caller sees true.
      /// </summary>
      private void ExportButton_Click(object p_oSender, RoutedEventArgs p_oEventArguments)
      {
         DialogResult = true;
      }

      private void DataGridCell_GotFocus(object p_oSender, RoutedEventArgs p_oEventArguments)
      {
         // Acts only when the cell itself is the source. Focusing the inner control below raises
         // GotFocus with that control as source, so it does not re-enter this branch.
         if (p_oEventArguments.OriginalSource?.GetType() == typeof(DataGridCell))
         {
            var oDataGrid = (DataGrid)p_oSender;
            // BeginEdit switches the cell to its editing template, creating the control that the
            // search below finds.
            oDataGrid.BeginEdit(p_oEventArguments);

            var oCell = p_oEventArguments.OriginalSource as DataGridCell;
            var oControl = GetFirstChildByType<Control>(oCell);
            oControl?.Focus();
         }
      }

      /// <summary>
      /// Searches depth-first, checking each child before descending into it, and returns the first
      /// match of type T, or null when none exists.
      /// </summary>
      private T GetFirstChildByType<T>(DependencyObject p_oDependencyObject) where T : DependencyObject
      {
         for (var i = 0; i < VisualTreeHelper.GetChildrenCount(p_oDependencyObject); i++)
         {
            DependencyObject child = VisualTreeHelper.GetChild(p_oDependencyObject, i);

            if (child != null)
            {
               if (child is T children)
               {
                  return children;
               }

               var item = GetFirstChildByType<T>(child);
               if (item != null)
               {
                  return item;
               }
            }
         }
         return null;
      }

      private bool m_bDisposed;
      private readonly ViewModelLocator m_oViewModelLocator;
   }
}
