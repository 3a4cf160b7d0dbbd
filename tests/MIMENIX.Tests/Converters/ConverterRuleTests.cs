/*
 * Checks rules shared by the converters: a request whose Source/ID names another converter is
 * rejected unchanged, a null request throws, and a matching request gains a Response. Further
 * tests pin how measurement guids are hashed, how a changed quantity type renames dose data, and
 * that limits reach the serialised output when the configuration enables them. Request, Convert,
 * Find and TrackItXml come from the discovery helper through static imports; Point and Seq come
 * from the job tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Linq;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using Xunit;
using Model = MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using static MIMENIX.Tests.Converters.ConverterDiscovery;
using static MIMENIX.Tests.Converters.ConverterJobTests;

namespace MIMENIX.Tests.Converters
{
    /// <summary>The rules the converter jobs rest on.</summary>
    public class ConverterRuleTests
    {
        [Fact]
        public void RequestFromAnotherSource_IsRejectedUnchanged()
        {
            // The request carries another converter's ID but is handed to this converter.
            XElement request = Request("QCW", DataFile("BeamDose.xml"));
            using (var converter = Find("BEAMDOSE"))
            {
                var error = Assert.Throws<MIMENIXExportToDatabaseException>(() => converter.DoConvertFromXElement(request, new Model.TrackitDataModel()));
                Assert.Equal(ConverterErrors.MIMENIX_EXPORTTODB_ERR_WRONG_SOURCE, error.ErrorCode);
                // The rejected request must not gain a Response element.
                Assert.Null(request.Element("Content").Element("Response"));

                Assert.Throws<ArgumentException>(() => converter.DoConvertFromXElement(null, new Model.TrackitDataModel()));

                // The same converter instance still converts a matching request afterwards and
                // adds Response/TrackItFiles.
                request = Request("BEAMDOSE", DataFile("BeamDose.xml"));
                converter.DoConvertFromXElement(request, new Model.TrackitDataModel());
                Assert.NotNull(request.Element("Content").Element("Response").Element("TrackItFiles"));
            }
        }

        [Fact]
        public void BeamDose_GuidFollowsDateAndElectrometer()
        {
            string first = Convert("BEAMDOSE", DataFile("BeamDose.xml")).Measurements.Single().Guid;

            // The guid is the MD5 string hash of the measurement date, a dash and the electrometer
            // text; converting the same file twice gives the same value.
            Assert.Equal(ConverterBase.CalculateMd5StringHash("2021-03-02 08:09:10-Electrometer E1_123_"), first);
            Assert.Equal(first, Convert("BEAMDOSE", DataFile("BeamDose.xml")).Measurements.Single().Guid);
        }

        [Fact]
        public void Nomex_QuantityTypeNamesDoseQuantity()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            // A temp copy changes the quantity type from 2 to 8, leaving the data file untouched;
            // the names and units checked below follow from that value.
            File.WriteAllText(file, File.ReadAllText(DataFile("Nomex.xml")).Replace("\"QuantityType\">2<", "\"QuantityType\">8<"));
            try
            {
                var m = Convert("NOMEX", file).Measurements.Single();

                Assert.Equal("Sv", Point(m, "Ambient dose equivalent").DataType.Unit);
                Assert.Equal("Sv/C", Seq(m, "Calibration factor ambient dose equivalent").Unit);
                Assert.DoesNotContain(m.DataPoints, p => p.DataType.Name.StartsWith("X-ray dose"));
                // The guid must differ from a hash of the date alone.
                Assert.NotEqual(ConverterBase.CalculateMd5StringHash("2023-04-05 06:07:08"), m.Guid);
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void Qcw_LimitsAreExportedWhenTheSettingsSaySo()
        {
            var model = Convert("QCW", DataFile("Qcw.xml"));
            // As ExportService sets it: the configured limits flag of the converter's application.
            var configuration = (Configuration)FormatterServices.GetUninitializedObject(typeof(Configuration));
            configuration.IsQuickCheckLimitsInExport = true;
            // ExportLimits is derived from the flag for the model's application identifier.
            model.ExportLimits = configuration.GetIsLimitsInExport(model.TrackItApplicationIdentifier);

            var limit = TrackItXml(model).Element("Limits").Element("Limit");
            Assert.Equal("caxdose(relative)", (string)limit.Attribute("data-type-ref"));
            // Lower limit, upper limit and baseline as serialised: -2, 2 and 0.
            Assert.Equal(new[] { "-2", "2", "0" }, new[] { limit.Element("LimitLower").Value, limit.Element("LimitUpper").Value, limit.Element("BaseLine").Value });
            Assert.Equal("Photons", limit.Element("Parameters").Elements("Parameter").Single(x => (string)x.Attribute("name") == "Modality").Value);
        }
    }
}
