using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using MIMENIX.Applications.Navigator.Data;

namespace MIMENIX.Applications.Navigator
{
    /* Processes xml Input-Output of Parameter definition file */

        /// <summary>
        /// Management of parameter definition xml file
        /// </summary>
        public class ParDefFileMgr
        {
            /// <summary>
            /// Creates a new instance of the ParDefFileMgr class
            /// </summary>
            public ParDefFileMgr(string p_strXmlFileName)
            {
                // if no filename is specified an exception will be thrown
                if (string.IsNullOrEmpty(p_strXmlFileName))
                {
                    throw new ArgumentException("Parameter definition file not specified.");
                }

                // if the given file does not exist, use the file of the same name in ProgramData
                if (File.Exists(p_strXmlFileName))
                {
                    this.m_strXmlFileName = p_strXmlFileName;
                }
                else
                {
                    // ensure ProgramData path exists
                    if (!System.IO.Directory.Exists(PathFinder.CommonAppDataPath))
                    {
                        System.IO.Directory.CreateDirectory(PathFinder.CommonAppDataPath);
                    }

                    // Copy me from InstallationPath if I do not exist in ProgramData
                    string strNavigatorXML = Path.GetFileName(p_strXmlFileName);
                    if (string.IsNullOrEmpty(strNavigatorXML))
                    {
                        throw new ArgumentException("Parameter definition file not specified.");
                    }
                    // On first run the file is copied from the installation folder; an existing
                    // copy is never overwritten.
                    if (!File.Exists(Path.Combine(PathFinder.CommonAppDataPath, strNavigatorXML)))
                    {
                        try
                        {
                            string strSourceFile = Path.Combine(PathFinder.InstallationPath, strNavigatorXML);
                            string strDestFile = Path.Combine(PathFinder.CommonAppDataPath, strNavigatorXML);
                            File.Copy(strSourceFile, strDestFile);
                        }
                        catch (Exception)
                        {
                            // Every copy failure becomes one ArgumentException, and the original
                            // error is lost.
                            throw new ArgumentException("Navigator.xml was not found and recovery from backup failed.");
                        }
                    }

                    this.m_strXmlFileName = Path.Combine(PathFinder.CommonAppDataPath, strNavigatorXML);
                }

                m_oMerger = new Merger(m_strXmlFileName);

                m_oMerger.LoadSnippets();
                // The merged result replaces the file on disk before deserialization, so the
                // parameters come from the merged content.
                m_oMerger.Merge().Save(this.m_strXmlFileName);
				
                try
				{
					using (XmlReader oReader = XmlReader.Create(this.m_strXmlFileName))
					{
						m_oParameterDefinitions = (mephystonavigator)m_oSerializer.Deserialize(oReader);
					}
				}
				catch (XmlException oXmlException)
				{
					Helper.Log(oXmlException);
				}
			}

			/// <summary>
			/// Runs on the finalizer thread at an unknown time; the file is written, then copied
			/// over the backup. A file that can not be written by then is left as it is, since an
			/// exception on the finalizer thread would end the process.
			/// </summary>
			~ParDefFileMgr()
			{
				try
				{
					Save();
				}
				catch (IOException) { /* do nothing here */ }
				catch (UnauthorizedAccessException) { /* do nothing here */ }

				if(m_oMerger != null)
				{
					m_oMerger.CopyNavigatorXmlToBackup();
				}
			}

			/// <summary>
			/// Get specific parameter section from parameter definition file
			/// </summary>
			public ISection GetSection(Sections p_oSection)
			{
				return m_oParameterDefinitions.GetSection(p_oSection);
			}

			/// <summary>
			/// Get specific parameter section from parameter definition file
			/// </summary>
			public ISection GetSection(int p_iSection)
			{
				return m_oParameterDefinitions.GetSection(p_iSection);
			}

			/// <summary>
			/// Gets the settings of Navigator
			/// </summary>
			public mephystonavigatorSettings Settings
			{
				get { return m_oParameterDefinitions.GetSettings(); }
			}

			/// <summary>
			/// Saves parameter definition file
			/// </summary>
			public void Save()
			{
				// Navigator xml always exists, even when it did not at program start 
				if (string.IsNullOrEmpty(m_strXmlFileName))
				{
					Helper.Log("Can not save parameter definition xml file.");
					return;
				}

				if (m_oParameterDefinitions != null)
				{
					using (StringWriter oStringWriter = new StringWriter(CultureInfo.CurrentCulture))
					{
						this.m_oSerializer.Serialize(oStringWriter, m_oParameterDefinitions);
						// Encoding.Unicode writes UTF-16 with a byte order mark, replacing the
						// whole file.
						using (StreamWriter streamWriter = new StreamWriter(this.m_strXmlFileName, false, Encoding.Unicode))
						{
							streamWriter.Write(oStringWriter.ToString());
							streamWriter.Flush();
						}
					}
				}
			}

			/// <summary>
			/// XmlSerializer object
			/// </summary>
			private readonly XmlSerializer m_oSerializer = new XmlSerializer(typeof(mephystonavigator));

            /// <summary>
            /// Parameter definition file name
            /// </summary>
            private readonly string m_strXmlFileName;

			/// <summary>
			/// The merger for merging Navigator.xml with snippets or backup
			/// </summary>
			private readonly Merger m_oMerger;

			/// <summary>
			/// Contains parameter definitions
			/// </summary>
			private readonly mephystonavigator m_oParameterDefinitions;
		}
	}
