/*
 * Runs each converter plug-in, looked up by its key through the ConverterDiscovery helpers, over a
 * sample data file, then checks the TrackIt model it fills and the XML written from that model.
 * The small helpers pick one item by name with Single, so any assertion that uses them also fails
 * when the name is missing or appears twice. Tests that need a changed input load the sample with
 * LINQ to XML, edit it, save it under a fresh temp name and delete it in a finally block. The
 * tests share no state beyond the sample files.
 */
using System;
using System.Linq;
using System.Xml.Linq;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using Xunit;
using static MIMENIX.Tests.Converters.ConverterDiscovery;

namespace MIMENIX.Tests.Converters
{
    /// <summary>Job 1a-1h: each converter plug-in turns its own input into the TrackIt model and XML.</summary>
    public class ConverterJobTests
    {
        /// <summary>
        /// Single throws on zero or several matches, so a duplicated parameter fails the test
        /// instead of the first one being used.
        /// </summary>
        internal static Parameter Param(Measurement m, string name) => m.Parameters.Single(p => p.ParameterType.Name == name);
        /// <summary>
        /// Matches the sequence's own Name, whereas Param and Point match the Name of their type.
        /// </summary>
        internal static DataSequence Seq(Measurement m, string name) => m.DataSequences.Single(s => s.Name == name);
        internal static DataPoint Point(Measurement m, string name) => m.DataPoints.Single(p => p.DataType.Name == name);
        /// <summary>
        /// Looks only at direct Measurement children of Measurements; the string cast gives null
        /// for a missing guid attribute, so such elements never match.
        /// </summary>
        internal static XElement XmlMeasurement(XElement content, string guid) => content.Element("Measurements").Elements("Measurement").Single(x => (string)x.Attribute("guid") == guid);

        [Fact]
        public void Job1a_BeamAdjust_ReadsTrackItExport()
        {
            // The converter key and a sample file path go in, and a filled model comes back.
            var model = Convert("BEAMADJUST", DataFile("BeamAdjust.xml"));

            Assert.Equal(TrackItApplication.BeamAdjust, model.TrackItApplicationIdentifier);
            var m = Assert.Single(model.Measurements);
            Assert.Equal("ba-1", m.Guid);
            // This test checks DateLocal; most other tests check Date.
            Assert.Equal(new DateTime(2020, 5, 4, 10, 11, 12), m.DateLocal);
            Assert.Equal("Linac 1", m.TreatmentUnit.Name);
            Assert.Equal("6", Param(m, "Energy").Value);
            Assert.Equal(101.5, Point(m, "Symmetry").Value);
            // UserDefined values are dropped, the MeasValues unit moves to its Values.
            var gantry = Assert.Single(m.DataSequences);
            Assert.Equal("deg", gantry.Unit);
            // Exactly one value, 90, survives in the gantry sequence.
            Assert.Equal(new[] { 90.0 }, gantry.ValuesAsDoubles);

            var xml = XmlMeasurement(TrackItXml(model), "ba-1");
            Assert.Equal("1", (string)xml.Attribute("radiation-unit-ref"));
            // StartsWith accepts any fraction or offset written after the seconds.
            Assert.StartsWith("2020-05-04T10:11:12", xml.Element("AdminData").Element("Date").Value);
            var parameter = xml.Element("AdminData").Element("Parameters").Element("Parameter");
            // Name, value type, unit, precision and text go into one array, so a mismatch shows
            // all five together.
            Assert.Equal(new[] { "Energy", "Double", "MV/MeV", "1", "6" }, new[] { (string)parameter.Attribute("name"), (string)parameter.Attribute("valuetype"), (string)parameter.Attribute("unit"), (string)parameter.Attribute("precision"), parameter.Value });
            // The expected reference is the data type name in lower case: "Symmetry" gives
            // "symmetry".
            Assert.Equal("symmetry", (string)xml.Element("AnalyzeData").Element("AnalyzeValue").Attribute("data-type-ref"));
            var values = xml.Element("MeasData").Element("MeasValues").Element("Values");
            // The unit sits on Values and the numbers are Base64 text.
            Assert.Equal(new[] { "deg", "AAAAAACAVkA=" }, new[] { (string)values.Attribute("unit"), values.Value });
        }

        [Fact]
        public void Job1a_BeamAdjust_IncompleteEntriesSkipOnlyThemselves()
        {
            // A new Guid gives each run its own file name, so runs do not overwrite each other's
            // input.
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".xml");
            XDocument export = XDocument.Load(DataFile("BeamAdjust.xml"));
            var measurement = export.Descendants("Measurement").First();
            // Adds a MeasValues named "Empty" that has no values.
            measurement.Element("MeasData").AddFirst(new XElement("MeasValues", new XAttribute("name", "Empty"), new XAttribute("type", "Double")));
            // Adds a measurement whose AdminData is empty, so it has no date, ahead of the
            // complete one.
            measurement.AddBeforeSelf(new XElement("Measurement", new XAttribute("guid", "undated"), new XElement("AdminData")));
            export.Save(file);
            try
            {
                var model = Convert("BEAMADJUST", file);

                // Only the complete measurement is left, and its only sequence is still Gantry:
                // both bad entries were dropped without taking the rest with them.
                var m = Assert.Single(model.Measurements);
                Assert.Equal("Gantry", Assert.Single(m.DataSequences).Name);
            }
            finally
            {
                // Runs even when an assertion fails, so no temp file is left behind.
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void Job1b_BeamDose_DoseMeasurement()
        {
            var model = Convert("BEAMDOSE", DataFile("BeamDose.xml"));

            Assert.Equal(TrackItApplication.BeamDose, model.TrackItApplicationIdentifier);
            var m = Assert.Single(model.Measurements);
            Assert.Equal(new DateTime(2021, 3, 2, 8, 9, 10), m.Date);
            Assert.Equal("Linac 2", m.TreatmentUnit.Name);
            Assert.Equal("Electrometer E1", m.MeasuringEquipment.Name);
            Assert.Equal("6", Param(m, "Energy").Value);
            // FFF is a Boolean parameter whose value is the text "False".
            Assert.Equal(ParameterValueType.Boolean, Param(m, "FFF").ParameterType.ValueType);
            Assert.Equal("False", Param(m, "FFF").Value);
            Assert.Equal("10.0x10.0", Param(m, "Field size").Value);
            Assert.Equal("square", Param(m, "Field shape").Value);
            Assert.Equal(ParameterValueType.Modality, Param(m, "Modality").ParameterType.ValueType);
            Assert.Equal("Hard", Param(m, "Wedge type").Value);
            Assert.Equal(1.002, Point(m, "Dose").Value);
            // Mode Gy with an air density correction: corrected dose in Gy, charge as measured value in C.
            Assert.Equal("Gy", Point(m, "Dose").DataType.Unit);
            Assert.Equal("C", Seq(m, "Charge channel 1").Unit);
            // No current sequence is expected next to the charge.
            Assert.DoesNotContain(m.DataSequences, s => s.Name == "Current channel 1");
            Assert.Equal("Chamber C1", Seq(m, "Detector channel 1").Value);
            Assert.Equal("Electrometer E1 (SN: 123)", Seq(m, "Device ID 1").Value);
            Assert.Equal("Source software 2.1", Seq(m, "Software ID 1").Value);
            Assert.Equal("True", Seq(m, "Positioning on chamber axis").Value);

            var xml = XmlMeasurement(TrackItXml(model), m.Guid);
            var charge = xml.Element("MeasData").Elements("MeasValues").Single(x => (string)x.Attribute("name") == "Charge channel 1");
            Assert.Equal("Double", (string)charge.Attribute("type"));
            // Builds the expected text from the bytes BitConverter gives for 2.5E-08 in this
            // machine's byte order, encoded as Base64.
            Assert.Equal(System.Convert.ToBase64String(BitConverter.GetBytes(2.5E-08)), charge.Element("Values").Value);
        }

        [Fact]
        public void Job1c_EpidSoft_ImagerEvaluation()
        {
            // Name/value pairs passed along with the file supply the treatment unit, energy,
            // modality and field width and length.
            var model = Convert("EPIDSOFT", DataFile("EpidSoft.xml"),
                "TreatmentUnit", "Linac 4", "Energy", "6", "Modality", "photons", "FieldWidth", "10", "FieldLength", "10");

            Assert.Equal(TrackItApplication.EpidSoft, model.TrackItApplicationIdentifier);
            var m = Assert.Single(model.Measurements);
            Assert.Equal(new DateTime(2022, 2, 3, 4, 5, 6), m.Date);
            Assert.Equal("Linac 4", m.TreatmentUnit.Name);
            Assert.Equal("EPID QC Phantom", m.MeasuringEquipment.Name);
            Assert.Equal("weekly", Assert.Single(m.Comments).Text);
            // The "photons" passed in comes out as "Photons".
            Assert.Equal("Photons", Param(m, "Modality").Value);
            Assert.Equal("Imager A", Param(m, "Imager").Value);
            Assert.Equal("10x10", Param(m, "Field size").Value);
            Assert.Equal(152.5, Point(m, "SNR").Value);
            Assert.Equal(AnalyzeValueType.Long, Point(m, "Visible bore holes").DataType.ValueType);
            // A statistics value of -10000 means "not evaluated".
            Assert.DoesNotContain(model.DataTypes, t => t.Name == "Distortion");
            Assert.Equal("EPID QC Phantom", Seq(m, "Device ID 1").Value);

            var content = TrackItXml(model);
            // The id has an "epid" prefix before the lower-cased name without spaces.
            Assert.Equal("Long", content.Element("DataTypes").Elements("DataType").Single(x => (string)x.Attribute("id") == "epidvisibleboreholes").Element("ValueType").Value);
            Assert.Equal("17", XmlMeasurement(content, m.Guid).Element("AnalyzeData").Elements("AnalyzeValue").Single(x => (string)x.Attribute("data-type-ref") == "epidvisibleboreholes").Element("Value").Value);
        }

        [Fact]
        public void Job1c_EpidSoft_RequestWithoutAdditionalInformation()
        {
            // Removing every AdditionalInformation element leaves a request without the extra
            // name/value pairs.
            XElement request = Request("EPIDSOFT", DataFile("EpidSoft.xml"));
            request.Descendants("AdditionalInformation").Remove();
            // The model is created here because DoConvertFromXElement fills a model it is given.
            var model = new MIMENIX.Tools.ExportToDatabase.TrackitDataModel.TrackitDataModel();
            using (var converter = Find("EPIDSOFT"))
            {
                // ExportPath is set before the conversion runs.
                converter.ExportPath = System.IO.Path.GetTempPath();
                converter.DoConvertFromXElement(request, model);
            }

            // SNR is still read when the additional information is missing.
            Assert.Equal(152.5, Point(Assert.Single(model.Measurements), "SNR").Value);
        }

        [Fact]
        public void Job1d_CydaRa_ReadsTrackItExport()
        {
            var model = Convert("PTWANALYZE", DataFile("CydaRa.xml"));

            Assert.Equal(TrackItApplication.MimenixAnalyze, model.TrackItApplicationIdentifier);
            // Both measurements come out in the order the file lists them.
            Assert.Equal(new[] { "cy-1", "cy-2" }, model.Measurements.Select(x => x.Guid));
            var m = model.Measurements[0];
            Assert.Equal(new DateTime(2021, 1, 2, 3, 4, 5), m.DateLocal);
            Assert.Equal("Array 1", m.MeasuringEquipment.Name);
            Assert.Equal(2.5, Point(m, "Flatness").Value);
            var profile = Seq(m, "Profile X");
            Assert.Equal("%", profile.Unit);
            // Profile values are in percent, and their single child sequence holds positions in
            // mm.
            Assert.Equal("mm", Assert.Single(profile.ChildSequences).Unit);

            var values = XmlMeasurement(TrackItXml(model), "cy-1").Element("MeasData").Element("MeasValues");
            // A profile is written with type "Profile", and its positions go into a Positions
            // element.
            Assert.Equal("Profile", (string)values.Attribute("type"));
            Assert.Equal("AAAAAAAA8D8AAAAAAAAAQA==", values.Element("Positions").Value);
        }

        [Fact]
        public void Job1f_Nomex_XRayMeasurement()
        {
            var model = Convert("NOMEX", DataFile("Nomex.xml"));

            Assert.Equal(TrackItApplication.Nomex, model.TrackItApplicationIdentifier);
            var m = Assert.Single(model.Measurements);
            Assert.Equal(new DateTime(2023, 4, 5, 6, 7, 8), m.Date);
            Assert.Equal("NOMEX", m.MeasuringEquipment.Name);
            Assert.Equal("CT", Param(m, "Modality").Value);
            Assert.Equal(0.0042, Point(m, "X-ray dose length product").Value);
            Assert.Equal("Gy*cm", Point(m, "X-ray dose length product").DataType.Unit);
            Assert.Equal(3, Point(m, "Pulses").Value);
            // InvariantCulture keeps "." as the decimal separator whatever culture the test runs
            // under.
            Assert.Equal("1.5", Seq(m, "Calibration factor dose length product").ValuesAsDoubles.Single().ToString(System.Globalization.CultureInfo.InvariantCulture));
            Assert.Equal("Dosemeter D1", Seq(m, "Device ID 1").Value);
            Assert.Equal("hPa", Seq(m, "Reference pressure").Unit);

            var xml = XmlMeasurement(TrackItXml(model), m.Guid);
            Assert.Equal("CT", xml.Element("AdminData").Element("Parameters").Elements("Parameter").Single(x => (string)x.Attribute("name") == "Modality").Value);
        }

        [Fact]
        public void Job1h_Qcw_TrendData()
        {
            var model = Convert("QCW", DataFile("Qcw.xml"));

            Assert.Equal(TrackItApplication.QuickCheck, model.TrackItApplicationIdentifier);
            var m = Assert.Single(model.Measurements);
            Assert.Equal("qcw-1", m.Guid);
            Assert.Equal("Linac 3", m.TreatmentUnit.Name);
            Assert.Equal("QUICKCHECK webline", m.MeasuringEquipment.Name);
            Assert.Equal("20.0x20.0", Param(m, "Field size").Value);
            Assert.Equal("False", Param(m, "FFF").Value);
            var cax = Point(m, "CAX dose (relative)");
            Assert.Equal(0.5, cax.Value);
            // The acknowledgement turns into a comment on the data point itself.
            Assert.Equal("Datapoint acknowledged", Assert.Single(cax.Comments).Text);
            Assert.Equal("Daily 6 MV", Seq(m, "Worklist").Value);
            Assert.Equal("1.01", Seq(m, "CAX dose").Value);
            var limit = Assert.Single(model.Limits);
            // Lower limit, upper limit and baseline are compared as nullable doubles: -2, 2 and 0.
            Assert.Equal(new double?[] { -2, 2, 0 }, new[] { limit.LowerLimit, limit.UpperLimit, limit.BaseLine });

            var content = TrackItXml(model);
            // The limit stays in the model but is not written as a Limits element in the XML.
            Assert.Null(content.Element("Limits"));
            // Removing spaces and lower-casing turns "CAX dose (relative)" into
            // "caxdose(relative)".
            Assert.Equal("caxdose(relative)", (string)XmlMeasurement(content, "qcw-1").Element("AnalyzeData").Element("AnalyzeValue").Attribute("data-type-ref"));
        }

        [Fact]
        public void Job1h_Qcw_WorklistWithoutAnalyzeParams()
        {
            string file = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid() + ".xml");
            XDocument qcw = XDocument.Load(DataFile("Qcw.xml"));
            // Removes every AnalyzeParams element, so the worklist has no analysis parameters.
            qcw.Descendants("AnalyzeParams").Remove();
            qcw.Save(file);
            try
            {
                var model = Convert("QCW", file);

                var m = Assert.Single(model.Measurements);
                Assert.Equal(0.5, Point(m, "CAX dose (relative)").Value);
                Assert.Equal("Daily 6 MV", Seq(m, "Worklist").Value);
                // Without AnalyzeParams no limit is made, yet the data point and the worklist are
                // still read.
                Assert.Empty(model.Limits);
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }
    }
}
