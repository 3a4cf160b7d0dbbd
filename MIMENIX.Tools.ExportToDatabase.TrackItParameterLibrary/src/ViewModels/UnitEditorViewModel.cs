/*
 * Backs a unit editor dialog by showing the data service's shared unit collection through two
 * sorted, filtered editable views: one for non-template units and one for template units. Insert
 * and delete go to the data service, and any exception is turned into an error-window request on
 * the default messenger. OK and Cancel both detach the collection listener, set IsClosedByButton
 * and send a notification tagged "UnitEditor". ResetTrackItUnits uses that flag to send Cancel
 * when the dialog closed some other way. While listening, added and removed units are recorded,
 * and each added unit is also broadcast.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using MIMENIX.Components.Wpf;
using MIMENIX.Components.Wpf.Messenger;
using MIMENIX.Components.Wpf.Controls;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using PARAMCONFIG = MIMENIX.Tools.ExportToDatabase.Converter.Interface.Configuration;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
  public class UnitEditorViewModel : ViewModelBase,
                                        IDisposable
  {
    //////////////////////////////////////////////////////////////////////////

    private readonly List<TrackItUnit> m_oListOfAdded;

    /// <summary>
    /// Holds the first old item of each Remove notification from TrackItUnits, in arrival order,
    /// until OK or Cancel detaches the handler.
    /// </summary>
    private readonly List<TrackItUnit> m_oListOfRemoved;

    private readonly ParameterModelDataService m_oParameterModelDataService;

    private IEditableCollectionView m_oDefaultUnitCollectionViewSource;

    private IEditableCollectionView m_oUserCollectionViewSource;

    /// <summary>
    /// Backing field for HasError; the OK and Insert commands are enabled only while it is false.
    /// </summary>
    private bool m_bHasValidateError;

    //////////////////////////////////////////////////////////////////////////

    public UnitEditorViewModel(IParameterModelDataService p_oTrackItUnits, PARAMCONFIG p_oConfiguration)
    {
      // BusyState is static, so every busy change anywhere re-raises IsBusy for this view model's
      // bindings.
      BusyState.BusyStateChanged += BusyState_BusyStateChanged;
      Config = p_oConfiguration;

      m_bHasValidateError = false;
      ValidationErrors = new ObservableCollection<ValidationErrorEventArgs>();

      // OK is enabled only when there are no validation errors; whether anything changed is not
      // checked.
      OkCommand = new RelayCommand(OnOkAction, () => HasChangesNoErrors);
      CancelCommand = new RelayCommand(OnCancelAction);
      HelpCommand = new RelayCommand(OnHelpAction);

      // Any IParameterModelDataService that is not a ParameterModelDataService throws
      // InvalidCastException here.
      m_oParameterModelDataService = (ParameterModelDataService) p_oTrackItUnits;

      // Both views are built over this same instance, so edits through them change the service's
      // collection directly.
      TrackItUnits = m_oParameterModelDataService.TrackitUnits;

      m_oListOfRemoved = new List<TrackItUnit>();
      m_oListOfAdded = new List<TrackItUnit>();
      // Subscribed after both lists exist, because the handler writes to them.
      TrackItUnits.CollectionChanged += TrackItUnitsCollectionChanged;

      DeleteCommand = new RelayCommand<TrackItUnit>(OnDeleteAction);
      InsertCommand = new RelayCommand(OnInsertAction, () => !HasError);
    }

    //////////////////////////////////////////////////////////////////////////

    public RelayCommand<TrackItUnit> DeleteCommand { get; private set; }

    public RelayCommand InsertCommand { get; private set; }

    public ObservableCollection<TrackItUnit> TrackItUnits { get; set; }

    public IEditableCollectionView UserUnitsViewSource
    {
      get
      {
        // Created on first access and reused afterwards. ListCollectionView implements
        // IEditableCollectionView, so the cast below always succeeds.
        if (m_oUserCollectionViewSource == null)
        {
          ICollectionView oCollectionView = new ListCollectionView(TrackItUnits) {Filter = TrackItUnitsUser_OnFilter1};
          oCollectionView.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));

          m_oUserCollectionViewSource = (IEditableCollectionView) oCollectionView;
          return m_oUserCollectionViewSource;
        }
        return m_oUserCollectionViewSource;
      }
    }

    public IEditableCollectionView DefaultUnitsViewSource
    {
      get
      {
        if (m_oDefaultUnitCollectionViewSource == null)
        {
          // Uses the complementary filter, so each unit shows in exactly one of the two views;
          // both sort ascending by Description.
          ICollectionView oCollectionView = new ListCollectionView(TrackItUnits) {Filter = TrackItUnitsUser_OnFilter2};
          oCollectionView.SortDescriptions.Add(new SortDescription("Description", ListSortDirection.Ascending));

          m_oDefaultUnitCollectionViewSource = (IEditableCollectionView) oCollectionView;
          return m_oDefaultUnitCollectionViewSource;
        }
        return m_oDefaultUnitCollectionViewSource;
      }
    }

    public bool HasChangesNoErrors
    {
      // Mirrors HasError alone, so it can be true even when HasChanges is false.
      get { return !HasError; }
    }

    public bool HasChanges
    {
      get { return m_oParameterModelDataService.HasChanges; }
    }

    public bool IsClosedByButton { get; protected set; }

    public ICommand CancelCommand { get; set; }

    public RelayCommand HelpCommand { get; }

    public bool HasError
    {
      get { return m_bHasValidateError; }
      set
      {
        // No notification is raised when the value does not change.
        if (value == m_bHasValidateError)
        {
          return;
        }
        m_bHasValidateError = value;

        RaisePropertyChanged("HasError");
      }
    }

    public ICommand OkCommand { get; set; }

    public ObservableCollection<ValidationErrorEventArgs> ValidationErrors { get; private set; }

    private PARAMCONFIG Config { get; set; }

    //////////////////////////////////////////////////////////////////////////

    public void ResetTrackItUnits()
    {
      // If neither OK nor Cancel closed the dialog, it is handled exactly as a Cancel.
      if (!IsClosedByButton)
      {
        OnCancelAction();
      }
    }

    private void OnInsertAction()
    {
      try
      {
        // The placeholder symbol and description come from resources; a failure is reported, not
        // rethrown.
        m_oParameterModelDataService.AddUnitNew(Resources.CBOX_ITEM_NewUnitSymbol, Resources.CBOX_ITEM_NewUnitDescription);
      }
      catch (Exception oException)
      {
        SendErrorRequest(oException);
      }
    }

    private void OnDeleteAction(object p_oTrackItUnit)
    {
      try
      {
        // Deletion is ignored while the user view has a new item waiting to be committed.
        if (UserUnitsViewSource.IsAddingNew)
        {
          return;
        }
        // A null parameter passes through the cast to the service, while any other type throws and
        // is reported below.
        m_oParameterModelDataService.DeleteUnit((TrackItUnit) p_oTrackItUnit);
      }
      catch (Exception oException)
      {
        SendErrorRequest(oException);
      }
    }

    public bool IsBusy
    {
      get { return BusyState.IsBusy; }
    }

    private void BusyState_BusyStateChanged(object p_oSender, ValueChangedEventArgs<bool> p_oEventArgs)
    {
      RaisePropertyChanged(() => IsBusy);
    }

    private void OnOkAction()
    {
      // Detaching first means later collection changes are no longer recorded or broadcast.
      TrackItUnits.CollectionChanged -= TrackItUnitsCollectionChanged;
      IsClosedByButton = true;
      // The "UnitEditor" token limits delivery to recipients registered with that token.
      Messenger.Default.Send(eNotificationMessage.OK, "UnitEditor");
    }

    private void OnCancelAction()
    {
      TrackItUnits.CollectionChanged -= TrackItUnitsCollectionChanged;
      IsClosedByButton = true;
      Messenger.Default.Send(eNotificationMessage.Cancel, "UnitEditor");
    }

    private void TrackItUnitsCollectionChanged(object p_oSender, NotifyCollectionChangedEventArgs p_oEventArgs)
    {
      // Only the first item of each Add or Remove event is taken; Replace, Move and Reset change
      // neither list.
      switch (p_oEventArgs.Action)
      {
        case NotifyCollectionChangedAction.Add:
          m_oListOfAdded.Add((TrackItUnit) p_oEventArgs.NewItems[0]);
          // Sent without a token, so it reaches recipients registered for TrackItUnit without one.
          Messenger.Default.Send((TrackItUnit) p_oEventArgs.NewItems[0]);
          break;
        case NotifyCollectionChangedAction.Remove:
          m_oListOfRemoved.Add((TrackItUnit) p_oEventArgs.OldItems[0]);
          break;
      }
    }

    private bool TrackItUnitsUser_OnFilter1(object p_oSender)
    {
      // Any item that is not a TrackItUnit throws here during filtering.
      return !((TrackItUnit) p_oSender).IsTemplate;
    }

    private bool TrackItUnitsUser_OnFilter2(object p_oSender)
    {
      return ((TrackItUnit) p_oSender).IsTemplate;
    }

    protected void SendErrorRequest(Exception p_oException)
    {
      // The view layer shows the error window when it handles the WindowRequest; the exception's
      // message and stack trace fill the window.
      ExceptionMessageBox oWindow = new ExceptionMessageBox();
      oWindow.Image = MessageBoxImage.Error;
      oWindow.Message = p_oException.Message;
      oWindow.StackTrace = p_oException.StackTrace;
      WindowRequest oRequest = new WindowRequest(oWindow);
      Messenger.Default.Send(oRequest);
    }

    private void OnHelpAction()
    {
      // MainModule can be null, and in that case no help is requested.
      ProcessModule oMainModule = Process.GetCurrentProcess().MainModule;
      if (oMainModule == null)
      {
        return;
      }
      FileInfo oFileInfo = new FileInfo(oMainModule.FileName);
      string sDir = oFileInfo.DirectoryName;
      // For example, Language "en" gives "Track-it Import Configuration.en.chm" next to the
      // running executable.
      string sFile = $"Track-it Import Configuration.{Config.Language}.chm";
      HelpRequest oRequest = new HelpRequest(Path.Combine(sDir, sFile));
      Messenger.Default.Send(oRequest);
    }

    //////////////////////////////////////////////////////////////////////////

    ///  <summary> 
    /// Releases unmanaged and - optionally - managed resources. 
    /// </summary> 
    public void Dispose()
    {
      // The standard dispose pattern: derived classes override Dispose(bool), and finalization is
      // suppressed afterwards.
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    ///  <summary> 
    /// Releases unmanaged and - optionally - managed resources 
    /// </summary> 
    /// <param name="p_bDisposing"> true to release both managed and unmanaged resources; 
    /// false to release only unmanaged resources. 
    /// </param> 
    protected virtual void Dispose(bool p_bDisposing)
    {
    }
  }
}
