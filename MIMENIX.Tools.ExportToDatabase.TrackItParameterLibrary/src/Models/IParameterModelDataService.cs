using System;
using System.ComponentModel;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models
{
  /// <summary>
  /// Integration of database into application
  /// </summary>
  public interface IParameterModelDataService : IDisposable, INotifyPropertyChanged
  {
    /// <summary>
    /// Database connection string.
    /// </summary>
    string DatabaseConnectionString { get; set; }

    /// <summary>
    /// Determine if parameters exist.
    /// </summary>
    bool HasParameters { get; }

    /// <summary>
    /// Determine if there are unsaved changes.
    /// </summary>
    bool HasChanges { get; }

    /// <summary>
    /// Determine if the database was loaded correctly.
    /// </summary>
    bool IsDatabaseAvailable { get; }

    /// <summary>
    /// Loads the database.
    /// </summary>
    void LoadDatabase();

    /// <summary>
    /// Saves all changes in the ParameterModel.
    /// </summary>
    void SaveAllChanges();

    /// <summary>
    /// Creates a new parameter.
    /// </summary>
    /// <param name="p_strParameterName"> Parameter name.</param>
    /// <returns> Added object.</returns>
    object AddParameterNew(string p_strParameterName);

    /// <summary>
    /// Resets all parameters and units to default.
    /// </summary>
    /// <param name="p_eTrackItApplication"> Application GUI or Jobserver. </param>
    void ResetDefaults(TrackItApplication p_eTrackItApplication);

    /// <summary>
    /// Deletes the selected parameter.
    /// </summary>
    /// <param name="p_oParameter">Parameter model.</param>
    void DeleteParameter(object p_oParameter);

    /// <summary>
    /// Creates a new unit.
    /// </summary>
    /// <param name="p_strUnit">Value.</param>
    /// <param name="p_strDescription">Description.</param>
    void AddUnitNew(string p_strUnit, string p_strDescription);

    /// <summary>
    /// Deletes the selected unit.
    /// </summary>
    /// <param name="p_oTrackItUnit">Unit model.</param>
    void DeleteUnit(object p_oTrackItUnit);

    /// <summary>
    /// Reloads the unit list.
    /// </summary>
    void ReloadUnits();
  } // end interface IParameterModelDataService
} // end namespace
