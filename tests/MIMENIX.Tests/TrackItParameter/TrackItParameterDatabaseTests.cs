/*
 * Tests the TrackIt parameter SQLite database from end to end: creation from the script, migration
 * from 1.0 to 2.0 with a backup, reads and writes through the context and through
 * DatabaseInterface, validation, constraint exceptions, and restoring the file after a failed
 * update. Every test builds its own database file in a fresh temporary folder, so the tests share
 * no state and can run in parallel. NewVersion1File runs the create script over a plain SQLite
 * connection, so no context has migrated the file yet. Versions reads the DatabaseHistory table so
 * a test can check which upgrades were recorded.
 */
using System;
using System.Data.Entity.Validation;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using MIMENIX.Database.EntityFramework;
using MIMENIX.Database.EntityFramework.SQLite;
using MIMENIX.Database.TrackItParameter;
using MIMENIX.Database.TrackItParameter.Migration;
using MIMENIX.Database.TrackItParameter.Properties;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using Xunit;

namespace MIMENIX.Tests.TrackItParameter
{
    using TrackItParameter = MIMENIX.Database.TrackItParameter.Tables.TrackItParameter;

    public class TrackItParameterDatabaseTests
    {
        private static string NewDatabaseFile()
        {
            // The Guid in "N" format is 32 hex digits without hyphens, so each call gets its own
            // folder. This also keeps the UpdateBackup folder beside the file free of backups from
            // other tests.
            string folder = Path.Combine(Path.GetTempPath(), "TrackItParameterTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return Path.Combine(folder, "TrackItParameters.sqlite");
        }

        /// <summary>A file in the state the create script leaves it: version 1.0 with the templates.</summary>
        private static string NewVersion1File()
        {
            string file = NewDatabaseFile();
            // A raw connection, rather than a context, runs the script without triggering the
            // migration that opening a context performs.
            using (var connection = new SQLiteConnection($"data source={file}"))
            using (var command = new SQLiteCommand(Resources.MeasurementParameters_SQLite, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
            return file;
        }

        /// <summary>
        /// Blocks on the async history read with Result and maps each history row to its version
        /// string, keeping the order the read returns.
        /// </summary>
        private static string[] Versions(ContextBase context) =>
            HistoryTable.ReadDatabaseHistory(context, "DatabaseHistory").Result.Select(h => h.GetVersion().ToString()).ToArray();

        [Fact]
        public void Create_FromScript_WithTemplatesAtVersion2()
        {
            using (var context = ContextFactory.Create<TrackItParametersContext>(NewDatabaseFile()))
            {
                var templates = context.TrackItParametersResolved().Where(p => p.IsTemplate).ToList();
                // Creating through the factory runs the script and then the 2.0 update, which is
                // why both versions are expected in the history.
                Assert.Equal(16, templates.Count);
                Assert.Equal(new[] { "1.0", "2.0" }, Versions(context));
                Assert.Contains("Crossplane", templates.Single(p => p.Name == "Scan type").TrackItPossibleValues.Select(v => v.Value));
                Assert.Equal("%", templates.Single(p => p.Name == "Analysis field").TrackItUnit.UnitSymbol);
                Assert.True(templates.Single(p => p.Name == "SSD").TrackItApplicationSettings.Single(s => s.ApplicationId == (long)TrackItApplication.BeamAdjust).IsShow);
                // each template of the create script has a settings row for every application, as a new parameter gets in the editor
                var applications = Enum.GetValues(typeof(TrackItApplication)).Cast<long>().Where(a => a != 0).OrderBy(a => a);
                // The three named templates are left out. Every other template must have exactly
                // one setting per nonzero TrackItApplication value. The sequences are compared
                // after sorting, so a missing or duplicated ApplicationId fails the test.
                Assert.All(templates.Where(p => p.Name != "Analysis field" && p.Name != "Dose level selection" && p.Name != "PDI to PDD conversion"),
                    p => Assert.Equal(applications, p.TrackItApplicationSettings.Select(s => s.ApplicationId).OrderBy(a => a)));
            }
        }

        [Fact]
        public void Migrate_Version1File_To2_WithBackupAndHistory()
        {
            // The user parameter is inserted with raw SQL while the file is still at 1.0, so the
            // test can see which settings the migration gives to parameters that existed before
            // it.
            string file = NewVersion1File();
            using (var connection = new SQLiteConnection($"data source={file}"))
            using (var command = new SQLiteCommand("INSERT INTO TrackItParameters(Name, ValueType, IsTemplate, Guid) VALUES('Chamber', 0, 0, 'g')", connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }

            // Opening a TrackItParametersContext on a 1.0 file migrates it to 2.0 and leaves a
            // backup of the old file.
            using (var context = new TrackItParametersContext(file))
            {
                var chamber = context.TrackItParametersResolved().Single(p => p.Name == "Chamber");
                // The migrated user parameter gets a BeamAdjust setting that is hidden, while the
                // SSD template checked in the creation test shows it.
                Assert.False(chamber.TrackItApplicationSettings.Single(s => s.ApplicationId == (long)TrackItApplication.BeamAdjust).IsShow);
                Assert.True(context.TrackItApplicationSettings.Single(s => s.ApplicationId == (long)TrackItApplication.Leakage && s.Parameter.Name == "Dose level selection").IsShow);
                Assert.Equal(new[] { "1.0", "2.0" }, Versions(context));
            }

            // Single also asserts that exactly one backup was written into the UpdateBackup folder
            // next to the database.
            string backup = Directory.GetFiles(Path.Combine(Path.GetDirectoryName(file), "UpdateBackup")).Single();
            // The backup still reads as 1.0 and has no BeamAdjust settings, so those rows come
            // from the migration and not from the script.
            using (var context = new UpdateTrackItParametersContext(backup))
            {
                Assert.Equal(new[] { "1.0" }, Versions(context));
                Assert.False(context.TrackItApplicationSettings.Any(s => s.ApplicationId == (long)TrackItApplication.BeamAdjust));
            }

            // Run again: the database is at 2.0 already, so the update is skipped.
            Assert.False(new UpdateTrackItParameters1To2().Update(file).Result);
        }

        [Fact]
        public void ReadWrite_ParametersPossibleValuesAndApplicationSettings()
        {
            string file = NewDatabaseFile();
            using (var context = new TrackItParametersContext(file))
            {
                var parameter = new TrackItParameter("Chamber type") { ValueType = ParameterValueType.Enum, Comment = "note" };
                parameter.TrackItPossibleValues.Add(new TrackItPossibleValue("Farmer"));
                // This setting is read back further down with IsEditable false.
                parameter.TrackItApplicationSettings.Add(new TrackItApplicationSetting(TrackItApplication.PDD, parameter, true, true, false));
                context.TrackItParameters.Add(parameter);
                // The copy is made from the Energy template before saving. It is read back as a
                // non-template parameter with all 7 of the template's possible values.
                var copy = context.CopyTrackItParameters(context.TrackItParameters.Single(p => p.Name == "Energy"), "Energy 2");
                context.SaveChanges();
                // Copying to a name that already exists, here the Energy template's own name,
                // throws ArgumentException.
                Assert.Throws<ArgumentException>(() => context.CopyTrackItParameters(copy, "Energy"));
            }

            // Reading through a separate DatabaseInterface on the same path shows what reached the
            // file, not what the first context is still tracking.
            IDatabaseInterface database = new DatabaseInterface(file);
            var readBack = database.GetTrackItParameters().Single(p => p.Name == "Chamber type");
            Assert.Equal("note", readBack.Comment);
            Assert.Equal("Farmer", database.GetTrackItPossibleValues(v => v.TrackItParameterId == readBack.Id).Single().Value);
            var setting = database.GetTrackItApplicationSettings(s => s.ParameterId == readBack.Id).Single();
            Assert.Equal((long)TrackItApplication.PDD, setting.ApplicationId);
            Assert.False(setting.IsEditable);
            var energy2 = database.GetTrackItParameters().Single(p => p.Name == "Energy 2");
            Assert.False(energy2.IsTemplate);
            Assert.Equal(7, energy2.TrackItPossibleValues.Count);
            // A null filter gives null, not every setting.
            Assert.Null(database.GetTrackItApplicationSettings(null));
        }

        [Fact]
        public void Validation_AttributesReportAndBlockInvalidEntities()
        {
            // The name "X" is one character, below the minimum of 2, and a precision of 16 is one
            // past the maximum of 15. The indexer returns the message for a property, or null when
            // that property is valid.
            var parameter = new TrackItParameter("X") { Precision = 16 };
            Assert.Equal("Name should have between 2 and 40 characters", parameter["Name"]);
            Assert.Equal("Precision should be between 0 and 15", parameter["Precision"]);
            Assert.Null(new TrackItParameter("Ok") { Precision = 15 }["Precision"]);
            Assert.Equal("Value is required", new TrackItPossibleValue()["Value"]);

            using (var context = new TrackItParametersContext(NewDatabaseFile()))
            {
                context.TrackItParameters.Add(parameter);
                // The same invalid entity is rejected by SaveChanges with a validation exception.
                Assert.Throws<DbEntityValidationException>(() => context.SaveChanges());
            }
        }

        [Fact]
        public void Constraints_BecomeUniqueAndForeignKeyExceptions()
        {
            string file = NewDatabaseFile();
            using (var context = new TrackItParametersContext(file))
            {
                // A new database already holds the template named Energy, so adding a second
                // Energy breaks the unique name constraint. The exception carries the path of the
                // database file.
                context.TrackItParameters.Add(new TrackItParameter("Energy"));
                var unique = Assert.Throws<UniqueConstraintException>(() => context.SaveChanges());
                Assert.Equal(file, unique.DatabasePath);
            }

            using (var context = new TrackItParametersContext(file))
            {
                // ParameterId 9999 matches no parameter. The async save turns the foreign key
                // failure into its own exception type, which also carries the file path.
                context.TrackItApplicationSettings.Add(new TrackItApplicationSetting { ApplicationId = 1, ParameterId = 9999 });
                var foreignKey = Assert.ThrowsAsync<ForeignKeyConstraintException>(() => context.SaveChangesAsync()).Result;
                Assert.Equal(file, foreignKey.DatabasePath);
            }
        }

        [Fact]
        public void History_FailedUpdateRestoresBackupAndKeepsVersion()
        {
            string file = NewVersion1File();
            Func<ContextBase> creator = () => new UpdateTrackItParametersContext(file);
            // The script drops a real table and then fails on text that is not SQL, so the update
            // fails partway through its work.
            var error = Assert.ThrowsAsync<DatabaseException>(() => SQLiteUpdater.Update(creator, new Version(1, 0), new Version(2, 0), "DROP TABLE TrackItUnits; NOT SQL")).Result;
            Assert.Contains("Update from version 1.0 to version 2.0 failed", error.Message);

            using (var context = new UpdateTrackItParametersContext(file))
            {
                Assert.Equal(new[] { "1.0" }, Versions(context));
                // Four units are still present after the failure, so the dropped table was
                // restored from the backup and the history still ends at 1.0.
                Assert.Equal(4, context.TrackItUnits.Count());
            }

            // An update whose source is not the latest version is skipped.
            Assert.False(SQLiteUpdater.Update(creator, new Version(2, 0), new Version(3, 0), "NOT SQL").Result);
        }
    }
}
