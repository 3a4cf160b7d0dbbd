/*
 * Runs three converters, found as plug-ins through ConverterDiscovery, on folders and files under
 * Converters2/Data and checks the measurements, parameters, data sequences, limits and serialised
 * output they produce. Most tests go through Convert with a plain request. The project-file tests
 * build their request with VeriSoftRequest and pass it to Run, which lets them set the request
 * version and attach further files by id. Param, Point, Seq and XmlMeasurement come from the
 * static import of the job tests.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;
using Xunit;
using static MIMENIX.Tests.Converters.ConverterDiscovery;
using static MIMENIX.Tests.Converters.ConverterJobTests;
using Model = MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tests.Converters2
{
    /// <summary>Jobs 1e, 1g, 1i: ISOCHECKEPID, PQASOFT and VERISOFT found as plug-ins and run on their own inputs.</summary>
    public class Converters2Tests
    {
        private static string Data(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Converters2", "Data", name);

        /// <summary>
        /// request.Element("Version") is the root's own Version, set to 1.0 by Request, not the one
        /// under Source; the File elements go into AdditionalInformation, where the converter looks
        /// them up by their id attribute.
        /// </summary>
        private static XElement VeriSoftRequest(string version, string project, params XElement[] files)
        {
            XElement request = Request("VERISOFT", project);
            request.Element("Version").Value = version;
            request.Descendants("AdditionalInformation").Single().Add(files);
            return request;
        }

        /// <summary>
        /// Like Convert, but takes a request that is already built.
        /// </summary>
        private static Model.TrackitDataModel Run(XElement request)
        {
            var model = new Model.TrackitDataModel();
            using (var converter = Find("VERISOFT"))
            {
                converter.ExportPath = Path.GetTempPath();
                converter.DoConvertFromXElement(request, model);
            }
            return model;
        }

        /// <summary>
        /// This helper hides System.IO.File inside the class, which is why reads and deletes below
        /// spell out System.IO.File.
        /// </summary>
        private static XElement File(string id, string path) => new XElement("File", new XAttribute("id", id), path);

        [Fact]
        public void Job1e_IsoCheckEpid_RadiationUnitFolder()
        {
            // A whole radiation unit folder is given; its series and measurement subfolders are
            // read from there.
            var model = Convert("ISOCHECKEPID", Data("IsoCheck/RU"));

            Assert.Equal(TrackItApplication.IsoCheckepid, model.TrackItApplicationIdentifier);
            var m = Assert.Single(model.Measurements);
            Assert.Equal("Linac 1", m.TreatmentUnit.Name);
            // Comments are expected in order: the series note first, then the measurement note.
            Assert.Equal(new[] { "Series note", "Meas note" }, m.Comments.Select(c => c.Text));
            Assert.Equal("10x10", Param(m, "Field size").Value);
            Assert.Equal("circular", Param(m, "Field shape").Value);
            Assert.Equal("Optimized", Param(m, "Isocenter analysis mode").Value);
            Assert.Equal("KV", Param(m, "Modality").Value);
            Assert.Equal(0.37, Point(m, "Distance isocenter position to origin").Value);
            Assert.Equal(0.42, Point(m, "Isocenter ball diameter").Value);
            Assert.Equal("Table", Seq(m, "Isocenter analysis method").Value);
            Assert.Equal("Maker", Seq(m, "Radiation unit manufacturer").Value);
            // The part with status 3 is not counted.
            Assert.Equal("1", Seq(m, "Total number of analyzed images").Value);
            // Warning is the lower, error the upper limit; one limit per data type.
            var limit = model.Limits.Single(l => l.DataType.Name == "Isocenter ball diameter");
            Assert.Equal(new double?[] { 0.5, 1 }, new[] { limit.LowerLimit, limit.UpperLimit });
            Assert.Equal(2, model.Limits.Count);

            var xml = XmlMeasurement(TrackItXml(model), m.Guid);
            // The serialised measurement refers to its radiation unit by the reference 1.
            Assert.Equal("1", (string)xml.Attribute("radiation-unit-ref"));
        }

        [Fact]
        public void Job1e_IsoCheckEpid_FileInsideFolder()
        {
            var folder = Convert("ISOCHECKEPID", Data("IsoCheck/RU"));
            var file = Convert("ISOCHECKEPID", Data("IsoCheck/RU/Series/Meas/Meas.xmea"));

            // The measurement guid is a hash of its content, so the same measurement is recognised either way.
            Assert.Equal(folder.Measurements.Single().Guid, Assert.Single(file.Measurements).Guid);
            // The treatment unit name still comes from the folders above the file.
            Assert.Equal("Linac 1", file.Measurements[0].TreatmentUnit.Name);
        }

        [Fact]
        public void Job1g_PqaSoft_RoomFolder()
        {
            var model = Convert("PQASOFT", Data("Pqa/Room"));

            Assert.Equal(TrackItApplication.PQASoft, model.TrackItApplicationIdentifier);
            // Both date folders of the task list are read: two tasks of M1, one of M2.
            Assert.Equal(3, model.Measurements.Count);
            // Filtering on the first data point, 1.25, as well as on the task name picks one
            // definite measurement.
            var flat = model.Measurements.First(x => Param(x, "Task name").Value == "Flat" && x.DataPoints.First().Value == 1.25);
            Assert.Equal("Room 1", flat.TreatmentUnit.Name);
            Assert.Equal("Morning QA", flat.Comments.Single().Text);
            Assert.Equal("80", Param(flat, "Analysis field").Value);
            Assert.Equal("Protons", Param(flat, "Modality").Value);
            Assert.Equal("Daily", Param(flat, "Task list name").Value);
            Assert.Equal("flat.png", Seq(flat, "Analyzed file name").Value);
            // The room yields exactly one limit, with upper limit 3.
            Assert.Equal(3, model.Limits.Single().UpperLimit);
            // Gauss 1D spot results are stored under the A/B keys.
            var spot = model.Measurements.Single(x => Param(x, "Task name").Value == "Spot");
            Assert.Equal(new[] { "Spot size A", "Spot size B", "Spot shape A/B" }, spot.DataPoints.Select(p => p.DataType.Name));

            // All three measurements reach the serialised output.
            Assert.Equal(3, TrackItXml(model).Element("Measurements").Elements("Measurement").Count());
        }

        [Fact]
        public void Job1g_PqaSoft_SingleMeasurementFile()
        {
            var model = Convert("PQASOFT", Data("Pqa/Room/Daily/2021-06-07/M1.pmea"));

            // Only the given file is read, but its room and task list still come from the folders above it.
            Assert.Equal(2, model.Measurements.Count);
            // Both measurements carry the local date and time of the given file.
            Assert.All(model.Measurements, x => Assert.Equal(new DateTime(2021, 6, 7, 8, 9, 10), x.DateLocal));
            Assert.All(model.Measurements, x => Assert.Equal("Daily", Param(x, "Task list name").Value));
        }

        [Fact]
        public void Job1i_VeriSoft_Version10PrintXml()
        {
            // The print XML alone is read with the default request version 1.0 that Request
            // writes.
            var model = Convert("VERISOFT", Data("VeriSoft/Print.xml"));

            Assert.Equal(TrackItApplication.VeriSoft, model.TrackItApplicationIdentifier);
            var m = Assert.Single(model.Measurements);
            Assert.Equal("Linac V", m.TreatmentUnit.Name);
            Assert.Equal("Plan check", m.Comments.Single().Text);
            Assert.Equal("Gamma 2D", Param(m, "Matrix compare mode").Value);
            Assert.Equal("3", Param(m, "Distance to agreement criteria").Value);
            Assert.Equal("Max. dose", Param(m, "Dose difference referral").Value);
            Assert.Equal(97.5, Point(m, "Gamma passing rate").Value);
            Assert.Equal("plan.dcm", Seq(m, "Data set A file 1").Value);
            Assert.Equal("Source software 2.1", Seq(m, "Software ID 1").Value);
            // The project file sequence only appears when a project file is converted.
            Assert.DoesNotContain(m.DataSequences, s => s.Name == "VeriSoft project.vsp");
            // The passing rate limit runs from the green threshold to 100 % with the measurement's parameters.
            var limit = model.Limits.Single();
            Assert.Equal(new double?[] { 95, 100 }, new[] { limit.LowerLimit, limit.UpperLimit });
            // The limit carries as many parameters as the measurement.
            Assert.Equal(m.Parameters.Count, limit.Parameters.Count);

            Assert.Single(TrackItXml(model).Element("Measurements").Elements("Measurement"));
        }

        [Fact]
        public void Job1i_VeriSoft_Version11Project()
        {
            // Version 1.1 with the project file as request file; the print XML and the isodose CSV
            // are attached by id.
            var model = Run(VeriSoftRequest("1.1", Data("VeriSoft/Project.vsp"),
                File("PrintOutputXmlFile", Data("VeriSoft/Print.xml")), File("VolumeCompareIsodoseLevels", Data("VeriSoft/Isodose.csv"))));

            var m = Assert.Single(model.Measurements);
            Assert.Equal("Linac V", m.TreatmentUnit.Name);
            Assert.Equal("mimenixScanOctavius", Seq(m, "Accessory data set A").Value);
            Assert.Equal("2D-ARRAY seven29", Seq(m, "Measuring device data set A").Value);
            Assert.Equal("coronal", Seq(m, "Slice orientation data set A").Value);
            // The project file is stored whole as text in its own sequence.
            Assert.Contains("<Item name=\"Detector\">2</Item>", Seq(m, "VeriSoft project.vsp").Value);
            // The CSV is stored byte for byte.
            Assert.Equal(System.IO.File.ReadAllBytes(Data("VeriSoft/Isodose.csv")), Seq(m, "Volume compare isodose levels.csv").Values);
            Assert.Equal(97.5, Point(m, "Gamma passing rate").Value);

            Assert.Single(TrackItXml(model).Element("Measurements").Elements("Measurement"));
        }

        [Fact]
        public void VeriSoft_RequestWithoutVersion_ReadsPrintXmlOnly()
        {
            XElement request = Request("VERISOFT", Data("VeriSoft/Print.xml"));
            // With the root Version removed the request has no version, and only the print XML is
            // read.
            request.Element("Version").Remove();

            var m = Assert.Single(Run(request).Measurements);
            Assert.Equal("meas.mcc", Seq(m, "Data set B file 1").Value);
        }

        [Fact]
        public void Job1i_VeriSoft_DataSetItemWithoutName()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            XDocument print = XDocument.Load(Data("VeriSoft/Print.xml"));
            // A nameless Item put first in DataSetA must not take slot 1, which stays plan.dcm.
            print.Descendants("DataSetA").Single().AddFirst(new XElement("Item", "x"));
            print.Save(file);
            try
            {
                var m = Assert.Single(Convert("VERISOFT", file).Measurements);
                Assert.Equal("plan.dcm", Seq(m, "Data set A file 1").Value);
            }
            finally
            {
                System.IO.File.Delete(file);
            }
        }

        [Fact]
        public void VeriSoft_ProjectWithoutPrintOutput_Throws()
        {
            // Version 1.1 without the attached print XML ends in FileNotFoundException.
            Assert.Throws<FileNotFoundException>(() => Run(VeriSoftRequest("1.1", Data("VeriSoft/Project.vsp"))));
        }

        [Fact]
        public void PqaSoft_FolderWithoutRoomTasks_Throws()
        {
            // A radiation unit folder holds no room task lists, so this converter rejects it with
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => Convert("PQASOFT", Data("IsoCheck/RU")));
        }
    }
}
