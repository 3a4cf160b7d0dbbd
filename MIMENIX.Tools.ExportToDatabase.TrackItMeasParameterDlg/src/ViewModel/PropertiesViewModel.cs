/*
 * Holds the dialog state for three lists of a TrackIt data model (treatment units, measuring
 * software, measuring equipment) and whether software and equipment are published. It loads and
 * saves that state through the data service's export configuration, keyed by the model's
 * application identifier. SetApplicationSpecificData has to run first: it stores the model, binds
 * the three lists and calls LoadPublishState, and the load, save and reset methods all read the
 * model. Setters raise change notification for themselves and for every computed property that
 * depends on them, so bound views refresh. While a list holds two or more items and its edit mode
 * is off, the entered-text getters show the "multiple" resource text instead of the stored string.
 */
using JetBrains.Annotations;

using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Model;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel
{
    public class PropertiesViewModel : INotifyPropertyChanged, IDisposable
    {
#region Construction, Destruction, Initialization

        /// <summary>
        /// Only the data service is stored here; the data model and the three lists stay null until
        /// SetApplicationSpecificData is called.
        /// </summary>
        public PropertiesViewModel(ParameterModelDataService p_oDataService)
        {
            IsDisposed = false;
            m_oDataService = p_oDataService;
        }

#endregion

#region events

        public event PropertyChangedEventHandler PropertyChanged;

#endregion

#region Properties

        /// <summary>
        /// True only for two or more items, so a single item shows its own name; a null list gives
        /// a null comparison, which counts as false.
        /// </summary>
        public bool HasItemsMeasuringEquipment => MeasuringEquipment?.Count > 1;

        public bool HasItemsMeasuringSoftware => MeasuringSoftware?.Count > 1;

        public bool HasItemsRadiationUnits => RadiationUnits?.Count > 1;

        /// <summary>
        /// Only stored and notified here; nothing in this class reads it.
        /// </summary>
        public bool HasPropertiesValidationErrors
        {
            get => m_bHasPropertiesValidationErrors;
            set
            {
                if (value == m_bHasPropertiesValidationErrors)
                {
                    return;
                }
                m_bHasPropertiesValidationErrors = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Also notifies UserEnteredItemMeasuringEquipment, whose getter switches between the
        /// "multiple" text and the stored string on this flag, and the GUI-enabled flag that
        /// combines it with the publish state.
        /// </summary>
        public bool IsEditModeMeasuringEquipment
        {
            get => m_bIsEditModeMeasuringEquipment;
            set
            {
                if (value.Equals(m_bIsEditModeMeasuringEquipment))
                {
                    return;
                }
                m_bIsEditModeMeasuringEquipment = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(UserEnteredItemMeasuringEquipment));
                OnPropertyChanged(nameof(IsMeasurementEquipmentGuiEnabled));
            }
        }

        public bool IsEditModeMeasuringSoftware
        {
            get => m_bIsEditModeMeasuringSoftware;
            set
            {
                if (value.Equals(m_bIsEditModeMeasuringSoftware))
                {
                    return;
                }
                m_bIsEditModeMeasuringSoftware = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(UserEnteredItemMeasuringSoftware));
                OnPropertyChanged(nameof(IsMeasurementSoftwareGuiEnabled));
            }
        }

        /// <summary>
        /// Radiation units have no GUI-enabled counterpart, so only the entered-text display is
        /// notified besides the flag itself.
        /// </summary>
        public bool IsEditModeRadiationUnit
        {
            get => m_bIsEditModeRadiationUnit;
            set
            {
                if (value.Equals(m_bIsEditModeRadiationUnit))
                {
                    return;
                }
                m_bIsEditModeRadiationUnit = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(UserEnteredItemRadiationUnit));
            }
        }

        /// <summary>
        /// Set only by LoadPublishState: false when the unit list is empty or null, and true when
        /// it has at least one unit and no stored unit was added.
        /// </summary>
        public bool IsEditModeMultipleRadiationUnit
        {
            get => m_bIsEditModeMultipleRadiationUnit;
            set
            {
                if (value.Equals(m_bIsEditModeMultipleRadiationUnit))
                {
                    return;
                }
                m_bIsEditModeMultipleRadiationUnit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Turning publishing off clears the entered text through its public setter, which raises
        /// its own notification. The getter can still show the "multiple" text if several items
        /// exist and edit mode is off.
        /// </summary>
        public bool IsPublishMeasuringEquipment
        {
            get => m_bIsPublishMeasuringEquipment;
            set
            {
                if (value.Equals(m_bIsPublishMeasuringEquipment))
                {
                    return;
                }
                m_bIsPublishMeasuringEquipment = value;

                if (!m_bIsPublishMeasuringEquipment)
                {
                    UserEnteredItemMeasuringEquipment = string.Empty;
                }

                OnPropertyChanged();
                OnPropertyChanged(nameof(IsMeasurementEquipmentGuiEnabled));
            }
        }

        public bool IsPublishMeasuringSoftware
        {
            get => m_bIsPublishMeasuringSoftware;
            set
            {
                if (value.Equals(m_bIsPublishMeasuringSoftware))
                {
                    return;
                }
                m_bIsPublishMeasuringSoftware = value;
                if (!m_bIsPublishMeasuringSoftware)
                {
                    UserEnteredItemMeasuringSoftware = string.Empty;
                }

                OnPropertyChanged();
                OnPropertyChanged(nameof(IsMeasurementSoftwareGuiEnabled));
            }
        }

        /// <summary>
        /// There is no equality check, so assigning the same list again still notifies. HasItems
        /// and the entered-text display are notified too because both depend on the list's count.
        /// </summary>
        public IList<MeasuringEquipment> MeasuringEquipment
        {
            get => m_oMeasuringEquipment;
            private set
            {
                m_oMeasuringEquipment = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(HasItemsMeasuringEquipment));
                OnPropertyChanged(nameof(UserEnteredItemMeasuringEquipment));
            }
        }

        public IList<MeasuringSoftware> MeasuringSoftware
        {
            get => m_oMeasuringSoftware;
            private set
            {
                m_oMeasuringSoftware = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(HasItemsMeasuringSoftware));
                OnPropertyChanged(nameof(UserEnteredItemMeasuringSoftware));
            }
        }

        public IList<TreatmentUnit> RadiationUnits
        {
            get => m_oRadiationUnits;
            private set
            {
                m_oRadiationUnits = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(HasItemsRadiationUnits));
                OnPropertyChanged(nameof(UserEnteredItemRadiationUnit));
            }
        }

        /// <summary>
        /// Example: with 3 items and edit mode off the getter returns the resource text; with edit
        /// mode on it returns the stored string. The setter compares against the field, not the
        /// displayed value.
        /// </summary>
        public string UserEnteredItemMeasuringEquipment
        {
            get
            {
                if (HasItemsMeasuringEquipment && !IsEditModeMeasuringEquipment)
                {
                    return Resources.CBOX_ITEM_Multiple;
                }

                return m_strUserEnteredItemMeasuringEquipment;
            }
            set
            {
                if (value == m_strUserEnteredItemMeasuringEquipment)
                {
                    return;
                }
                m_strUserEnteredItemMeasuringEquipment = value;
                OnPropertyChanged();
            }
        }

        public string UserEnteredItemMeasuringSoftware
        {
            get
            {
                if (HasItemsMeasuringSoftware && !IsEditModeMeasuringSoftware)
                {
                    return Resources.CBOX_ITEM_Multiple;
                }
                return m_strUserEnteredItemMeasuringSoftware;
            }
            set
            {
                if (value == m_strUserEnteredItemMeasuringSoftware)
                {
                    return;
                }
                m_strUserEnteredItemMeasuringSoftware = value;
                OnPropertyChanged();
            }
        }

        public string UserEnteredItemRadiationUnit
        {
            get
            {
                if (HasItemsRadiationUnits && !IsEditModeRadiationUnit)
                {
                    return Resources.CBOX_ITEM_Multiple;
                }
                return m_strUserEnteredItemRadiationUnit;
            }
            set
            {
                if (value == m_strUserEnteredItemRadiationUnit)
                {
                    return;
                }
                m_strUserEnteredItemRadiationUnit = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// True only when the software is both published and in edit mode.
        /// </summary>
        public bool IsMeasurementSoftwareGuiEnabled => IsPublishMeasuringSoftware && IsEditModeMeasuringSoftware;

        public bool IsMeasurementEquipmentGuiEnabled => IsPublishMeasuringEquipment && IsEditModeMeasuringEquipment;
#endregion

#region Member data

        /// <summary>
        /// Set to true only by Dispose(bool).
        /// </summary>
        protected bool IsDisposed
        {
            get;
            private set;
        }
#endregion

#region Methods

        /// <summary>
        /// Reads two publish flags and three stored names for the application identifier, derives
        /// edit modes from list counts, clears the entered texts, then fills them by case.
        /// Radiation units: 0 units gives edit mode on; if a unit name is stored, it is also added
        /// to the model as a TreatmentUnit and shown. 1 unit shows its name with edit mode off and
        /// multiple on. 3 units leaves edit mode off, multiple on and the text empty, so the getter
        /// shows "multiple".
        /// </summary>
        public void LoadPublishState()
        {
            IsPublishMeasuringSoftware = m_oDataService.ExportConfiguration.GetPublishMeasuringSoftwareState(m_oDataModel.TrackItApplicationIdentifier.ToString());
            IsPublishMeasuringEquipment = m_oDataService.ExportConfiguration.GetPublishMeasuringEquipmentState(m_oDataModel.TrackItApplicationIdentifier.ToString());

            string l_strMeasuringSoftware = m_oDataService.ExportConfiguration.GetMeasuringSoftware(m_oDataModel.TrackItApplicationIdentifier.ToString());
            string l_strMeasuringEquipment = m_oDataService.ExportConfiguration.GetMeasuringEquipment(m_oDataModel.TrackItApplicationIdentifier.ToString());
            string l_strRadiationUnit = m_oDataService.ExportConfiguration.GetRadiationUnit(m_oDataModel.TrackItApplicationIdentifier.ToString());

            // With a null list `?.Count == 0` is false, so edit mode ends up off, and `> 0` is
            // false as well.
            IsEditModeRadiationUnit = RadiationUnits?.Count == 0;
            IsEditModeMeasuringSoftware = MeasuringSoftware?.Count == 0;
            IsEditModeMeasuringEquipment = MeasuringEquipment?.Count == 0;
            IsEditModeMultipleRadiationUnit = RadiationUnits?.Count > 0;

            // Clearing first means the two-or-more case keeps an empty stored value, and no text
            // from an earlier load survives.
            UserEnteredItemRadiationUnit = string.Empty;
            UserEnteredItemMeasuringSoftware = string.Empty;
            UserEnteredItemMeasuringEquipment = string.Empty;

            if (RadiationUnits?.Count == 1)
            {
                UserEnteredItemRadiationUnit = RadiationUnits[0].Name;
                IsEditModeRadiationUnit = false;
                IsEditModeMultipleRadiationUnit = true;
            }

            if (RadiationUnits?.Count == 0 && !string.IsNullOrWhiteSpace(l_strRadiationUnit))
            {
                // RadiationUnits is not reassigned, so no notification is raised here for the list
                // or for HasItemsRadiationUnits.
                TreatmentUnit l_oTreatmentUnit = new TreatmentUnit(l_strRadiationUnit);
                m_oDataModel.TreatmentUnits.Add(l_oTreatmentUnit);
                UserEnteredItemRadiationUnit = l_strRadiationUnit;
                IsEditModeRadiationUnit = true;
                IsEditModeMultipleRadiationUnit = false;
            }

            // Unlike radiation units, edit modes for software and equipment are not changed in
            // these branches; they keep what the count checks above set.
            if (MeasuringSoftware?.Count == 1)
            {
                UserEnteredItemMeasuringSoftware = MeasuringSoftware[0].Name;
            }

            if (MeasuringSoftware?.Count == 0 && !string.IsNullOrWhiteSpace(l_strMeasuringSoftware))
            {
                MeasuringSoftware l_oMeasuringSoftware = new MeasuringSoftware(l_strMeasuringSoftware);

                m_oDataModel.MeasuringSoftware.Add(l_oMeasuringSoftware);

                UserEnteredItemMeasuringSoftware = l_strMeasuringSoftware;
            }

            if (MeasuringEquipment?.Count == 1)
            {
                UserEnteredItemMeasuringEquipment = MeasuringEquipment[0].Name;
            }

            if (MeasuringEquipment?.Count == 0 && !string.IsNullOrWhiteSpace(l_strMeasuringEquipment))
            {
                MeasuringEquipment l_oMeasuringEquipment = new MeasuringEquipment(l_strMeasuringEquipment);

                m_oDataModel.MeasuringEquipment.Add(l_oMeasuringEquipment);

                UserEnteredItemMeasuringEquipment = l_strMeasuringEquipment;
            }
        }

        /// <summary>
        /// Turns the edit modes off, forces publishing on and clears the texts, calls
        /// ConverterUtilities.UiInvoke, then reloads. LoadPublishState overwrites the publish flags
        /// and texts with values from the configuration.
        /// </summary>
        public void ResetToInitialState()
        {
            IsEditModeRadiationUnit = false;
            IsEditModeMeasuringSoftware = false;
            IsEditModeMeasuringEquipment = false;

            IsPublishMeasuringSoftware = true;
            IsPublishMeasuringEquipment = true;
            UserEnteredItemRadiationUnit = string.Empty;
            UserEnteredItemMeasuringSoftware = string.Empty;
            UserEnteredItemMeasuringEquipment = string.Empty;

            ConverterUtilities.UiInvoke();

            LoadPublishState();
        }

        /// <summary>
        /// Writes the raw backing fields, not the getters, so the "multiple" display text is never
        /// persisted. Publish state goes under the keys "MeasuringEquipment" and
        /// "MeasuringSoftware"; radiation units have no publish state.
        /// </summary>
        public void SavePublishState()
        {
            m_oDataService.ExportConfiguration.SetRadiationUnit(m_oDataModel.TrackItApplicationIdentifier.ToString(), m_strUserEnteredItemRadiationUnit);
            m_oDataService.ExportConfiguration.SetMeasuringSoftware(m_oDataModel.TrackItApplicationIdentifier.ToString(), m_strUserEnteredItemMeasuringSoftware);
            m_oDataService.ExportConfiguration.SetMeasuringEquipment(m_oDataModel.TrackItApplicationIdentifier.ToString(), m_strUserEnteredItemMeasuringEquipment);
            m_oDataService.ExportConfiguration.SetPublishState(m_oDataModel.TrackItApplicationIdentifier.ToString(), "MeasuringEquipment", IsPublishMeasuringEquipment);
            m_oDataService.ExportConfiguration.SetPublishState(m_oDataModel.TrackItApplicationIdentifier.ToString(), "MeasuringSoftware", IsPublishMeasuringSoftware);
        }

        /// <summary>
        /// Order matters: the model is stored before the lists are read from it, and the lists are
        /// bound before LoadPublishState, which branches on their counts.
        /// </summary>
        public void SetApplicationSpecificData(TrackitDataModel.TrackitDataModel p_oTrackitDataModel)
        {
            m_oDataModel = p_oTrackitDataModel;

            RadiationUnits = m_oDataModel.TreatmentUnits;
            MeasuringSoftware = m_oDataModel.MeasuringSoftware;
            MeasuringEquipment = m_oDataModel.MeasuringEquipment;
            LoadPublishState();
        }
#endregion

#region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Sets IsDisposed to true whatever p_bDisposing is; no resources are released here.
        /// </summary>
        protected virtual void Dispose(bool p_bDisposing)
        {
            if (!IsDisposed)
            { }

            IsDisposed = true;
        }
#endregion

#region Implementation of INotifyPropertyChanged
        /// <summary>
        /// CallerMemberName supplies the calling property's name when no argument is given; the
        /// null-conditional call skips raising when nothing is subscribed.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
#endregion


#region Member Data

        /// <summary>
        /// Assigned once in the constructor; every configuration read and write goes through its
        /// ExportConfiguration.
        /// </summary>
        private readonly ParameterModelDataService m_oDataService;

        [NotNull]
        private IList<MeasuringEquipment> m_oMeasuringEquipment;

        private bool m_bHasPropertiesValidationErrors;

        private bool m_bIsEditModeMeasuringEquipment;

        private bool m_bIsEditModeMeasuringSoftware;

        private bool m_bIsEditModeMultipleRadiationUnit;

        private bool m_bIsEditModeRadiationUnit;

        private bool m_bIsPublishMeasuringEquipment;

        private bool m_bIsPublishMeasuringSoftware;

        /// <summary>
        /// Null until SetApplicationSpecificData; LoadPublishState adds stored names to its
        /// collections.
        /// </summary>
        private TrackitDataModel.TrackitDataModel m_oDataModel;

        [NotNull]
        private IList<MeasuringSoftware> m_oMeasuringSoftware;

        [NotNull]
        private IList<TreatmentUnit> m_oRadiationUnits;

        /// <summary>
        /// Raw entered texts, returned by the getters only outside the "multiple" case and written
        /// as they are by SavePublishState.
        /// </summary>
        [CanBeNull]
        private string m_strUserEnteredItemMeasuringEquipment;

        [CanBeNull]
        private string m_strUserEnteredItemMeasuringSoftware;

        [CanBeNull]
        private string m_strUserEnteredItemRadiationUnit;

#endregion
    }
}
