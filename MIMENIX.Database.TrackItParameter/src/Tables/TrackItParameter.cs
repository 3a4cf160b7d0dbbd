/*
 * Defines the Entity Framework entity for a parameter. It is stored in the TrackItParameters table
 * and serialized as a data contract that keeps object references. Each property setter compares
 * the new value with the stored one and calls RaisePropertyChanged only on a real change, so bound
 * views get one notification per change. The parameter points to an optional unit through both
 * TrackItUnitId and the TrackItUnit navigation property. It owns collections of possible values
 * and application settings, which the constructor creates empty. CreateCopy builds a non-template
 * duplicate with a new Guid and freshly constructed child objects.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using System.Runtime.Serialization;
using MIMENIX.Database.EntityFramework;
using MIMENIX.Database.TrackItParameter.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Database.TrackItParameter.Tables
{
    /// <summary>
    ///     Displays the database settings that define a parameter, such as: value type, unit, possible values.
    /// </summary>
    [DataContract(IsReference = true)]
    [DebuggerDisplay("Id={Id}, Name={Name}")]
    [Table("TrackItParameters")]
    public class TrackItParameter : ValidatableEntity, IEntityWithId
    {
        #region Members
        private string m_strName;
        private bool m_bIsTemplate;
        /// <summary>
        /// Stays 0 until the database assigns the identity value, so a new or copied parameter has
        /// Id 0.
        /// </summary>
        private long m_iId;
        private ObservableCollection<TrackItPossibleValue> m_oTrackItPossibleValues;
        private TrackItUnit m_oTrackItUnit;
        private ObservableCollection<TrackItApplicationSetting> m_oTrackItApplicationSettings;
        private string m_strGuid;
        /// <summary>
        /// The nullable value type, unit id and precision stay null until they are set; this class
        /// fills in no default for them.
        /// </summary>
        private ParameterValueType? m_eValueType;
        private long? m_iTrackItUnitId;
        private int? m_iPrecision;
        private string m_strComment;
        #endregion

        #region Constructors/Destructors
        /// <summary>
        ///     Default constructor.
        /// </summary>
        public TrackItParameter() 
        {
            // Every instance, copies included, gets a fresh Guid string, and the Guid setter
            // raises PropertyChanged because the value changes from null.
            Guid = System.Guid.NewGuid().ToString();
            // Both collections are created here, so they are not null after construction;
            // CreateCopy adds to the copy's collections without checking for null.
            TrackItPossibleValues = new ObservableCollection<TrackItPossibleValue>();
            TrackItApplicationSettings = new ObservableCollection<TrackItApplicationSetting>();
        }

        /// <summary>
        ///     Helper constructor. Creates a new parameter.
        /// </summary>
        /// <param name="p_strName"> The name of the parameter. </param>
        public TrackItParameter(string p_strName) : this()
        {
            // Chains to the default constructor first, so the Guid and the empty collections
            // already exist when Name is set.
            Name = p_strName;
        }
        #endregion


        #region Interface IEntityWithId
        /// <summary>
        ///     The id of the parameter.
        /// </summary>
        [Required]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        [DataMember]
        public long Id
        {
            get
            {
                return m_iId;
            }
            set
            {
                // Skips the assignment and the notification when the value is unchanged; the same
                // guard is used by every setter in this class.
                if (m_iId == value) return;

                m_iId = value;
                RaisePropertyChanged("Id");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        ///     The guid of the parameter.
        /// </summary>
        [DataMember]
        public string Guid
        {
            get
            {
                return m_strGuid;
            }
            set
            {
                if (m_strGuid == value) return;

                m_strGuid = value;
                RaisePropertyChanged("Guid");
            }
        }

        /// <summary>
        ///     The name of the parameter.
        /// </summary>
        [Display(Name = "InternalDisplay_TrackItParameters_Name", ResourceType = typeof(Resources))]
        [Required(ErrorMessageResourceName = "VALIDATION_TrackItParameters_Name_Required", ErrorMessageResourceType = typeof(Resources))]
        [StringLength(40, MinimumLength = 2, ErrorMessageResourceName = "VALIDATION_TrackItParameters_Name_Length", ErrorMessageResourceType = typeof(Resources))]
        [DataMember]
        public string Name
        {
            get
            {
                return m_strName;
            }
            set
            {
                // Name is declared required with 2 to 40 characters, but the setter itself stores
                // any string, including null or empty.
                if (m_strName == value) return;

                m_strName = value;
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        ///     The value type of the parameter.
        /// </summary>
        [Display(Name = "InternalDisplay_TrackItParameters_ValueType", ResourceType = typeof(Resources))]
        [DataMember]
        public ParameterValueType? ValueType
        {
            get
            {
                return m_eValueType;
            }
            set
            {
                if (m_eValueType == value) return;

                m_eValueType = value;
                RaisePropertyChanged("ValueType");
            }
        }
        
        /// <summary>
        ///     The precision of the parameter.
        /// </summary>
        [Display(Name = "InternalDisplay_TrackItParameters_Precision", ResourceType = typeof(Resources))]
        [Range(0, 15, ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName="VALIDATION_TrackItParameters_Precision")]
        [DataMember]
        public int? Precision
        {
            get
            {
                return m_iPrecision;
            }
            set
            {
                // The Range attribute allows 0 to 15 or null, but the setter stores any int,
                // including values outside that range.
                if (m_iPrecision == value) return;

                m_iPrecision = value;
                RaisePropertyChanged("Precision");
            }
        }

        /// <summary>
        ///     Wheter the parameter is a template or not.
        /// </summary>
        [Display(Name = "InternalDisplay_TrackItParameters_IsTemplate", ResourceType = typeof(Resources))]
        [DataMember]
        public bool IsTemplate
        {
            get
            {
                return m_bIsTemplate;
            }
            set
            {
                if (m_bIsTemplate == value) return;

                m_bIsTemplate = value;
                RaisePropertyChanged("IsTemplate");
            }
        }

        /// <summary>
        ///     The comment of the parameter.
        /// </summary>
        [Display(Name = "InternalDisplay_TrackItParameters_Comment", ResourceType = typeof(Resources))]
        [StringLength(255, ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName="VALIDATION_TrackItParameters_Comment_Length")]
        [DataMember]
        public string Comment
        {
            get
            {
                return m_strComment;
            }
            set
            {
                if (m_strComment == value)
                    return;

                m_strComment = value;
                RaisePropertyChanged("Comment");
            }
        }

        /// <summary>
        ///     The id of the unit of the parameter.
        /// </summary>
        [Display(Name = "InternalDisplay_TrackItParameters_UnitId", ResourceType = typeof(Resources))]
        [DataMember]
        [ForeignKey("TrackItUnit")]
        public long? TrackItUnitId
        {
            get
            {
                return m_iTrackItUnitId;
            }
            set
            {
                if (m_iTrackItUnitId == value) return;

                m_iTrackItUnitId = value;
                RaisePropertyChanged("TrackItUnitId");
            }
        }

        /// <summary>
        ///     Gets and sets the linked TrackItUnit object.
        /// </summary>
        [Display(Name = "InternalDisplay_TrackItParameters_Unit", ResourceType = typeof(Resources))]
        [DataMember]
        public virtual TrackItUnit TrackItUnit
        {
            get
            {
                return m_oTrackItUnit;
            }
            set
            {
                // Compares by reference, so assigning a different unit object with the same
                // contents still replaces the field and raises PropertyChanged.
                if (ReferenceEquals(m_oTrackItUnit, value)) return;

                // A unit whose UnitSymbol is "None" is stored as null, so it acts as no unit, and
                // this setter does not change TrackItUnitId. Example: assigning a "None" unit
                // while the field is already null still raises PropertyChanged, because the
                // reference check above compared the field against the "None" object.
                m_oTrackItUnit = (value?.UnitSymbol == "None") ? null : value;
                RaisePropertyChanged("TrackItUnit");
            }
        }

        /// <summary>
        ///     Gets and sets the linked TrackItPossibleValues objects.
        /// </summary>
        [Display(Name = "InternalDisplay_TrackItParameters_PossibleValues", ResourceType = typeof(Resources))]
        [DataMember]
        public virtual ObservableCollection<TrackItPossibleValue> TrackItPossibleValues
        {
            get
            {
                return m_oTrackItPossibleValues;
            }
            set
            {
                // Replacing the whole collection raises PropertyChanged for this property; adding
                // or removing items raises only the collection's own events.
                if (ReferenceEquals(m_oTrackItPossibleValues, value)) return;

                m_oTrackItPossibleValues = value;
                RaisePropertyChanged("TrackItPossibleValues");
            }
        }

        /// <summary>
        ///     Gets and sets the linked TrackItApplicationSetting objects.
        /// </summary>
        [Display(Name = "InternalDisplay_TrackItParameters_ApplicationSettings", ResourceType = typeof(Resources))]
        [DataMember]
        public virtual ObservableCollection<TrackItApplicationSetting> TrackItApplicationSettings
        {
            get
            {
                return m_oTrackItApplicationSettings;
            }
            set
            {
                if (ReferenceEquals(m_oTrackItApplicationSettings, value)) return;

                m_oTrackItApplicationSettings = value;
                RaisePropertyChanged("TrackItApplicationSettings");
            }
        }

        /// <summary>
        /// This is not mapped. Displays all Entities, that are bound to this instance.
        /// </summary>
        [NotMapped]
        public ICollection<Uri> BoundEntities { set; get; }
        #endregion
        
        #region Internal Methods
        /// <summary>
        /// Returns a new, unsaved, non-template parameter. It takes over Name, unit, unit id, value
        /// type, precision and comment, but Id stays 0, a new Guid is generated, and BoundEntities
        /// is not copied.
        /// </summary>
        internal TrackItParameter CreateCopy()
        {
            // The unit reference is shared with the source, not copied, so both parameters point
            // to the same TrackItUnit object.
            TrackItParameter oCopy = new TrackItParameter(Name)
            {
                TrackItUnit = TrackItUnit,
                TrackItUnitId = TrackItUnitId,
                ValueType = ValueType,
                Precision = Precision,
                Comment = Comment,
            };
            // Each application setting is rebuilt from its ApplicationId, cast to
            // TrackItApplication, and linked to the copy, so the copy shares no setting object
            // with the source. Every new setting gets the same three false flags. If the
            // collection has been set to null, the foreach throws NullReferenceException.
            foreach (TrackItApplicationSetting oApplSetting in TrackItApplicationSettings)
            {
                oCopy.TrackItApplicationSettings.Add(
                    new TrackItApplicationSetting((TrackItApplication)oApplSetting.ApplicationId, oCopy, false, false, false));
            }
            foreach (TrackItPossibleValue oPossibleValue in TrackItPossibleValues)
            {
                // Only the Value string is carried over. The one-argument TrackItPossibleValue
                // constructor marks each new value as a template and leaves its parameter link
                // unset.
                oCopy.TrackItPossibleValues.Add(new TrackItPossibleValue(oPossibleValue.Value));
            }
            // Ensures the copy is not a template, whatever IsTemplate value the source had.
            oCopy.IsTemplate = false;
            return oCopy;
        }
        #endregion
    }
}
