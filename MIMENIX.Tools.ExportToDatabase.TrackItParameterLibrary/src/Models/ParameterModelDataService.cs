/*
 * Exposes a parameter library database as observable collections of parameters, per-application
 * settings and units, for a WPF view to bind to. LoadDatabase must run before anything else: it
 * creates the Entity Framework context, loads the data, and points the three collections at the
 * context's Local views. The add, delete and reset methods then change those Local collections, so
 * the context tracks every edit until SaveAllChanges writes it or ReloadUnits undoes pending unit
 * edits. Every operation except ResetDefaults runs inside a busy indicator from BusyState. New
 * parameter names and unit symbols get a counter suffix to keep them unique.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using GalaSoft.MvvmLight.Ioc;
using GalaSoft.MvvmLight.Messaging;
using MIMENIX.Components.Wpf;
using MIMENIX.Database.TrackItParameter;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models
{
    public sealed class ParameterModelDataService : ParameterModelDataServiceBase
    {

		#region fields
		/// <summary>
		/// Backing fields for the bound collections. After LoadDatabase they hold the context's
		/// Local views, so adding or removing items here changes what the context will save.
		/// </summary>
		private ObservableCollection<TrackItApplicationSetting> m_oTrackItApplicationSettings;
		private ObservableCollection<TrackItParameter> m_oTrackItParameters;
		private ObservableCollection<TrackItUnit> m_oTrackItUnits;
		#endregion fields

		#region ctor
		
		/// <summary>
		/// Marks this as the constructor the MvvmLight SimpleIoc container uses.
		/// DatabaseConnectionString is left as the base class sets it.
		/// </summary>
		[PreferredConstructor]
        public ParameterModelDataService()
        {
			msro_oLogger.Debug("Data service created.");
        }

        /// <summary>
        /// Only for unit tests of the database!
        /// </summary>
        /// <param name="p_strDatabasePathTest">The database connection string used by tests.</param>
        public ParameterModelDataService(string p_strDatabasePathTest)
        {
            // LoadDatabase later passes this connection string to the context, so a test can point
            // the service at its own database.
            DatabaseConnectionString = p_strDatabasePathTest;
			msro_oLogger.Debug("Data service created.");
		}
	    #endregion ctor

	    #region properties

        /// <summary>
        /// Gets or sets the database context.
        /// </summary>
        /// <value>The context.</value>
        public TrackItParametersContext Context { get; private set; }

	    /// <summary>
	    /// Gets a value indicating whether the data service has changes.
	    /// </summary>
	    public override bool HasChanges
	    {
		    // Before LoadDatabase and after Dispose, Context is null and this returns false.
		    // Otherwise it asks the change tracker about every tracked entity, not only units.
		    get { return Context != null && Context.ChangeTracker.HasChanges(); }
	    }

	    /// <summary>
	    /// Gets a value indicating whether the data service has measurement parameters.
	    /// </summary>
	    public override bool HasParameters
        {
            // Stays false until LoadDatabase has assigned the collection.
            get { return TrackitParameters != null && TrackitParameters.Any(); }
        }

	    /// <summary>
	    /// Gets a value indicating whether the database is available.
	    /// </summary>
	    public override bool IsDatabaseAvailable { get; protected set; }

	    /// <summary>
	    /// Application settings for track-it.
	    /// </summary>
	    public ObservableCollection<TrackItApplicationSetting> TrackitApplicationSettings
	    {
	        get { return m_oTrackItApplicationSettings; }
	        private set
	        {
	            // This is a reference comparison, so assigning the instance already held raises no
	            // PropertyChanged.
	            if (value != m_oTrackItApplicationSettings)
	            {
	                m_oTrackItApplicationSettings = value;
	                OnPropertyChanged(nameof(TrackitApplicationSettings));
	                msro_oLogger.Debug("Property changed.");
	            }
	        }
	    }

	    /// <summary>
	    /// Measurement parameters for track-it.
	    /// </summary>
	    public ObservableCollection<TrackItParameter> TrackitParameters
	    {
	        get { return m_oTrackItParameters; }
	        private set
	        {
	            if (value != m_oTrackItParameters)
	            {
	                m_oTrackItParameters = value;
	                OnPropertyChanged(nameof(TrackitParameters));
	                msro_oLogger.Debug("Property changed.");
	            }
	        }
	    }

	    /// <summary>
	    /// Units for track-it.
	    /// </summary>
	    public ObservableCollection<TrackItUnit> TrackitUnits
	    {
	        get { return m_oTrackItUnits; }
	        private set
	        {
	            if (value != m_oTrackItUnits)
	            {
	                m_oTrackItUnits = value;
	                OnPropertyChanged(nameof(TrackitUnits));
	                msro_oLogger.Debug("Property changed.");
	            }
	        }
	    }

	    #endregion properties

		#region methods

        /// <summary>
        /// Throws on a blank name. The new parameter gets a unique name, the Double value type, no
        /// unit and no precision. Adding it to the Local-backed collection is what registers it
        /// with the context as Added. The result is returned as object to match the base signature.
        /// </summary>
        public override object AddParameterNew(string p_strParameterName)
        {
            using (BusyState.GetIndicator())
            {
				if (string.IsNullOrWhiteSpace(p_strParameterName))
                {
                    throw new ArgumentException("Track-it measurement parameter => name must not be null or empty.");
                }

				msro_oLogger.Debug($"Track-it measurement parameter => adding '{p_strParameterName}' ...");
				// For example, if "Length" and "Length (1)" already exist, the new parameter is
				// named "Length (2)".
				var l_oNewParameter = new TrackItParameter(GetNameForCopy(p_strParameterName))
				{
					TrackItUnit = null,
					ValueType = ParameterValueType.Double,
					Precision = null,
					IsTemplate = false
				};

				// Creates one hidden setting per application so the new parameter has a row for
				// every application except None.
				foreach (var l_eApplication in (TrackItApplication[]) Enum.GetValues(typeof(TrackItApplication)))
				{
					// Only TrackItApplication.None is skipped, so the setting count follows the
					// enum's member count.
					if (l_eApplication != TrackItApplication.None)
					{
						l_oNewParameter.TrackItApplicationSettings.Add(new TrackItApplicationSetting(l_eApplication, l_oNewParameter, p_bIsShow: false, p_bIsDefault: false, p_bIsEditableDefault: false));
					}
				}

				// Needs a prior LoadDatabase. Otherwise TrackitParameters is null and this line
				// throws.
				TrackitParameters.Add(l_oNewParameter);

				msro_oLogger.Debug($"Track-it measurement parameter => added '{l_oNewParameter.Name}'");
				return l_oNewParameter;
			}
        }

		/// <summary>
		/// Both the symbol and the description must be non-blank. The symbol is made unique against
		/// existing UnitSymbol values. The unit is added through the DbSet, and the collection is
		/// then reassigned from Local.
		/// </summary>
		public override void AddUnitNew(string p_strUnitName, string p_strDescription)
        {
            using (BusyState.GetIndicator())
            {
				if (string.IsNullOrWhiteSpace(p_strUnitName) || string.IsNullOrWhiteSpace(p_strDescription))
				{
					throw new ArgumentException("Track-it unit => invalid parameter type.");
				}

				msro_oLogger.Debug("Track-it unit => adding new unit...");
				var l_oNewUnit = new TrackItUnit(GetNameForCopyOfUnit(p_strUnitName), p_strDescription)
				{
					IsTemplate = false
				};

	            Context.TrackItUnits.Add(l_oNewUnit);
	            TrackitUnits = Context.TrackItUnits.Local;
				msro_oLogger.Debug($"Track-it unit => added unit '{l_oNewUnit.Description}'");
			}
		}

		/// <summary>
		/// Accepts only a non-template TrackItParameter and throws otherwise. The removals are
		/// tracked only and reach the database on SaveAllChanges.
		/// </summary>
		public override void DeleteParameter(object p_oParameter)
        {
            using (BusyState.GetIndicator())
            {
                var l_oParameter = p_oParameter as TrackItParameter;

				if (l_oParameter == null)
                {
                    throw new ArgumentException("Track-it measurement parameter => invalid parameter type.");
                }

                if (l_oParameter.IsTemplate)
                {
                    throw new ArgumentException("Track-it measurement parameter => a measurement parameter template must not be deleted.");
                }

                msro_oLogger.Debug($"Track-it measurement parameter => deleting '{l_oParameter.Name}' ...");

				// delete possible values
				if (l_oParameter.TrackItPossibleValues.Count > 0)
				{
					// Possible values are removed through their own DbSet, and they are deleted
					// before the parameter leaves the collection.
					Context.TrackItPossibleValues.RemoveRange(l_oParameter.TrackItPossibleValues);
					msro_oLogger.Debug("Track-it measurement parameter => possible values deleted.");
				}
				// delete settings are deleted by the database with an delete cascade action
				// Delete parameter
				TrackitParameters.Remove(l_oParameter);
                msro_oLogger.Debug("Track-it measurement parameter => deleted measurement parameter.");
            }
        }

		/// <summary>
		/// Applies the same type and template checks as DeleteParameter. Removing the unit from the
		/// Local-backed collection marks it Deleted until SaveAllChanges; parameters that reference
		/// it are not changed here.
		/// </summary>
		public override void DeleteUnit(object p_oTrackItUnit)
		{
			using (BusyState.GetIndicator())
			{
				var l_oTrackItUnit = p_oTrackItUnit as TrackItUnit;

				if (l_oTrackItUnit == null)
				{
					throw new ArgumentException("Track-it unit => invalid parameter type.");
				}

				if (l_oTrackItUnit.IsTemplate)
				{
					throw new ArgumentException("Track-it unit => a unit template must not be deleted.");
				}

				msro_oLogger.Debug($"Track-it unit => deleting '{l_oTrackItUnit}' ...");

				TrackitUnits.Remove((TrackItUnit) p_oTrackItUnit);

				msro_oLogger.Debug("Track-it unit => deleted unit.");
			}
		}

		/// <summary>
		/// Disposing the previous context throws away any unsaved changes. The three collections
		/// are then rebound to the new context's Local views.
		/// </summary>
		public override void LoadDatabase()
        {
            using (BusyState.GetIndicator())
            {
                Context?.Dispose();
                msro_oLogger.Debug("Loading database from " + DatabaseConnectionString);
				// Opening the context is all that happens at this point. The queries below do the
				// actual loading.
				Context = new TrackItParametersContext(DatabaseConnectionString);
				msro_oLogger.Debug("Loading database => Track-it application settings loaded.");

				// Load all data...
				Context.TrackItParameters.Include(p => p.TrackItApplicationSettings).Include(e => e.TrackItUnit).Include(e => e.TrackItPossibleValues).Load();
				msro_oLogger.Debug("Loading database => Track-it applications loaded.");
				// Units are loaded separately so that units no parameter references still appear
				// in the list.
				Context.TrackItUnits.Load();
				msro_oLogger.Debug("Loading database => Track-it units loaded.");
                TrackitParameters = Context.TrackItParameters.Local;
                TrackitApplicationSettings = Context.TrackItApplicationSettings.Local;
                TrackitUnits = Context.TrackItUnits.Local;
                // IsDatabaseAvailable becomes true only when all three collections are non-empty.
                // For example, a database with parameters and settings but no units reaches the
                // error log, and the flag is not touched.
                if (TrackitParameters?.Count > 0)
                {
                    if (TrackitApplicationSettings?.Count > 0)
                    {
                        if (TrackitUnits?.Count > 0)
                        {
                            IsDatabaseAvailable = true;
                            msro_oLogger.Debug($"Loading database => Track-it measurement parameter library completely loaded.");
                            return;
                        }
                    }
                }

				msro_oLogger.Error(@"Loading database => No Track-it data found.");
            }
        }

		// ReSharper disable once UnusedMember.Global

	    /// <summary>
	    /// Reloads the unit of track-it. This method resets all units that are not yet saved.
	    /// </summary>
	    public override void ReloadUnits()
	    {
		    using (BusyState.GetIndicator())
		    {
			    // HasChanges looks at the whole tracker, so this branch also runs when only
			    // non-unit entities changed. Even then, only units are reset.
			    if (HasChanges)
			    {
					msro_oLogger.Debug(@"Reloading units ...");

				    // ToList takes a snapshot so the Local collection can be changed while
				    // iterating. Units still marked Added are removed from the context. Every
				    // other unit gets its original values back and is marked Unchanged.
				    Context?.TrackItUnits?.Local?.ToList().ForEach(x =>
				    {
					    if (Context.Entry(x).State == System.Data.Entity.EntityState.Added)
					    {
						    Context.TrackItUnits.Remove(x);
					    }
					    else
					    {
						    Context.Entry(x).CurrentValues.SetValues(Context.Entry(x).OriginalValues);
						    Context.Entry(x).State = System.Data.Entity.EntityState.Unchanged;
					    }
				    });
				    // Units deleted since the last save are no longer in Local; they come back as well.
				    Context?.ChangeTracker.Entries<TrackItUnit>().Where(x => x.State == System.Data.Entity.EntityState.Deleted).ToList().ForEach(x => x.State = System.Data.Entity.EntityState.Unchanged);

					msro_oLogger.Debug(@"Reloading units => Track-it units loaded.");
				}
		    }
		}
		/// <summary>
		/// For one application, sets each setting's IsShow back to its IsDefault. Settings of other
		/// applications are left alone, and nothing is saved until SaveAllChanges. This method runs
		/// without a busy indicator and needs a prior LoadDatabase.
		/// </summary>
		public override void ResetDefaults(TrackItApplication p_eTrackItApplication)
		{
			msro_oLogger.Debug($"Resetting defaults  for columns '{p_eTrackItApplication}'...");

			foreach (var l_oParameter in TrackitParameters)
			{
				foreach (var l_oLibraryRelation in l_oParameter.TrackItApplicationSettings)
				{
					// ApplicationId is matched against the enum's numeric value widened to long.
					if (l_oLibraryRelation.ApplicationId == (long)p_eTrackItApplication)
					{
						l_oLibraryRelation.IsShow = l_oLibraryRelation.IsDefault;
					}
				}
			}

			msro_oLogger.Debug(@"Resetting defaults completed.");
		}

        /// <summary>
        /// Saves the changes to database.
        /// </summary>
        public override void SaveAllChanges()
        {
            // Writes all tracked adds, edits and deletes in a single SaveChanges call. Context
            // must exist, so LoadDatabase has to have run.
            using (BusyState.GetIndicator())
            {
                msro_oLogger.Debug($"Saving database => Changes saved to {Context.DatabaseName}");
                Context.SaveChanges();
                msro_oLogger.Debug(@"Saving database => Changes saved to database.");
            }
        }
        #endregion methods

        #region helpers

        /// <summary>
        /// Cleanup runs only on the first call with disposing true. It unregisters from the default
        /// Messenger and sets Context to null, after which HasChanges reports false.
        /// </summary>
        protected override void Dispose(bool p_bDisposing)
        {
            if (!IsDisposed & p_bDisposing)
            {
                // clean up
                Messenger.Default.Unregister(this);

                if (Context != null)
				{
					Context.Dispose();
					Context = null;
					msro_oLogger.Debug("Database context disposed.");
				}
            }
            IsDisposed = true;
            base.Dispose(p_bDisposing);
        }

        /// <summary>
        /// Tries the original name first, then "name (1)", "name (2)" and so on, always built from
        /// the original. Names are compared with == (ordinal, case-sensitive). For example, with
        /// "Temp" and "Temp (1)" present, the result is "Temp (2)".
        /// </summary>
        protected override string GetNameForCopy(string p_strOriginalName)
        {
            var l_strNewName = p_strOriginalName;
            var l_iCount = 1;
            var l_bFound = true;

            while (l_bFound)
            {
                if (TrackitParameters.FirstOrDefault(x => x.Name == l_strNewName) != null)
                {
                    l_strNewName = $"{p_strOriginalName} ({l_iCount++})";
                }
                else
                {
                    l_bFound = false;
                }
            }

            return l_strNewName;
        }
        /// <summary>
        /// Works the same way as GetNameForCopy, but checks the candidate against the UnitSymbol of
        /// each unit in TrackitUnits.
        /// </summary>
        protected override string GetNameForCopyOfUnit(string p_strOriginalName)
        {
            var l_strNewName = p_strOriginalName;
            var l_iCount = 1;
            var l_bFound = true;

            while (l_bFound)
            {
                if (TrackitUnits.FirstOrDefault(x => x.UnitSymbol == l_strNewName) != null)
                {
                    l_strNewName = $"{p_strOriginalName} ({l_iCount++})";
                }
                else
                {
                    l_bFound = false;
                }
            }

            return l_strNewName;
        }
        #endregion helpers
    }
}
