/*
 * Exercises the measurement-parameter dialog's data layer against a fresh parameter database file.
 * A data service loads the file, parameter view models edit entered and possible values, and the
 * service saves them back. The second test reopens the file with a plain database context to check
 * what was stored. It then passes a data model through the service and a properties view model, so
 * equipment entered in one export comes back in the next. The tests write the stored export
 * configuration and register with the default messenger, so each instance snapshots the
 * configuration on construction and restores it and unregisters on disposal.
 */
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using MIMENIX.Database.TrackItParameter;
using MIMENIX.Database.TrackItParameter.Tables;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.Model;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using Xunit;
using DataModel = MIMENIX.Tools.ExportToDatabase.TrackitDataModel.TrackitDataModel;
using ExportConfiguration = MIMENIX.Tools.ExportToDatabase.Converter.Interface.Configuration;

namespace MIMENIX.Tests.Editors
{
    using TrackItParameter = MIMENIX.Database.TrackItParameter.Tables.TrackItParameter;

    /// <summary>
    /// Job 11: the measurement-parameter dialog (025) through its data service and the view models
    /// below its window (the window's own view model names WPF types and does not run here).
    /// </summary>
    [Collection("ExportConfiguration")]
    public class MeasParameterDialogTests : System.IDisposable
    {
        /// <summary>
        /// Read when xUnit creates the instance for a test, before the test calls
        /// SaveExportConfiguration, so Dispose can write back the configuration as it was.
        /// </summary>
        private readonly ExportConfiguration m_oBefore = ExportConfiguration.Load();

        public void Dispose()
        {
            ExportConfiguration.Save(m_oBefore);
            // The second test registers this instance for string messages; without unregistering,
            // the default messenger would keep calling its handler during later tests.
            Messenger.Default.Unregister(this);
        }

        [Fact]
        public void EnumParameter_PossibleValuesShownAndChosen()
        {
            using (var oService = new ParameterModelDataService(ParameterLibraryTests.NewDatabaseFile()))
            {
                oService.LoadDatabase();
                // Relies on the newly created database holding an Energy parameter whose possible
                // values include 6 MV and 10 MV.
                var oEnergy = new TrackItParameterViewModel(oService.TrackitParameters.Single(x => x.Name == "Energy")) { IsPublish = true, IsEditMode = true };
                Assert.Contains("6 MV", oEnergy.PossibleValuesViewModels.Select(x => x.LanguageSpecificValue));
                int iCount = oEnergy.PossibleValuesViewModels.Count;
                // Picking an existing value copies it into UserEnteredItem without adding a row,
                // which the unchanged count confirms.
                oEnergy.SelectedPossibleValue = oEnergy.PossibleValuesViewModels.Single(x => x.LanguageIndependentValue == "10 MV");
                Assert.Equal("10 MV", oEnergy.UserEnteredItem);
                Assert.Equal(iCount, oEnergy.PossibleValuesViewModels.Count);
                // Typing a value that is not yet listed appends it as the last possible value.
                oEnergy.UserEnteredItem = "20 MV";
                Assert.Equal("20 MV", oEnergy.PossibleValuesViewModels.Last().LanguageIndependentValue);
            }
        }

        [Fact]
        public void CompleteParameters_NewValueStoredInDatabase_EquipmentStoredAndApplied()
        {
            string strFile = ParameterLibraryTests.NewDatabaseFile();
            using (var oContext = new TrackItParametersContext(strFile))
            {
                // Seeded directly through the context rather than the service, so the dialog finds
                // a Double parameter with two decimals and a Long parameter that already carries a
                // possible value.
                oContext.TrackItParameters.Add(new TrackItParameter("Dose level") { ValueType = ParameterValueType.Double, Precision = 2 });
                var oCounter = new TrackItParameter("Counter") { ValueType = ParameterValueType.Long };
                oCounter.TrackItPossibleValues.Add(new TrackItPossibleValue("5"));
                oContext.TrackItParameters.Add(oCounter);
                oContext.SaveChanges();
            }

            string strMessage = null;
            // The handler keeps the last string sent, so the later assert sees what
            // SetApplicationSpecificData announced.
            Messenger.Default.Register<string>(this, x => strMessage = x);
            var oModel = new DataModel { TrackItApplicationIdentifier = TrackItApplication.BeamDose };
            oModel.TreatmentUnits.Add(new TreatmentUnit("Linac 1"));
            using (var oService = new ParameterModelDataService(strFile))
            {
                oService.LoadDatabase();
                var oDose = new TrackItParameterViewModel(oService.TrackitParameters.Single(x => x.Name == "Dose level")) { IsPublish = true, IsEditMode = true };
                // Entered with a comma, the value comes back as the single possible value 1.50: a
                // dot as decimal mark and two decimals from the parameter's Precision.
                oDose.UserEnteredItem = "1,5";
                Assert.Equal("1.50", oDose.PossibleValuesViewModels.Single().LanguageIndependentValue);
                oService.SaveDatabase();

                // The message is sent by this call, and the properties view model is created only
                // afterwards.
                oService.SetApplicationSpecificData(oModel);
                Assert.Equal("ReadyToCreateViewModel", strMessage);
                var oProperties = new PropertiesViewModel(oService);
                oProperties.SetApplicationSpecificData(oModel);
                // The radiation unit is taken from the model's single treatment unit and is not
                // editable.
                Assert.Equal("Linac 1", oProperties.UserEnteredItemRadiationUnit);
                Assert.False(oProperties.IsEditModeRadiationUnit);
                oProperties.IsPublishMeasuringEquipment = true;
                oProperties.IsEditModeMeasuringEquipment = true;
                oProperties.UserEnteredItemMeasuringEquipment = "Farmer chamber";
                // The equipment reaches the file through SavePublishState followed by
                // SaveExportConfiguration; the last assert reads it back through a separate
                // service instance.
                oProperties.SavePublishState();
                oService.SaveExportConfiguration();
            }

            using (var oContext = new TrackItParametersContext(strFile))
            {
                // Read back through a new context, so this checks what the service wrote, not what
                // it holds in memory.
                Assert.Equal(new[] { "1.50" }, oContext.TrackItParametersResolved().Single(x => x.Name == "Dose level").TrackItPossibleValues.Select(x => x.Value));
                // Integer parameters keep no possible values.
                Assert.Empty(oContext.TrackItParametersResolved().Single(x => x.Name == "Counter").TrackItPossibleValues);
                // After the Counter's value was dropped, no possible value is left without a
                // parameter.
                Assert.Empty(oContext.TrackItPossibleValues.Where(x => x.TrackItParameterId == null));
            }

            // The next export of the application gets the stored equipment.
            var oNext = new DataModel { TrackItApplicationIdentifier = TrackItApplication.BeamDose };
            using (var oService = new ParameterModelDataService(strFile))
            {
                // This service is constructed without LoadDatabase, and applying the stored data
                // alone fills the new model's measuring equipment.
                new PropertiesViewModel(oService).SetApplicationSpecificData(oNext);
            }
            Assert.Equal("Farmer chamber", oNext.MeasuringEquipment.Single().Name);
        }
    }
}
