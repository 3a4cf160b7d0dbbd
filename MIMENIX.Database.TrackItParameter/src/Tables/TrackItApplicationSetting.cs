/*
 * Entity for the TrackItApplicationSettings table that ties one application, stored as a long
 * ApplicationId taken from TrackItApplication, to one TrackItParameter. It also holds flags for
 * visibility, default and editable default. Every stored property's setter returns early when the
 * value is unchanged and otherwise raises RaisePropertyChanged with its own name. IsEditable is
 * computed from IsDefault and IsEditableDefault, and the IsEditableDefault setter also raises a
 * change for it. The parameterless constructor starts IsShow at true, and the five-argument
 * constructor chains to it and then overwrites that value.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;

using MIMENIX.Database.EntityFramework;
using MIMENIX.Database.TrackItParameter.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Database.TrackItParameter.Tables
{
  /// <summary>
  /// Represents the TrackItApplicationSetting entity.
  /// </summary>
  [DebuggerDisplay("Id={Id}, ApplicationId={ApplicationId}, ParameterId={ParameterId}, IsShow={IsShow}, IsDefault={IsDefault}")]
  [System.ComponentModel.DataAnnotations.Schema.Table("TrackItApplicationSettings")]
  [Guid("64FB18C1-5AE2-4A3A-8C9E-56D78CE08967")]
  [DataContract]
  public class TrackItApplicationSetting : ValidatableEntity, IEntityWithId
  {
    #region Private fields

    private bool m_bIsDefault;
    private bool m_bIsEditableDefault;
    private bool m_bIsShow;
    private long m_iApplicationId;
    private long m_iId;
    private long m_iTrackItParameterId;

    private TrackItParameter m_oTrackItParameter;

    #endregion

    #region Constructor

    /// <summary>
    /// Parameterless constructor is needed for database serialization.
    /// </summary>
    public TrackItApplicationSetting ()
    {
      // Rows built without arguments, including rows Entity Framework materializes, start visible
      // until a stored value replaces the flag.
      this.IsShow = true;
    }

    /// <summary>
    /// The arguments are the application, the parameter, IsShow, IsDefault and IsEditableDefault,
    /// in that order. The migration's (…, false, false, false) gives a hidden row whose IsEditable
    /// is still true, because IsDefault is false.
    /// </summary>
    public TrackItApplicationSetting (TrackItApplication p_oApplicationId,
      TrackItParameter p_oParameterId,
      bool p_bIsShow,
      bool p_bIsDefault,
      bool p_bIsEditableDefault)
      : this()
    {
      // The enum is stored as its numeric value in a long column.
      this.ApplicationId = (long) p_oApplicationId;
      // Only the navigation property is set here. ParameterId stays 0 on this object until Entity
      // Framework fills it from the relationship.
      this.Parameter = p_oParameterId;
      this.IsShow = p_bIsShow;
      this.IsDefault = p_bIsDefault;
      this.IsEditableDefault = p_bIsEditableDefault;
    }

    #endregion

    #region Properties
    
    [Display(Name = "InternalDisplay_TrackItApplicationSettings_ApplicationId", ResourceType = typeof(Resources))]
    [DataMember]
    public long ApplicationId
    {
      get
      {
        return m_iApplicationId;
      }
      set
      {
        if (m_iApplicationId == value)
        {
          return;
        }

        m_iApplicationId = value;
        RaisePropertyChanged("ApplicationId");
      }
    }

    /// <summary>
    /// ForeignKey("Parameter") maps this scalar as the key column for the Parameter navigation
    /// below.
    /// </summary>
    [Display(Name = "InternalDisplay_TrackItApplicationSettings_ParameterId", ResourceType = typeof(Resources))]
    [DataMember]
    [ForeignKey("Parameter")]    
    public long ParameterId
    {
      get
      {
        return m_iTrackItParameterId;
      }
      set
      {
        if (m_iTrackItParameterId == value)
        {
          return;
        }

        m_iTrackItParameterId = value;
        RaisePropertyChanged("ParameterId");
      }
    }

    /// <summary>
    /// Gets or sets the related TrackItParameter entity.
    /// </summary>
    [Display(Name = "InternalDisplay_TrackItApplicationSettings_Parameter", ResourceType = typeof(Resources))]
    [DataMember]
    public virtual TrackItParameter Parameter
    {
      get
      {
        return m_oTrackItParameter;
      }
      set
      {
        if (m_oTrackItParameter == value)
        {
          return;
        }

        m_oTrackItParameter = value;
        RaisePropertyChanged("Parameter");
      }
    }

    /// <summary>
    /// Should parameter be visible in the application.
    /// </summary>
    [Display(Name = "InternalDisplay_TrackItApplicationSettings_IsShow", ResourceType = typeof(Resources))]
    [DataMember]
    public bool IsShow
    {
      get
      {
        return m_bIsShow;
      }
      set
      {
        if (m_bIsShow == value)
        {
          return;
        }

        m_bIsShow = value;
        RaisePropertyChanged("IsShow");
      }
    }

    [Display(Name = "InternalDisplay_TrackItApplicationSettings_IsDefault", ResourceType = typeof(Resources))]
    [DataMember]
    public bool IsDefault
    {
      get
      {
        return m_bIsDefault;
      }
      set
      {
        if (m_bIsDefault == value)
        {
          return;
        }

        m_bIsDefault = value;
        RaisePropertyChanged("IsDefault");
      }
    }

    /// <summary>
    /// Flag if for this parameter in this application should be editable by normal user.
    /// </summary>
    [Display(Name = "InternalDisplay_TrackItApplicationSettings_IsEditableDefault", ResourceType = typeof(Resources))]
    [DataMember]
    public bool IsEditableDefault
    {
      get
      {
        return m_bIsEditableDefault;
      }
      set
      {
        if (m_bIsEditableDefault == value)
        {
          return;
        }

        m_bIsEditableDefault = value;
        RaisePropertyChanged("IsEditableDefault");
        // IsEditable depends on this flag, so bindings to it are notified as well.
        RaisePropertyChanged("IsEditable");
      }
    }

    /// <summary>
    /// Is the parameter currently editable by the normal user.
    /// </summary>
    [Display(Name = "InternalDisplay_TrackItApplicationSettings_IsEditable", ResourceType = typeof(Resources))]
    public bool IsEditable
    {
      // IsEditable has no DataMember attribute, so data-contract serialization does not write it;
      // it is always recomputed. Example: IsDefault true and IsEditableDefault false gives false,
      // while IsDefault false gives true whatever the other flag is.
      get
      {
        return IsEditableDefault || !IsDefault;
      }
    }

    /// <summary>
    /// The key is generated by the database as an identity, so new rows can leave Id at 0 until
    /// they are saved.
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
        {
          return;
        }

        m_iId = value;
        RaisePropertyChanged("Id");
      }
    }

    #endregion
  }
}
