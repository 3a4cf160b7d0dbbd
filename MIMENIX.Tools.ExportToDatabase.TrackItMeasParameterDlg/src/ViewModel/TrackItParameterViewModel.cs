/*
 * Wraps one TrackItParameter for editing: it builds a view-model for each of its possible values,
 * tracks the edit, publish and application-provided flags, and keeps the text the user entered.
 * Entered text is converted to a store string by the parameter's value type. If no possible value
 * has that store string, a new non-template value is added both to the view-model collection and
 * to the parameter's own list. Clearing the text removes the matching non-template value from
 * both. The SetEditMode command enters edit mode and pre-fills the first tooltip value, and
 * outside edit mode the displayed text comes from the tooltip values.
 */
using GalaSoft.MvvmLight.Command;

using JetBrains.Annotations;

using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Framework.Conversion;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using ParameterValueType = MIMENIX.Tools.ExportToDatabase.TrackitDataModel.ParameterValueType;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel
{
    public class TrackItParameterViewModel : INotifyPropertyChanged
    {
#region Construction, Destruction, Initialization

        /// <summary>
        /// The private setter builds PossibleValuesViewModels from the parameter. If null is
        /// passed, the equality check returns early and the collection stays null.
        /// </summary>
        public TrackItParameterViewModel(TrackItParameter p_oTrackItParameter)
        {
            OriginalTrackItParameter = p_oTrackItParameter;
            SetEditMode = new RelayCommand(OnSetEditModeAction);
        }

#endregion

#region events

        public event PropertyChangedEventHandler PropertyChanged;

#endregion

#region Properties

        /// <summary>
        /// Uses the current UI culture's decimal separator; with "." this gives "##.#x##.#".
        /// </summary>
        public string AreaFormatString => $"##{CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator}#x##{CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator}#";

        /// <summary>
        /// A null parameter gives "#". A null Precision gives "#" plus the separator padded to 5
        /// characters, e.g. "#.###". Precision 2 pads to 4, giving "#.##", and a precision of 0 or
        /// below stays "#".
        /// </summary>
        public string FloatFormatString
        {
            get
            {
                string l_strFormatString = "#";

                if (OriginalTrackItParameter == null)
                {
                    return l_strFormatString;
                }

                if (OriginalTrackItParameter.Precision == null)
                {
                    l_strFormatString = $"#{CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator}";
                    l_strFormatString = l_strFormatString.PadRight(5, '#');
                    return l_strFormatString;
                }

                if (OriginalTrackItParameter.Precision > 0)
                {
                    l_strFormatString = $"#{CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator}";
                    l_strFormatString = l_strFormatString.PadRight(OriginalTrackItParameter.Precision.Value + 2, '#');
                }

                return l_strFormatString;
            }
        }

        /// <summary>
        /// A null list counts as having no tooltip values.
        /// </summary>
        public bool HasToolTipValues => ToolTipValues?.Count > 0;

        public bool IsApplicationProvided
        {
            get => m_bIsApplicationProvided;
            set
            {
                if (value.Equals(m_bIsApplicationProvided))
                {
                    return;
                }
                m_bIsApplicationProvided = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsEditButtonVisible));
            }
        }

        public bool IsEditButtonVisible => IsApplicationProvided && !IsEditMode;

        /// <summary>
        /// Also notifies UserEnteredItem, because its getter shows tooltip values only outside edit
        /// mode, and the flags that combine edit mode with the publish and application-provided
        /// states.
        /// </summary>
        public bool IsEditMode
        {
            get => m_bIsEditMode;
            set
            {
                if (value.Equals(m_bIsEditMode))
                {
                    return;
                }
                m_bIsEditMode = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(IsGuiEnabled));
                OnPropertyChanged(nameof(IsEditButtonVisible));
                OnPropertyChanged(nameof(IsWarnIconVisible));
                OnPropertyChanged(nameof(UserEnteredItem));
                OnPropertyChanged(nameof(IsFFFEdit));
            }
        }

        /// <summary>
        /// True when there is more than one tooltip value and edit mode is off.
        /// </summary>
        public bool IsFFFEdit => ToolTipValues?.Count > 1 && !m_bIsEditMode;

        public bool IsGuiEnabled => m_bIsPublish && IsEditMode;

        public bool IsNotApplicationProvided => !m_bIsApplicationProvided;

        /// <summary>
        /// Turning publishing off clears the field directly rather than through UserEnteredItem, so
        /// no possible value is removed and the selection is unchanged; the display is then
        /// notified.
        /// </summary>
        public bool IsPublish
        {
            get => m_bIsPublish;
            set
            {
                if (value.Equals(m_bIsPublish))
                {
                    return;
                }
                m_bIsPublish = value;
                if (!m_bIsPublish)
                {
                    m_strUserEnteredItem = string.Empty;
                }
                OnPropertyChanged();
                OnPropertyChanged(nameof(UserEnteredItem));
                OnPropertyChanged(nameof(IsGuiEnabled));
                OnPropertyChanged(nameof(IsEditButtonVisible));
                OnPropertyChanged(nameof(IsWarnIconVisible));
            }
        }

        public bool IsWarnIconVisible => IsApplicationProvided && IsEditMode;

        /// <summary>
        /// Rebuilds PossibleValuesViewModels as a new collection, passing the parameter's value
        /// type and precision to each item. Assigning the same reference does nothing.
        /// </summary>
        [CanBeNull]
        public TrackItParameter OriginalTrackItParameter
        {
            get => m_oOriginalTrackItParameter;
            private set
            {
                if (Equals(value, m_oOriginalTrackItParameter))
                {
                    return;
                }
                m_oOriginalTrackItParameter = value;

                PossibleValuesViewModels = new ObservableCollection<TrackItPossibleValueViewModel>();
                // ReSharper disable once LoopCanBeConvertedToQuery
                foreach (TrackItPossibleValue l_oTrackItPossibleValue in m_oOriginalTrackItParameter.TrackItPossibleValues)
                {
                    PossibleValuesViewModels.Add(new TrackItPossibleValueViewModel(l_oTrackItPossibleValue, m_oOriginalTrackItParameter.ValueType, m_oOriginalTrackItParameter.Precision));
                }

                OnPropertyChanged();
                OnPropertyChanged(nameof(FloatFormatString));
                OnPropertyChanged(nameof(SelectedPossibleValue));
            }
        }

        [CanBeNull]
        public ObservableCollection<TrackItPossibleValueViewModel> PossibleValuesViewModels
        {
            get => m_oPossibleValuesViewModels;
            private set
            {
                if (Equals(value, m_oPossibleValuesViewModels))
                {
                    return;
                }
                m_oPossibleValuesViewModels = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// A non-null selection copies its language-specific text into UserEnteredItem through that
        /// setter, which may add a possible value. Selecting null leaves the text as it is.
        /// </summary>
        [CanBeNull]
        public TrackItPossibleValueViewModel SelectedPossibleValue
        {
            get => m_oSelectedPossibleValue;
            set
            {
                if (value == m_oSelectedPossibleValue)
                {
                    return;
                }
                m_oSelectedPossibleValue = value;
                OnPropertyChanged();

                if (m_oSelectedPossibleValue != null)
                {
                    UserEnteredItem = m_oSelectedPossibleValue.LanguageSpecificValue;
                }
            }
        }

        /// <summary>
        /// Created once in the constructor; it runs OnSetEditModeAction.
        /// </summary>
        public ICommand SetEditMode
        {
            get;
        }

        [CanBeNull]
        public IList<string> ToolTipValues
        {
            get => m_oToolTipValues;
            set
            {
                if (value == m_oToolTipValues)
                {
                    return;
                }
                m_oToolTipValues = value;
                OnPropertyChanged();
            }
        }
#endregion

#region Member data

        /// <summary>
        /// Plain property with no notification; it is read only by the UserEnteredItem getter
        /// outside edit mode.
        /// </summary>
        public bool IsMultiple
        {
            get;
            set;
        }

        /// <summary>
        /// Outside edit mode with tooltip values, IsMultiple gives the resource text and a single
        /// tooltip gives that value, e.g. ["5"] shows "5". Two or more tooltips without IsMultiple
        /// fall through to the stored field.
        /// </summary>
        [CanBeNull]
        public string UserEnteredItem
        {
            get
            {
                if (!IsEditMode && HasToolTipValues && ToolTipValues != null)
                {
                    if (IsMultiple)
                    {
                        return Resources.CBOX_ITEM_Multiple;
                    }
                    if (ToolTipValues.Count == 1)
                    {
                        return ToolTipValues[0];
                    }
                }

                return m_strUserEnteredItem;
            }
            set
            {
                if (value == m_strUserEnteredItem)
                {
                    return;
                }

                // Blank input over non-blank stored text removes the first possible value whose
                // language-specific text equals the stored text, unless it is a template. The
                // field becomes empty rather than the blank value, and the selection is cleared.
                // The null selection skips the copy-back, so this setter is not re-entered.
                if (string.IsNullOrWhiteSpace(value) && !string.IsNullOrWhiteSpace(m_strUserEnteredItem))
                {
                    //Remove if currently a string is in the entered item
                    TrackItPossibleValueViewModel l_oValueToRemove = PossibleValuesViewModels.FirstOrDefault(x => x.LanguageSpecificValue == m_strUserEnteredItem);

                    TrackItPossibleValue l_oGPOV = l_oValueToRemove?.OriginalValue;

                    if (l_oGPOV?.IsTemplate == false)
                    {
                        PossibleValuesViewModels.Remove(l_oValueToRemove);
                        OriginalTrackItParameter.TrackItPossibleValues.Remove(l_oGPOV);
                    }

                    m_strUserEnteredItem = string.Empty;
                    OnPropertyChanged();
                    SelectedPossibleValue = null;
                    return;
                }
                // If conversion yields null or blank, e.g. "abc" for a Double parameter, nothing
                // is added, but the text is still stored below. Matching uses the
                // language-independent store string, so a value is added only when no match with
                // an original value exists.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    //Check if it is not already in the possible values
                    //Add a new alias here - checking type and conversion ToStoreString
                    string l_strFormattedStoreString = UserInputToFormattedStoreString(value, OriginalTrackItParameter.Precision);
                    if (!string.IsNullOrWhiteSpace(l_strFormattedStoreString))
                    {
                        if (PossibleValuesViewModels.FirstOrDefault(x => x.LanguageIndependentValue == l_strFormattedStoreString)?.OriginalValue == null)
                        {
                            TrackItPossibleValue l_oTrackItPossibleValue = new TrackItPossibleValue(l_strFormattedStoreString)
                            {
                                IsTemplate = false,
                                IsFromMeasurement = false
                            };
                            TrackItPossibleValueViewModel l_oTrackItPossibleValueMV = new TrackItPossibleValueViewModel(l_oTrackItPossibleValue, OriginalTrackItParameter.ValueType, OriginalTrackItParameter.Precision);
                            PossibleValuesViewModels.Add(l_oTrackItPossibleValueMV);
                            OriginalTrackItParameter.TrackItPossibleValues.Add(l_oTrackItPossibleValue);
                            OnPropertyChanged(nameof(PossibleValuesViewModels));
                        }
                    }
                }

                // Keeps the text as typed, not the formatted store string.
                m_strUserEnteredItem = value;
                OnPropertyChanged();
            }
        }
#endregion

#region Methods

        /// <summary>
        /// Edit mode is switched on first, so the getter returns the stored field and not tooltip
        /// text. If that is blank, the first tooltip value goes through the setter and may be added
        /// as a possible value. Example: tooltips ["12,5","13"] with an empty field give edit mode
        /// on and the text "12,5".
        /// </summary>
        private void OnSetEditModeAction()
        {
            IsEditMode = true;

            if (HasToolTipValues && string.IsNullOrWhiteSpace(UserEnteredItem))
            {
                SelectedPossibleValue = null;
                UserEnteredItem = ToolTipValues[0];
            }
        }

        /// <summary>
        /// Returns null when the value type matches none of the branches or parsing fails.
        /// </summary>
        [CanBeNull]
        private string UserInputToFormattedStoreString(string p_strUserInput, int? p_iPrecision)
        {
            string l_strResult = null;

            if (OriginalTrackItParameter.ValueType == ParameterValueType.Double)
            {
                // Both "," and "." become the culture separator, so "1,5" and "1.5" parse alike.
                // Input containing both marks, such as "1,000.5", then holds two separators and
                // fails to parse.
                p_strUserInput = p_strUserInput.Replace(",", CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator);
                p_strUserInput = p_strUserInput.Replace(".", CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator);

                if (double.TryParse(p_strUserInput, NumberStyles.Float, CultureInfo.CurrentUICulture.NumberFormat, out double l_dData))
                {
                    // With a precision, the Framework conversion overload taking a separator and
                    // the precision formats the value; otherwise ToStoreString does.
                    if (p_iPrecision != null)
                    {
                        l_strResult = l_dData.ToString(".", p_iPrecision.Value);
                    }
                    else
                    {
                        l_strResult = l_dData.ToStoreString();
                    }
                }
            }

            // Long values are parsed as 32-bit int, so numbers outside the int range, or "1.5",
            // give null.
            if (OriginalTrackItParameter.ValueType == ParameterValueType.Long && int.TryParse(p_strUserInput, NumberStyles.Integer, CultureInfo.CurrentUICulture.NumberFormat, out int l_iValue))
            {
                l_strResult = l_iValue.ToString();
            }

            if (OriginalTrackItParameter.ValueType == ParameterValueType.String || OriginalTrackItParameter.ValueType == ParameterValueType.Enum)
            {
                l_strResult = p_strUserInput;
            }

            // Area text is converted by ConverterUtilities using the current UI culture.
            if (OriginalTrackItParameter.ValueType == ParameterValueType.Area)
            {
                l_strResult = ConverterUtilities.FieldSizeDisplayStringToStoreString(p_strUserInput, CultureInfo.CurrentUICulture);
            }

            return l_strResult;
        }
#endregion

#region Implementation of INotifyPropertyChanged

        /// <summary>
        /// CallerMemberName supplies the calling property's name when no argument is given.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string p_strPropertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p_strPropertyName));
        }
#endregion


#region Member Data

        private bool m_bIsApplicationProvided;

        private bool m_bIsEditMode;

        private bool m_bIsPublish;

        /// <summary>
        /// Only set through the constructor; UserEnteredItem adds entries to its possible values
        /// and removes them.
        /// </summary>
        [CanBeNull]
        private TrackItParameter m_oOriginalTrackItParameter;

        [CanBeNull]
        private ObservableCollection<TrackItPossibleValueViewModel> m_oPossibleValuesViewModels;

        [CanBeNull]
        private TrackItPossibleValueViewModel m_oSelectedPossibleValue;

        [CanBeNull]
        private IList<string> m_oToolTipValues;

        /// <summary>
        /// Raw entered text returned outside the tooltip cases; IsPublish can clear it directly.
        /// </summary>
        [CanBeNull]
        private string m_strUserEnteredItem;
#endregion
    }
}
