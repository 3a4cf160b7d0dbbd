/*
 * Entity Framework context that the 1.0-to-2.0 migration uses to read and write parameters, units,
 * possible values and application settings. The constructor opens the named database with the
 * SQLite flag, and each DbSet below exposes one table.
 */
using System.Data.Entity;

using MIMENIX.Database.EntityFramework;
using MIMENIX.Database.TrackItParameter.Tables;

namespace MIMENIX.Database.TrackItParameter.Migration
{
  public class UpdateTrackItParametersContext : ContextBase
  {
    #region Constructor

    /// <summary>
    /// Only the database name varies between instances; the flag is always SQLite.
    /// </summary>
    public UpdateTrackItParametersContext(string p_strDatabaseName) : base(p_strDatabaseName, DatabaseContextFlags.SQLite)
    {
    }

    #endregion

    #region Properties

    public DbSet<TrackItParameter.Tables.TrackItParameter> TrackItParameters { get; set; }

    public DbSet<TrackItUnit> TrackItUnits { get; set; }

    public DbSet<TrackItPossibleValue> TrackItPossibleValues { get; set; }

    public DbSet<TrackItApplicationSetting> TrackItApplicationSettings { get; set; }

    #endregion

  }
}
