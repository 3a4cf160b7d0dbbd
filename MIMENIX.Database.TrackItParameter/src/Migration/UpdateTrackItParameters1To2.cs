/*
 * Migrates a TrackIt parameter SQLite database from version 1.0 to 2.0 in two phases. Update first
 * hands a TrackItParametersContext factory, both versions and a resource to SQLiteUpdater.Update,
 * and stops with false if that reports false. Otherwise it opens one
 * UpdateTrackItParametersContext and awaits four data steps in a fixed order. The first step gives
 * every existing parameter a BeamAdjust setting and shows a named subset. The other three each add
 * one new template parameter, "PDI to PDD conversion", "Analysis field" and "Dose level
 * selection", with one setting per application. Every step returns early on an empty parameter
 * table, and the three creation steps also return early when their parameter name already exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using MIMENIX.Database.EntityFramework.Migration;
using MIMENIX.Database.EntityFramework.SQLite;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Database.TrackItParameter.Properties;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Database.TrackItParameter.Migration
{
  /// <summary>
  /// The SourceVersion and TargetVersion pair below names the schema step this update covers, and
  /// the same two values are passed on to SQLiteUpdater.Update.
  /// </summary>
  public class UpdateTrackItParameters1To2 : IDatabaseUpdate
  {
    #region Properties

    /// <summary>
    /// Gets the source version
    /// </summary>
    public Version SourceVersion
    {
      get;
    } = new Version(1, 0);

    /// <summary>
    /// Gets the target version
    /// </summary>
    public Version TargetVersion
    {
      get;
    } = new Version(2, 0);

    #endregion

    #region Public

    /// <summary>
    /// Returns false only when the schema update reports false, and then no data step runs.
    /// Otherwise it returns true after all four steps finish. Each step calls SaveChangesAsync more
    /// than once, so an exception in a later step leaves the earlier saves in the database.
    /// </summary>
    public async Task<bool> Update(string p_strDatabaseName)
    {
      // This factory opens the database with DatabaseContextFlags.None. The data steps below use
      // UpdateTrackItParametersContext instead, which opens the same database name with the SQLite
      // flag.
      bool l_bUpdate = await SQLiteUpdater.Update(() => new TrackItParametersContext(p_strDatabaseName, Database.EntityFramework.DatabaseContextFlags.None),
                                                         SourceVersion,
                                                         TargetVersion,
                                                         Resources.MeasurementParameters_SQLite_V2);

      if (!l_bUpdate)
      {
        return false;
      }
      
      // One context is shared by all four steps, so entities loaded or added in one step stay
      // tracked in the next. The using block disposes the context after the last step.
      using (UpdateTrackItParametersContext l_oContext = new UpdateTrackItParametersContext(p_strDatabaseName))
      {
        // The BeamAdjust step has to run before the three creation steps. Its loop only covers
        // parameters that exist at that point, so the three new parameters never get a second
        // BeamAdjust row; each gets its own hidden BeamAdjust setting from its creation step.
        await UpdateExistingTrackItApplicationSettingsForBeamAdjust(l_oContext);
        await CreatePDI2PDDConversion(l_oContext);
        await CreateAnalysisField(l_oContext);
        await CreateDoseLevel(l_oContext);
      }

      return true;
    }

    #endregion

    #region Private

    /// <summary>
    /// Updates in DB1 already existing TrackItApplicationSettings to get visible in application BeamAdjust.
    /// </summary>
    /// <param name="p_oContext">Database context.</param>
    private async Task UpdateExistingTrackItApplicationSettingsForBeamAdjust(UpdateTrackItParametersContext p_oContext)
    {
      // An empty parameter table means there is nothing to migrate, so the method returns without
      // saving anything.
      if (!p_oContext.TrackItParameters.Any())
      {
        return;
      }

      // First create TrackItApplicationSettings for all Parameters with BeamAdjust.
      foreach (TrackItParameter.Tables.TrackItParameter l_oTrackItParameter in p_oContext.TrackItParameters)
      {
        // Each existing parameter gets one hidden BeamAdjust setting. The three flags are IsShow,
        // IsDefault and IsEditableDefault, all false. For example, 20 parameters produce 20 new
        // rows.
        p_oContext.TrackItApplicationSettings.Add(
            new TrackItApplicationSetting(TrackItApplication.BeamAdjust, l_oTrackItParameter, false, false, false));
      }
      // The save has to happen before the lookups below. FirstOrDefault on the DbSet queries the
      // database, and rows that have only been added to the context would not be found.
      await p_oContext.SaveChangesAsync();

      // Now update all desired TrackItApplicationSettings to become visible.
      IList<TrackItApplicationSetting> l_oBeamAdjustSettings = new List<TrackItApplicationSetting>();
      // There are thirteen exact-name lookups. A name with no matching setting yields null, and
      // that null is kept in the list and skipped by the check in the loop. Each lookup takes the
      // first match only.
      l_oBeamAdjustSettings.Add(p_oContext.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.BeamAdjust && x.Parameter.Name == "Applicator"));
      l_oBeamAdjustSettings.Add(p_oContext.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.BeamAdjust && x.Parameter.Name == "Collimator angle"));
      l_oBeamAdjustSettings.Add(p_oContext.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.BeamAdjust && x.Parameter.Name == "Energy"));
      l_oBeamAdjustSettings.Add(p_oContext.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.BeamAdjust && x.Parameter.Name == "FFF"));
      l_oBeamAdjustSettings.Add(p_oContext.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.BeamAdjust && x.Parameter.Name == "Field size"));
      l_oBeamAdjustSettings.Add(p_oContext.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.BeamAdjust && x.Parameter.Name == "Field shape"));
      l_oBeamAdjustSettings.Add(p_oContext.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.BeamAdjust && x.Parameter.Name == "Gantry angle"));
      l_oBeamAdjustSettings.Add(p_oContext.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.BeamAdjust && x.Parameter.Name == "Measurement mode"));
      l_oBeamAdjustSettings.Add(p_oContext.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.BeamAdjust && x.Parameter.Name == "Modality"));
      l_oBeamAdjustSettings.Add(p_oContext.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.BeamAdjust && x.Parameter.Name == "Scan type"));
      l_oBeamAdjustSettings.Add(p_oContext.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.BeamAdjust && x.Parameter.Name == "Wedge angle"));
      l_oBeamAdjustSettings.Add(p_oContext.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.BeamAdjust && x.Parameter.Name == "Wedge type"));
      l_oBeamAdjustSettings.Add(p_oContext.TrackItApplicationSettings.FirstOrDefault(x => x.ApplicationId == (long)TrackItApplication.BeamAdjust && x.Parameter.Name == "SSD"));

      foreach (TrackItApplicationSetting l_oSettings in l_oBeamAdjustSettings)
      {
        if (l_oSettings != null)
        {
          // The queried settings are tracked by the context, so this change is written by the save
          // that follows. A setting that is already shown is left unchanged by the setter.
          l_oSettings.IsShow = true;
        }
      }

      await p_oContext.SaveChangesAsync();
    }

    /// <summary>
    /// Creates DB2 new parameter PDI to PDD conversion.
    /// </summary>
    /// <param name="p_oContext">Database context.</param>
    private async Task CreatePDI2PDDConversion(UpdateTrackItParametersContext p_oContext)
    {
      if (!p_oContext.TrackItParameters.Any())
      {
        return;
      }

      // The name check makes the step safe to run again: an existing "PDI to PDD conversion"
      // leaves the database untouched.
      TrackItParameter.Tables.TrackItParameter l_oPdi2Pdd = p_oContext.TrackItParameters.FirstOrDefault(m => m.Name == "PDI to PDD conversion");

      if (l_oPdi2Pdd != null)
      {
        return;
      }

      // Create new TrackItParameter.
      TrackItParameter.Tables.TrackItParameter l_oNewPdi2PddConversion = new TrackItParameter.Tables.TrackItParameter("PDI to PDD conversion");
      // The parameter is an enum-valued template whose five choices are added through its
      // possible-values collection. They are saved together with the parameter.
      l_oNewPdi2PddConversion.ValueType = ParameterValueType.Enum;
      l_oNewPdi2PddConversion.IsTemplate = true;
      l_oNewPdi2PddConversion.TrackItPossibleValues.Add(new TrackItPossibleValue("DIN 6800 - 2(2008)"));
      l_oNewPdi2PddConversion.TrackItPossibleValues.Add(new TrackItPossibleValue("IAEA TRS 398"));
      l_oNewPdi2PddConversion.TrackItPossibleValues.Add(new TrackItPossibleValue("NACP"));
      l_oNewPdi2PddConversion.TrackItPossibleValues.Add(new TrackItPossibleValue("AAPM TG - 51"));
      l_oNewPdi2PddConversion.TrackItPossibleValues.Add(new TrackItPossibleValue("IPEMB"));

      // The parameter and its values are written in a save of their own before any settings refer
      // to it.
      p_oContext.Set<TrackItParameter.Tables.TrackItParameter>().Add(l_oNewPdi2PddConversion);
      await p_oContext.SaveChangesAsync();

      // Connect it to all possible applications and save it to database.
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.BeamAdjust, l_oNewPdi2PddConversion, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.SBA, l_oNewPdi2PddConversion, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.PDD, l_oNewPdi2PddConversion, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.Profile, l_oNewPdi2PddConversion, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.VerifierCubeBeam, l_oNewPdi2PddConversion, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.HomogeneityTest, l_oNewPdi2PddConversion, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.Leakage, l_oNewPdi2PddConversion, false, false, false));
      // VerifierCubeMachineQC is the only one of the ten applications where this parameter is
      // shown (IsShow true). The other nine get hidden settings. All ten have IsDefault and
      // IsEditableDefault false.
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.VerifierCubeMachineQC, l_oNewPdi2PddConversion, true, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.MLCWeeklyQCTest, l_oNewPdi2PddConversion, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.RFWQAA, l_oNewPdi2PddConversion, false, false, false));

      // This save writes all ten application settings together.
      await p_oContext.SaveChangesAsync();
    }

    /// <summary>
    /// Creates DB2 new parameter Analysis field.
    /// </summary>
    /// <param name="p_oContext">Database context.</param>
    private async Task CreateAnalysisField(UpdateTrackItParametersContext p_oContext)
    {
      if (!p_oContext.TrackItParameters.Any())
      {
        return;
      }
      
      // As in the other creation steps, an existing "Analysis field" parameter ends the step with
      // no writes.
      TrackItParameter.Tables.TrackItParameter l_oAnalysisField = p_oContext.TrackItParameters.FirstOrDefault(m => m.Name == "Analysis field");

      if (l_oAnalysisField != null)
      {
        return;
      }

      // The unit is looked up by the symbol "%". If no such unit exists, FirstOrDefault returns
      // null and the parameter is saved with no unit.
      TrackItUnit l_oTrackItUnit = p_oContext.TrackItUnits.FirstOrDefault(y => y.UnitSymbol == "%");

      // Create new TrackItParameter.
      TrackItParameter.Tables.TrackItParameter l_oNewAnalysisField = new TrackItParameter.Tables.TrackItParameter("Analysis field");
      // A Long value with precision 0 holds whole numbers only.
      l_oNewAnalysisField.ValueType = ParameterValueType.Long;
      l_oNewAnalysisField.Precision = 0;
      l_oNewAnalysisField.TrackItUnit = l_oTrackItUnit;
      l_oNewAnalysisField.IsTemplate = true;

      p_oContext.Set<TrackItParameter.Tables.TrackItParameter>().Add(l_oNewAnalysisField);
      await p_oContext.SaveChangesAsync();

      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.BeamAdjust, l_oNewAnalysisField, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.SBA, l_oNewAnalysisField, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.PDD, l_oNewAnalysisField, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.Profile, l_oNewAnalysisField, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.VerifierCubeBeam, l_oNewAnalysisField, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.HomogeneityTest, l_oNewAnalysisField, false, false, false));
      // Leakage is the only application that shows this parameter. The other nine settings are
      // hidden.
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.Leakage, l_oNewAnalysisField, true, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.VerifierCubeMachineQC, l_oNewAnalysisField, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.MLCWeeklyQCTest, l_oNewAnalysisField, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.RFWQAA, l_oNewAnalysisField, false, false, false));

      await p_oContext.SaveChangesAsync();
    }

    /// <summary>
    /// Creates DB2 new parameter Dose level selection.
    /// </summary>
    /// <param name="p_oContext">Database context.</param>
    private async Task CreateDoseLevel(UpdateTrackItParametersContext p_oContext)
    {
      if (!p_oContext.TrackItParameters.Any())
      {
        return;
      }

      TrackItParameter.Tables.TrackItParameter l_oDoseLevel = p_oContext.TrackItParameters.FirstOrDefault(m => m.Name == "Dose level selection");

      if (l_oDoseLevel != null)
      {
        return;
      }

      // This step follows the same pattern as CreateAnalysisField, with the same "%" unit lookup
      // and the same null-unit outcome when that unit is missing.
      TrackItUnit l_oTrackItUnit = p_oContext.TrackItUnits.FirstOrDefault(y => y.UnitSymbol == "%");

      // Create new TrackItParameter.
      TrackItParameter.Tables.TrackItParameter l_oNewDoseLevel = new TrackItParameter.Tables.TrackItParameter("Dose level selection");
      l_oNewDoseLevel.ValueType = ParameterValueType.Long;
      l_oNewDoseLevel.Precision = 0;
      l_oNewDoseLevel.TrackItUnit = l_oTrackItUnit;
      l_oNewDoseLevel.IsTemplate = true;

      p_oContext.Set<TrackItParameter.Tables.TrackItParameter>().Add(l_oNewDoseLevel);
      await p_oContext.SaveChangesAsync();

      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.BeamAdjust, l_oNewDoseLevel, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.SBA, l_oNewDoseLevel, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.PDD, l_oNewDoseLevel, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.Profile, l_oNewDoseLevel, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.VerifierCubeBeam, l_oNewDoseLevel, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.HomogeneityTest, l_oNewDoseLevel, false, false, false));
      // As with Analysis field, only the Leakage setting is shown.
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.Leakage, l_oNewDoseLevel, true, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.VerifierCubeMachineQC, l_oNewDoseLevel, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.MLCWeeklyQCTest, l_oNewDoseLevel, false, false, false));
      p_oContext.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.RFWQAA, l_oNewDoseLevel, false, false, false));

      await p_oContext.SaveChangesAsync();
    }

    #endregion
  }
}
