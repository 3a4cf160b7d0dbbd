/*
 * Finds the converter plug-ins in the export service's build output and runs them on test data the
 * way the service does. Find loads the converters from that folder on every call and picks one by
 * ID. Convert pairs it with a request built by Request and a fresh model, and TrackItXml
 * serialises the resulting model and reads back its Content element. Request builds the shape the
 * service receives, so converters see Source/ID, one File and the AdditionalInformation pairs.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using MIMENIX.Tools.ExportToDatabase.ExportService;
using Model = MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tests.Converters
{
    /// <summary>
    /// Finds and runs a converter the way ExportService (004) does: ConverterManager.FindConverters on
    /// ExportService's output folder, then AvailableConverters.Find by the request's Source/ID.
    /// </summary>
    internal static class ConverterDiscovery
    {
        public static string ExportServiceFolder
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                // The test's own output folder name, such as Debug, is reused as the service's
                // build configuration.
                string configuration = dir.Name;
                // Walks up from the test output until a folder containing the service project
                // folder is found.
                while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "MIMENIX.Tools.ExportToDatabase.ExportService")))
                    dir = dir.Parent;
                return Path.Combine(dir.FullName, "MIMENIX.Tools.ExportToDatabase.ExportService", "bin", configuration);
            }
        }

        public static ELLETRAExportToDatabase Find(string id)
        {
            var manager = new ConverterManager();
            manager.FindConverters(ExportServiceFolder);
            // Returns null when no loaded converter has the ID.
            return manager.AvailableConvertersList.Find(id)?.Instance;
        }

        public static string DataFile(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Converters", "Data", name);

        /// <summary>An export request as the measuring programs write it.</summary>
        public static XElement Request(string id, string file, params string[] additional)
        {
            var info = new XElement("AdditionalInformation");
            // additional holds name and value pairs; an odd trailing entry is skipped because i +
            // 1 must stay in range, so A, 1, B gives only A with value 1.
            for (int i = 0; i + 1 < additional.Length; i += 2)
                info.Add(new XElement(additional[i], additional[i + 1]));
            return new XDocument(new XElement("MIMENIX", new XElement("Version", "1.0"),
                new XElement("Content", new XElement("Request",
                    new XElement("Source", new XElement("ID", id), new XElement("Software", "Source software"), new XElement("Version", "2.1")),
                    new XElement("Files", new XElement("File", file)), info)))).Root;
        }

        /// <summary>Converts a data file through the converter found for the ID, as ExportService does.</summary>
        public static Model.TrackitDataModel Convert(string id, string file, params string[] additional)
        {
            var model = new Model.TrackitDataModel();
            using (ELLETRAExportToDatabase converter = Find(id))
            {
                Xunit.Assert.NotNull(converter);
                // ExportPath is set before converting; the system temp folder keeps output away
                // from the test folder.
                converter.ExportPath = Path.GetTempPath();
                converter.DoConvertFromXElement(Request(id, file, additional), model);
            }
            return model;
        }

        /// <summary>The TrackIt XML that 008 writes for the model.</summary>
        public static XElement TrackItXml(Model.TrackitDataModel model)
        {
            // A fresh GUID file name keeps concurrent calls apart, and the finally block removes
            // the file even when loading fails.
            model.TrackitFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
                // Wait blocks until the asynchronous serialiser has written the file that is
                // loaded next.
                SerializerToTrackit.SerializeToTrackitFormatAsync(model).Wait();
                return XDocument.Load(model.TrackitFileName).Root.Element("Content");
            }
            finally
            {
                File.Delete(model.TrackitFileName);
            }
        }
    }
}
