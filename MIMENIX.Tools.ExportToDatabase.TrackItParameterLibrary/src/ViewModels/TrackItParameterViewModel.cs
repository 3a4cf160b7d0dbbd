/*
 * Wraps one TrackItParameter entity for display and editing, writing changes straight into that
 * entity. The value-type setter keeps the entity consistent by clearing Precision whenever the
 * type is not Double, and it raises change notification through the MVVM Light base. The remaining
 * properties each pick one application setting from the parameter's settings collection by a fixed
 * application id, giving null when none matches.
 */
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using System.Linq;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
    /// <summary>
    /// Viewmodel for browsing TrackIt Parameters
    /// </summary>
    public class TrackItParameterViewModel : TrackItParameterViewModelBase
    {

        #region CTor

        /// <summary>
        /// The entity is held by reference, so edits go directly to it; a null argument makes every
        /// property getter throw.
        /// </summary>
        public TrackItParameterViewModel(TrackItParameter p_oTrackItParameter)
        {
            OriginalParameter = p_oTrackItParameter;
        }

        #endregion CTor



        #region public Properties

        /// <summary>
        /// Replacing the entity raises no PropertyChanged, so bound views keep showing the old
        /// entity's values.
        /// </summary>
        public TrackItParameter OriginalParameter { get; set; }

        /// <summary>
        /// The selected value type for this parameter.
        /// </summary>
        public ParameterValueType? SelectedValueType
        {
            get
            {
                return OriginalParameter.ValueType;
            }
            set
            {
                // Only a real change writes and notifies, so selecting the same type again leaves
                // Precision untouched.
                if (OriginalParameter.ValueType != value)
                {
                    OriginalParameter.ValueType = value;

                    // Precision is kept only for Double. Switching from Double to any other type,
                    // or to null, sets it to null, and switching back does not restore the old
                    // value.
                    if (OriginalParameter.ValueType != ParameterValueType.Double)
                        OriginalParameter.Precision = null;

                    // Only SelectedValueType is announced; nothing here notifies bindings of the
                    // Precision reset.
                    RaisePropertyChanged("SelectedValueType");
                }
            }
        }

        /// <summary>
        /// Returns the setting whose ApplicationId is 12, or null when there is none. The Count
        /// guard just skips the search on an empty collection, where FirstOrDefault would also give
        /// null; a null collection throws. Every property below follows this pattern with a
        /// different id.
        /// </summary>
        public TrackItApplicationSetting BeamAdjust
        {
            get
            {
                TrackItApplicationSetting l_oAppSetting = null;

                if(OriginalParameter.TrackItApplicationSettings.Count > 0)
                    l_oAppSetting = OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == 12);

                return l_oAppSetting;
            }
        }

        public TrackItApplicationSetting BeamDose
        {
            get
            {
                TrackItApplicationSetting l_oAppSetting = null;

                if (OriginalParameter.TrackItApplicationSettings.Count > 0)
                    l_oAppSetting = OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == 1);

                return l_oAppSetting;
            }
        }

        public TrackItApplicationSetting epidSoft
        {
            get
            {
                TrackItApplicationSetting l_oAppSetting = null;

                if (OriginalParameter.TrackItApplicationSettings.Count > 0)
                    l_oAppSetting = OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == 2);

                return l_oAppSetting;
            }
        }

        public TrackItApplicationSetting IsoCheckEpid
        {
            get
            {
                TrackItApplicationSetting l_oAppSetting = null;

                if (OriginalParameter.TrackItApplicationSettings.Count > 0)
                    l_oAppSetting = OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == 3);

                return l_oAppSetting;
            }
        }

        public TrackItApplicationSetting MultiCheck
        {
            get
            {
                TrackItApplicationSetting l_oAppSetting = null;

                if (OriginalParameter.TrackItApplicationSettings.Count > 0)
                    l_oAppSetting = OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == 4);

                return l_oAppSetting;
            }
        }

        public TrackItApplicationSetting NOMEX
        {
            get
            {
                TrackItApplicationSetting l_oAppSetting = null;

                if (OriginalParameter.TrackItApplicationSettings.Count > 0)
                    l_oAppSetting = OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == 5);

                return l_oAppSetting;
            }
        }

        /// <summary>
        /// Ids do not follow declaration order: this property uses 11, and VeriSoft below uses 10.
        /// No property uses id 8 or 9.
        /// </summary>
        public TrackItApplicationSetting PQASoft
        {
            get
            {
                TrackItApplicationSetting l_oAppSetting = null;

                if (OriginalParameter.TrackItApplicationSettings.Count > 0)
                    l_oAppSetting = OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == 11);

                return l_oAppSetting;
            }
        }

        public TrackItApplicationSetting MIMENIXAnalyze
        {
            get
            {
                TrackItApplicationSetting l_oAppSetting = null;

                if (OriginalParameter.TrackItApplicationSettings.Count > 0)
                    l_oAppSetting = OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == 6);

                return l_oAppSetting;
            }
        }

        public TrackItApplicationSetting QuickCheck
        {
            get
            {
                TrackItApplicationSetting l_oAppSetting = null;

                if (OriginalParameter.TrackItApplicationSettings.Count > 0)
                    l_oAppSetting = OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == 7);

                return l_oAppSetting;
            }
        }

        public TrackItApplicationSetting VeriSoft
        {
            get
            {
                TrackItApplicationSetting l_oAppSetting = null;

                if (OriginalParameter.TrackItApplicationSettings.Count > 0)
                    l_oAppSetting = OriginalParameter.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == 10);

                return l_oAppSetting;
            }
        }
        #endregion public Properties

    }
}
