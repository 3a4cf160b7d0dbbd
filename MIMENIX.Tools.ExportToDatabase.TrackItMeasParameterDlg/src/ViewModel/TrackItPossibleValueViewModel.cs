/*
 * Wraps one stored possible value of a parameter. The constructor derives two strings from the raw
 * text and the value type: a language-independent form and a form formatted for the current UI
 * culture. Stored numbers use "." as the decimal separator, and Double and Area values are
 * reformatted with the UI culture's separator at the given precision. Both derived strings raise
 * PropertyChanged only when they change. A null or unlisted value type throws
 * ArgumentOutOfRangeException.
 */
using System;
using System.Globalization;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Framework.Conversion;


namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel
{
    public class TrackItPossibleValueViewModel : INotifyPropertyChanged
    {
        #region private fields

        /// <summary>
        /// Both fields stay null until the constructor assigns them. Some paths leave one of them
        /// null.
        /// </summary>
        private string m_strLanguageIndependentValue = null;
        private string m_strLanguageSpecificValue = null;

        #endregion


        #region public constructor
        public TrackItPossibleValueViewModel(TrackItPossibleValue p_oTrackItPossibleValue, ParameterValueType? p_oValueType, int? p_iPrecision)
        {
            OriginalValue = p_oTrackItPossibleValue;
            ValueType = p_oValueType;
            Precision = p_iPrecision;

            // Stored values are parsed with a fixed "." separator whatever the machine culture is.
            // A new NumberFormatInfo otherwise starts with invariant settings.
            NumberFormatInfo l_oFloatingPointUsCulture = new NumberFormatInfo
            {
                NumberDecimalSeparator = "."
            };
            
            if(ValueType != null)
            {
                switch ((ParameterValueType)ValueType)
                {
                    case ParameterValueType.Modality:
                        // Enum member names are compared exactly with the stored text. With no
                        // match, FirstOrDefault yields default(Modality), the value 0, whose name
                        // and display name are then used.
                        Modality l_oModality = Enum.GetValues(typeof(Modality)).Cast<Modality>().FirstOrDefault(x => x.ToString() == p_oTrackItPossibleValue.Value);

                        this.LanguageIndependentValue = l_oModality.ToString();
                        this.LanguageSpecificValue = l_oModality.GetDisplayName();
                        
                        // Returning here skips the final line, so the stored raw text does not
                        // overwrite the enum name.
                        return;
                    case ParameterValueType.Boolean:
                        // Boolean text is displayed unchanged. Only "True" or "Yes" map to "True",
                        // and only "False" or "No" map to "False", case-sensitively. Other text
                        // leaves the language-independent value null.
                        LanguageSpecificValue = OriginalValue.Value;

                        if (OriginalValue.Value == "True" || OriginalValue.Value == "Yes")
                        {
                            LanguageIndependentValue = "True";
                        }
                        if (OriginalValue.Value == "False" || OriginalValue.Value == "No")
                        {
                            LanguageIndependentValue = "False";
                        }
                        // The return keeps the mapped "True" or "False" from being overwritten by
                        // the raw text below.
                        return;

                    case ParameterValueType.String:
                    case ParameterValueType.Enum:
                    case ParameterValueType.Long:

                                // String, Enum and Long values display exactly as stored. After
                                // the break, the final line also copies that text into
                                // LanguageIndependentValue.
                                LanguageSpecificValue = OriginalValue.Value;

                        break;
                    
                    case ParameterValueType.Double:

                        double l_dValue;

         
                        // Text that does not parse breaks out with LanguageSpecificValue still
                        // null. The raw text is still set as the language-independent value.
                        if (!double.TryParse(OriginalValue.Value, NumberStyles.Float, l_oFloatingPointUsCulture, out l_dValue))
                        {
                            break;
                        }
                        
                        // The value is narrowed to float and formatted with the UI culture's
                        // separator, using the given precision or 3 when none is given.
                        if(p_iPrecision != null)
                            LanguageSpecificValue = BaseTypes.ToString((float)l_dValue, CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator, (int)p_iPrecision);
                        else            
                            LanguageSpecificValue = BaseTypes.ToString((float)l_dValue, CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator, 3);
                        
                        break;
                    
                    case ParameterValueType.Area:
                        // For "12.5x7" the parts are "12.5" and "7". Anything other than exactly
                        // two parts leaves the display text null.
                        string[] l_strValues = OriginalValue.Value.Split('x');

                        if (l_strValues.Length != 2)
                        {
                            LanguageSpecificValue = null;
                            break;
                        }

                        double l_dValue1, l_dValue2;
                        // Both sides must parse with the "." format. If either fails, the display
                        // text is null.
                        if (!double.TryParse(l_strValues[0].Trim(), NumberStyles.Float, l_oFloatingPointUsCulture, out l_dValue1) || !double.TryParse(l_strValues[1].Trim(), NumberStyles.Float, l_oFloatingPointUsCulture, out l_dValue2))
                        {
                            LanguageSpecificValue = null;
                            break;
                        }
                        
                        // Both sides use the same precision, defaulting to 1 here rather than the
                        // 3 used for Double.
                        if(p_iPrecision != null)
                            LanguageSpecificValue = $"{BaseTypes.ToString((float)l_dValue1, CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator, (int)p_iPrecision)}x{BaseTypes.ToString((float)l_dValue2, CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator, (int)p_iPrecision)}";
                        else 
                            LanguageSpecificValue = $"{BaseTypes.ToString((float)l_dValue1, CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator, 1)}x{BaseTypes.ToString((float)l_dValue2, CultureInfo.CurrentUICulture.NumberFormat.NumberDecimalSeparator, 1)}";
                        
                        break;

                    default:
                        // Value types with no case are rejected outright.
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }

            // Reached only by the types that break out of the switch (String, Enum, Long, Double
            // and Area). For them the stored text is kept unchanged as the language-independent
            // value.
            LanguageIndependentValue = OriginalValue.Value;
            
        }
        #endregion

        #region public properties
        public TrackItPossibleValue OriginalValue { get; private set; }
        
        public string LanguageIndependentValue
        {
            get { return m_strLanguageIndependentValue; }
            set
            {
                // Assigning an equal value returns early, so bindings get no change event for a
                // no-op.
                if (value == m_strLanguageIndependentValue) return;
                m_strLanguageIndependentValue = value;
                OnPropertyChanged();
            }

        }

        public string LanguageSpecificValue
        {
            get { return m_strLanguageSpecificValue; }
            set
            {
                if (value == m_strLanguageSpecificValue) return;
                m_strLanguageSpecificValue = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Both are get-only and fixed by the constructor.
        /// </summary>
        public int? Precision { get; }
        public ParameterValueType? ValueType { get; }

        #endregion

        #region events

        public event PropertyChangedEventHandler PropertyChanged;
        
        #endregion



        #region protected methods
        /// <summary>
        /// CallerMemberName fills in the calling property's name, so the setters can call this with
        /// no argument.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string p_strPropertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(p_strPropertyName));
        }
        #endregion
    }
}
