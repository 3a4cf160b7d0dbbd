/*
 * Edits the parameter library through its data service on a database file made for each test. It
 * then reopens that file with a new service to check what SaveAllChanges persisted. One test adds,
 * retypes, shows, resets and deletes parameters. The other adds and deletes units and discards
 * both changes with ReloadUnits. Both check that template entries cannot be deleted and that a
 * repeated name or symbol gets a numbered suffix.
 */
using System;
using System.IO;
using System.Linq;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.Models;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using Xunit;

namespace MIMENIX.Tests.Editors
{
    using TrackItParameter = MIMENIX.Database.TrackItParameter.Tables.TrackItParameter;

    /// <summary>
    /// Job 10: the parameter library editor (026) through its data service and parameter view
    /// model, on a parameter database of its own.
    /// </summary>
    public class ParameterLibraryTests
    {
        /// <summary>
        /// Every service in this file is opened here, so LoadDatabase runs before any parameter or
        /// unit is touched.
        /// </summary>
        private static ParameterModelDataService Open(string p_strFile)
        {
            var oService = new ParameterModelDataService(p_strFile);
            oService.LoadDatabase();
            return oService;
        }

        /// <summary>
        /// Returns a path inside a new GUID-named folder under the temp directory, so no two tests
        /// share a database; the file itself is not created here, and the dialog tests use this
        /// too.
        /// </summary>
        internal static string NewDatabaseFile()
        {
            string strFolder = Path.Combine(Path.GetTempPath(), "EditorsTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strFolder);
            return Path.Combine(strFolder, "TrackItParameters.sqlite3");
        }

        [Fact]
        public void EditParameterLibrary_AddParameter_ChangeValueType_Visibility_Save()
        {
            string strFile = NewDatabaseFile();
            using (ParameterModelDataService oService = Open(strFile))
            {
                Assert.True(oService.IsDatabaseAvailable);
                var oFirst = (TrackItParameter)oService.AddParameterNew("Chamber");
                // A repeated name is not rejected; it gets the suffix " (1)".
                var oSecond = (TrackItParameter)oService.AddParameterNew("Chamber");
                Assert.Equal("Chamber (1)", oSecond.Name);
                Assert.Equal(ParameterValueType.Double, oFirst.ValueType);
                // A new parameter has no setting for TrackItApplication.None and is shown in no
                // application.
                Assert.DoesNotContain(oFirst.TrackItApplicationSettings, x => x.ApplicationId == (long)TrackItApplication.None || x.IsShow);

                var oViewModel = new TrackItParameterViewModel(oFirst);
                oFirst.Precision = 2;
                // Switching to String drops the precision that was set just before.
                oViewModel.SelectedValueType = ParameterValueType.String;
                Assert.Null(oFirst.Precision);
                oViewModel.BeamAdjust.IsShow = true;
                oViewModel.VeriSoft.IsShow = true;
                // Resets VeriSoft only: the BeamAdjust flag set above is still stored after
                // reopening.
                oService.ResetDefaults(TrackItApplication.VeriSoft);
                Assert.False(oViewModel.VeriSoft.IsShow);

                // The new database contains template parameters, and deleting one throws
                // ArgumentException.
                Assert.Throws<ArgumentException>(() => oService.DeleteParameter(oService.TrackitParameters.First(x => x.IsTemplate)));
                oService.DeleteParameter(oSecond);
                Assert.True(oService.HasChanges);
                oService.SaveAllChanges();
            }

            using (ParameterModelDataService oService = Open(strFile))
            {
                // Single proves that only the first Chamber parameter is left after the second was
                // deleted.
                TrackItParameter oStored = oService.TrackitParameters.Single(x => x.Name.StartsWith("Chamber"));
                Assert.Equal(ParameterValueType.String, oStored.ValueType);
                Assert.True(new TrackItParameterViewModel(oStored).BeamAdjust.IsShow);
                Assert.False(new TrackItParameterViewModel(oStored).VeriSoft.IsShow);
            }
        }

        [Fact]
        public void EditUnits_AddAndDelete_CancelUndoesBoth()
        {
            string strFile = NewDatabaseFile();
            using (ParameterModelDataService oService = Open(strFile))
            {
                oService.AddUnitNew("xu", "X unit");
                oService.SaveAllChanges();
                // The count after the first save is the baseline that the cancel must restore.
                int iCount = oService.TrackitUnits.Count;

                oService.AddUnitNew("xu", "Other unit");
                // A repeated unit symbol gets a numbered suffix, as parameter names do.
                Assert.Contains(oService.TrackitUnits, x => x.UnitSymbol == "xu (1)");
                oService.DeleteUnit(oService.TrackitUnits.Single(x => x.UnitSymbol == "xu"));
                Assert.Throws<ArgumentException>(() => oService.DeleteUnit(oService.TrackitUnits.First(x => x.IsTemplate)));

                // Cancel of the unit editor
                oService.ReloadUnits();
                // ReloadUnits drops both the unsaved added unit and the unsaved deletion, so the
                // count matches the saved state again.
                Assert.Equal(iCount, oService.TrackitUnits.Count);
                // The reopen below confirms what this save stored: xu kept and xu (1) absent.
                oService.SaveAllChanges();
            }

            using (ParameterModelDataService oService = Open(strFile))
            {
                Assert.Contains(oService.TrackitUnits, x => x.UnitSymbol == "xu");
                Assert.DoesNotContain(oService.TrackitUnits, x => x.UnitSymbol == "xu (1)");
            }
        }
    }
}
