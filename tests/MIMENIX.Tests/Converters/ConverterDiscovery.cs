using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using MIMENIX.Tools.ExportToDatabase.Converter.Interface;
using Model = MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tests.Converters
{
    /// <summary>
    /// Finds and runs a converter the way ExportService (004) does: every *.dll in ExportService's output
    /// folder, each public non-abstract type implementing ELLETRAExportToDatabase, picked by the request's
    /// Source/ID. Once 004 is referenced here, Find becomes ConverterManager.FindConverters + AvailableConverters.Find.
    /// </summary>
    internal static class ConverterDiscovery
    {
        public static string ExportServiceFolder
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                string configuration = dir.Name;
                while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "004_MIMENIXToolsExportToDatabaseExpo")))
                    dir = dir.Parent;
                return Path.Combine(dir.FullName, "004_MIMENIXToolsExportToDatabaseExpo", "bin", configuration);
            }
        }

        public static ELLETRAExportToDatabase Find(string id)
        {
            foreach (string file in Directory.GetFiles(ExportServiceFolder, "*.dll"))
            {
                Type[] types;
                try { types = Assembly.LoadFrom(file).GetTypes(); }
                catch { continue; }
                foreach (Type type in types.Where(t => t.IsPublic && !t.IsAbstract && typeof(ELLETRAExportToDatabase).IsAssignableFrom(t)))
                {
                    var converter = (ELLETRAExportToDatabase)Activator.CreateInstance(type);
                    if (converter.ApplicationIdentifier == id)
                        return converter;
                }
            }
            return null;
        }

        public static string DataFile(string name) => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Converters", "Data", name);

        /// <summary>An export request as the measuring programs write it.</summary>
        public static XElement Request(string id, string file, params string[] additional)
        {
            var info = new XElement("AdditionalInformation");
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
                converter.ExportPath = Path.GetTempPath();
                converter.DoConvertFromXElement(Request(id, file, additional), model);
            }
            return model;
        }

        /// <summary>The TrackIt XML that 008 writes for the model.</summary>
        public static XElement TrackItXml(Model.TrackitDataModel model)
        {
            model.TrackitFileName = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            try
            {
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
