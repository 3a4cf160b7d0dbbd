/*
 * Defines the entity for a unit, stored in the TrackItUnits table, with a symbol, a description, a
 * template flag, a database identity Id and a Guid. The default constructor fills the symbol and
 * description with resource strings, so a new unit starts with placeholder text. The two-argument
 * constructor replaces that text and marks the unit as a template. Setters raise PropertyChanged
 * only when the value changes. CreateCopy yields a non-template unit with the same text, a new
 * Guid and Id 0. A parameter that is given a unit whose symbol is "None" stores no unit at all.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using System.Runtime.Serialization;
using MIMENIX.Database.EntityFramework;
using MIMENIX.Database.TrackItParameter.Properties;

namespace MIMENIX.Database.TrackItParameter.Tables
{
    /// <summary>
    ///     Displays the database settings that define the values for the parameter, such as: units, application settings.
    /// </summary>
    [DataContract]
    [DebuggerDisplay("Id={Id}, Description={Description}, Value={UnitSymbol}, IsTemplate={IsTemplate}")]
    [Table("TrackItUnits")]
    public class TrackItUnit : ValidatableEntity, IEntityWithId
    {
        #region Members
        private bool m_bIsTemplate;
        /// <summary>
        /// Stays 0 until the database assigns the identity value, so new and copied units have Id
        /// 0.
        /// </summary>
        private long m_iId;
        private string m_strDescription;
        private string m_strUnitSymbol;
        private string m_strGuid;
        #endregion

        #region Constructors/Destructors
        /// <summary>
        ///     Default constructor
        /// </summary>
        public TrackItUnit()
        {
            // Each unit, copies included, gets its own Guid string when it is constructed.
            Guid = System.Guid.NewGuid().ToString();
            // These placeholder texts from the resources give a unit made with the default
            // constructor a non-null Description and UnitSymbol.
            Description = Resources.DefaultValue_NewDescription;
            UnitSymbol = Resources.DefaultValue_NewUnit;
        }

        /// <summary>
        ///     Helper constructor. Creates a new TrackItUnit template.
        /// </summary>
        /// <param name="p_strUnitSymbol"> The unit symbol that should be used. </param>
        /// <param name="p_strDescription"> The description the unit should have. </param>
        public TrackItUnit(string p_strUnitSymbol, string p_strDescription) : this()
        {
            // Runs after the default constructor, so the resource placeholders are set first and
            // then overwritten, and each differing value raises PropertyChanged.
            Description = p_strDescription;
            UnitSymbol = p_strUnitSymbol;
            IsTemplate = true;
        }
        #endregion

        #region Interface IEntityWithId
        /// <summary>
        ///     The id of the unit.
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
        ///     The guid of the unit.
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
        ///     The description of the unit.
        /// </summary>
        [Required(ErrorMessageResourceName = "VALIDATION_TrackItUnit_Description_Required", ErrorMessageResourceType = typeof(Resources))]
        [StringLength(60, MinimumLength = 2, ErrorMessageResourceName = "VALIDATION_TrackItUnit_Description_Length", ErrorMessageResourceType = typeof(Resources))]
        [Display(Name = "InternalDisplay_TrackItUnit_Description", ResourceType = typeof(Resources))]
        [DataMember]
        public string Description
        {
            get
            {
                return m_strDescription;
            }
            set
            {
                // Description is declared required with 2 to 60 characters and UnitSymbol with 1
                // to 10, but both setters store any string and leave the checking to those
                // attributes.
                if (m_strDescription == value)
                    return;

                m_strDescription = value;
                RaisePropertyChanged("Description");
            }
        }

        /// <summary>
        ///     The unit symbol of the unit.
        /// </summary>
        [Required(ErrorMessageResourceName = "VALIDATION_TrackItUnit_UnitSymbol_Required", ErrorMessageResourceType = typeof(Resources))]
        [StringLength(10, MinimumLength = 1, ErrorMessageResourceName = "VALIDATION_TrackItUnit_UnitSymbol_Length", ErrorMessageResourceType = typeof(Resources))]
        [Display(Name = "InternalDisplay_TrackItUnit_UnitSymbol", ResourceType = typeof(Resources))]
        [DataMember]
        public string UnitSymbol
        {
            get
            {
                return m_strUnitSymbol;
            }
            set
            {
                if (m_strUnitSymbol == value)
                    return;

                m_strUnitSymbol = value;
                RaisePropertyChanged("UnitSymbol");
            }
        }

        /// <summary>
        ///     Wheter the unit is a template or not.
        /// </summary>
        [Display(Name = "InternalDisplay_TrackItUnit_IsTemplate", ResourceType = typeof(Resources))]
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

        #endregion

        #region Internal Methods
        internal TrackItUnit CreateCopy()
        {
            // The constructor sets IsTemplate to true and the initializer resets it to false.
            // Reassigning Description and UnitSymbol to the values the constructor already set
            // changes nothing and raises no notification. Example: copying a template unit gives
            // the same symbol and description, IsTemplate false, a new Guid and Id 0.
            return new TrackItUnit(UnitSymbol, Description)
            {
                Description = Description, UnitSymbol = UnitSymbol, IsTemplate = false,
            };
        }
        #endregion
    }
}
