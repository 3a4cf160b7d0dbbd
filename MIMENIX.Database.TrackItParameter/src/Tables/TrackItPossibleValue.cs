using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using System.Runtime.Serialization;
using MIMENIX.Database.EntityFramework;
using MIMENIX.Database.TrackItParameter.Properties;

namespace MIMENIX.Database.TrackItParameter.Tables
{
    /// <summary>
    ///     Displays the database settings that define the possible values for a parameter, such as: quantity value, beam plane.
    /// </summary>
    [DataContract]
    [DebuggerDisplay("Id={Id}, Value={Value}")]
    [Table("TrackItPossibleValues")]
    public class TrackItPossibleValue : ValidatableEntity, IEntityWithId
    {
        #region Members
        /// <summary>
        /// Runtime-only flag. It is excluded from the table by NotMapped and has no DataMember, so
        /// it is neither stored nor serialized.
        /// </summary>
        private bool m_bIsFromMeasurement;
        private bool m_bIsTemplate;
        private long m_iId;
        /// <summary>
        /// Nullable because a possible value may exist without a parameter. Instances from the
        /// helper constructor start unlinked.
        /// </summary>
        private long? m_iTrackItParameterId;
        private TrackItParameter m_oTrackItParameter;
        private string m_strValue;
        private string m_strGuid;
        #endregion

        #region Constructors/Destructors
        /// <summary>
        ///     Default constructor.
        /// </summary>
        public TrackItPossibleValue()
        {
            // A fresh Guid per instance. The helper constructor chains here, so copies get one as
            // well.
            Guid = System.Guid.NewGuid().ToString();
        }
        
        /// <summary>
        ///     Helper constructor. Creates a new possible value template.
        /// </summary>
        /// <param name="p_strValue"> The value of the possible value. </param>
        public TrackItPossibleValue(string p_strValue) : this()
        {
            Value = p_strValue;
            // Applied after the value, so any instance built with a value text starts as a
            // template.
            IsTemplate = true;
        }
        #endregion


        #region Interface IEntityWithId
        /// <summary>
        ///     The id of the possible value.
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
                if (m_iId == value)
                    return;

                m_iId = value;
                RaisePropertyChanged("Id");
            }
        }
        #endregion

        #region Properties
        /// <summary>
        ///     The guid of the possible value.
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
                if (m_strGuid == value)
                    return;

                m_strGuid = value;
                RaisePropertyChanged("Guid");
            }
        }

        /// <summary>
        ///     The string value of the possible value.
        /// </summary>
        [Required(ErrorMessageResourceName = "VALIDATION_TrackItPossibleValue_Value_Required", ErrorMessageResourceType = typeof(Resources))]
        [StringLength(40, MinimumLength = 1, ErrorMessageResourceName = "VALIDATION_TrackItPossibleValue_Value_Length", ErrorMessageResourceType = typeof(Resources))]
        [Display(Name = "InternalDisplay_TrackItPossibleValue_Value", ResourceType = typeof(Resources))]
        [DataMember]
        public string Value
        {
            get
            {
                return m_strValue;
            }
            set
            {
                // String equality here is by value, so reassigning identical text raises no
                // PropertyChanged.
                if (m_strValue == value)
                    return;

                m_strValue = value;
                RaisePropertyChanged("Value");
            }
        }

        /// <summary>
        ///     Wheter the possible value is a template or not.
        /// </summary>
        [Display(Name = "InternalDisplay_TrackItPossibleValue_IsTemplate", ResourceType = typeof(Resources))]
        [DataMember]
        public bool IsTemplate
        {
            get
            {
                return m_bIsTemplate;
            }
            set
            {
                if (m_bIsTemplate == value)
                    return;

                m_bIsTemplate = value;
                RaisePropertyChanged("IsTemplate");
            }
        }

        /// <summary>
        ///     The id of the parameter the possible value belongs to.
        /// </summary>
        [ForeignKey("TrackItParameter")]
        [DataMember]
        public long? TrackItParameterId
        {
            get
            {
                return m_iTrackItParameterId;
            }
            set
            {
                if (m_iTrackItParameterId == value)
                    return;

                m_iTrackItParameterId = value;
                RaisePropertyChanged("TrackItParameterId");
            }
        }

        /// <summary>
        ///     Gets and sets the linked TrackItParameter object.
        /// </summary>
        [Display(Name = "InternalDisplay_TrackItPossibleValue_MeasurementId", ResourceType = typeof(Resources))]
        [DataMember]
        public virtual TrackItParameter TrackItParameter
        {
            get
            {
                return m_oTrackItParameter;
            }
            set
            {
                // The reference comparison skips notification when the same parameter object is
                // assigned again. Two different objects for the same row still count as a change.
                if (ReferenceEquals(m_oTrackItParameter, value)) return;

                m_oTrackItParameter = value;
                RaisePropertyChanged("TrackItParameter");
            }
        }

        /// <summary>
        ///     Tells if this possible value is from measurement. Is not serialized to database.
        /// </summary>
        [NotMapped]
        public bool IsFromMeasurement
        {
            get
            {
                return m_bIsFromMeasurement;
            }
            set
            {
                if (m_bIsFromMeasurement == value)
                    return;

                m_bIsFromMeasurement = value;
                RaisePropertyChanged("IsFromMeasurement");
            }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Creates a new possible value with this value text, attached to the same parameter as the
        /// source.
        /// </summary>
        internal TrackItPossibleValue CreateCopy()
        {
            // The helper constructor marks the result as a template, so the initializer sets
            // IsTemplate back to false. The copy keeps the link to the same parameter object and
            // id. Id is left at 0 and a new Guid is generated, so saving the copy adds a new row.
            return new TrackItPossibleValue(Value)
            {
                TrackItParameter = TrackItParameter,
                TrackItParameterId = TrackItParameterId,
                IsTemplate = false,
            };
        }
        #endregion
    }
}
