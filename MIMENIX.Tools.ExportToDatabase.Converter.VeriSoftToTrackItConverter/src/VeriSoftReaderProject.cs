using System;
using System.IO;
using System.Xml.Linq;
using MIMENIX.ApplicationData;

namespace MIMENIX.Tools.ExportToDatabase.Converter.VeriSoftToTrackItConverter
{
    /// <summary>
    /// Reads all parameters from VeriSoft Project
    /// </summary>
    internal class VeriSoftReaderProject : VeriSoftReaderBase
    {
        readonly ELLETRAGeneralXML m_oVeriSoftProject;

        /// <summary>
        /// Gets or sets the name of the project file.
        /// </summary>
        /// <value>
        /// The name of the project file.
        /// </value>
        public string ProjectFile { get; set; }

        /// <summary>
        /// Gets or sets the name of the output file.
        /// </summary>
        /// <value>
        /// The name of the output file.
        /// </value>
        public string OutputFile { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="VeriSoftReaderProject"/> class.
        /// </summary>
        /// <param name="p_oRequest">The request.</param>
        /// <param name="p_strProjectFile">The project file.</param>
        /// <param name="p_strVeriSoftOutput">The veri soft output.</param>
        /// <param name="p_oSoftwareInformation">The software information.</param>
        public VeriSoftReaderProject(XElement p_oRequest, string p_strProjectFile, string p_strVeriSoftOutput, Tuple<string, string, string> p_oSoftwareInformation) : base()
        {
            ProjectFile = p_strProjectFile;
            OutputFile = p_strVeriSoftOutput;

            // Both files are checked before anything is loaded, so a missing file fails fast with
            // its path in the message.
            if (!File.Exists(p_strProjectFile))
            {
                msro_oLogger.Error(Properties.Resource.LOGERROR_InitializingReader);
                throw new FileNotFoundException($"Missing project file: {p_strProjectFile}");
            }

            if (!File.Exists(p_strVeriSoftOutput))
            {
                msro_oLogger.Error(Properties.Resource.LOGERROR_InitializingReader);
                throw new FileNotFoundException($"Missing output file: {p_strVeriSoftOutput}");
            }


            m_oVeriSoftProject = new MIMENIXApplicationData();
            // The project file feeds only the data set; every other part is read from the output
            // XML.
            m_oVeriSoftProject.Initialize2(p_strProjectFile);

            XDocument document = XDocument.Load(p_strVeriSoftOutput);
            // A missing "MIMENIX" or "Content" element leaves VeriSoftContent null; Read still
            // calls every part with it.
            VeriSoftContent = document.Element("MIMENIX")?.Element("Content");

            SoftwareInformation = p_oSoftwareInformation;

            AdministrativeData = new AdministrativeData();
            // DataSet and Images hold project-specific subtypes, and Read and GetHashCode cast
            // back to those subtypes.
            DataSet = new DataSetProject();
            Parameters = new ParametersClass();
            Manipulations = new Manipulations();
            CompareParameters = new CompareParameters();
            // Unlike the report reader, Results receives the request element here.
            Results = new Results(p_oRequest);
            Images = new ImagesProject();
        }

        /// <summary>
        /// Reads VeriSoft Project from Disk
        /// </summary>
        public override void Read()
        {
            AdministrativeData.Read(VeriSoftContent);
            ((DataSetProject)DataSet).Read(m_oVeriSoftProject, VeriSoftContent);
            Manipulations.Read(VeriSoftContent);

            Parameters.Read(VeriSoftContent);
            CompareParameters.Read(VeriSoftContent);
            Results.Read(VeriSoftContent);
            ((ImagesProject)Images).Read(VeriSoftContent);
        }

        public override int GetHashCode()
        {
            // Each part is multiplied by 47 in turn, so the order of the terms matters; unlike
            // XOR, swapping two parts changes the hash. Keep new parts at the end to stay
            // consistent with earlier hashes.
            return ((((((unchecked(269 * 47) + AdministrativeData.GetHashCode()) * 47 + ((DataSetProject)DataSet).GetHashCode()) * 47 + Parameters.GetHashCode()) * 47 + CompareParameters.GetHashCode()) * 47 + Results.GetHashCode()) * 47 + ((ImagesProject)Images).GetHashCode()) * 47 + Manipulations.GetHashCode();
        }
    }
}
