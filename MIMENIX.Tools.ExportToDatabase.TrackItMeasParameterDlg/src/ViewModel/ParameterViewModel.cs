/*
 * Backs the parameter dialog that completes a measurement data set before it is exported. It
 * collects the measurement data set's parameters, the user's entries, comments and attached files,
 * and writes them into the data model and the export configuration. The rows are built when the
 * messenger delivers the string "ReadyToCreateViewModel": CreateViewModel builds one row per shown
 * parameter and LoadPublishState then fills in stored states and values. On export, the rows and
 * the PropertiesView entries are written into the measurements and limits of
 * ParametersForCompletion, and the publish states and values are saved back to the configuration.
 * Reset clears everything and rebuilds it from a fresh database load in the same order.
 */
namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using GalaSoft.MvvmLight.CommandWpf;
    using GalaSoft.MvvmLight.Messaging;

    using log4net;
    using Components.Wpf;
    using Components.Wpf.Messenger;
    using Database.TrackItParameter.Tables;
    using Converter.Interface;
    using Model;

    using Microsoft.Win32;

    using TrackitDataModel;

    /// <summary>
    /// Handles GUI elements of the view
    /// </summary>
    public class ParameterViewModel : GalaSoft.MvvmLight.ViewModelBase, System.IDisposable
    {
        /// <summary>
        /// The Logger of this class forwarded to log4Net
        /// </summary>
        private static readonly ILog msro_oLogger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Error container for validation errors
        /// </summary>
        private ObservableCollection<ValidationError> m_oErrorCollection;
        /// <summary>
        /// Backing store for <see cref="MeasurementComment"/>
        /// </summary>
        private string m_strMeasurementComment;
        /// <summary>
        /// Are there validation errors?
        /// </summary>
        private bool m_bHasParametersValidationErrors;

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterViewModel"/> class.
        /// </summary>
        /// <param name="p_oDataService"></param>
        public ParameterViewModel(ParameterModelDataService p_oDataService)
        {
            // Initialize the ErrorCollection
            m_oErrorCollection = new ObservableCollection<ValidationError>();

            // The handler attached here is detached again in Dispose(bool), so the service must
            // stay the same instance for the object's lifetime; the property is get-only for that
            // reason.
            ParameterModelDataService = p_oDataService;
            ParameterModelDataService.PropertyChanged += this.m_oParameterModelDataService_PropertyChanged;
            m_bHasParametersValidationErrors = false;

            // Register for busy state change notifications
            BusyState.BusyStateChanged += this.BusyState_BusyStateChanged;

            // Starts empty rather than null so that UpdateTrackitDataModel's blank checks and the
            // setter's equality check see a defined value.
            m_strMeasurementComment = string.Empty;

            // CheckInputs is the can-execute predicate, so WPF calls it whenever it re-queries the
            // command. Each call also recomputes HasParametersValidationErrors and
            // PropertiesView.HasPropertiesValidationErrors, which keeps the error indicators in
            // the view current even before the user clicks export.
            ExportCommand = new RelayCommand(OnTrackitImportAction, CheckInputs);
            CancelCommand = new RelayCommand(OnCancelAction);
            ResetCommand = new RelayCommand(OnResetAction);
            HelpCommand = new RelayCommand(OnHelpAction);
            FilesForUploadCommand = new RelayCommand(OnFilesForUploadAction);
            EditModeRadiationUnit = new RelayCommand(OnSetEditModeRadiationUnitAction);
            EditModeMeasuringSoftware = new RelayCommand(OnSetEditModeMeasuringSoftwareAction);
            EditModeMeasuringDevices = new RelayCommand(OnSetEditModeMeasuringDeviceAction);
            FilesForUpload = new ObservableCollection<string>();

            //Register this instance to the messenger for receiving new TrackitDataModel instances
            Messenger.Default.Register<string>(this, this.CreateViewModelHandler);

            //Load the Database with the inserted exportconfiguration
            ParameterModelDataService.LoadDatabase();

            // PropertiesView works on the same data service as this object. TrackItParameters
            // starts empty and is only filled by CreateViewModel, which runs on the
            // "ReadyToCreateViewModel" message or on reset.
            PropertiesView = new PropertiesViewModel(p_oDataService);
            TrackItParameters = new ObservableCollection<TrackItParameterViewModel>();
        }

        /// <summary>
        /// List of TrackitParameters
        /// </summary>
        public ObservableCollection<TrackItParameterViewModel> TrackItParameters { get; set; }

        /// <summary>
        /// The measurement data
        /// </summary>
        public TrackitDataModel ApplicationData => ParameterModelDataService.ParametersForCompletion;

        /// <summary>
        /// Command for canceling a processing step
        /// </summary>
        public ICommand CancelCommand { get; }

        /// <summary>
        /// Gets the <see cref="ExportConfiguration"/>
        /// </summary>
        public Configuration ExportConfiguration => ParameterModelDataService.ExportConfiguration;

        /// <summary>
        /// Gets the title of the window
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (ParameterModelDataService != null)
                {
                    // The application's enum value carries a DisplayAttribute, and its localized
                    // name is put into the WINDOW_TITLE resource format.
                    string strWindowTitle = ParameterModelDataService.ApplicationIdentifier.GetAttributeOfEnumValue<DisplayAttribute>().GetName();
                    return string.Format(Properties.Resources.WINDOW_TITLE, strWindowTitle);
                }

                // Fixed title used only when no data service is set.
                return "Track-it Import";
            }
        }

        /// <summary>
        /// Gets the <see cref="EditModeMeasuringDevices"/>
        /// </summary>
        public ICommand EditModeMeasuringDevices { get; }

        /// <summary>
        /// Gets the <see cref="EditModeMeasuringSoftware"/>
        /// </summary>
        public ICommand EditModeMeasuringSoftware { get; }

        /// <summary>
        /// Gets the <see cref="EditModeRadiationUnit"/>
        /// </summary>
        public ICommand EditModeRadiationUnit { get; }

        /// <summary>
        /// Gets the <see cref="FilesForUpload"/>
        /// </summary>
        public ObservableCollection<string> FilesForUpload { get; set; }

        /// <summary>
        /// Gets the <see cref="FilesForUploadCommand"/>
        /// </summary>
        public ICommand FilesForUploadCommand { get; }

        /// <summary>
        /// Gets the <see cref="HelpCommand"/>
        /// </summary>
        public ICommand HelpCommand { get; }

        /// <summary>
        /// Contains the visibility of checkbox limits in export
        /// </summary>
        public Visibility IsLimitsExport { get; set; }

        /// <summary>
        /// Gets the <see cref="MeasurementComment"/>
        /// </summary>
        public string MeasurementComment
        {
            get
            {
                return m_strMeasurementComment;
            }

            set
            {
                // Skips the assignment and the notification when the text did not change, so
                // bindings are not refreshed for nothing.
                if (value == m_strMeasurementComment)
                {
                    return;
                }

                m_strMeasurementComment = value;
                RaisePropertyChanged(() => MeasurementComment);
            }
        }

        /// <summary>
        /// Command for exporting measurement data
        /// </summary>
        public ICommand ExportCommand { get; }

        /// <summary>
        /// Gets the <see cref="ParameterModelDataService"/>
        /// </summary>
        public ParameterModelDataService ParameterModelDataService { get; }

        /// <summary>
        /// Encapsulate all information about the application calibrationdata
        /// </summary>
        public PropertiesViewModel PropertiesView { get; set; }

        /// <summary>
        /// Command for resetting the ExportConfiguration to an initial state
        /// </summary>
        public ICommand ResetCommand { get; }

        /// <summary>
        /// Indicates weather there are validation errors in the view
        /// </summary>
        public bool HasValidationErrors { get { return m_oErrorCollection.Count > 0; } }

        /// <summary>
        /// Parameter field validation error handling
        /// </summary>
        public bool HasParametersValidationErrors
        {
            get
            {
                return m_bHasParametersValidationErrors;
            }

            set
            {
                // Raises PropertyChanged only on a real change. CheckInputs sets this to false and
                // may set it to true again on every can-execute query, and the guard keeps that
                // from flooding the view with notifications.
                if (value == m_bHasParametersValidationErrors)
                {
                    return;
                }

                m_bHasParametersValidationErrors = value;
                RaisePropertyChanged(() => HasParametersValidationErrors);
            }
        }

        /// <summary>
        /// Gets a value indicating whether the application is busy processing a task
        /// </summary>
        public bool IsBusy
        {
            get
            {
                // Reads the global busy flag on every call. The view learns of changes only
                // through BusyState_BusyStateChanged, which raises the notification for this
                // property.
                return MIMENIX.Components.Wpf.BusyState.IsBusy;
            }
        }
        /// <summary>
        /// True if the instance already was disposed
        /// </summary>
        private bool IsDisposed
        {
            get;
            set;
        }

        /// <summary>
        /// Loads the selected and checked values in <see cref="TrackitDataModel.Parameter"/>
        /// </summary>
        internal void LoadPublishState()
        {
            // Runs after CreateViewModel, because it only changes rows that already exist. Rows
            // with no stored entry keep the IsPublish and UserEnteredItem values CreateViewModel
            // gave them.
            foreach (TrackItParameterViewModel l_oTrackItParameter in TrackItParameters)
            {
                // A null result means no publish state is stored for this application and
                // parameter, so the IsShow default set in CreateViewModel is kept.
                bool? resul = ExportConfiguration.GetPublishState(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameter.OriginalTrackItParameter.Name);

                if (resul != null)
                {
                    l_oTrackItParameter.IsPublish = (bool)resul;
                }
                // Only load possible values from stored config
                if (!l_oTrackItParameter.IsApplicationProvided)
                {
                    // Stored values are only loaded into rows the user edits. Application-provided
                    // rows keep what the measurements supplied.
                    switch (l_oTrackItParameter.OriginalTrackItParameter.ValueType)
                    {
                        case ParameterValueType.Boolean:
                            string l_strBooleanValue = ExportConfiguration.GetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameter.OriginalTrackItParameter.Name);
                            // A Boolean with an empty stored value is shown as "False", so the
                            // entry starts with a value that CheckBooleanInput can check instead
                            // of a blank field.
                            l_oTrackItParameter.UserEnteredItem = l_strBooleanValue == string.Empty ? "False" : l_strBooleanValue;
                            break;
                        case ParameterValueType.Long:
                        case ParameterValueType.String:
                        case ParameterValueType.Enum:
                            // Long, String and Enum values are stored in display form and are
                            // copied back unchanged. SaveActualPublishState writes them the same
                            // way.
                            l_oTrackItParameter.UserEnteredItem = ExportConfiguration.GetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameter.OriginalTrackItParameter.Name);
                            break;
                        case ParameterValueType.Modality:
                            string l_oPublishValueModality = ExportConfiguration.GetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameter.OriginalTrackItParameter.Name);
                            // Blank stored Modality values leave the row's entry untouched,
                            // because the conversion to display text only applies to a stored
                            // value.
                            if (string.IsNullOrWhiteSpace(l_oPublishValueModality))
                            {
                                break;
                            }
                            l_oTrackItParameter.UserEnteredItem = ConverterUtilities.ModalityStoreStringToDisplayString(l_oPublishValueModality);
                            break;
                        case ParameterValueType.Double:
                            string l_oPublishValueDouble = ExportConfiguration.GetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameter.OriginalTrackItParameter.Name);
                            if (string.IsNullOrWhiteSpace(l_oPublishValueDouble))
                            {
                                break;
                            }
                            // The stored Double is formatted for the current UI culture with the
                            // parameter's own Precision. SaveActualPublishState reverses this with
                            // DoubleDisplayStringToStoreString, so the stored form does not depend
                            // on the culture.
                            l_oTrackItParameter.UserEnteredItem = ConverterUtilities.DoubleStoreStringToDisplayString(l_oPublishValueDouble, System.Globalization.CultureInfo.CurrentUICulture, l_oTrackItParameter.OriginalTrackItParameter.Precision);
                            break;
                        case ParameterValueType.Area:
                            string l_oPublishValueFieldSize = ExportConfiguration.GetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameter.OriginalTrackItParameter.Name);
                            // Field sizes are converted only when something is stored; otherwise
                            // the entry keeps its value from CreateViewModel.
                            if (!string.IsNullOrWhiteSpace(l_oPublishValueFieldSize))
                            {
                                l_oTrackItParameter.UserEnteredItem = ConverterUtilities.FieldSizeStoreStringToDisplayString(l_oPublishValueFieldSize, System.Globalization.CultureInfo.CurrentUICulture);
                            }

                            break;
                    }
                }
            }

            // Each of the twelve listed applications reads its own limits-in-export flag from the
            // configuration. Visible when the flag is set, otherwise Collapsed.
            switch (ParameterModelDataService.ApplicationIdentifier)
            {
                case TrackItApplication.RFA300Instrument:
                    IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.RFA300Instrument) ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case TrackItApplication.RTEMEBT1GUI:
                    IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.RTEMEBT1GUI) ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case TrackItApplication.RT63300:
                    IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.RT63300) ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case TrackItApplication.RTmyqa:
                    IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.RTmyqa) ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case TrackItApplication.RTPlacheck:
                    IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.RTPlacheck) ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case TrackItApplication.MRAccept:
                    IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.MRAccept) ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case TrackItApplication.MRHomogeneity:
                    IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.MRHomogeneity) ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case TrackItApplication.MPQLab:
                    IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.MPQLab) ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case TrackItApplication.MPQControl:
                    IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.MPQControl) ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case TrackItApplication.MammoAccept:
                    IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.MammoAccept) ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case TrackItApplication.DentalAccept:
                    IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.DentalAccept) ? Visibility.Visible : Visibility.Collapsed;
                    break;
                case TrackItApplication.OmniProLink:
                    IsLimitsExport = ExportConfiguration.GetIsLimitsInExport(TrackItApplication.OmniProLink) ? Visibility.Visible : Visibility.Collapsed;
                    break;
                default:
                    // Any application not listed above never shows the limits checkbox.
                    IsLimitsExport = Visibility.Collapsed;
                    break;
            }
            // IsLimitsExport is an auto-property that raises no notification itself, so the view
            // is told here after the value is chosen.
            RaisePropertyChanged(() => IsLimitsExport);
        }

        /// <summary>
        /// Save all selected and checked values in <see cref="TrackitDataModel.Parameter"/>
        /// </summary>
        private void SaveActualPublishState()
        {
            // Writes every row's IsPublish flag into the export configuration, keyed by the
            // application identifier's name and the parameter name. The configuration is only
            // written to disk later by SaveExportConfiguration in OnTrackitImportAction.
            foreach (TrackItParameterViewModel l_oTrackItParameter in TrackItParameters)
            {
                ExportConfiguration.SetPublishState(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameter.OriginalTrackItParameter.Name,
                    l_oTrackItParameter.IsPublish);
                // Rows that are not published lose their stored value, so a later LoadPublishState
                // finds an empty value for them.
                if (!l_oTrackItParameter.IsPublish)
                {
                    ExportConfiguration.DeletePublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameter.OriginalTrackItParameter.Name);
                    continue;
                }

                switch (l_oTrackItParameter.OriginalTrackItParameter.ValueType)
                {
                    case ParameterValueType.Modality:
                        // Modality is saved from the selected item's language-independent value,
                        // not from the entry text. Without a selection nothing is written and any
                        // earlier stored value remains.
                        if (l_oTrackItParameter.SelectedPossibleValue?.LanguageIndependentValue == null)
                        {
                            break;
                        }

                        ExportConfiguration.SetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameter.OriginalTrackItParameter.Name,
                            l_oTrackItParameter.SelectedPossibleValue.LanguageIndependentValue);
                        break;
                    case ParameterValueType.Boolean:
                    case ParameterValueType.String:
                    case ParameterValueType.Enum:
                        // Boolean, String and Enum entries are stored exactly as typed, with no
                        // check here; CheckInputs validates Booleans before export.
                        ExportConfiguration.SetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameter.OriginalTrackItParameter.Name, l_oTrackItParameter.UserEnteredItem);
                        break;
                    case ParameterValueType.Long:
                        // Invalid Long input is not written. Any value stored earlier for this
                        // parameter is left in the configuration.
                        if (!ConverterUtilities.CheckLongInput(l_oTrackItParameter.UserEnteredItem, System.Globalization.CultureInfo.CurrentUICulture))
                        {
                            continue;
                        }
                        ExportConfiguration.SetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameter.OriginalTrackItParameter.Name, l_oTrackItParameter.UserEnteredItem);
                        break;

                    case ParameterValueType.Double:
                        // Double entries are converted from the current UI culture's display form
                        // to the store form. A blank result, from a blank or unconvertible entry,
                        // writes nothing and leaves any earlier stored value in place.
                        string l_oPublishValueDouble = ConverterUtilities.DoubleDisplayStringToStoreString(l_oTrackItParameter.UserEnteredItem, System.Globalization.CultureInfo.CurrentUICulture);
                        if (string.IsNullOrWhiteSpace(l_oPublishValueDouble))
                        {
                            break;
                        }
                        ExportConfiguration.SetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameter.OriginalTrackItParameter.Name,
                            l_oPublishValueDouble);
                        break;

                    case ParameterValueType.Area:
                        // Same rule as Double: a blank converted field size writes nothing.
                        string l_oPublishValueFieldSize = ConverterUtilities.FieldSizeDisplayStringToStoreString(l_oTrackItParameter.UserEnteredItem, System.Globalization.CultureInfo.CurrentUICulture);
                        if (string.IsNullOrWhiteSpace(l_oPublishValueFieldSize))
                        {
                            break;
                        }

                        ExportConfiguration.SetPublishValue(ParameterModelDataService.ApplicationIdentifier.ToString(), l_oTrackItParameter.OriginalTrackItParameter.Name,
                            l_oPublishValueFieldSize);
                        break;
                }
            }
            // The radiation unit, software and equipment settings held by PropertiesView are saved
            // after the parameter rows.
            PropertiesView.SavePublishState();
        }

        /// <summary>
        /// Check all inputs if required fields by <see cref="ParameterConfiguration"/> are filled
        /// </summary>
        private bool CheckInputs()
        {
            // Starts from the view's own binding validation errors collected by ValidationError;
            // any such error makes the result false whatever the rows contain.
            bool l_resul = m_oErrorCollection.Count == 0;
            // Reset before the loop so that only errors found in this pass remain set.
            HasParametersValidationErrors = false;

            // Check trackit configured values
            foreach (TrackItParameterViewModel l_oTrackItParameter in TrackItParameters)
            {
                // Only published rows in edit mode are checked. Application-provided rows and
                // unpublished rows never block the export.
                if (l_oTrackItParameter.IsPublish)
                {
                    switch (l_oTrackItParameter.OriginalTrackItParameter.ValueType)
                    {
                        case ParameterValueType.Boolean:
                            if (l_oTrackItParameter.IsEditMode && !ConverterUtilities.CheckBooleanInput(l_oTrackItParameter.UserEnteredItem))
                            {
                                HasParametersValidationErrors = true;
                            }
                            break;
                        case ParameterValueType.Double:
                            if (l_oTrackItParameter.IsEditMode && !ConverterUtilities.CheckDoubleInput(l_oTrackItParameter.UserEnteredItem, System.Globalization.CultureInfo.CurrentUICulture))
                            {
                                HasParametersValidationErrors = true;
                            }
                            break;
                        case ParameterValueType.Long:
                            if (l_oTrackItParameter.IsEditMode && !ConverterUtilities.CheckLongInput(l_oTrackItParameter.UserEnteredItem, System.Globalization.CultureInfo.CurrentUICulture))
                            {
                                HasParametersValidationErrors = true;
                            }
                            break;
                        case ParameterValueType.Area:
                            if (l_oTrackItParameter.IsEditMode && !ConverterUtilities.CheckFieldSizeInput(l_oTrackItParameter.UserEnteredItem, System.Globalization.CultureInfo.CurrentUICulture))
                            {
                                HasParametersValidationErrors = true;
                            }
                            break;
                        case ParameterValueType.String:
                        case ParameterValueType.Enum:
                        case ParameterValueType.Modality:
                            // For String, Enum and Modality any non-blank text passes. Example: "
                            // " fails, while "x" passes.
                            if (l_oTrackItParameter.IsEditMode && string.IsNullOrWhiteSpace(l_oTrackItParameter.UserEnteredItem))
                            {
                                HasParametersValidationErrors = true;
                            }
                            break;
                    }
                }
            }
            // Combines the binding errors with the row errors found above.
            l_resul = l_resul && !HasParametersValidationErrors;

            // Check Properties
            PropertiesView.HasPropertiesValidationErrors = false;

            // The radiation unit is required only in edit mode, while measuring software and
            // equipment are required whenever they are published. The three checks differ on
            // purpose in the shown code, so keep that in mind when changing one.
            if (PropertiesView.IsEditModeRadiationUnit && string.IsNullOrWhiteSpace(PropertiesView.UserEnteredItemRadiationUnit))
            {
                PropertiesView.HasPropertiesValidationErrors = true;
                l_resul = false;
            }

            if (PropertiesView.IsPublishMeasuringSoftware && string.IsNullOrWhiteSpace(PropertiesView.UserEnteredItemMeasuringSoftware))
            {
                PropertiesView.HasPropertiesValidationErrors = true;
                l_resul = false;
            }

            if (PropertiesView.IsPublishMeasuringEquipment && string.IsNullOrWhiteSpace(PropertiesView.UserEnteredItemMeasuringEquipment))
            {
                PropertiesView.HasPropertiesValidationErrors = true;
                l_resul = false;
            }
            // False when any binding error, row error or properties error was found.
            return l_resul && !PropertiesView.HasPropertiesValidationErrors;


        }

        /// <summary>
        /// Create a new ViewModel based upon a new <see cref="ParameterConfiguration"/> instance 
        /// </summary>
        private void CreateViewModel()
        {
            // Appends rows to TrackItParameters without clearing it; OnResetAction clears the list
            // before calling this.
            foreach (TrackItParameter l_oTrackItParameter in ParameterModelDataService.TrackitParameters)
            {
                // Only the settings for the current application count. A parameter with none is
                // not shown for this application at all.
                IEnumerable<TrackItApplicationSetting> l_oTrackItAppSettings = l_oTrackItParameter.TrackItApplicationSettings.Where(x => x.ApplicationId == (long)ParameterModelDataService.ApplicationIdentifier);
                IList<TrackItApplicationSetting> l_oTrackItApplicationSettings = l_oTrackItAppSettings as IList<TrackItApplicationSetting> ?? l_oTrackItAppSettings.ToList();
                if (!l_oTrackItApplicationSettings.Any())
                {
                    continue;
                }
                // Only the first matching setting is used. A parameter is skipped when that
                // setting is neither shown nor default.
                List<TrackItApplicationSetting> l_oApplicationSetting = l_oTrackItApplicationSettings.ToList();

                if (!l_oApplicationSetting[0].IsShow && !l_oApplicationSetting[0].IsDefault)
                {
                    continue;
                }

                IList<string> l_oAllValues = new List<string>();

                IList<Measurement> l_oMeasurements = ApplicationData.Measurements;
                foreach (Measurement l_oMeasurement in l_oMeasurements)
                {
                    // Collects at most one value per measurement, matched by parameter type name.
                    // Example: three measurements where two carry the parameter give two values.
                    Parameter l_oParameterMeasurement = l_oMeasurement.Parameters.FirstOrDefault(x => x.ParameterType.Name == l_oTrackItParameter.Name);
                    if (l_oParameterMeasurement != null)
                    {
                        l_oAllValues.Add(l_oParameterMeasurement.Value);
                    }
                }

                if (l_oAllValues.Count > 0)
                {
                    // Values found in the data make the row application-provided and read-only.
                    // Publishing follows the setting's IsShow flag.
                    TrackItParameterViewModel l_oViewParameter = new TrackItParameterViewModel(l_oTrackItParameter)
                    {
                        SelectedPossibleValue = null,
                        IsApplicationProvided = true,
                        IsEditMode = false,
                        IsPublish = l_oApplicationSetting[0].IsShow
                    };
                    // The distinct values become the tooltip, so the user can see every value
                    // present across the measurements.
                    var l_oUniqueItems = l_oAllValues.Distinct().ToList();
                    l_oViewParameter.ToolTipValues = l_oUniqueItems;
                    // When every measurement has the parameter, the row is multiple only if the
                    // values differ. Example: values "A", "A", "B" over three measurements give
                    // two unique values, so IsMultiple is true. Values "A", "A", "A" give false.
                    if (l_oAllValues.Count == l_oMeasurements.Count)
                    {
                        l_oViewParameter.IsMultiple = l_oUniqueItems.Count <= l_oAllValues.Count && l_oUniqueItems.Count > 1;
                    }
                    else
                    {
                        // When some measurements lack the parameter, the row is always multiple,
                        // because at least one value exists here. Example: "A", "A" over three
                        // measurements gives true.
                        l_oViewParameter.IsMultiple = l_oUniqueItems.Count >= 1;
                    }

                    if (l_oTrackItParameter.ValueType == ParameterValueType.Modality)
                    {
                        // Modality rows offer every member of the Modality enum as a choice, built
                        // from the member's name.
                        foreach (Modality l_oModality in Enum.GetValues(typeof(Modality)).Cast<Modality>())
                        {
                            TrackItPossibleValueViewModel l_oPossibleValueViewModel = new TrackItPossibleValueViewModel(new TrackItPossibleValue(l_oModality.ToString()), ParameterValueType.Modality, null);
                            l_oViewParameter.PossibleValuesViewModels.Add(l_oPossibleValueViewModel);
                        }
                    }
                    TrackItParameters.Add(l_oViewParameter);
                }
                else
                {
                    // A parameter absent from all measurements becomes an editable row the user
                    // must fill. Stored values are loaded into it later by LoadPublishState.
                    TrackItParameterViewModel l_oViewParameter = new TrackItParameterViewModel(l_oTrackItParameter)
                    {
                        SelectedPossibleValue = null,
                        IsApplicationProvided = false,
                        IsPublish = l_oApplicationSetting[0].IsShow,
                        IsEditMode = true,
                        IsMultiple = false
                    };
                    if (l_oTrackItParameter.ValueType == ParameterValueType.Modality)
                    {
                        foreach (Modality l_oModality in Enum.GetValues(typeof(Modality)).Cast<Modality>())
                        {
                            TrackItPossibleValueViewModel l_oPossibleValueViewModel = new TrackItPossibleValueViewModel(new TrackItPossibleValue(l_oModality.ToString()), ParameterValueType.Modality, null);
                            l_oViewParameter.PossibleValuesViewModels.Add(l_oPossibleValueViewModel);
                        }
                    }
                    
                    TrackItParameters.Add(l_oViewParameter);
                }
            }
            // Sorts the rows after all are added, so their order comes from the row type's
            // comparison and not from the database order.
            TrackItParameters.Sort();
            
            // Hands the completion data to PropertiesView, so its radiation unit, software and
            // equipment lists follow the same data set.
            PropertiesView.SetApplicationSpecificData(ParameterModelDataService.ParametersForCompletion);

        }

        private void m_oParameterModelDataService_PropertyChanged(object p_oSender, PropertyChangedEventArgs p_oEventArgs)
        {
            // ApplicationIdentifier changes are ignored. ParametersForCompletion maps to
            // ApplicationData, and any other property name re-notifies the TrackItParameters
            // binding.
            switch (p_oEventArgs.PropertyName)
            {
                case "ApplicationIdentifier":
                    break;
                case "ParametersForCompletion":
                    RaisePropertyChanged(() => ApplicationData);
                    break;
                default:
                    RaisePropertyChanged(() => TrackItParameters);
                    break;

            }
        }

        /// <summary>
        /// Resets TrackitEncapsulation
        /// </summary>
        private void ResetToInitialState()
        {
            // Only empties the row list. The data service, properties and files are reset
            // separately in OnResetAction.
            TrackItParameters.Clear();
        }
        /// <summary>
        /// Updates the TrackitDataModel with the entered information of the user
        /// </summary>
        private void UpdateTrackitDataModel()
        {
            // Both lists are the live collections of ParametersForCompletion, so every change
            // below changes the data that is exported.
            IList<Measurement> l_oAllMeasurements = ParameterModelDataService.ParametersForCompletion.Measurements;
            IList<Limit> l_oAllLimits = ParameterModelDataService.ParametersForCompletion.Limits;

            Comment l_oComment = null;
            // Attached files force a comment, because attachments can only travel inside a
            // comment.
            if (FilesForUpload.Count > 0)
            {
                //If the user only clicks File for Upload but did not insert a comment, insert a dummy comment becaue comment is required by the ApplicationDatabase
                if (string.IsNullOrWhiteSpace(MeasurementComment?.Trim()))
                {
                    l_oComment = new Comment("-");
                }
                else
                {
                    l_oComment = new Comment(MeasurementComment);
                }
                // Each file is read fully into memory. A file that cannot be read is logged as a
                // warning and skipped, and the comment is still added even if every file fails.
                foreach (string l_strFile in FilesForUpload)
                {
                    try
                    {
                        byte[] l_oByteArrayFile = ConverterUtilities.ReadFileIntoByteArray(l_strFile);
                        l_oComment.Attachments.Add(new Attachment(l_strFile, l_oByteArrayFile));
                    }
                    catch (Exception l_oEx)
                    {
                        msro_oLogger.Warn(l_oEx);
                    }
                }
            }
            else if (!string.IsNullOrWhiteSpace(MeasurementComment))
            {
                l_oComment = new Comment(MeasurementComment);
            }


            // The same Comment instance, with its attachments, is added to every measurement
            // rather than a copy for each one.
            if (l_oComment != null)
            {
                //Insert the comment into all Measurements
                foreach (Measurement oMeasurement in l_oAllMeasurements)
                {
                    oMeasurement.Comments.Add(l_oComment);
                }
            }

            foreach (TrackItParameterViewModel l_oConfiguredParameter in TrackItParameters)
            {

                // An unpublished row, or one with a blank entry, has its parameter removed from
                // every measurement and every limit, so it does not reach the export.
                if (!l_oConfiguredParameter.IsPublish || string.IsNullOrWhiteSpace(l_oConfiguredParameter.UserEnteredItem))
                {
                    foreach (Measurement oMeasurement in l_oAllMeasurements)
                    {
                        RemoveParameter(oMeasurement.Parameters, l_oConfiguredParameter);
                    }
                    foreach (Limit oLimit in l_oAllLimits)
                    {
                        RemoveParameter(oLimit.Parameters, l_oConfiguredParameter);
                    }
                    continue;
                }
                // Only edit-mode rows overwrite existing values. A typed entry is used when
                // nothing is selected, and a selection is applied after it, so a selection wins
                // when both are present.
                if (l_oConfiguredParameter.IsEditMode)
                {
                    if (!string.IsNullOrWhiteSpace(l_oConfiguredParameter.UserEnteredItem) && l_oConfiguredParameter.SelectedPossibleValue == null)
                    {
                        UpdateParameterFromUserEnteredItem(l_oAllMeasurements.SelectMany(y => y.Parameters).Where(z => z.ParameterType.Name == l_oConfiguredParameter.OriginalTrackItParameter.Name), l_oConfiguredParameter);
                        UpdateParameterFromUserEnteredItem(l_oAllLimits.SelectMany(y => y.Parameters).Where(z => z.ParameterType.Name == l_oConfiguredParameter.OriginalTrackItParameter.Name), l_oConfiguredParameter);
                    }

                    if (l_oConfiguredParameter.SelectedPossibleValue != null)
                    {
                        UpdateParameterFromSelectedPossibleValue(l_oAllMeasurements.SelectMany(y => y.Parameters).Where(z => z.ParameterType.Name == l_oConfiguredParameter.OriginalTrackItParameter.Name), l_oConfiguredParameter);
                        UpdateParameterFromSelectedPossibleValue(l_oAllLimits.SelectMany(y => y.Parameters).Where(z => z.ParameterType.Name == l_oConfiguredParameter.OriginalTrackItParameter.Name), l_oConfiguredParameter);
                    }
                }
                // New parameters are added to measurements only, never to limits. AddParameter
                // skips measurements that already have the parameter under either its plain or its
                // "*" name.
                foreach (Measurement oMeasurement in l_oAllMeasurements)
                {
                    AddParameter(oMeasurement.Parameters, l_oConfiguredParameter);
                }
            }
            // A typed radiation unit replaces the unit list with one new unit with Id 1 and
            // assigns it to every measurement and limit.
            if (PropertiesView.IsEditModeRadiationUnit && !string.IsNullOrWhiteSpace(PropertiesView.UserEnteredItemRadiationUnit))
            {
                PropertiesView.RadiationUnits.Clear();
                TreatmentUnit l_oTreatmentUnit = new TreatmentUnit(PropertiesView.UserEnteredItemRadiationUnit) { Id = 1 };
                PropertiesView.RadiationUnits.Add(l_oTreatmentUnit);
                foreach (Measurement oMeasurement in l_oAllMeasurements)
                {
                    oMeasurement.TreatmentUnit = l_oTreatmentUnit;
                    oMeasurement.TreatmentUnitId = l_oTreatmentUnit.Id;
                }
                foreach (Limit oLimit in l_oAllLimits)
                {
                    oLimit.TreatmentUnit = l_oTreatmentUnit;
                    oLimit.TreatmentUnitId = l_oTreatmentUnit.Id;
                }
            }

            // Equipment has three outcomes: published and typed replaces it everywhere with one
            // new entry with Id 1; published but not edited leaves it untouched; not published
            // clears the list and sets both reference and Id to null on every measurement and
            // limit.
            if (PropertiesView.IsPublishMeasuringEquipment)
            {
                if (PropertiesView.IsEditModeMeasuringEquipment && !string.IsNullOrWhiteSpace(PropertiesView.UserEnteredItemMeasuringEquipment))
                {
                    PropertiesView.MeasuringEquipment.Clear();
                    MeasuringEquipment l_oMeasuringEquipment = new MeasuringEquipment(PropertiesView.UserEnteredItemMeasuringEquipment) { Id = 1 };
                    PropertiesView.MeasuringEquipment.Add(l_oMeasuringEquipment);
                    foreach (Measurement oMeasurement in l_oAllMeasurements)
                    {
                        oMeasurement.MeasuringEquipment = l_oMeasuringEquipment;
                        oMeasurement.MeasuringEquipmentId = l_oMeasuringEquipment.Id;

                    }
                    foreach (Limit oLimit in l_oAllLimits)
                    {
                        oLimit.MeasuringEquipment = l_oMeasuringEquipment;
                        oLimit.MeasuringEquipmentId = l_oMeasuringEquipment.Id;
                    }
                }
            }
            else
            {
                PropertiesView.MeasuringEquipment.Clear();
                foreach (Measurement oMeasurement in l_oAllMeasurements)
                {
                    oMeasurement.MeasuringEquipment = null;
                    oMeasurement.MeasuringEquipmentId = null;
                }
                foreach (Limit oLimit in l_oAllLimits)
                {
                    oLimit.MeasuringEquipment = null;
                    oLimit.MeasuringEquipmentId = null;
                }
            }

            // Measuring software follows the same three outcomes as equipment above.
            if (PropertiesView.IsPublishMeasuringSoftware)
            {
                if (PropertiesView.IsEditModeMeasuringSoftware && !string.IsNullOrWhiteSpace(PropertiesView.UserEnteredItemMeasuringSoftware))
                {
                    PropertiesView.MeasuringSoftware.Clear();
                    MeasuringSoftware l_oMeasuringSoftware = new MeasuringSoftware(PropertiesView.UserEnteredItemMeasuringSoftware) { Id = 1 };
                    PropertiesView.MeasuringSoftware.Add(l_oMeasuringSoftware);
                    foreach (Measurement oMeasurement in l_oAllMeasurements)
                    {
                        oMeasurement.MeasuringSoftware = l_oMeasuringSoftware;
                        oMeasurement.MeasuringSoftwareId = l_oMeasuringSoftware.Id;
                    }
                    foreach (Limit oLimit in l_oAllLimits)
                    {
                        oLimit.MeasuringSoftware = l_oMeasuringSoftware;
                        oLimit.MeasuringSoftwareId = l_oMeasuringSoftware.Id;
                    }
                }
            }
            else
            {
                PropertiesView.MeasuringSoftware.Clear();
                foreach (Measurement oMeasurement in l_oAllMeasurements)
                {
                    oMeasurement.MeasuringSoftware = null;
                    oMeasurement.MeasuringSoftwareId = null;
                }
                foreach (Limit oLimit in l_oAllLimits)
                {
                    oLimit.MeasuringSoftware = null;
                    oLimit.MeasuringSoftwareId = null;
                }
            }

            //remove duplicates from limits
            var distinctLimits=l_oAllLimits.Distinct().ToList();
            // Duplicates are found with Limit's own equality. The list is refilled in place rather
            // than replaced, so ParametersForCompletion keeps the same list object; an empty list
            // is left alone.
            if (distinctLimits.Count > 0)
            {
                l_oAllLimits.Clear();
                ((List<Limit>)l_oAllLimits).AddRange(distinctLimits);
            }
        }

        /// <summary>
        /// Update a parameter with the user entered values
        /// </summary>
        /// <param name="p_oParameters">the list of parameters to update</param>
        /// <param name="p_oConfiguredParameter">the user entered parameter data</param>
        private static void UpdateParameterFromUserEnteredItem(IEnumerable<Parameter> p_oParameters, TrackItParameterViewModel p_oConfiguredParameter)
        {
                // Double, Modality and Area values are converted to their store form. All other
                // types are stored exactly as entered.
                foreach (Parameter oParameter in p_oParameters.ToList())
                {
                switch (p_oConfiguredParameter.OriginalTrackItParameter.ValueType)
                {
                    case ParameterValueType.Double:
                        oParameter.Value = ConverterUtilities.DoubleDisplayStringToStoreString(p_oConfiguredParameter.UserEnteredItem, System.Globalization.CultureInfo.CurrentUICulture);
                        break;
                    case ParameterValueType.Modality:
                        oParameter.Value = ConverterUtilities.ModalityDisplayStringToStoreString(p_oConfiguredParameter.UserEnteredItem);
                        break;
                    case ParameterValueType.Area:
                        oParameter.Value = ConverterUtilities.FieldSizeDisplayStringToStoreString(p_oConfiguredParameter.UserEnteredItem, System.Globalization.CultureInfo.CurrentUICulture);
                        break;
                    default:
                        oParameter.Value = p_oConfiguredParameter.UserEnteredItem;
                        break;
                }
                // The "*" is added after the value is set, and AddAsterixBeforeNonTemplate adds it
                // only once, so repeated exports do not stack prefixes.
                AddAsterixBeforeNonTemplate(p_oConfiguredParameter, oParameter);
                msro_oLogger.Debug(string.Format("Set parameter {0} = {1}", p_oConfiguredParameter.OriginalTrackItParameter.Name, oParameter.Value));
            }
        }
        /// <summary>
        /// Update a parameter with the user selected values
        /// </summary>
        /// <param name="p_oParameters">the list of parameters to update</param>
        /// <param name="p_oConfiguredParameter">the user selected parameter data</param>
        private static void UpdateParameterFromSelectedPossibleValue(IEnumerable<Parameter> p_oParameters, TrackItParameterViewModel p_oConfiguredParameter)
        {
            // The filter compares ParameterType.Name, which AddAsterixBeforeNonTemplate changes.
            // Taking the list first fixes which parameters are updated before any name is changed.
            var l_oSelectedList = p_oParameters.ToList();
            if (l_oSelectedList.Any())
            {
                foreach (Parameter oParameter in l_oSelectedList)
                {
                    // The language-independent value is stored as is, with no culture conversion.
                    oParameter.Value = p_oConfiguredParameter.SelectedPossibleValue.LanguageIndependentValue;
                    msro_oLogger.Debug(string.Format("Set parameter {0} = {1}", p_oConfiguredParameter.OriginalTrackItParameter.Name, oParameter.Value));
                    AddAsterixBeforeNonTemplate(p_oConfiguredParameter, oParameter);
                }

            }
        }

        /// <summary>
        /// Remove a parameter from the list
        /// </summary>
        /// <param name="p_oParameters">the list of parameters to update</param>
        /// <param name="p_oConfiguredParameter">the user selected parameter data</param>
        private static void RemoveParameter(ICollection<Parameter> p_oParameters,
            TrackItParameterViewModel p_oConfiguredParameter)
        {
            // Only the first parameter whose type name matches exactly is removed. A parameter
            // already renamed to the "*" form does not match here.
            Parameter oParameter = p_oParameters.FirstOrDefault(x => x.ParameterType.Name == p_oConfiguredParameter.OriginalTrackItParameter.Name);
            if (oParameter != null)
            {
                // After removal the collection is cast to HashSet and trimmed, so the collection
                // passed in must be a HashSet.
                p_oParameters.Remove(oParameter);
                ((HashSet<Parameter>)p_oParameters).TrimExcess();
                msro_oLogger.Debug(string.Format("Removed parameter {0}", oParameter.ParameterType.Name));
            }
        }

        /// <summary>
        /// Add a new parameter to the list
        /// </summary>
        /// <param name="p_oParameters">the list of parameters to update</param>
        /// <param name="p_oConfiguredParameter">the user selected parameter data</param>
        private static void AddParameter(ICollection<Parameter> p_oParameters,
            TrackItParameterViewModel p_oConfiguredParameter)
        {
            //Check if measurement data parameter is found in the list of parameters from TIS
            //If the parameter is already in the export list then do not add it again, also when
            //the update above has already put "*" before its name
            if (p_oParameters.FirstOrDefault(x => x?.ParameterType.Name == p_oConfiguredParameter.OriginalTrackItParameter.Name || x?.ParameterType.Name == "*" + p_oConfiguredParameter.OriginalTrackItParameter.Name) != null)
            {
                return;
            }

            // Nothing is added when the row has neither a selection nor a typed entry.
            if (p_oConfiguredParameter.SelectedPossibleValue == null &&
                string.IsNullOrWhiteSpace(p_oConfiguredParameter.UserEnteredItem))
            {
                return;
            }

            // Application-provided rows outside edit mode never add parameters; their values
            // already come from the measurements.
            if (!p_oConfiguredParameter.IsEditMode && p_oConfiguredParameter.IsApplicationProvided) return;
            // The "<Multiple>" text is never written as a value, and a selection alone without
            // typed text adds nothing here.
            if (!string.IsNullOrWhiteSpace(p_oConfiguredParameter.UserEnteredItem) && p_oConfiguredParameter.UserEnteredItem != "<Multiple>")
            {
                string l_strParameterValue;
                switch (p_oConfiguredParameter.OriginalTrackItParameter.ValueType)
                {
                    case ParameterValueType.Double:
                        l_strParameterValue = ConverterUtilities.DoubleDisplayStringToStoreString(p_oConfiguredParameter.UserEnteredItem, System.Globalization.CultureInfo.CurrentUICulture);
                        break;
                    case ParameterValueType.Modality:
                        l_strParameterValue = ConverterUtilities.ModalityDisplayStringToStoreString(p_oConfiguredParameter.UserEnteredItem);
                        break;
                    case ParameterValueType.Area:
                        l_strParameterValue = ConverterUtilities.FieldSizeDisplayStringToStoreString(p_oConfiguredParameter.UserEnteredItem, System.Globalization.CultureInfo.CurrentUICulture);
                        break;
                    default:
                        l_strParameterValue = p_oConfiguredParameter.UserEnteredItem;
                        break;
                }

                // The unit symbol is taken from the parameter's unit when one exists, otherwise
                // null is passed. A null result from the converter adds nothing.
                var l_oParameter = ConverterBase.CreateParameterFromTrackItPossibleValue(p_oConfiguredParameter.OriginalTrackItParameter.Name,
                    p_oConfiguredParameter.OriginalTrackItParameter.ValueType, p_oConfiguredParameter.OriginalTrackItParameter.TrackItUnit?.UnitSymbol, l_strParameterValue, p_oConfiguredParameter.OriginalTrackItParameter.Precision);
                if (l_oParameter != null)
                {
                    AddAsterixBeforeNonTemplate(p_oConfiguredParameter, l_oParameter);
                    p_oParameters.Add(l_oParameter);
                }

            }

        }

        /// <summary>
        /// (except template parameter) prepend * to the parameter name from database
        /// </summary>
        /// <param name="p_oConfiguredParameter">the user selected/entered parameter data</param>
        /// <param name="p_oParameter">Parameter reference </param>
        private static void AddAsterixBeforeNonTemplate(TrackItParameterViewModel p_oConfiguredParameter, Parameter p_oParameter)
        {
            // Template parameters keep their names. Every other parameter is prefixed once, for
            // example "Energy" becomes "*Energy", and "*Energy" stays unchanged.
            if (p_oParameter == null) return;
            if (!p_oConfiguredParameter.OriginalTrackItParameter.IsTemplate && !p_oParameter.ParameterType.Name.StartsWith("*"))
                p_oParameter.ParameterType.Name = "*" + p_oParameter.ParameterType.Name;

        }
        #region IDisposable implementation

        /// <summary>
        /// Public implementation of Dispose pattern callable by consumers.
        /// </summary>
        public void Dispose()
        {
            // Finalization is suppressed, because the cleanup runs here.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// The method is called whenever a validation error in the view is added or removed
        /// </summary>
        /// <param name="p_oSender"></param>
        /// <param name="p_oEventArgs"></param>
        public void ValidationError(object p_oSender, ValidationErrorEventArgs p_oEventArgs)
        {
            // Any action other than Added is treated as a removal, and HasValidationErrors follows
            // the error count.
            if (p_oEventArgs.Action == ValidationErrorEventAction.Added)
            {
                m_oErrorCollection.Add(p_oEventArgs.Error);
            }
            else
            {
                m_oErrorCollection.Remove(p_oEventArgs.Error);
            }

            // Notify the viewmodel the validation error state has changed
            RaisePropertyChanged(() => HasValidationErrors);
        }

        #region private implementation

        /// <summary>
        /// One time cleanup code Dispose all resources used by an instance
        /// </summary>
        /// <param name="p_bDisposing">False if called from the destructor, true otherwise</param>
        private void Dispose(bool p_bDisposing)
        {
            // Detaches the data service handler only on the first call; later calls just set the
            // flag again.
            if (!IsDisposed)
            {
                ParameterModelDataService.PropertyChanged -= this.m_oParameterModelDataService_PropertyChanged;
            }
            IsDisposed = true;
        }

        #region command handling

        private static void OnCancelAction()
        {
        }

        /// <summary>
        /// Any other message text is ignored. The two steps run in this order because
        /// LoadPublishState only fills rows that CreateViewModel created.
        /// </summary>
        private void CreateViewModelHandler(string p_strMessage)
        {
            if (p_strMessage == "ReadyToCreateViewModel")
            {
                CreateViewModel();
                LoadPublishState();
            }
        }

        private void OnFilesForUploadAction()
        {
            // Multiple files may be selected. The dialog is not shown here: the request is sent
            // through the messenger for the view to show it.
            OpenFileDialog l_oFileDialog = new OpenFileDialog();
            l_oFileDialog.Multiselect = true;
            // Show the FileDialog by calling ShowDialog() method: It must be a request to the gui
            CommonDialogRequest l_oRequest = new CommonDialogRequest(l_oFileDialog);
            Messenger.Default.Send(l_oRequest);
            // You can use the selected path now
            bool? l_bResul = l_oRequest.Result;
            // A null or false result means the dialog was cancelled, and the list is left
            // unchanged.
            if (l_bResul != null && (bool)l_bResul)
            {
                // Selected paths are appended, so picking the same file again adds it a second
                // time.
                FilesForUpload.AddRange(l_oFileDialog.FileNames.ToList());
            }
        }

        private void OnHelpAction()
        {
            // The help file is looked up next to the running executable. Example: Language "en"
            // gives "Track-it Import Configuration.en.chm" in that folder.
            FileInfo oFileInfo = new FileInfo(Process.GetCurrentProcess().MainModule.FileName);
            string strCurrentDir = oFileInfo.DirectoryName;

            string l_strFileName = string.Format(@"Track-it Import Configuration.{0}.chm", ExportConfiguration.Language);
            HelpRequest oHelpRequest = new HelpRequest(Path.Combine(strCurrentDir, l_strFileName));
            msro_oLogger.Debug("Opening help file ...");

            Messenger.Default.Send<HelpRequest>(oHelpRequest);
        }

        /// <summary>
        /// Handles the behavior after the user selected the reset action
        /// </summary>
        private void OnResetAction()
        {
            // Clears everything first: rows, database state, properties, files and comment. Then
            // it reloads the database, rebuilds the rows and loads the stored publish states, in
            // the same order the normal start-up path uses.
            ResetToInitialState();
            ParameterModelDataService.ResertToInitialDatabase();

            PropertiesView.ResetToInitialState();
            FilesForUpload.Clear();
            MeasurementComment = string.Empty;

            // ConverterUtilities.UiInvoke is called between each rebuild step; keep these calls
            // when reordering the steps.
            ConverterUtilities.UiInvoke();
            ParameterModelDataService.LoadDatabase();
            ConverterUtilities.UiInvoke();
            CreateViewModel();
            ConverterUtilities.UiInvoke();
            LoadPublishState();
            ConverterUtilities.UiInvoke();
        }
        private void OnSetEditModeMeasuringDeviceAction()
        {
            // Switching to edit mode prefills the entry with the first existing equipment name
            // when there is one, so the user edits the current value rather than starting blank.
            PropertiesView.IsEditModeMeasuringEquipment = true;
            if (PropertiesView.HasItemsMeasuringEquipment)
            {
                PropertiesView.UserEnteredItemMeasuringEquipment = PropertiesView.MeasuringEquipment[0].Name;
            }
        }
        private void OnSetEditModeMeasuringSoftwareAction()
        {
            // Same as for equipment: edit mode starts with the first existing software name.
            PropertiesView.IsEditModeMeasuringSoftware = true;
            if (PropertiesView.HasItemsMeasuringSoftware)
            {
                PropertiesView.UserEnteredItemMeasuringSoftware = PropertiesView.MeasuringSoftware[0].Name;
            }

        }
        private void OnSetEditModeRadiationUnitAction()
        {
            // Same as for equipment: edit mode starts with the first existing radiation unit name.
            PropertiesView.IsEditModeRadiationUnit = true;
            if (PropertiesView.HasItemsRadiationUnits)
            {
                PropertiesView.UserEnteredItemRadiationUnit = PropertiesView.RadiationUnits[0].Name;
            }
        }

        /// <summary>
        /// Handles the behavior after the user selected the export action
        /// </summary>
        private void OnTrackitImportAction()
        {
            // Runs the checks again so the error indicators are current; the returned value is not
            // used here.
            CheckInputs();
            // The database is saved before UpdateTrackitDataModel changes the completion data.
            ParameterModelDataService.SaveDatabase();
            UpdateTrackitDataModel();
            // Publish states are written into ExportConfiguration before SaveExportConfiguration
            // persists it; reversing these two would save the old states.
            SaveActualPublishState();
            PropertiesView.SavePublishState();
            ParameterModelDataService.SaveExportConfiguration();
        }

        #endregion command handling

        /// <summary>
        /// Handles globals state notifications
        /// </summary>
        /// <param name="p_oSender">The source of the event</param>
        /// <param name="p_oEventArgs">A <see cref="ValueChangedEventArgs{T}" /> instance containing the state change information</param>
        private void BusyState_BusyStateChanged(object p_oSender, ValueChangedEventArgs<bool> p_oEventArgs)
        {
            // Logs the old and new busy values, then re-notifies IsBusy, which reads the global
            // flag.
            msro_oLogger.Debug(string.Format("BusyState_BusyStateChanged: {0}, {1}", p_oEventArgs.OldValue, p_oEventArgs.NewValue));

            RaisePropertyChanged(() => IsBusy);
        }


        #endregion private implementation
    }
}
