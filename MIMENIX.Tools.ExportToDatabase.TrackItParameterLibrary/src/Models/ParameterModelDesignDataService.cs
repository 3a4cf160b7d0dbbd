using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using GalaSoft.MvvmLight.Ioc;
using MIMENIX.Database.TrackItParameter;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models
{
	/// <summary>
	/// Provides additional design-time data for easier UI/XAML-development
	/// </summary>

	[ExcludeFromCodeCoverage]
    public sealed class ParameterModelDesignDataService : ParameterModelDataServiceBase
    {

		#region fields
		private readonly ObservableCollection<TrackItApplicationSetting> m_oTrackItApplicationSettings;
		private readonly ObservableCollection<TrackItParameter> m_oTrackItParameters;
		private readonly ObservableCollection<TrackItUnit> m_oTrackItUnits;

		#endregion fields

		#region ctor


		/// <summary>
		/// This parameterless constructor is the one the MVVM Light container uses; the collections
		/// start empty.
		/// </summary>
		[PreferredConstructor]
        public ParameterModelDesignDataService()
        {
			m_oTrackItApplicationSettings = new ObservableCollection<TrackItApplicationSetting>();
			m_oTrackItParameters = new ObservableCollection<TrackItParameter>();
			m_oTrackItUnits = new ObservableCollection<TrackItUnit>();
		}

        /// <summary>
        /// Only for unit tests of the database!
        /// </summary>
        /// <param name="p_strDatabasePathTest">The database path used by tests.</param>
        public ParameterModelDesignDataService(string p_strDatabasePathTest)
		{
            // The path argument is ignored here; the design service only creates the same empty
            // collections as the default constructor.
            m_oTrackItApplicationSettings = new ObservableCollection<TrackItApplicationSetting>();
            m_oTrackItParameters = new ObservableCollection<TrackItParameter>();
            m_oTrackItUnits = new ObservableCollection<TrackItUnit>();
		}

        #endregion ctor

        #region properties

        /// <summary>
        /// Gets or sets the database context.
        /// </summary>
        /// <value>The context.</value>
        public TrackItParametersContext Context { get; private set; }

        /// <summary>
        /// Measurement parameters for track-it.
        /// </summary>
        public ObservableCollection<TrackItParameter> TrackitParameters
        {
            get { return m_oTrackItParameters; }
        }

        /// <summary>
        /// Application settings for track-it.
        /// </summary>
        public ObservableCollection<TrackItApplicationSetting> TrackitApplicationSettings
        {
            get { return m_oTrackItApplicationSettings; }
        }

        /// <summary>
        /// Units for track-it.
        /// </summary>
        public ObservableCollection<TrackItUnit> TrackitUnits
        {
            get { return m_oTrackItUnits; }
        }

        /// <summary>
        /// Gets a value indicating whether the data service has measurement parameters.
        /// </summary>
        public override bool HasParameters
        {
            // Always reports parameters so views built against this service show their populated
            // layout at design time.
            get { return true; }
        }

	    /// <summary>
	    /// Gets a value indicating whether the database is available.
	    /// </summary>
	    public override bool IsDatabaseAvailable
	    {
		    // Always false; the setter discards any value so a base-class assignment cannot change
		    // it.
		    get { return false; }
		    protected set { }
	    }

		/// <summary>
		/// Gets a value indicating whether the data service has changes.
		/// </summary>
		public override bool HasChanges
        {
            // Never reports changes, so nothing prompts a save at design time.
            get { return false; }
        }

        #endregion properties

        #region methods

        public override void DeleteParameter(object p_oParameter)
        {
        }

        /// <summary>
        /// Returns null instead of a new parameter; callers must tolerate a null result.
        /// </summary>
        public override object AddParameterNew(string p_strParameterName)
        {
            return null;
        }

        public override void DeleteUnit(object p_oTrackItUnit)
        {
        }

        public override void AddUnitNew(string p_strUnitName, string p_strDescription)
        {
        }

        public override void LoadDatabase()
		{
		}

	    public override void ReloadUnits()
	    {
	    }

		public override void SaveAllChanges()
		{
		}

		public override void ResetDefaults(TrackItApplication p_eTrackItApplication)
		{
		}

	    protected override void Dispose(bool p_bDisposing)
	    {
	    }
	    #endregion methods

	    #region helpers

	    protected override string GetNameForCopy(string p_strOriginalName)
	    {
	        // Returns an empty name for every input; no uniqueness search runs at design time.
	        return string.Empty;
	    }
	    protected override string GetNameForCopyOfUnit(string p_strOriginalName)
	    {
	        return string.Empty;
	    }

	    #endregion helpers
	}
}
