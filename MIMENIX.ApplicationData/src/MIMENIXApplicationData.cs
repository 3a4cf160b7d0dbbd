/*
 * Keeps typed settings in XML files under the machine-wide ProgramData folder, finding each file
 * from an application folder path whose parent folder names an optional bundle. One of three
 * Initialize methods binds an instance to a section .config file, a titled .xml file or a file at
 * any path. That call sets the shared fields every later call reads: the file name, the XPath
 * prefix of the main node, the section and the transaction mode. Keys are slash paths such as
 * "a/b/c", stored as nested Folder elements that end in an Item, List or Dictionary element.
 * Unless the mode is DelayCommit, each accessor reloads the file from disk first and each setter
 * saves it afterwards. When a scalar key is missing from the XML, the getters fall back to values
 * under HKEY_LOCAL_MACHINE\Software\MIMENIX and then to the caller's default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

using System.Xml;
using Microsoft.Win32;

using MIMENIX.ApplicationData.Properties;

namespace MIMENIX.ApplicationData
{
	/// <summary>
	/// The fixed Guid is the class's COM CLSID. ClassInterfaceType.None exposes no generated class
	/// interface, so COM clients reach the object only through the implemented interfaces. Members
	/// marked ComVisible(false) below are hidden from COM.
	/// </summary>
	[Guid("98F27E7E-19B7-4CE1-B47C-2071EB70CAB0")]
    [ClassInterface(ClassInterfaceType.None)]
	public class MIMENIXApplicationData : ELLETRAApplicationData, ELLETRAConfiguration, ELLETRADocuments, ELLETRAGeneralXML
	{
		// Private fields
		private eConfigurationSection m_eConfigurationSection;
		/// <summary>
		/// Folder of the application; its own name and its parent's name drive every path built
		/// here. For a file bound by Initialize2 it holds that file's directory instead. It stays
		/// empty until an Initialize runs, and the path getters throw while it is empty.
		/// </summary>
		private string m_strApplicationPath;
		/// <summary>
		/// The three segments here are readonly and set only by the constructors. Each starts with
		/// the directory separator, so it appends straight onto a folder path without an extra
		/// separator, e.g. "\MIMENIX" on Windows.
		/// </summary>
		private readonly string m_strRoot;
		private readonly string m_strData;
		private readonly string m_strSamples;
		/// <summary>
		/// Title of the general XML file without extension. It is set by the title Initialize and
		/// by Initialize2, and XMLType uses it being non-empty as one of its tests for GENERALXML.
		/// </summary>
		private string m_strGeneralXMLFileTitle;
        
        /// <summary>
        /// In-memory copy of the bound file. It stays null until an Initialize runs, which is why
        /// each accessor first throws when it is null. Reload refills it from disk.
        /// </summary>
        private XmlDocument m_xmlDocument;
		/// <summary>
		/// Absolute XPath of the element that holds all entries: /MIMENIX/Content/Configuration for
		/// section files, /MIMENIX/Content for general and arbitrary-path files. Every key lookup
		/// and CreateContainer put this string in front of their own steps.
		/// </summary>
		private string m_strMainXMLNode;
		/// <summary>
		/// Full file name that SaveConfiguration writes to and that Initialize2 reloads from.
		/// </summary>
		private string m_strXMLDocumentName;
		/// <summary>
		/// True only after Initialize2. XMLType checks it first, and GeneralXMLDocument then
		/// returns the stored file name rather than building one.
		/// </summary>
		private bool m_bHasArbitraryPath;
		/// <summary>
		/// Undetermined until the first Initialize, which turns it into CommitImmediately unless a
		/// mode was already set. DelayCommit makes the setters skip both the reload before their
		/// edit and the save after it.
		/// </summary>
		private eTransactionMode m_eTranscationMode;

        /// <summary>
        /// Native call used only by GetGeneralDocPath to read a shell folder path into a
        /// caller-supplied buffer.
        /// </summary>
        [DllImport("shell32.dll")]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, uint dwFlags,[Out] StringBuilder pszPath);
        
		/// <summary>
		/// Leaves the instance unbound: the document is null, the section is SECTION_NONE, and
		/// XMLType reports NOTINITIALIZED until an Initialize method is called.
		/// </summary>
		public MIMENIXApplicationData()
		{
            m_strApplicationPath = String.Empty;
			m_strGeneralXMLFileTitle = String.Empty;
            m_strMainXMLNode = String.Empty;
            m_strXMLDocumentName = String.Empty;
            m_eConfigurationSection = eConfigurationSection.SECTION_NONE;
            m_eTranscationMode = eTransactionMode.Undetermined;
            m_xmlDocument = null;
            m_strRoot = Path.DirectorySeparatorChar + "MIMENIX";
			m_strData = Path.DirectorySeparatorChar + "Data";
			m_strSamples = Path.DirectorySeparatorChar + "Samples";
		}

        /// <summary>
        /// Copies the path, title, arbitrary-path flag, file name, section and folder roots. The XML
        /// document is deep-cloned, so edits on one instance do not show in the other. The argument
        /// must be a MIMENIXApplicationData, or the cast throws.
        /// </summary>
        public MIMENIXApplicationData(ELLETRAApplicationData p_oApplicationData)
        {
            // A null argument raises ArgumentException, not ArgumentNullException.
            if (p_oApplicationData == null)
            {
                throw new ArgumentException();
            }

            // The transaction mode and the main node XPath are not copied, so the copy starts
            // Undetermined with an empty prefix. Undetermined is not DelayCommit, so the copy's
            // first accessor calls Reload. Reload's Initialize then sets both fields again from
            // the copied path, section or title.
            m_strApplicationPath    = ((MIMENIXApplicationData)p_oApplicationData).m_strApplicationPath;
            m_strGeneralXMLFileTitle = ((MIMENIXApplicationData)p_oApplicationData).m_strGeneralXMLFileTitle;
            m_bHasArbitraryPath = ((MIMENIXApplicationData)p_oApplicationData).m_bHasArbitraryPath;
            m_strXMLDocumentName = ((MIMENIXApplicationData)p_oApplicationData).m_strXMLDocumentName;
            m_eConfigurationSection = ((MIMENIXApplicationData)p_oApplicationData).m_eConfigurationSection;
            m_strRoot = ((MIMENIXApplicationData)p_oApplicationData).m_strRoot;
            m_strData = ((MIMENIXApplicationData)p_oApplicationData).m_strData;
            m_strSamples = ((MIMENIXApplicationData)p_oApplicationData).m_strSamples;
            // The document is cloned only when the source has one. Otherwise the copy keeps a null
            // document, and its accessors throw until it is initialized.
            if (((MIMENIXApplicationData)p_oApplicationData).m_xmlDocument != null)
            {
                m_xmlDocument = (XmlDocument)((MIMENIXApplicationData)p_oApplicationData).m_xmlDocument.CloneNode(true);
            }
        }

		/// <summary>
		/// 260 characters matches the Windows MAX_PATH buffer that SHGetFolderPath expects. The
		/// result is the shared documents folder with "\MIMENIX" appended.
		/// </summary>
		public string GetGeneralDocPath()
		{
            StringBuilder strPath = new StringBuilder(260);
            // 46 = CSIDL_COMMON_DOCUMENTS
            SHGetFolderPath(IntPtr.Zero, 46, IntPtr.Zero, 0, strPath);
			// Appending the StringBuilder calls its ToString, so the result is the folder text
			// followed by "\MIMENIX".
			return strPath + m_strRoot;
		}

		/// <summary>
		/// Example: a bundle "Tools" gives &lt;shared documents&gt;\MIMENIX\Tools\Data. With no
		/// bundle the result is &lt;shared documents&gt;\MIMENIX\Data.
		/// </summary>
		public string GetBundleDocPath(string p_strAppPath)
		{
            if (String.IsNullOrEmpty(p_strAppPath))
            {
                throw new ArgumentException();
            }

           // GetBundleName returns an empty string when the parent folder is "mimenix" or a drive
           // root, which selects the shorter path below.
           string strBundle = GetBundleName(p_strAppPath);
           string strBundleDocPath = String.Empty;

			if (String.IsNullOrEmpty(strBundle))
			{
				strBundleDocPath = GetGeneralDocPath() + m_strData;
			}
			else
			{
				strBundleDocPath = GetGeneralDocPath() + Path.DirectorySeparatorChar + strBundle + m_strData;
			}
			return strBundleDocPath;
		}

		/// <summary>
		/// Example: ...\Tools\Viewer gives &lt;shared
		/// documents&gt;\MIMENIX\Tools\Data\Samples\Viewer.
		/// </summary>
		public string GetApplicationSamplePath(string p_strAppPath)
		{
            string strBundle = string.Empty;
			string strSampleDocPath = string.Empty;

            if (string.IsNullOrEmpty(p_strAppPath))
			{
				throw new ArgumentException();
			}

            strBundle = GetBundleName(p_strAppPath);          
            string strApp = GetApplicationName(p_strAppPath);

			if (String.IsNullOrEmpty(strBundle))
			{
				// With no bundle, the sample path sits directly under the general Data folder,
				// e.g. ...\Viewer gives <shared documents>\MIMENIX\Data\Samples\Viewer.
				strSampleDocPath = GetGeneralDocPath() + m_strData + m_strSamples + Path.DirectorySeparatorChar + strApp;
			}
			else
			{
                strSampleDocPath = GetGeneralDocPath() + Path.DirectorySeparatorChar + strBundle + m_strData + m_strSamples + Path.DirectorySeparatorChar + strApp;
			}
			return strSampleDocPath;
		}

		public string GetApplicationName(string p_strAppPath)
		{
            string strAppName = string.Empty;

            if (string.IsNullOrEmpty(p_strAppPath))
            {
                throw new ArgumentException();
            }

            // DirectoryInfo.Name is the last segment of the path, so C:\Apps\Tools\Viewer gives
            // "Viewer". The folder does not need to exist.
            DirectoryInfo diAppInfo = new DirectoryInfo(p_strAppPath);
            strAppName = diAppInfo.Name;

            return strAppName;
		}

		/// <summary>
		/// The bundle is the name of the folder that contains the application folder. For
		/// ...\Tools\Viewer the bundle is "Tools". A parent named "mimenix" in any letter case
		/// means no bundle. A parent whose name still contains a backslash, such as a drive root
		/// "C:\", also means no bundle.
		/// </summary>
		public string GetBundleName(string p_strAppPath)
		{
            string strBundleName = string.Empty;

            if (string.IsNullOrEmpty(p_strAppPath))
            {
                throw new ArgumentException();
            }

            DirectoryInfo diBundleInfo = new DirectoryInfo(p_strAppPath);
            // A root path such as C:\ has no parent, so Parent is null here and a
            // NullReferenceException follows.
            strBundleName = diBundleInfo.Parent.Name;
              
            // Compared in lower case, so "MIMENIX", "Mimenix" and "mimenix" all mean that the
            // application sits directly in the installation folder.
            if (strBundleName.ToLower() == "mimenix")
            {
                strBundleName = string.Empty;
            }

            if (strBundleName.Contains("\\"))
            {
                strBundleName = string.Empty;
            }

            return strBundleName;
		}

		public string GetBundleDataPath(string p_strAppPath)
		{
			string strBundleName;
			string strBundleDataPath = string.Empty;

			if (String.IsNullOrEmpty(p_strAppPath))
            {
                throw new ArgumentException();
            }

            strBundleName = GetBundleName(p_strAppPath);

			// Example: ...\Tools\Viewer gives <ProgramData>\MIMENIX\Tools. With no bundle the
			// result is the general data path itself. ConfigurationPath gives the same folder for
			// the bundle section.
			if (String.IsNullOrEmpty(strBundleName))
			{
				strBundleDataPath = GetGeneralDataPath();
			}
			else
			{
				strBundleDataPath = GetGeneralDataPath() + Path.DirectorySeparatorChar + strBundleName;
			}
			return strBundleDataPath;
		}

		/// <summary>
		/// Example: ...\Tools\Viewer gives &lt;ProgramData&gt;\MIMENIX\Tools\Viewer. With no
		/// bundle the result is &lt;ProgramData&gt;\MIMENIX\Viewer.
		/// </summary>
		public string GetApplicationDataPath(string p_strAppPath)
        {
            string strBundleName;
			string strApplicationName;
			string strAppDataPath = string.Empty;

			// A null path raises ArgumentNullException here, while an empty one reaches the next
			// check and raises ArgumentException.
			if (p_strAppPath == null)
            {
                throw new ArgumentNullException();
            }

			if (String.IsNullOrEmpty(p_strAppPath))
            {
                throw new ArgumentException();
            }

            strBundleName = GetBundleName(p_strAppPath);
            strApplicationName = GetApplicationName(p_strAppPath);
			
			if (String.IsNullOrEmpty(strBundleName))
			{
				strAppDataPath = GetGeneralDataPath() + Path.DirectorySeparatorChar + strApplicationName;
			}
			else
			{
				strAppDataPath = GetGeneralDataPath() + Path.DirectorySeparatorChar + strBundleName + Path.DirectorySeparatorChar + strApplicationName;
			}
			return strAppDataPath;
		}

		/// <summary>
		/// Every data path is built on the machine-wide ProgramData folder plus "\MIMENIX". The
		/// files are shared by all users.
		/// </summary>
		public string GetGeneralDataPath()
		{
			string specialPath;
			string strReturn = string.Empty;

            // Environment.GetFolderPath returns the folder without a trailing separator, so
            // appending "\MIMENIX" gives e.g. C:\ProgramData\MIMENIX.
            specialPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);            
            strReturn = specialPath + m_strRoot;

			return strReturn;
		}

		/// <summary>
		/// With a bundle, the installation folder is two levels up from the application folder.
		/// Without one it is one level up. For ...\MIMENIX\Tools\Viewer the result is
		/// ...\MIMENIX.
		/// </summary>
		public string GetProgramInstallationPath(string p_strApplicationPath)
		{
			DirectoryInfo diAppInfo;
			string strBundle = string.Empty;

			if (String.IsNullOrEmpty(p_strApplicationPath))
			{
				throw new ArgumentException();
			}

			diAppInfo = new DirectoryInfo(p_strApplicationPath);

            strBundle = GetBundleName(p_strApplicationPath);
		
			if (String.IsNullOrEmpty(strBundle))
			{
				// Example: C:\Apps\MIMENIX\Viewer has no bundle because its parent is named
				// MIMENIX, so that parent, C:\Apps\MIMENIX, is returned.
				return diAppInfo.Parent.FullName;
			}

			return diAppInfo.Parent.Parent.FullName;
		}

		public string ConfigurationPath
		{
			get
			{
                string strBundleName;
			    string strApplicationName;
			    string strConfigPath = string.Empty;

                // Usable only after Initialize with a section. Before that, the path is empty or
                // the section is SECTION_NONE, and ArgumentException is thrown. The folder is
                // recomputed from the path on every read.
                if (string.IsNullOrEmpty(m_strApplicationPath) || m_eConfigurationSection == eConfigurationSection.SECTION_NONE)
                {
                    throw new ArgumentException();
                }

                strBundleName = GetBundleName(m_strApplicationPath);
                strApplicationName = GetApplicationName(m_strApplicationPath);

				// Bundle section: one folder is shared by all applications of a bundle, e.g.
				// <ProgramData>\MIMENIX\Tools. Without a bundle it is <ProgramData>\MIMENIX.
				if (m_eConfigurationSection.Equals(eConfigurationSection.SECTION_BUNDLE))
				{
					if (String.IsNullOrEmpty(strBundleName))
					{
						strConfigPath = GetGeneralDataPath();
					}
					else
					{
						strConfigPath = GetGeneralDataPath() + Path.DirectorySeparatorChar + strBundleName;
					}
				}
				else if (m_eConfigurationSection.Equals(eConfigurationSection.SECTION_APPLICATION))
				{

					// Application section: one folder per application, e.g. ...\Tools\Viewer gives
					// <ProgramData>\MIMENIX\Tools\Viewer.
					if (String.IsNullOrEmpty(strBundleName))
					{
						strConfigPath = GetGeneralDataPath() + Path.DirectorySeparatorChar + strApplicationName;
					}
					else
					{

						strConfigPath = GetGeneralDataPath() + Path.DirectorySeparatorChar + strBundleName + Path.DirectorySeparatorChar + strApplicationName;
					}
				}
				else
				{
					// Reached for any other section value, which falls back to the root data
					// folder.
					strConfigPath = GetGeneralDataPath();
				}
				return strConfigPath;
			}
		}

		/// <summary>
		/// This is the full file name. Example: the application section for ...\Tools\Viewer gives
		/// &lt;ProgramData&gt;\MIMENIX\Tools\Viewer\Viewer.config. The bundle section without a
		/// bundle gives &lt;ProgramData&gt;\MIMENIX\MIMENIX.config.
		/// </summary>
		public string ConfigurationDocument
		{
			get
			{
				if (String.IsNullOrEmpty(m_strApplicationPath) || m_eConfigurationSection.Equals(eConfigurationSection.SECTION_NONE))
				{
					throw new ArgumentException();
				}

				string strBundleName = GetBundleName(m_strApplicationPath);
				string strApplicationName = GetApplicationName(m_strApplicationPath);
				string strConfigPath;

				if (m_eConfigurationSection == eConfigurationSection.SECTION_BUNDLE)
				{
					if (String.IsNullOrEmpty(strBundleName))
					{
						// m_strRoot already starts with a separator, so this appends
						// "\MIMENIX.config" to the root data folder.
						strConfigPath = ConfigurationPath + m_strRoot + ".config";
					}
					else
					{
						// Example: bundle "Tools" gives <ProgramData>\MIMENIX\Tools\Tools.config.
						// CreateConfigurationDocument writes the same name, built from the folder
						// plus the configuration name.
						strConfigPath = ConfigurationPath + Path.DirectorySeparatorChar + strBundleName + ".config";
					}
				}
				else if (m_eConfigurationSection == eConfigurationSection.SECTION_APPLICATION)
				{
					strConfigPath = ConfigurationPath + Path.DirectorySeparatorChar + strApplicationName + ".config";
				}
				else
				{
					strConfigPath = ConfigurationPath + m_strRoot + ".config";
				}
				return strConfigPath;
			}
		}

		/// <summary>
		/// Opens the section's .config file, or creates it if it is missing. Entries live under
		/// /MIMENIX/Content/Configuration.
		/// </summary>
		public void Initialize(string p_strApplicationPath, eConfigurationSection p_eConfigType)
		{
            // Binding to a section file clears any arbitrary-path flag left by Initialize2, so
            // XMLType and GeneralXMLDocument stop treating the instance that way.
            m_bHasArbitraryPath = false;
            // The first Initialize turns Undetermined into CommitImmediately. A mode already
            // chosen, for example through the three-argument overload, is left as it is.
            m_eTranscationMode = m_eTranscationMode == eTransactionMode.Undetermined ? eTransactionMode.CommitImmediately : m_eTranscationMode;
            string strConfigurationName = string.Empty;
            
            // The mode above is updated before this check, so a call with invalid arguments still
            // leaves CommitImmediately in place of Undetermined.
            if (String.IsNullOrEmpty(p_strApplicationPath) || p_eConfigType.Equals(eConfigurationSection.SECTION_NONE))
            {
                throw new ArgumentException();
            }

            // Both fields are stored before any path is computed, because ConfigurationPath and
            // ConfigurationDocument read these fields rather than the arguments.
            m_eConfigurationSection = p_eConfigType;
            m_strApplicationPath = p_strApplicationPath;

            string strApplicationName = GetApplicationName(p_strApplicationPath);

            if (m_eConfigurationSection.Equals(eConfigurationSection.SECTION_BUNDLE))
            {
                // This name must match the Name element of an existing file, and it becomes the
                // file name of a new one.
                strConfigurationName = GetBundleName(p_strApplicationPath);

                // System wide configuration
                if (String.IsNullOrEmpty(strConfigurationName))
                {
                    // With no bundle, the bundle section falls back to the system-wide name
                    // "MIMENIX". This matches the file name that ConfigurationDocument builds for
                    // this case.
                    strConfigurationName = m_strRoot.Trim(Path.DirectorySeparatorChar);
                }
            }
            else if (m_eConfigurationSection.Equals(eConfigurationSection.SECTION_APPLICATION))
            {
                // Application specific configuration
                strConfigurationName = strApplicationName;
            }
            else
            {
                // Any other section value also uses the system-wide name.
                strConfigurationName = m_strRoot.Trim(Path.DirectorySeparatorChar);
            }

            // Set before loading, because CheckIntegrityAndLoadConfigurationDocument and
            // CreateConfigurationDocument both find the Name element through this prefix.
            m_strMainXMLNode = "/MIMENIX/Content/Configuration";

            if (File.Exists(ConfigurationDocument))
            {
                // An existing file is loaded into a new XmlDocument. It is rejected if its Name
                // differs from the expected name in more than letter case.
                m_xmlDocument = CheckIntegrityAndLoadConfigurationDocument(ConfigurationDocument, strConfigurationName);
            }
            else
            {
                // A missing file is built from the bundle's template or from the built-in text. It
                // is then saved in the configuration folder, which is created if needed.
                m_xmlDocument = CreateConfigurationDocument(ConfigurationPath, strConfigurationName);
            }

            // Stored last, so SaveConfiguration and Reload use the same full file name that was
            // just checked or created.
            m_strXMLDocumentName = ConfigurationDocument;
        }

		/// <summary>
		/// Opens the file &lt;data path&gt;\&lt;bundle&gt;\&lt;application&gt;\&lt;title&gt;.xml,
		/// or creates it if it is missing. Entries here live directly under /MIMENIX/Content.
		/// </summary>
		public void Initialize(string p_strApplicationPath, string p_strFileTitle)   
		{
            // Clears the arbitrary-path flag, so that GeneralXMLDocument builds the file name from
            // the path and title instead of returning the stored one.
            m_bHasArbitraryPath = false;
            m_eTranscationMode = m_eTranscationMode == eTransactionMode.Undetermined ? eTransactionMode.CommitImmediately : m_eTranscationMode;

            if (string.IsNullOrEmpty(p_strApplicationPath) ||  string.IsNullOrEmpty(p_strFileTitle))
            {
                throw new ArgumentException(MIMENIX.ApplicationData.Properties.Resources.InvalidPathOrTitle);
            }

			// The rejected characters cover path separators, wildcards, several other characters,
			// and '.'. The title therefore cannot carry its own extension, and ".xml" is appended
			// later. Example: "Settings" passes, while "Settings.xml" throws.
			if (p_strFileTitle.Contains("^") || p_strFileTitle.Contains(":") || p_strFileTitle.Contains("*") || p_strFileTitle.Contains("?") ||
			    p_strFileTitle.Contains("<") || p_strFileTitle.Contains(">") || p_strFileTitle.Contains(".") || p_strFileTitle.Contains("|") ||
			    p_strFileTitle.Contains("\\") || p_strFileTitle.Contains("\"") || p_strFileTitle.Contains("/"))
			{
				throw new ArgumentException(MIMENIX.ApplicationData.Properties.Resources.InvalidFileTitle);
			}

			// Both fields are stored before GeneralXMLDocument is read, because that property
			// builds the name from them.
			m_strApplicationPath = p_strApplicationPath;
			m_strGeneralXMLFileTitle = p_strFileTitle;

			m_strMainXMLNode = "/MIMENIX/Content";

			// Example: path ...\Tools\Viewer with title "Layout" gives
			// <ProgramData>\MIMENIX\Tools\Viewer\Layout.xml.
			m_strXMLDocumentName = GeneralXMLDocument;

			if (File.Exists(m_strXMLDocumentName))
			{
                // An existing XmlDocument is reused, and Load replaces its whole content. The
                // object held in m_xmlDocument therefore stays the same across reloads.
                if (m_xmlDocument == null)
                {
                    m_xmlDocument = new XmlDocument();
                }
				try
				{
					// With no resolver, the loader does not fetch external DTDs or entities that
					// the file refers to.
					m_xmlDocument.XmlResolver = null;
					m_xmlDocument.Load(m_strXMLDocumentName);
				}
				catch (Exception ex)
				{
					// Any load failure, such as malformed XML or an unreadable file, is wrapped
					// together with the file name.
					throw new DataLoadException(m_strXMLDocumentName, ex);
				}
			}
			else
			{
				// A missing file is created with an empty Content element, its folder included,
				// and saved at once.
				m_xmlDocument = CreateGeneralXMLDocument(m_strMainXMLNode, m_strXMLDocumentName);
            }
		}

		/// <summary>
		/// Binds the instance to an XML file at any location. The argument is the full file name,
		/// not an application folder.
		/// </summary>
		public void Initialize2(string p_strApplicationPath)
        {
            m_eTranscationMode = m_eTranscationMode == eTransactionMode.Undetermined ? eTransactionMode.CommitImmediately : m_eTranscationMode;

            // Set before validation, so a rejected path still leaves the flag on.
            m_bHasArbitraryPath = true;

            if (String.IsNullOrEmpty(p_strApplicationPath))
            {
                throw new ArgumentException();
            }
            // Only the name without its last extension is checked. "C:\Data\Layout.xml" passes,
            // while "C:\Data\Lay.out.xml" gives "Lay.out" and throws.
            string strFile = Path.GetFileNameWithoutExtension(p_strApplicationPath);

            if (strFile.Contains("^") || strFile.Contains(":") || strFile.Contains("*") || strFile.Contains("?") ||
                strFile.Contains("<") || strFile.Contains(">") || strFile.Contains(".") || strFile.Contains("|") ||
                strFile.Contains("\\") || strFile.Contains("\"") || strFile.Contains("/"))
            {
                throw new ArgumentException();
            }

            // The directory becomes the application path so that GeneralXMLDocument's non-empty
            // check passes. With the flag set, that property then returns m_strXMLDocumentName
            // unchanged.
            m_strApplicationPath = Path.GetDirectoryName(p_strApplicationPath);
            m_strGeneralXMLFileTitle = strFile;
            m_strMainXMLNode = "/MIMENIX/Content";

            // The full name is kept as given, extension included, and Reload passes it back into
            // this method.
            m_strXMLDocumentName = p_strApplicationPath;
            if (File.Exists(m_strXMLDocumentName))
            {
                if (m_xmlDocument == null)
                {
                    m_xmlDocument = new XmlDocument();
                }
                try
                {
                    m_xmlDocument.XmlResolver = null;
                    m_xmlDocument.Load(m_strXMLDocumentName);
                }
                catch (Exception ex)
                {
                    throw new DataLoadException(m_strXMLDocumentName, ex);
                }
            }
            else
            {
                // For a new file, CreateGeneralXMLDocument gives the Name element the file name
                // without its extension.
                m_xmlDocument = CreateGeneralXMLDocument(m_strMainXMLNode, m_strXMLDocumentName);
            }
        }

		public string GeneralXMLDocument
		{
			get
			{
                // Throws ArgumentException before any Initialize has stored an application path.
                if (string.IsNullOrEmpty(m_strApplicationPath))
                {
                    throw new ArgumentException();
                }
        
                if (m_bHasArbitraryPath)
                {
                    return m_strXMLDocumentName;
                }

                string strBundleName = GetBundleName(m_strApplicationPath);
                string strXMLDocument, strFolder;
			    string strApplicationName = GetApplicationName(m_strApplicationPath);

                if (String.IsNullOrEmpty(strBundleName))
                {
                    
                    // Without a bundle, the file sits in the application's own data folder, e.g.
                    // <ProgramData>\MIMENIX\Viewer\Layout.xml.
                    strFolder = GetGeneralDataPath() + Path.DirectorySeparatorChar + strApplicationName;
                    strXMLDocument = strFolder +  Path.DirectorySeparatorChar + m_strGeneralXMLFileTitle + ".xml";
                }
                else
                {
                    strFolder = GetGeneralDataPath() + Path.DirectorySeparatorChar + strBundleName + Path.DirectorySeparatorChar + strApplicationName;
                    strXMLDocument = strFolder + Path.DirectorySeparatorChar + m_strGeneralXMLFileTitle + ".xml";
                }
                
                return strXMLDocument;
				
			}
		}

		// set value into xml document		
		public void SetString(string p_strXMLPath, string p_strValue)
		{
		    XmlNode xmlNode;
            
            if (string.IsNullOrEmpty(p_strXMLPath))
            {
                throw new ArgumentException();
            }

            // A null document means no Initialize has run on this instance.
            if (m_xmlDocument == null)
            {
                throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodSetStringInvalidUse);
            }

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
            {
                // The reload discards unsaved in-memory edits and picks up what other instances
                // saved, so the lookup below sees the file as it is on disk.
                Reload();
            }

			// HasKey only finds Item elements. An existing Item must already carry datatype
			// System.String, or EditEntry throws; a key first written by SetInt32 is one example.
			if (HasKey(p_strXMLPath, out xmlNode))
			{
				EditEntry(xmlNode, p_strValue);
			}
			else
			{
				// A new Item is created with any missing Folder elements on its path, and it is
				// tagged as System.String.
				CreateEntry(p_strXMLPath, p_strValue);
			}

		    if (m_eTranscationMode != eTransactionMode.DelayCommit)
		    {
              // Saving also stamps LastModified. In DelayCommit mode the edit stays in memory
              // until Commit.
              SaveConfiguration();
            }
    }

		public void SetInt32(string p_strXMLPath, int p_lValue)
		{
			XmlNode xmlNode;
			
            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

            if (m_xmlDocument == null)
            {
                throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodSetInt32InvalidUse);
            }

            // Same reload, edit-or-create and save order as SetString. The stored text is the
            // invariant-culture number, e.g. -42 becomes "-42".
            if (m_eTranscationMode != eTransactionMode.DelayCommit)
            {
                Reload();
            }

			if (HasKey(p_strXMLPath, out xmlNode))
			{
				EditEntry(xmlNode, p_lValue);
			}
			else
			{
				CreateEntry(p_strXMLPath, p_lValue);
			}

			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				SaveConfiguration();
			}
		}

		public void SetInt64(string p_strXMLPath, long p_lValue)
		{
			XmlNode xmlNode;

            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

            if (m_xmlDocument == null)
            {
                throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodSetInt64InvalidUse);
            }

            // Int64 Items are separate from Int32 ones. A key created by SetInt64 is tagged
            // System.Int64, and SetInt32 on it throws in EditEntry.
            if (m_eTranscationMode != eTransactionMode.DelayCommit)
            {
                Reload();
            }

			if (HasKey(p_strXMLPath, out xmlNode))
			{
				EditEntry(xmlNode, p_lValue);
			}
			else
			{
				CreateEntry(p_strXMLPath, p_lValue);
			}


			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				SaveConfiguration();
			}
		}

		public void SetSingle(string p_strXMLPath, float p_fValue)
		{
			XmlNode xmlNode;

            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

            if (m_xmlDocument == null)
            {
                throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodSetSingleInvalidUse);
            }

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
            {
                Reload();
            }

			// The value is written with the round-trip format and a '.' separator, so 1.5f becomes
			// "1.5" whatever the thread culture.
			if (HasKey(p_strXMLPath, out xmlNode))
			{
				EditEntry(xmlNode, p_fValue);
			}
			else
			{
				CreateEntry(p_strXMLPath, p_fValue);
			}


			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				SaveConfiguration();
			}
		}

		public void SetDouble(string p_strXMLPath, double p_fValue)
		{
			XmlNode xmlNode;

            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

            if (m_xmlDocument == null)
            {
                throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodSetDoubleInvalidUse);
            }

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
            {
                Reload();
            }

			// Stored the same way, tagged System.Double. GetDouble reads it back with a '.'
			// separator.
			if (HasKey(p_strXMLPath, out xmlNode))
			{
				EditEntry(xmlNode, p_fValue);
			}
			else
			{
				CreateEntry(p_strXMLPath, p_fValue);
			}


			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				SaveConfiguration();
			}
		}

		public void SetBool(string p_strXMLPath, bool p_bValue)
		{
			XmlNode xmlNode;

            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

            if (m_xmlDocument == null)
            {
                throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodSetBoolInvalidUse);
            }

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
            {
                Reload();
            }

			// Stored as "1" or "0". GetBool treats only "1" as true.
			if (HasKey(p_strXMLPath, out xmlNode))
			{
				EditEntry(xmlNode, p_bValue);
			}
			else
			{
				CreateEntry(p_strXMLPath, p_bValue);
			}


			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				SaveConfiguration();
			}
		}

		public string GetString(string p_strXMLPath, string p_strDefault)
		{
            XmlNode xmlNode;

			if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetStringInvalidUse);
			}

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}

			// The Item's first child is the CDATA or text node that holds the value, and its Value
			// is returned as stored, without conversion.
			if (HasKey(p_strXMLPath, out xmlNode))
			{
				return xmlNode.FirstChild.Value;
			}
			else
			{
				// When the key is missing in XML, the registry value is read, and the default is
				// used if that is absent too. Convert.ToString turns a DWORD such as 5 into "5".
				object oReturn = GetKeyFromRegistry(p_strXMLPath, p_strDefault);
				return Convert.ToString(oReturn);
			}
		}

		public int GetInt32(string p_strXMLPath, int p_lDefault)
        {
            XmlNode xmlNode;

			if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetInt32InvalidUse);
			}

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}

			if (HasKey(p_strXMLPath, out xmlNode))
			{
				// The stored text is converted with Convert.ToInt32, which throws FormatException
				// for non-numeric text and OverflowException beyond the Int32 range.
				return Convert.ToInt32(xmlNode.FirstChild.Value);
			}
			else
			{
				object oReturn = GetKeyFromRegistry(p_strXMLPath, p_lDefault);
				// A registry DWORD arrives as Int32 and a string value as String, and both pass
				// through Convert.ToInt32.
				return Convert.ToInt32(oReturn);
            }
        }

		public long GetInt64(string p_strXMLPath, long p_lDefault)
		{
            XmlNode xmlNode;

			if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetInt64InvalidUse);
			}

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}

			if (HasKey(p_strXMLPath, out xmlNode))
			{
				// HasKey does not look at the datatype attribute, so the text of an Int32 Item is
				// also parsed here.
				return Convert.ToInt64(xmlNode.FirstChild.Value);
			}
			else
			{
				object oReturn = GetKeyFromRegistry(p_strXMLPath, p_lDefault);
				return Convert.ToInt64(oReturn);
			}
		}

		public float GetSingle(string p_strXMLPath, float p_fDefault)
		{
            XmlNode xmlNode;
            // A fresh NumberFormatInfo with '.' as separator makes parsing independent of the
            // thread culture. This matches how CreateEntry writes floats.
            NumberFormatInfo dblFormat = new NumberFormatInfo();
            dblFormat.NumberDecimalSeparator = ".";

            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetSingleInvalidUse);
			}

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}

			if (HasKey(p_strXMLPath, out xmlNode))
			{
				// Example: "1.5" parses to 1.5f. The datatype attribute is not checked, so a
				// Double Item is read as a float too.
				float fReturn = float.Parse(xmlNode.FirstChild.Value, dblFormat);
				return Convert.ToSingle(fReturn);
			}
			else
			{
				object oReturn = GetKeyFromRegistry(p_strXMLPath, p_fDefault);
				// A boxed float, such as the caller's default, is returned unchanged.
				if (oReturn is float)
				{
					return (float)oReturn;
				}
				else
				{
					// Registry strings may use a comma, so "1,5" becomes "1.5" before parsing. A
					// DWORD 3 becomes "3" and parses to 3f.
					string strHelp = Convert.ToString(oReturn).Replace(',', '.');
					float fReturn = float.Parse(strHelp, dblFormat);
					return Convert.ToSingle(fReturn);
				}
			}
		}

		public double GetDouble(string p_strXMLPath, double p_fDefault)
        {
            NumberFormatInfo dblFormat = new NumberFormatInfo();
            dblFormat.NumberDecimalSeparator = ".";
            XmlNode xmlNode;

			if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetDoubleInvalidUse);
			}

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}

			if (HasKey(p_strXMLPath, out xmlNode))
			{
				// Parsed with the same '.' separator that the Double writers use.
				double dblReturn = double.Parse(xmlNode.FirstChild.Value, dblFormat);
				return Convert.ToDouble(dblReturn);
			}
			else
			{
				object oReturn = GetKeyFromRegistry(p_strXMLPath, p_fDefault);
				if (oReturn is double || oReturn is float)
				{
					return (double)oReturn;
				}
				else
				{
					// A registry string such as "2,25" becomes "2.25" before it is parsed.
					string strHelp = Convert.ToString(oReturn).Replace(',', '.');
					float fReturn = float.Parse(strHelp, dblFormat);
					return Convert.ToSingle(fReturn);
				}
			}
        }

		public bool GetBool(string p_strXMLPath, bool p_bDefault)
		{
            XmlNode xmlNode;

			if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
            }

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetBoolInvalidUse);
			}

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}
               
			if (HasKey(p_strXMLPath, out xmlNode))
			{
				// Only the exact text "1" is true. "0", "true" or any other text reads as false.
				if (xmlNode.FirstChild.Value == "1")
				{
					return true;
				}
				else
				{
					return false;
				}

			}
			else
			{
				object oReturn = GetKeyFromRegistry(p_strXMLPath, p_bDefault);

                // Registry.GetValue returns a DWORD as Int32, a QWORD as Int64 and a string value
                // as String. The boxed default arrives as Boolean.
                if (oReturn.GetType() == Type.GetType("System.Boolean"))
                {
                    return (bool)oReturn;
                }
                else if (oReturn.GetType() == Type.GetType("System.String"))
                {
                    if ((string)oReturn == "1")
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (oReturn.GetType() == Type.GetType("System.Int32"))
                {
                    if ((int)oReturn == 1)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else if (oReturn.GetType() == Type.GetType("System.Int64"))
                {
                    if ((long)oReturn == 1)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }

                // Any other type, such as a multi-string array, reads as false.
                return false;
			}
		}
        
		/// <summary>
		/// Saves a string array to xml document
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		/// <param name="p_arrValues">Values to store</param>
		public void SetStringArray(string p_strXMLPath, ref string[] p_arrValues)
		{
			if (String.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (p_arrValues == null)
			{
				throw new ArgumentException();
			}

			// Empty arrays are rejected, so an empty list can never be stored. DeleteList removes
			// a list instead.
			if (p_arrValues.Length == 0)
			{
				throw new ArgumentException();
			}

			// The array is copied into a list and handed to the matching SetList overload, which
			// does the reload, replace and save. The ref array itself is not changed.
			IList<string> oArray = new List<string>();

			foreach(string value in p_arrValues)
			{
				oArray.Add(value);
			}

			SetList(p_strXMLPath, oArray);
        }
        
		/// <summary>
		/// Saves a int32 array to xml document
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		/// <param name="p_arrValues">Values to store</param>
		public void SetInt32Array(string p_strXMLPath, ref int[] p_arrValues)
		{
			if (String.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (p_arrValues == null)
			{
				throw new ArgumentException();
			}

			if (p_arrValues.Length == 0)
			{
				throw new ArgumentException();
			}

			// Same copy into a list and hand-off to SetList as in SetStringArray.
			IList<int> oArray = new List<int>();

			foreach(int value in p_arrValues)
			{
				oArray.Add(value);
			}

			SetList(p_strXMLPath, oArray);
        }

		/// <summary>
		/// Saves a int64 array to xml document
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		/// <param name="p_arrValues">Values to store</param>
		public void SetInt64Array(string p_strXMLPath, ref long[] p_arrValues)
		{
			if (String.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (p_arrValues == null)
			{
				throw new ArgumentException();
			}

			if (p_arrValues.Length == 0)
			{
				throw new ArgumentException();
			}

			IList<long> oArray = new List<long>();

			foreach(long value in p_arrValues)
			{
				oArray.Add(value);
			}

			SetList(p_strXMLPath, oArray);
        }

		/// <summary>
		/// Saves a single array to xml document
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		/// <param name="p_arrValues">Values to store</param>
		public void SetSingleArray(string p_strXMLPath, ref float[] p_arrValues)
		{
			if (String.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (p_arrValues == null)
			{
				throw new ArgumentException();
			}

			if (p_arrValues.Length == 0)
			{
				throw new ArgumentException();
			}

			IList<float> oArray = new List<float>();

			foreach(float value in p_arrValues)
			{
				oArray.Add((float)value);
			}

			SetList(p_strXMLPath, oArray);
        }
        
		/// <summary>
		/// Saves a double array to xml document
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		/// <param name="p_arrValues">Values to store</param>
		public void SetDoubleArray(string p_strXMLPath, ref double[] p_arrValues)
		{
			if (String.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (p_arrValues == null)
			{
				throw new ArgumentException();
			}

			if (p_arrValues.Length == 0)
			{
				throw new ArgumentException();
			}

			IList<double> oArray = new List<double>();

			foreach(double value in p_arrValues)
			{
				oArray.Add((double)value);
			}

			SetList(p_strXMLPath, oArray);
        }
        
		/// <summary>
		/// Saves a bool array to xml document
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		/// <param name="p_arrValues">Values to store</param>
		public void SetBoolArray(string p_strXMLPath, ref bool[] p_arrValues)
		{
			if (String.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (p_arrValues == null)
			{
				throw new ArgumentException();
			}

			if (p_arrValues.Length == 0)
			{
				throw new ArgumentException();
			}

			// SetList writes each bool as an Item holding "1" or "0".
			IList<bool> oArray = new List<bool>();

			foreach(bool value in  p_arrValues)
			{
				oArray.Add(value);
			}

			SetList(p_strXMLPath, oArray);
        }
                
		/// <summary>
		/// Converts registry path in notation of xml: namespace1/namespace2/nanmespace3 to xpath query
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
        /// <returns>xpath query for document structure with folders as items and the last item as lists</returns>
		private string ConvertListToXPath(string p_strXMLPath)
		{
			string[] arrKeySplitValues = null;
            StringBuilder sbReturn = new StringBuilder();

			// Outer slashes are trimmed first, so "/a/b/c/" and "a/b/c" give the same key.
			// Example: "a/b/c" becomes /Folder[@name='a']/Folder[@name='b']/List[@name='c'].
			arrKeySplitValues = p_strXMLPath.Trim(new Char[] { '/' }).Split(new Char[] { '/' });

			if (arrKeySplitValues.Length < 1)
			{
				throw new ArgumentException(MIMENIX.ApplicationData.Properties.Resources.ConvertListToXPathInvalidUse);
			}

			for (int i = 0; i < arrKeySplitValues.Length - 1; i++)
			{
				sbReturn.Append("/");
				sbReturn.Append("Folder[@name='" + arrKeySplitValues[i] + "']");
			}

			sbReturn.Append("/");
			sbReturn.Append("List[@name='" + arrKeySplitValues[arrKeySplitValues.Length - 1] + "']");
			return sbReturn.ToString();
        }

		private static string ConvertDictionaryToXPath(string p_strXMLPath)
		{
			StringBuilder xPath = new StringBuilder();

			// Same layout as ConvertListToXPath, but the last segment selects a Dictionary
			// element, e.g. "a/b" becomes /Folder[@name='a']/Dictionary[@name='b'].
			var arrKeySplitValues = p_strXMLPath.Trim(new Char[] { '/' }).Split(new Char[] { '/' });

			if (arrKeySplitValues.Length < 1)
			{
				throw new ArgumentException(MIMENIX.ApplicationData.Properties.Resources.ConvertListToXPathInvalidUse);
			}

			for (int i = 0; i < arrKeySplitValues.Length - 1; i++)
			{
				xPath.Append("/");
				xPath.Append("Folder[@name='" + arrKeySplitValues[i] + "']");
			}

			xPath.Append("/");
			xPath.Append("Dictionary[@name='" + arrKeySplitValues[arrKeySplitValues.Length - 1] + "']");
			return xPath.ToString();
		}



		/// <summary>
		/// Checks if an key exists
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		/// <param name="p_xmlNode">Referenced xml node (normally List) if HasListKey returns true</param>
		/// <returns>True if key exists else false</returns>
		private bool HasListKey(string p_strXMLPath, out XmlNode p_xmlNode)
		{
			XmlNode xmlHelp = null;

			// The combined expression starts with '/', so it is evaluated from the document root
			// even though it is called on DocumentElement. Example:
			// /MIMENIX/Content/Configuration/Folder[@name='a']/List[@name='b'].
			xmlHelp = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode + ConvertListToXPath(p_strXMLPath));

			p_xmlNode = xmlHelp;
			if (xmlHelp == null)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		private bool HasDictionaryKey(string p_strXMLPath, out XmlNode p_xmlNode)
		{
			p_xmlNode = null;

			// A document without a root element reports the key as missing instead of throwing.
			if (ReferenceEquals(m_xmlDocument.DocumentElement, null))
			{
				return false;
			}

			XmlNode node = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode + ConvertDictionaryToXPath(p_strXMLPath));

			p_xmlNode = node;
			return !ReferenceEquals(node, null);
		}



		/// <summary>
		/// Stores an array of string to xml document 
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		/// <param name="p_oValues">Value to store</param>
		[ComVisible(false)]
		public void SetList(string p_strXMLPath, IList<string> p_oValues)
		{
		    XmlNode xmlNode;
            
            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (p_oValues == null)
			{
				throw new ArgumentException();
			}

			if (p_oValues.Count == 0)
			{
				throw new ArgumentException();
			}

            if (m_xmlDocument == null)
            {
                throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodSetListStringInvalidUse);
            }

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}

			// An existing List is removed and rebuilt. Items left over from a longer earlier list
			// disappear, and the index names restart at 0.
			if (HasListKey(p_strXMLPath, out xmlNode))
			{
				xmlNode.ParentNode.RemoveChild(xmlNode);
			}

			// CreateListEntry appends the new List to its folder and creates folders as needed.
			CreateListEntry(p_strXMLPath, p_oValues);

			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				SaveConfiguration();
			}
		}

		/// <summary>
		/// Stores an array of int32 to xml document 
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		/// <param name="p_oValues">Value to store</param>
		[ComVisible(false)]
		public void SetList(string p_strXMLPath, IList<int> p_oValues)
		{
		    XmlNode xmlNode;
            
            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (p_oValues == null)
			{
				throw new ArgumentException();
			}

			if (p_oValues.Count == 0)
			{
				throw new ArgumentException();
			}

            if (m_xmlDocument == null)
            {
                throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodSetListInt32InvalidUse);
            }

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}

			// The List is replaced rather than edited, so there is no datatype check. A List of
			// strings can be replaced by one of Int32.
			if (HasListKey(p_strXMLPath, out xmlNode))
			{
				xmlNode.ParentNode.RemoveChild(xmlNode);
			}

			CreateListEntry(p_strXMLPath, p_oValues);

			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				SaveConfiguration();
			}
		}

		/// <summary>
		/// Stores an array of int64 to xml document 
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		/// <param name="p_oValues">Value to store</param>
		[ComVisible(false)]
		public void SetList(string p_strXMLPath, IList<long> p_oValues)
		{
			XmlNode xmlNode;
            
            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (p_oValues == null)
			{
				throw new ArgumentException();
			}

			if (p_oValues.Count == 0)
			{
				throw new ArgumentException();
			}

            if (m_xmlDocument == null)
            {
                throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodSetListInt64InvalidUse);
            }

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}

			if (HasListKey(p_strXMLPath, out xmlNode))
			{
				xmlNode.ParentNode.RemoveChild(xmlNode);
			}

			CreateListEntry(p_strXMLPath, p_oValues);

			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				SaveConfiguration();
			}
		}

		/// <summary>
		/// Stores an array of single to xml document 
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		/// <param name="p_oValues">Value to store</param>
		[ComVisible(false)]
		public void SetList(string p_strXMLPath, IList<float> p_oValues)
		{
			XmlNode xmlNode;
            
            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (p_oValues == null)
			{
				throw new ArgumentException();
			}

			if (p_oValues.Count == 0)
			{
				throw new ArgumentException();
			}

            if (m_xmlDocument == null)
            {
                throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodSetListSingleInvalidUse);
            }

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}

			if (HasListKey(p_strXMLPath, out xmlNode))
			{
				xmlNode.ParentNode.RemoveChild(xmlNode);
			}

			CreateListEntry(p_strXMLPath, p_oValues);

			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				SaveConfiguration();
			}
		}

		/// <summary>
		/// Stores an array of double to xml document 
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		/// <param name="p_oValues">Value to store</param>
		[ComVisible(false)]
		public void SetList(string p_strXMLPath, IList<double> p_oValues)
		{
			XmlNode xmlNode;

            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (p_oValues == null)
			{
				throw new ArgumentException();
			}

			if (p_oValues.Count == 0)
			{
				throw new ArgumentException();
			}

            if (m_xmlDocument == null)
            {
                throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodSetListDoubleInvalidUse);
            }

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}

			if (HasListKey(p_strXMLPath, out xmlNode))
			{
				xmlNode.ParentNode.RemoveChild(xmlNode);
			}

			// The new Items are written with the round-trip format and a '.' separator.
			CreateListEntry(p_strXMLPath, p_oValues);

            SaveConfiguration();
        }

		/// <summary>
		/// Stores an array of bool to xml document 
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		/// <param name="p_oValues">Value to store</param>
		[ComVisible(false)]
		public void SetList(string p_strXMLPath, IList<bool> p_oValues) 
		{
			XmlNode xmlNode;
            
            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (p_oValues == null)
			{
				throw new ArgumentException();
			}

			if (p_oValues.Count == 0)
			{
				throw new ArgumentException();
			}

            if (m_xmlDocument == null)
            {
                throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodSetListBoolInvalidUse);
            }

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}

			if (HasListKey(p_strXMLPath, out xmlNode))
			{
				xmlNode.ParentNode.RemoveChild(xmlNode);
			}

			CreateListEntry(p_strXMLPath, p_oValues);

			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				SaveConfiguration();
			}
        }

		[ComVisible(false)]
		public void SetDictionary(string p_strXMLPath, IDictionary<string, string> p_oDictionary)
		{
			if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (p_oDictionary == null)
			{
				throw new ArgumentException();
			}

			if (p_oDictionary.Count == 0)
			{
				throw new ArgumentException();
			}

            if (m_xmlDocument == null)
            {
                throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodSetListStringInvalidUse);
            }

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}

			// The old Dictionary element is removed only when it has a parent.
			// CreateDictionaryEntry then writes every pair again, so keys missing from the new
			// dictionary are dropped.
			if (HasDictionaryKey(p_strXMLPath, out XmlNode xmlNode) && !ReferenceEquals(xmlNode.ParentNode, null))
			{
				xmlNode.ParentNode.RemoveChild(xmlNode);
			}

			CreateDictionaryEntry(p_strXMLPath, p_oDictionary);

			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				SaveConfiguration();
			}
		}

		/// <summary>
		/// Gets an array of string from xml document
		/// </summary>
		/// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value is stored into xml document</param>
		/// <returns>String array</returns>
		public string[] GetStringArray(string p_strXMLPath)
		{
			string[] strReturnValues;
			
            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetStringArrayInvalidUse);
			}
            
            // GetStringList does the reload. Since SetList rejects empty lists, an empty array
            // here means that the list does not exist.
            IList<string> oArray = GetStringList(p_strXMLPath);

            if (oArray != null)
			{
                strReturnValues = new string[oArray.Count];
                oArray.CopyTo(strReturnValues, 0);
                return strReturnValues;
			}
			else
			{
				return new string[0];
			}
		}
        
		/// <summary>
		/// Gets an array of int32 from xml document
		/// </summary>
		/// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value is stored into xml document</param>
		/// <returns>Int32 array</returns>
		public int[] GetInt32Array(string p_strXMLPath)
		{
            int[] intReturnValues;

			if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetInt32ArrayInvalidUse);
			}

			IList<int> oArray = GetInt32List(p_strXMLPath);

			if (oArray != null)
			{
			    intReturnValues = new int[oArray.Count];
			    oArray.CopyTo(intReturnValues, 0);
			    return intReturnValues;
			}
			else
			{
				return new int[0];
			}
		}

		/// <summary>
		/// Gets an array of int64 from xml document
		/// </summary>
		/// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value is stored into xml document</param>
		/// <returns>Int64 array</returns>
		public long[] GetInt64Array(string p_strXMLPath)
		{
			long[] lngReturnValues;

            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetInt64ArrayInvalidUse);
			}

			IList<long> oArray = GetInt64List(p_strXMLPath);

			if (oArray != null)
			{
			    lngReturnValues = new long[oArray.Count];
			    oArray.CopyTo(lngReturnValues, 0);
			    return lngReturnValues;
			}
			else
			{
				return new long[0];
			}
		}

		/// <summary>
		/// Gets an array of single from xml document
		/// </summary>
		/// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value is stored into xml document</param>
		/// <returns>Single array</returns>
		public float[] GetSingleArray(string p_strXMLPath)
		{
			float[] fltReturnValues;

            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetSingleArrayInvalidUse);
			}

			IList<float> oArray = GetSingleList(p_strXMLPath);

			if (oArray != null)
			{
			    fltReturnValues = new float[oArray.Count];
			    oArray.CopyTo(fltReturnValues, 0);
			    return fltReturnValues;
			}
			else
			{
				return new float[0];
			}
		}

		/// <summary>
		/// Gets an array of double from xml document
		/// </summary>
		/// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value is stored into xml document</param>
		/// <returns>Double array</returns>
		public double[] GetDoubleArray(string p_strXMLPath)
		{
			double[] fltReturnValues;

            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetDoubleArrayInvalidUse);
			}

			IList<double> oArray = GetDoubleList(p_strXMLPath);

			if (oArray != null)
			{
			    fltReturnValues = new double[oArray.Count];
			    oArray.CopyTo(fltReturnValues, 0);
			    return fltReturnValues;
			}
			else
			{
				return new double[0];
			}
		}

		/// <summary>
		/// Gets an array of booleantyp from xml document
		/// </summary>
		/// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value is stored into xml document</param>
		/// <returns>Bool array</returns>
		public bool[] GetBoolArray(string p_strXMLPath)
		{
			bool[] bolReturnValues;

            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetBoolArrayInvalidUse);
			}

			IList<bool> oArray = GetBoolList(p_strXMLPath);

			if (oArray != null)
			{
			    bolReturnValues = new bool[oArray.Count];
			    oArray.CopyTo(bolReturnValues, 0);
			    return bolReturnValues;
			}
			else
			{
				return new bool[0];
			}
		}
        
		/// <summary>
		/// Gets an List of string from xml document
		/// </summary>
		/// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value is stored into xml document</param>
		/// <returns>String list</returns>
		public IList<string> GetStringList(string p_strXMLPath)
		{
			XmlNode xmlNode;
			
            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetBoolInvalidUse);
			}

			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}
            
			if (HasListKey(p_strXMLPath, out xmlNode))
			{
				IList<string> oList = new List<string>();
				
                // Only direct Item children are read, in document order. Their name attributes are
                // not used, so the result follows the order in the file.
                XmlNodeList xmlChilds = xmlNode.SelectNodes("Item");
			    foreach(XmlNode xmlChild in xmlChilds)
			    {
				    oList.Add(xmlChild.FirstChild.Value);
			    }
		        // A new List is returned, so callers can change it without touching the document.
		        return new List<string>(oList);
            }
			else
			{
				return null;
			}
        }

		/// <summary>
		/// Gets an List of key-value pairs (string) from xml document
		/// </summary>
		/// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value is stored into xml document</param>
		/// <returns>String dictionary</returns>
		[ComVisible(false)]
		public IDictionary<string, string> GetStringDictionary(string p_strXMLPath)
		{
			XmlNode xmlNode;

			if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetBoolInvalidUse);
			}

			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}

			if (HasDictionaryKey(p_strXMLPath, out xmlNode))
			{
				IDictionary<string, string> oDictionary = new Dictionary<string, string>();

				// Items are read in document order, and their datatype attribute is ignored.
				var xmlChilds = xmlNode.SelectNodes("Item");

				if (ReferenceEquals(xmlChilds, null))
				{
					return null;
				}

				foreach (XmlNode xmlChild in xmlChilds)
				{
					if (!ReferenceEquals(xmlChild.Attributes,null))
					{ 
						// A duplicate name attribute makes Dictionary.Add throw ArgumentException.
						// Each value comes from the Item's CDATA child.
						oDictionary.Add(xmlChild.Attributes["name"].Value, xmlChild.FirstChild.Value);
					}
				}

				return oDictionary;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Gets an List of int32 from xml document
		/// </summary>
		/// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value is stored into xml document</param>
		/// <returns>Int32 list</returns>
		public IList<int> GetInt32List(string p_strXMLPath)
		{
			XmlNode xmlNode;

            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetBoolInvalidUse);
			}

			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}
            
			if (HasListKey(p_strXMLPath, out xmlNode))
			{
				IList<int> oList = new List<int>();
				
                XmlNodeList xmlChilds = xmlNode.SelectNodes("Item");
			    foreach(XmlNode xmlChild in xmlChilds)
			    {
				    // Each item's text is converted with Convert.ToInt32. A non-numeric item
				    // throws, and no partial list is returned.
				    oList.Add(Convert.ToInt32(xmlChild.FirstChild.Value));
			    }
		        return new List<int>(oList);
            }
			else
			{
				return null;
			}
        }

		/// <summary>
		/// Gets an List of int64 from xml document
		/// </summary>
		/// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value is stored into xml document</param>
		/// <returns>Int64 list</returns>
		public IList<long> GetInt64List(string p_strXMLPath)
		{
			XmlNode xmlNode;

            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetBoolInvalidUse);
			}

			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}
            
			if (HasListKey(p_strXMLPath, out xmlNode))
			{
				IList<long> oList = new List<long>();
				
                XmlNodeList xmlChilds = xmlNode.SelectNodes("Item");
			    foreach(XmlNode xmlChild in xmlChilds)
			    {
				    oList.Add(Convert.ToInt64(xmlChild.FirstChild.Value));
			    }
		        return new List<long>(oList);
            }
			else
			{
				return null;
			}
        }

		/// <summary>
		/// Gets an List of single from xml document
		/// </summary>
		/// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value is stored into xml document</param>
		/// <returns>Single list</returns>
		public IList<float> GetSingleList(string p_strXMLPath)
		{
			XmlNode xmlNode;

            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetBoolInvalidUse);
			}

			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}
            
			if (HasListKey(p_strXMLPath, out xmlNode))
			{
				IList<float> oList = new List<float>();
                NumberFormatInfo doubleFormatter = new NumberFormatInfo();
                doubleFormatter.NumberDecimalSeparator = ".";

                XmlNodeList xmlChilds = xmlNode.SelectNodes("Item");
			    foreach(XmlNode xmlChild in xmlChilds)
			    {
                    // Parsed with a '.' separator whatever the thread culture, matching the
                    // round-trip text that CreateListEntry writes.
                    oList.Add(Convert.ToSingle(float.Parse(xmlChild.FirstChild.Value, doubleFormatter)));
			    }
		        return new List<float>(oList);
            }
			else
			{
				return null;
			}
        }

		/// <summary>
		/// Gets an List of double from xml document
		/// </summary>
		/// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value is stored into xml document</param>
		/// <returns>Double list</returns>
		public IList<double> GetDoubleList(string p_strXMLPath)
		{
			XmlNode xmlNode;

            if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetBoolInvalidUse);
			}

			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}
            
			if (HasListKey(p_strXMLPath, out xmlNode))
			{
				IList<double> oList = new List<double>();
                NumberFormatInfo doubleFormatter = new NumberFormatInfo();
                doubleFormatter.NumberDecimalSeparator = ".";
                
                XmlNodeList xmlChilds = xmlNode.SelectNodes("Item");
			    foreach(XmlNode xmlChild in xmlChilds)
			    {
				    oList.Add(Convert.ToDouble(double.Parse(xmlChild.FirstChild.Value, doubleFormatter)));
			    }
		        return new List<double>(oList);
            }
			else
			{
				return null;
			}
        }

		/// <summary>
		/// Gets an List of bool from xml document
		/// </summary>
		/// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value is stored into xml document</param>
		/// <returns>Bool list</returns>
		public IList<bool> GetBoolList(string p_strXMLPath)
		{
			XmlNode xmlNode;

			if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetBoolInvalidUse);
			}

			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}
            
			if (HasListKey(p_strXMLPath, out xmlNode))
			{
				IList<bool> oList = new List<bool>();
				
                XmlNodeList xmlChilds = xmlNode.SelectNodes("Item");
			    foreach(XmlNode xmlChild in xmlChilds)
			    {
					// Only "1" gives true, as in GetBool.
					if (xmlChild.FirstChild.Value == "1")
					{
						oList.Add(true);
					}
					else
					{
						oList.Add(false);
					}
			    }
		        return new List<bool>(oList);
			}
			else
			{
				return null;
            }
        }
        /// <summary>
        /// Gets an List of sub folders from xml document
        /// </summary>
        /// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value vis stored into xml document</param>
        /// <returns>String list</returns>
        public IList<string> GetSubFolders(string p_strXMLPath)
        {
            XmlNode xmlNode;

            if (String.IsNullOrEmpty(p_strXMLPath))
            {
                throw new ArgumentException();
            }

            if (m_xmlDocument == null)
            {
                throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetBoolInvalidUse);
            }

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
            {
                Reload();
            }

            // HasNode treats every segment as a Folder and requires at least one child node, so an
            // empty folder counts as missing. Example: "a" lists the names of the Folder children
            // of Folder a.
            if (HasNode(p_strXMLPath, out xmlNode))
            {
                IList<string> oList = new List<string>();

                XmlNodeList xmlChilds = xmlNode.SelectNodes("Folder");
                foreach (XmlNode xmlChild in xmlChilds)
                {
                    if (xmlChild.Attributes != null)
                    {
                        oList.Add(xmlChild.Attributes.GetNamedItem("name").Value);
                    }
                }
                // When there are no sub-folders, the result is null rather than an empty list.
                if (oList.Count == 0)
                {
                    return null;
                }
                else
                {
                    return oList;
                }
            }
            else
            {
                return null;
            }
        }

		/// <summary>
		/// Delete an item in the configuration. Delete will not be done if key does not exists.
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3/value</param>
		public void Delete(string p_strXMLPath)
		{
            XmlNode xmlNode;

            if (String.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodDeleteInvalidUse);
			}

            // Delete always reloads and saves, whatever the mode, so in DelayCommit mode any
            // uncommitted edits are discarded first.
            Reload();

			// HasKey only matches Item elements. Lists, dictionaries and folders need DeleteList,
			// DeleteDictionary or DeleteFolder.
			if (HasKey(p_strXMLPath, out xmlNode))
			{
				XmlNode xmlParent = xmlNode.ParentNode;

				xmlParent.RemoveChild(xmlNode);

				// Nothing is saved when the key is missing.
				SaveConfiguration();
            }
        }

		/// <summary>
		/// Delete a list in the configuration. Delete will not be done if key does not exists.
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3/value</param>
		public void DeleteList(string p_strXMLPath)
		{
            XmlNode xmlNode;

            if (String.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodDeleteListInvalidUse);
			}

            // Like Delete, this reloads and saves whatever the transaction mode.
            Reload();
            
            if (HasListKey(p_strXMLPath, out xmlNode))
			{
				XmlNode xmlParent = xmlNode.ParentNode;

				xmlParent.RemoveChild(xmlNode);

				SaveConfiguration();
            }
        }

		/// <summary>
		/// Delete a dictionary in the configuration. Delete will not be done if key does not exists.
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3/value</param>
		public void DeleteDictionary(string p_strXMLPath)
		{
			XmlNode xmlNode;

			if (String.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodDeleteDictionaryInvalidUse);
			}

			Reload();

			if (HasDictionaryKey(p_strXMLPath, out xmlNode))
			{
				XmlNode xmlParent = xmlNode.ParentNode;

				xmlParent.RemoveChild(xmlNode);

				SaveConfiguration();
			}
		}

		/// <summary>
		/// Delete all namespaces and keys in configuration.
		/// </summary>
		public void DeleteAll()
        {
			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodDeleteListInvalidUse);
			}

            // Only Folder and Item elements directly under the main node are selected. The Name
            // element stays, and CheckIntegrityAndLoadConfigurationDocument needs it on the next
            // load.
            XmlNodeList xmlFolders = m_xmlDocument.DocumentElement.SelectNodes(m_strMainXMLNode + "/Folder");
            XmlNodeList xmlItems = m_xmlDocument.DocumentElement.SelectNodes(m_strMainXMLNode + "/Item");
            // Unlike the other methods, this one does not reload first. It works on the in-memory
            // document, uncommitted edits included.
            XmlNode xmlConfiguration = m_xmlDocument.SelectSingleNode(m_strMainXMLNode);

            foreach (XmlNode xmlFolder in xmlFolders)
            {
                xmlConfiguration.RemoveChild(xmlFolder);
            }
            foreach (XmlNode xmlItem in xmlItems)
            {
                xmlConfiguration.RemoveChild(xmlItem);
            }
            if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				SaveConfiguration();
			}
        }

		/// <summary>
		/// Delete an item in the configuration and its folder if it becomes empty. Delete will not be done if key does not exists.
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3/value</param>
		public void DeleteWithFolder(string p_strXMLPath)
		{
            XmlNode xmlNode;

            if (String.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodDeleteInvalidUse);
			}

            Reload();

			if (HasKey(p_strXMLPath, out xmlNode))
			{
                XmlNode xmlParent = xmlNode.ParentNode;
                if (xmlParent != null)
                {
                    xmlParent.RemoveChild(xmlNode);
                }
                else
                {
                    return;
                }

                // Only the immediate parent is removed, and only when it becomes empty. Example:
                // deleting a/b/c removes Folder b if c was its only child, but keeps Folder a even
                // if a is now empty.
                if (!xmlParent.HasChildNodes)
                {
                    XmlNode xmlGrandParent = xmlParent.ParentNode;
                    // The main node itself is named Configuration or Content. These checks keep it
                    // in place when the deleted key sat directly under it.
                    if (xmlGrandParent != null && xmlParent.Name != "Configuration" && xmlParent.Name != "Content")
                    {
                        xmlGrandParent.RemoveChild(xmlParent);
                    }
                }

				SaveConfiguration();
            }
        }

        /// <summary>
        /// Delete a folder in the configuration, including all child nodes
        /// </summary>
        /// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3/value</param>
        public void DeleteFolder(string p_strXMLPath)
        {
            XmlNode xmlNode;

            if (String.IsNullOrEmpty(p_strXMLPath))
            {
                throw new ArgumentException();
            }

            if (m_xmlDocument == null)
            {
                throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodDeleteInvalidUse);
            }

            Reload();

            // HasNode finds the folder only if it has child nodes. An empty folder is left in
            // place, and nothing is saved.
            if (HasNode(p_strXMLPath, out xmlNode))
            {
                XmlNode xmlParent = xmlNode.ParentNode;
                if (xmlParent == null)
                {
                    return;
                }
                else if (xmlNode.Name != "Configuration" && xmlNode.Name != "Content")
                {
                    xmlParent.RemoveChild(xmlNode);
                }

                SaveConfiguration();
            }
        }

		#region private interface
		/// <summary>
		/// Public and static, so it can create a file without an instance. It writes the file to
		/// disk before it returns the loaded document.
		/// </summary>
		public static XmlDocument CreateGeneralXMLDocument(string p_strMainXMLNode, string p_strGeneralXMLName)
		{
			XmlDocument xmlDocument = new XmlDocument();

			string strXMLDoc = "<?xml version='1.0' encoding='utf-8'?><MIMENIX xmlns:mimenix='http://www.vendor.example/Configuration'>" +
			                   "<!-- format: mahor.minor1.minor2.build-->" +
								"<Version>1.1.0.0</Version>" +
							   "<!-- format: yyyy-mm-dd HH:mm:ss -->" +
							   "<LastModified>2007-01-23 11:22:00</LastModified>" +
				               "<Content><Name><![CDATA[]]></Name></Content></MIMENIX>";
			

			xmlDocument.LoadXml(strXMLDoc);

			FileInfo fiConfiguration = new FileInfo(p_strGeneralXMLName);

			// Creates the folder chain for the file if needed, e.g.
			// <ProgramData>\MIMENIX\Tools\Viewer.
			if (!Directory.Exists(fiConfiguration.DirectoryName))
			{
				Directory.CreateDirectory(fiConfiguration.DirectoryName);
            }
                        
            // Example: Layout.xml becomes "Layout", which is the value stored in the Name element.
            string strFileName = fiConfiguration.Name.Replace(fiConfiguration.Extension, string.Empty);
            // p_strMainXMLNode must point at the Content element of the text above, whose Name
            // child holds an empty CDATA node. This line replaces that node's value.
            xmlDocument.DocumentElement.SelectSingleNode(p_strMainXMLNode + "/Name").FirstChild.Value = strFileName;
			xmlDocument.DocumentElement.SelectSingleNode("/MIMENIX/LastModified").FirstChild.Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			xmlDocument.Save(p_strGeneralXMLName);
			return xmlDocument;
		}

		private XmlDocument CheckIntegrityAndLoadConfigurationDocument(string p_strConfigurationDocument, string p_strName)
		{
			XmlDocument xmlDocument = new XmlDocument();
			// External DTDs and entities are not resolved while loading.
			xmlDocument.XmlResolver = null;
			string strHelp;

			try
			{
				xmlDocument.Load(p_strConfigurationDocument);
			}
			catch (Exception ex)
			{
				throw new DataLoadException(p_strConfigurationDocument, ex);
			}

			// Relies on m_strMainXMLNode already being set. A file that lacks the Name element or
			// its child node throws NullReferenceException here.
			strHelp = xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode + "/Name").FirstChild.Value;

			// The comparison ignores letter case. A file whose Name is "viewer" passes for
			// application "Viewer", but a .config copied from another application throws.
			if (p_strName.ToLower() != strHelp.ToLower())
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.CheckIntegrityError);
			}

			return xmlDocument;
		}

		private XmlDocument CreateConfigurationDocument(string p_strConfigurationPath, string p_strName)
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			// A bundle can supply its own starting content. For ...\Tools\Viewer the template is
			// <ProgramData>\MIMENIX\Tools\Administration\ConfigurationTemplate.xml. This needs
			// m_strApplicationPath, which Initialize sets beforehand.
			string strHelp = GetBundleDataPath(m_strApplicationPath) + Path.DirectorySeparatorChar + "Administration" + Path.DirectorySeparatorChar + "ConfigurationTemplate.xml";

            if (!File.Exists(strHelp))
            {
                String strXMLDoc = "<?xml version='1.0' encoding='utf-8'?>" +
                                    "<MIMENIX xmlns:mimenix='http://www.vendor.example/ConfigurationSettings'>" +
                                    "<!-- format: mahor.minor1.minor2.build-->" +
                                    "<Version>1.0.0.0</Version>" +
                                    "<!-- format: yyyy-mm-dd HH:mm:ss -->" +
                                    "<LastModified>2007-01-23 11:22:00</LastModified>" +
                                    "<Content><Configuration>" +
                                    "<Name><![CDATA[]]></Name></Configuration></Content></MIMENIX>";
                xmlDocument.LoadXml(strXMLDoc);
            }
            else
            {
                try
                {
                    xmlDocument.Load(strHelp);
                }
                catch (Exception ex)
                {
                    throw new DataLoadException(strHelp, ex);
                }
            }

			DirectoryInfo diConfigurationPath = new DirectoryInfo(p_strConfigurationPath);
			
			if (!Directory.Exists(diConfigurationPath.FullName))
			{
				Directory.CreateDirectory(diConfigurationPath.FullName);
			}

			// A template must contain the main node with a Name child that already has a child
			// node, or this line throws. The name and the current time overwrite whatever the
			// template held.
			xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode + "/Name").FirstChild.Value = p_strName;
			xmlDocument.DocumentElement.SelectSingleNode("/MIMENIX/LastModified").FirstChild.Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			// The file name is the configuration name plus ".config", in the configuration folder.
			// For each section this equals the ConfigurationDocument path.
			xmlDocument.Save(diConfigurationPath.FullName + Path.DirectorySeparatorChar + p_strName + ".config");
			return xmlDocument;
        }

		private XmlNode CreateContainer(ref XmlNode p_xmlConfigurationNode, string p_strXMLPath)
		{
			string[] arrKeySplitValues = null;
			StringBuilder sbHelp = new StringBuilder();

			XmlNode xmlContainer;

			// Example: "a/b/c" walks folders a and b and returns Folder b. Each missing folder is
			// created as the last child of the one before it, and the last segment is left to the
			// caller.
			arrKeySplitValues = p_strXMLPath.Trim(new Char[] { '/' }).Split(new Char[] { '/' });

			// path without namespaces, only values no need for containers
			if (arrKeySplitValues.Length == 1)
			{
				return p_xmlConfigurationNode;
			}

			XmlNode xmlNode = p_xmlConfigurationNode;

			for (int i = 0; i < arrKeySplitValues.Length - 1; i++)
			{
				sbHelp.Append("/");
				sbHelp.Append("Folder[@name='" + arrKeySplitValues[i] + "']");

				// The lookup uses the cumulative path from the main node, e.g.
				// .../Folder[@name='a']/Folder[@name='b']. An existing folder is therefore reused,
				// not duplicated.
				xmlContainer = m_xmlDocument.SelectSingleNode(m_strMainXMLNode + sbHelp.ToString());

				if (xmlContainer == null)
				{
					XmlNode xmlChild;
					XmlAttribute xmlAttribute;

					xmlChild = m_xmlDocument.CreateElement("Folder");
					xmlAttribute = m_xmlDocument.CreateAttribute("name");
					xmlAttribute.Value = arrKeySplitValues[i];
					xmlChild.Attributes.Append(xmlAttribute);
					// AppendChild returns the appended node, so the walk continues inside the new
					// folder.
					xmlNode = xmlNode.AppendChild(xmlChild);

				}
				else
				{
					xmlNode = xmlContainer;
				}

			}

			return xmlNode;
        }

		private string ConvertToXPath(string p_strXMLPath)
		{
			string[] arrKeySplitValues = null;
			StringBuilder sbReturn = new StringBuilder();

			// Example: "a/b/c" becomes /Folder[@name='a']/Folder[@name='b']/Item[@name='c'], and
			// "c" alone becomes /Item[@name='c'].
			arrKeySplitValues = p_strXMLPath.Trim(new Char[] { '/' }).Split(new Char[] { '/' });

			if (arrKeySplitValues.Length < 1)
			{
				throw new ArgumentException(MIMENIX.ApplicationData.Properties.Resources.ConvertToXPathInvalidUse);
			}

			for (int i = 0; i < arrKeySplitValues.Length - 1; i++)
			{
				sbReturn.Append("/");
				sbReturn.Append("Folder[@name='" + arrKeySplitValues[i] + "']");

			}

			sbReturn.Append("/");
			sbReturn.Append("Item[@name='" + arrKeySplitValues[arrKeySplitValues.Length - 1] + "']");
			return sbReturn.ToString();
        }

		private string ItemFromPath(string p_strXMLPath)
		{
			// HKLM/namespace1/namespace2/namespace3/value/
			// remove first and last slash no matter if exists
			string[] arrKeySplitValues = p_strXMLPath.Trim(new Char[] { '/' }).Split(new Char[] { '/' });

			if (arrKeySplitValues.Length < 1)
			{
				throw new ArgumentException(MIMENIX.ApplicationData.Properties.Resources.ItemFromPathInvalidUse);
			}

			// Example: "/a/b/c/" gives "c".
			return arrKeySplitValues[arrKeySplitValues.Length - 1];
		}

		/// <summary>
		/// Creates an xml entry (namespaces as folders and values as items)
		/// </summary>
		/// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value is stored into xml document as xml node</param>
		/// <param name="p_strValue">Value to store</param>
		private void CreateEntry(string p_strXMLPath, string p_strValue)
		{
			XmlNode xmlConfigurationNode, xmlParentNode;
            XmlNode xmlCDATASection = m_xmlDocument.CreateCDataSection(p_strValue);
			// Entries hang below the main node. CreateContainer adds the Folder elements for every
			// path segment except the last.
			xmlConfigurationNode = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode);

			// creates a namespace structur with namespaces as folders which are nested, e.g. <folder name="namespace1"><folder name="namespace2"><folder name="namespace3"></folder></folder></folder>
			XmlNode xmlContainer = CreateContainer(ref xmlConfigurationNode, p_strXMLPath);
			
			// creates an item node with attributes name and data type, e.g. <Item name="Value" datatype="System.String">
			xmlParentNode = m_xmlDocument.CreateNode(XmlNodeType.Element, "Item", string.Empty);
			XmlAttribute xmlAttribute = m_xmlDocument.CreateAttribute("name");
			xmlAttribute.Value = ItemFromPath(p_strXMLPath);
			xmlParentNode.Attributes.Append(xmlAttribute);
			xmlAttribute = m_xmlDocument.CreateAttribute("datatype");
			// EditEntry later compares against this tag, so a string key can only be edited by
			// SetString.
			xmlAttribute.Value = "System.String";
			xmlParentNode.Attributes.Append(xmlAttribute);
			
			// CDATA is used to avoid escaping to cpmplies with requirements of response standard, e.g. <![CDATA<some string>]>
			// stores value in CDATA node
			xmlParentNode.AppendChild(xmlCDATASection);

			// stores item node into namespace, e.g. <folder name="namespace1"><folder name="namespace2"><folder name="namespace3"><Item name="Value" datatype="System.String">
			xmlContainer.AppendChild(xmlParentNode);
        }
        
		private void CreateEntry(string p_strXMLPath, float p_fValue)
		{
			XmlNode xmlConfigurationNode, xmlParent, xmlItem, xmlTextNode;
			NumberFormatInfo numberFormat = new NumberFormatInfo();
			numberFormat.NumberDecimalSeparator = ".";

			xmlConfigurationNode = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode);

			xmlParent = CreateContainer(ref xmlConfigurationNode, p_strXMLPath);
			xmlItem = m_xmlDocument.CreateNode(XmlNodeType.Element, "Item", string.Empty);
			XmlAttribute xmlAttribute = m_xmlDocument.CreateAttribute("name");
			xmlAttribute.Value = ItemFromPath(p_strXMLPath);
			xmlItem.Attributes.Append(xmlAttribute);
			xmlAttribute = m_xmlDocument.CreateAttribute("datatype");
			xmlAttribute.Value = "System.Single";
			xmlItem.Attributes.Append(xmlAttribute);
			// The "R" format keeps enough digits to parse back to the same float, and the '.'
			// separator keeps the text independent of the thread culture.
			xmlTextNode = m_xmlDocument.CreateTextNode(p_fValue.ToString("R", numberFormat));
			xmlItem.AppendChild(xmlTextNode);
			xmlParent.AppendChild(xmlItem);
		}
        
		private void CreateEntry(string p_strXMLPath, double p_dValue)
		{
			XmlNode xmlConfigurationNode, xmlParent, xmlItem, xmlTextNode;
			NumberFormatInfo numberFormat = new NumberFormatInfo();
			numberFormat.NumberDecimalSeparator = ".";

			xmlConfigurationNode = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode);

			xmlParent = CreateContainer(ref xmlConfigurationNode, p_strXMLPath);
			xmlItem = m_xmlDocument.CreateNode(XmlNodeType.Element, "Item", string.Empty);
			XmlAttribute xmlAttribute = m_xmlDocument.CreateAttribute("name");
			xmlAttribute.Value = ItemFromPath(p_strXMLPath);
			xmlItem.Attributes.Append(xmlAttribute);
			xmlAttribute = m_xmlDocument.CreateAttribute("datatype");
			xmlAttribute.Value = "System.Double";
			xmlItem.Attributes.Append(xmlAttribute);
			xmlTextNode = m_xmlDocument.CreateTextNode(p_dValue.ToString("R", numberFormat));
			xmlItem.AppendChild(xmlTextNode);
			xmlParent.AppendChild(xmlItem);
		}

        private void CreateEntry(string p_strXMLPath, int p_lValue)
        {
            XmlNode xmlConfigurationNode = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode);
            XmlNode xmlParent = CreateContainer(ref xmlConfigurationNode, p_strXMLPath);
            XmlNode xmlItem = m_xmlDocument.CreateNode(XmlNodeType.Element, "Item", string.Empty);
            XmlAttribute xmlAttribute = m_xmlDocument.CreateAttribute("name");
            xmlAttribute.Value = ItemFromPath(p_strXMLPath);
            xmlItem.Attributes.Append(xmlAttribute);
            xmlAttribute = m_xmlDocument.CreateAttribute("datatype");
            xmlAttribute.Value = "System.Int32";
            xmlItem.Attributes.Append(xmlAttribute);
            XmlNode xmlTextNode = m_xmlDocument.CreateTextNode(p_lValue.ToString(CultureInfo.InvariantCulture));
            xmlItem.AppendChild(xmlTextNode);
            xmlParent.AppendChild(xmlItem);
        }
        
		private void CreateEntry(string p_strXMLPath, long p_lValue)
        {
            XmlNode xmlConfigurationNode = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode);
            XmlNode xmlParent = CreateContainer(ref xmlConfigurationNode, p_strXMLPath);
            XmlNode xmlItem = m_xmlDocument.CreateNode(XmlNodeType.Element, "Item", string.Empty);
            XmlAttribute xmlAttribute = m_xmlDocument.CreateAttribute("name");
            xmlAttribute.Value = ItemFromPath(p_strXMLPath);
            xmlItem.Attributes.Append(xmlAttribute);
            xmlAttribute = m_xmlDocument.CreateAttribute("datatype");
            xmlAttribute.Value = "System.Int64";
            xmlItem.Attributes.Append(xmlAttribute);
            XmlNode xmlTextNode = m_xmlDocument.CreateTextNode(p_lValue.ToString(CultureInfo.InvariantCulture));
            xmlItem.AppendChild(xmlTextNode);
            xmlParent.AppendChild(xmlItem);
        }
        
		private void CreateEntry(string p_strXMLPath, bool p_bValue)
        {
            XmlNode xmlConfigurationNode = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode);
            XmlNode xmlParent = CreateContainer(ref xmlConfigurationNode, p_strXMLPath);
            XmlNode xmlItem = m_xmlDocument.CreateNode(XmlNodeType.Element, "Item", string.Empty);
            XmlAttribute xmlAttribute = m_xmlDocument.CreateAttribute("name");
            xmlAttribute.Value = ItemFromPath(p_strXMLPath);
            xmlItem.Attributes.Append(xmlAttribute);
            xmlAttribute = m_xmlDocument.CreateAttribute("datatype");
            xmlAttribute.Value = "System.Boolean";
            xmlItem.Attributes.Append(xmlAttribute);
			XmlNode xmlTextNode;

			if (p_bValue)
			{
				xmlTextNode = m_xmlDocument.CreateTextNode("1");
			}
			else
			{
				xmlTextNode = m_xmlDocument.CreateTextNode("0");
			}
            xmlItem.AppendChild(xmlTextNode);
            xmlParent.AppendChild(xmlItem);
        }

		private void CreateListEntry(string p_strXMLPath, IList<string> p_Values)
        {
            XmlNode xmlNamespace, xmlContainer, xmlList, xmlItem, xmlTextNode;

            int i = 0;

			xmlNamespace = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode);

			xmlContainer = CreateContainer(ref xmlNamespace, p_strXMLPath);
			xmlList = m_xmlDocument.CreateNode(XmlNodeType.Element, "List", string.Empty);
			XmlAttribute xmlAttribute = m_xmlDocument.CreateAttribute("name");
			xmlAttribute.Value = ItemFromPath(p_strXMLPath);
			xmlList.Attributes.Append(xmlAttribute);
			
			foreach (String sValue in p_Values)
			{
				xmlItem = null;
				xmlTextNode = null;

				// CDATA is used to avoid escaping to complies with requirements of response standard, e.g. <![CDATA<some string>]>
				// stores value in CDATA node
                xmlTextNode = m_xmlDocument.CreateCDataSection(sValue);

				// item node
				xmlItem = m_xmlDocument.CreateNode(XmlNodeType.Element, "Item", string.Empty);
				
                // assign attribute name with index number
                xmlAttribute = m_xmlDocument.CreateAttribute("name");
				// Items are named by their 0-based position. The readers ignore these names and
				// rely on document order.
				xmlAttribute.Value = Convert.ToString(i);
				xmlItem.Attributes.Append(xmlAttribute);
				
                // assign attribute with datatype (string)
                xmlAttribute = m_xmlDocument.CreateAttribute("datatype");
				xmlAttribute.Value = "System.String";
				xmlItem.Attributes.Append(xmlAttribute);
				
                // insert CDATA node into item node
                xmlItem.AppendChild(xmlTextNode);
				
                // insert item node into list
                xmlList.AppendChild(xmlItem);
				
                // increment index number
                i++;
			}

			// The List element is appended only after it holds all its items.
			xmlContainer.AppendChild(xmlList);
        }

		private void CreateDictionaryEntry(string p_strXMLPath, IEnumerable<KeyValuePair<string, string>> p_oDictionary)
		{
			// Without a root element nothing is written, and no error is raised.
			if (ReferenceEquals(m_xmlDocument.DocumentElement, null))
			{
				return;
			}
			var xmlConfigurationNode = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode);
			// The container is the folder for all segments but the last. The Dictionary element
			// created next is named after that last segment.
			var xmlDictionary = CreateContainer(ref xmlConfigurationNode, p_strXMLPath);

			var xmlItem = m_xmlDocument.CreateNode(XmlNodeType.Element, "Dictionary", string.Empty);
			var xmlAttribute = m_xmlDocument.CreateAttribute("name");
			xmlAttribute.Value = ItemFromPath(p_strXMLPath);

			if (ReferenceEquals(xmlItem.Attributes, null))
			{
				return;
			}

			xmlItem.Attributes.Append(xmlAttribute);

			foreach (var keyPair in p_oDictionary)
			{
				var xmlTextNode = m_xmlDocument.CreateCDataSection(keyPair.Value);

				var xmlChild = m_xmlDocument.CreateNode(XmlNodeType.Element, "Item", string.Empty);

				xmlAttribute = m_xmlDocument.CreateAttribute("name");
				// Each key becomes an Item's name attribute and each value a CDATA child. Example:
				// the pair x -> "1" gives an Item named x that holds "1".
				xmlAttribute.Value = keyPair.Key;

				if (!ReferenceEquals(xmlChild.Attributes, null))
				{
					xmlChild.Attributes.Append(xmlAttribute);
					xmlAttribute = m_xmlDocument.CreateAttribute("datatype");
					xmlAttribute.Value = "System.String";
					xmlChild.Attributes.Append(xmlAttribute);
					xmlChild.AppendChild(xmlTextNode);
					xmlItem.AppendChild(xmlChild);
				}
			}

			xmlDictionary.AppendChild(xmlItem);
		}

        private void CreateListEntry(string p_strXMLPath, IList<int> p_Values)
        {
            XmlNode xmlNamespace, xmlContainer, xmlList, xmlItem, xmlTextNode;

            int i = 0;

			xmlNamespace = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode);

			xmlContainer = CreateContainer(ref xmlNamespace, p_strXMLPath);
			xmlList = m_xmlDocument.CreateNode(XmlNodeType.Element, "List", string.Empty);
			XmlAttribute xmlAttribute = m_xmlDocument.CreateAttribute("name");
			xmlAttribute.Value = ItemFromPath(p_strXMLPath);
			xmlList.Attributes.Append(xmlAttribute);
			
			// Each value is written in invariant culture as an Item named by its index.
			foreach (int sValue in p_Values)
			{
				xmlItem = null;

				// item node
				xmlItem = m_xmlDocument.CreateNode(XmlNodeType.Element, "Item", string.Empty);
				
                // assign attribute name with index number
                xmlAttribute = m_xmlDocument.CreateAttribute("name");
				xmlAttribute.Value = Convert.ToString(i);
				xmlItem.Attributes.Append(xmlAttribute);
				
                // assign attribute with datatype (int32)
                xmlAttribute = m_xmlDocument.CreateAttribute("datatype");
				xmlAttribute.Value = "System.Int32";
				xmlItem.Attributes.Append(xmlAttribute);
				
                // text node for value
				xmlTextNode = m_xmlDocument.CreateTextNode(sValue.ToString(CultureInfo.InvariantCulture));
                
                // insert text node into item node
                xmlItem.AppendChild(xmlTextNode);
				
                // insert item node into list
                xmlList.AppendChild(xmlItem);
				
                // increment index number
                i++;
			}

			xmlContainer.AppendChild(xmlList);
        }
        
		private void CreateListEntry(string p_strXMLPath, IList<long> p_Values)
        {
            XmlNode xmlNamespace, xmlContainer, xmlList, xmlItem, xmlTextNode;

            int i = 0;

			xmlNamespace = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode);

			xmlContainer = CreateContainer(ref xmlNamespace, p_strXMLPath);
			xmlList = m_xmlDocument.CreateNode(XmlNodeType.Element, "List", string.Empty);
			XmlAttribute xmlAttribute = m_xmlDocument.CreateAttribute("name");
			xmlAttribute.Value = ItemFromPath(p_strXMLPath);
			xmlList.Attributes.Append(xmlAttribute);
			
			foreach (long sValue in p_Values)
			{
				xmlItem = null;

				// item node
				xmlItem = m_xmlDocument.CreateNode(XmlNodeType.Element, "Item", string.Empty);
				
                // assign attribute name with index number
                xmlAttribute = m_xmlDocument.CreateAttribute("name");
				xmlAttribute.Value = Convert.ToString(i);
				xmlItem.Attributes.Append(xmlAttribute);
				
                // assign attribute with datatype (int64)
                xmlAttribute = m_xmlDocument.CreateAttribute("datatype");
				xmlAttribute.Value = "System.Int64";
				xmlItem.Attributes.Append(xmlAttribute);
				
                // text node for value
				xmlTextNode = m_xmlDocument.CreateTextNode(sValue.ToString(CultureInfo.InvariantCulture));
                
                // insert text node into item node
                xmlItem.AppendChild(xmlTextNode);
				
                // insert item node into list
                xmlList.AppendChild(xmlItem);
				
                // increment index number
                i++;
			}

			xmlContainer.AppendChild(xmlList);
        }
        
		private void CreateListEntry(string p_strXMLPath, IList<float> p_Values)
        {
			int i = 0;
            XmlNode xmlNamespace, xmlContainer, xmlList, xmlItem, xmlTextNode;
            NumberFormatInfo numberFormat = new NumberFormatInfo();
            numberFormat.NumberDecimalSeparator = ".";

			xmlNamespace = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode);

			xmlContainer = CreateContainer(ref xmlNamespace, p_strXMLPath);
			xmlList = m_xmlDocument.CreateNode(XmlNodeType.Element, "List", string.Empty);
			XmlAttribute xmlAttribute = m_xmlDocument.CreateAttribute("name");
			xmlAttribute.Value = ItemFromPath(p_strXMLPath);
			xmlList.Attributes.Append(xmlAttribute);

            float fValue;
			// Written with the round-trip format and a '.' separator, as CreateEntry does for
			// single values.
			foreach (float sValue in p_Values)
			{
                fValue = (float)sValue;

				xmlItem = null;

				// item node
				xmlItem = m_xmlDocument.CreateNode(XmlNodeType.Element, "Item", string.Empty);

                // assign attribute name with index number
                xmlAttribute = m_xmlDocument.CreateAttribute("name");
				xmlAttribute.Value = Convert.ToString(i);
				xmlItem.Attributes.Append(xmlAttribute);

                // assign attribute with datatype (single)
                xmlAttribute = m_xmlDocument.CreateAttribute("datatype");
                xmlAttribute.Value = "System.Single";
				xmlItem.Attributes.Append(xmlAttribute);

                // text node for value
                xmlTextNode = m_xmlDocument.CreateTextNode(fValue.ToString("R", numberFormat));
                
                // insert text node into item node
                xmlItem.AppendChild(xmlTextNode);
				
                // insert item node into list
                xmlList.AppendChild(xmlItem);
				
                // increment index number
                i++;
			}

			xmlContainer.AppendChild(xmlList);
        }
        
		private void CreateListEntry(string p_strXMLPath, IList<double> p_Values)
        {
			int i = 0;
            XmlNode xmlNamespace, xmlContainer, xmlList, xmlItem, xmlTextNode;
            NumberFormatInfo numberFormat = new NumberFormatInfo();
            numberFormat.NumberDecimalSeparator = ".";

			xmlNamespace = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode);

			xmlContainer = CreateContainer(ref xmlNamespace, p_strXMLPath);
			xmlList = m_xmlDocument.CreateNode(XmlNodeType.Element, "List", string.Empty);
			XmlAttribute xmlAttribute = m_xmlDocument.CreateAttribute("name");
			xmlAttribute.Value = ItemFromPath(p_strXMLPath);
			xmlList.Attributes.Append(xmlAttribute);

            double fValue;
			foreach (double sValue in p_Values)
			{
                fValue = (double)sValue;

				xmlItem = null;

				// item node
				xmlItem = m_xmlDocument.CreateNode(XmlNodeType.Element, "Item", string.Empty);

                // assign attribute name with index number
                xmlAttribute = m_xmlDocument.CreateAttribute("name");
				xmlAttribute.Value = Convert.ToString(i);
				xmlItem.Attributes.Append(xmlAttribute);

                // assign attribute with datatype (double)
                xmlAttribute = m_xmlDocument.CreateAttribute("datatype");
                xmlAttribute.Value = "System.Double";
				xmlItem.Attributes.Append(xmlAttribute);

                // text node for value
                xmlTextNode = m_xmlDocument.CreateTextNode(fValue.ToString("R", numberFormat));
                
                // insert text node into item node
                xmlItem.AppendChild(xmlTextNode);
				
                // insert item node into list
                xmlList.AppendChild(xmlItem);
				
                // increment index number
                i++;
			}
			xmlContainer.AppendChild(xmlList);
        }
        
		private void CreateListEntry(string p_strXMLPath, IList<bool> p_Values)
        {
            XmlNode xmlNamespace, xmlContainer, xmlList, xmlItem, xmlTextNode;

            int i = 0;

			xmlNamespace = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode);

			xmlContainer = CreateContainer(ref xmlNamespace, p_strXMLPath);
			xmlList = m_xmlDocument.CreateNode(XmlNodeType.Element, "List", string.Empty);
			XmlAttribute xmlAttribute = m_xmlDocument.CreateAttribute("name");
			xmlAttribute.Value = ItemFromPath(p_strXMLPath);
			xmlList.Attributes.Append(xmlAttribute);
			// Each value becomes "1" or "0", which GetBoolList reads back.
			foreach (bool bValue in p_Values)
			{
				xmlItem = null;

				// item node
				xmlItem = m_xmlDocument.CreateNode(XmlNodeType.Element, "Item", string.Empty);
				
				// assign attribute name with index number
                xmlAttribute = m_xmlDocument.CreateAttribute("name");
				xmlAttribute.Value = Convert.ToString(i);
				xmlItem.Attributes.Append(xmlAttribute);
				
                // assign attribute with datatype (boolean)
                xmlAttribute = m_xmlDocument.CreateAttribute("datatype");
				xmlAttribute.Value = "System.Boolean";
				xmlItem.Attributes.Append(xmlAttribute);
				
                // text node for value
				if (bValue)
				{
					xmlTextNode = m_xmlDocument.CreateTextNode("1");
				}
				else
				{
					xmlTextNode = m_xmlDocument.CreateTextNode("0");
				}

                // insert text node into item node
                xmlItem.AppendChild(xmlTextNode);
				
                // insert item node into list
                xmlList.AppendChild(xmlItem);
				
                // increment index number
                i++;
							
	        }
			xmlContainer.AppendChild(xmlList);
        }

        /// <summary>
		/// Updates an entry and stores it cdata section
		/// </summary>
		/// <param name="p_xmlNode">XML document node to update</param>
		/// <param name="p_strValue">Value to set</param>
		private void EditEntry(XmlNode p_xmlNode, string p_strValue)
		{
		    string strHelp;
            
            if (p_xmlNode != null)
			{
				
					// Every Item written by this class carries a datatype attribute, which
					// Type.GetType turns into a Type. An Item tagged System.Int32 therefore makes
					// this throw the WrongDatatypeError message.
					strHelp = p_xmlNode.Attributes.GetNamedItem("datatype").Value;
				
				if (Type.GetType(strHelp) != Type.GetType("System.String"))
				{
					throw new ArgumentException(string.Format(MIMENIX.ApplicationData.Properties.Resources.WrongDatatypeError, "System.String"));
				}
                // Replaces the value of the existing CDATA node, so the node keeps its type.
                p_xmlNode.FirstChild.Value = p_strValue;
			}
			else
			{
				throw new ArgumentException(Properties.Resources.XmlNodeNotExists);
			}
        }

        /// <summary>
        /// Updates an entry and stores it in text section
        /// </summary>
        /// <param name="p_xmlNode">XML document node to update</param>
        /// <param name="p_fValue">Value to set</param>
		public static void EditEntry(XmlNode p_xmlNode, float p_fValue)
		{
			string strHelp;
			NumberFormatInfo numberFormat = new NumberFormatInfo();
			numberFormat.NumberDecimalSeparator = ".";

            

            if (p_xmlNode != null)
			{
				// Same check, for System.Single. This overload is public and static and uses only
				// its arguments.
				strHelp = p_xmlNode.Attributes.GetNamedItem("datatype").Value;
				if (Type.GetType(strHelp) != Type.GetType("System.Single"))
				{
					throw new ArgumentException(string.Format(MIMENIX.ApplicationData.Properties.Resources.WrongDatatypeError, "System.Single"));
				}

				p_xmlNode.FirstChild.Value = p_fValue.ToString("R", numberFormat);
			}
			else
			{
				throw new ArgumentException(Properties.Resources.XmlNodeNotExists);
			}
		}

		private void EditEntry(XmlNode p_xmlNode, double p_fValue)
		{
			string strHelp;
			NumberFormatInfo numberFormat = new NumberFormatInfo();
			numberFormat.NumberDecimalSeparator = ".";

            if (p_xmlNode != null)
			{
				strHelp = p_xmlNode.Attributes.GetNamedItem("datatype").Value;
				if (Type.GetType(strHelp) != Type.GetType("System.Double"))
				{
					throw new ArgumentException(string.Format(MIMENIX.ApplicationData.Properties.Resources.WrongDatatypeError, "System.Double"));
				}

				p_xmlNode.FirstChild.Value = p_fValue.ToString("R", numberFormat);
			}
			else
			{
				throw new ArgumentException(Properties.Resources.XmlNodeNotExists);
			}
		}

		/// <summary>
		/// Same check against System.Int32. The new text uses invariant culture.
		/// </summary>
		private void EditEntry(XmlNode p_xmlNode, int p_lValue)
        {
            string strHelp;
            if (p_xmlNode != null)
			{
				strHelp = p_xmlNode.Attributes.GetNamedItem("datatype").Value;
				if (Type.GetType(strHelp) != Type.GetType("System.Int32"))
				{
					throw new ArgumentException(string.Format(MIMENIX.ApplicationData.Properties.Resources.WrongDatatypeError, "System.Int32"));
				}

				p_xmlNode.FirstChild.Value = p_lValue.ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				throw new ArgumentException(Properties.Resources.XmlNodeNotExists);
			}
        }

		private void EditEntry(XmlNode p_xmlNode, long p_lValue)
		{
			string strHelp;
            if (p_xmlNode != null)
			{
				strHelp = p_xmlNode.Attributes.GetNamedItem("datatype").Value;
				if (Type.GetType(strHelp) != Type.GetType("System.Int64"))
				{
					throw new ArgumentException(string.Format(MIMENIX.ApplicationData.Properties.Resources.WrongDatatypeError, "System.Int64"));
				}

				p_xmlNode.FirstChild.Value = p_lValue.ToString(CultureInfo.InvariantCulture);
			}
			else
			{
				throw new ArgumentException(Properties.Resources.XmlNodeNotExists);
			}
		}

		private void EditEntry(XmlNode p_xmlNode, bool p_bValue)
		{
			string strHelp;
			if (p_xmlNode != null)
			{
				strHelp = p_xmlNode.Attributes.GetNamedItem("datatype").Value;
				if (Type.GetType(strHelp) != Type.GetType("System.Boolean"))
				{
					throw new ArgumentException(string.Format(MIMENIX.ApplicationData.Properties.Resources.WrongDatatypeError, "System.Boolean"));
				}

				if (p_bValue)
				{
					p_xmlNode.FirstChild.Value = "1";
				}
				else
				{
					p_xmlNode.FirstChild.Value = "0";
				}
			}
			else
			{
				throw new ArgumentException(Properties.Resources.XmlNodeNotExists);
			}
		}
        /// <summary>
		/// Checks if an entry exists
		/// </summary>
        /// <param name="p_strXMLPath">Path query in notation of xml: namespace1/namespace2/namespace3/value</param>
		/// <param name="p_xmlNode">Referenced xml node if HasKey returns true</param>
		/// <returns>True if entry exists else false</returns>
		private bool HasKey(string p_strXMLPath, out XmlNode p_xmlNode)
		{
			XmlNode xmlHelp = null;

			// Key lookups are absolute XPath from the document root, e.g.
			// /MIMENIX/Content/Folder[@name='a']/Item[@name='b'] for a general file.
			xmlHelp = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode + ConvertToXPath(p_strXMLPath));

			p_xmlNode = xmlHelp;
			if (xmlHelp == null)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

        /// <summary>
        /// Looks up older values under HKEY_LOCAL_MACHINE\Software\MIMENIX. For the application
        /// section with bundle "Tools", application "Viewer" and path "a/b/c", it reads value "c"
        /// from ...\MIMENIX\Tools\Viewer\a\b\. Registry.GetValue gives null when the key or value
        /// is missing.
        /// </summary>
        private object GetKeyFromRegistry(string p_strValueKey)
        {
            string strHelp = string.Empty;
			StringBuilder sbHelp = new StringBuilder();
            
            // This first value is kept when the section is neither bundle nor application. That
            // includes general and arbitrary-path files, whose section is SECTION_NONE.
            strHelp = "\\MIMENIX";
            string strBundleName = GetBundleName(m_strApplicationPath);
            string strApplicationName = GetApplicationName(m_strApplicationPath);
			
			if (m_eConfigurationSection == eConfigurationSection.SECTION_BUNDLE)
            {
                strHelp = strBundleName + "\\";

                if (String.IsNullOrEmpty(strBundleName))
                {
                    strHelp = "\\MIMENIX\\";
                }
			}
			else if (m_eConfigurationSection == eConfigurationSection.SECTION_APPLICATION)
            {
                strHelp = strBundleName + "\\" + strApplicationName + "\\";
                if (String.IsNullOrEmpty(strBundleName))
                {
                    strHelp = "\\MIMENIX\\" + strApplicationName + "\\";
                }
            }
            
            string strStripped = p_strValueKey.Trim(new Char[] { '/' });
			string[] arrKeySplitValues = strStripped.Split(new Char[] { '/' });
			// A single-segment key such as "c" reads value c directly from the section's key, with
			// no subkeys added.
			string strValue = arrKeySplitValues[arrKeySplitValues.Length - 1];

			// create directory path for key only
			if (arrKeySplitValues.Length > 1)
			{
				for (int i = 0; i < arrKeySplitValues.Length - 1; i++)
				{
					sbHelp.Append(arrKeySplitValues[i]);
					sbHelp.Append("\\");
				}
			}

			return Registry.GetValue(@"HKEY_LOCAL_MACHINE\Software\MIMENIX\" + strHelp + sbHelp.ToString(), strValue, null);
        }
        
		private object GetKeyFromRegistry(string p_strValueKey, object p_oDefault)
        {
            // The default is returned only when nothing was found. A value that exists is returned
            // with its registry type, and the typed getters convert it.
            object oResult = GetKeyFromRegistry(p_strValueKey);
            if (oResult == null)
            {
                return p_oDefault;
            }
            else
            {
                return oResult;
            }
        }

		/// <summary>
		/// Save Configuration changes.
		/// </summary>
		private void SaveConfiguration()
		{
			// Every save stamps LastModified in local time as yyyy-MM-dd HH:mm:ss, so the file
			// must contain that element.
			m_xmlDocument.DocumentElement.SelectSingleNode("/MIMENIX/LastModified").FirstChild.Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			// Writes to the stored file name, not to a freshly computed path.
			m_xmlDocument.Save(m_strXMLDocumentName);
		}

		/// <summary>
		/// Re-reads the backing file from disk through the Initialize method that matches the
		/// current XMLType. Unsaved in-memory edits are thrown away. This is why every accessor
		/// calls it unless the mode is DelayCommit: without the reload, changes that
		/// another instance saved in the meantime would be missed.
		/// </summary>
		private void Reload()
		{
			// For NOTINITIALIZED no case matches, and the in-memory document is left as it is.
			switch (XMLType)
			{
				case eXMLType.CONFIGURATION:
					// The current mode is passed back, so reloading does not reset it.
					Initialize(m_strApplicationPath, m_eConfigurationSection, m_eTranscationMode);
					break;
				case eXMLType.GENERALXML:
					Initialize(m_strApplicationPath, m_strGeneralXMLFileTitle);
					break;
                case eXMLType.ARBITRARYPATHXML :
                    // The stored full file name is fed back into Initialize2.
                    Initialize2(m_strXMLDocumentName);
                    break;
            } 
        }

        public eXMLType XMLType
        {
            get
            {
                if (m_bHasArbitraryPath)
                {
                    return eXMLType.ARBITRARYPATHXML;
                }
                // A general-file Initialize never clears m_eConfigurationSection. So if the
                // configuration Initialize ran first on the same instance, both a section and a
                // title are set, and this falls through to NOTINITIALIZED. Reload then does nothing.
                if (m_eConfigurationSection != eConfigurationSection.SECTION_NONE && !string.IsNullOrEmpty(m_strApplicationPath) && string.IsNullOrEmpty(m_strGeneralXMLFileTitle))
                {
                    return eXMLType.CONFIGURATION;
                }
                if (!string.IsNullOrEmpty(m_strGeneralXMLFileTitle) && !string.IsNullOrEmpty(m_strApplicationPath) && m_eConfigurationSection == eConfigurationSection.SECTION_NONE)
                {
                    return eXMLType.GENERALXML;
                }

                return eXMLType.NOTINITIALIZED;
            }
        }

		/// <summary>
		/// Checks if an key/value exists
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
        public bool IsStringEntryExisting(string p_strXMLPath)
		{
			XmlNode xmlNode;

			if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetStringInvalidUse);
			}

            // Always reloads, even in DelayCommit mode, so unsaved changes are discarded
            // before the check.
            Reload();

			if (HasKey(p_strXMLPath, out xmlNode))
			{
				return true;
            }
            else
            {
				// A value in the registry counts too, whatever its type.
				return null != GetKeyFromRegistry(p_strXMLPath);
            }
        }
        
		/// <summary>
		/// Sets an entry with value. Autodetects the type of p_oValue and calls the appropriate function.
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		/// <param name="p_oValue">Value to store</param>
        public void SetObject(string p_strXMLPath, object p_oValue)
        {
            // Checked in order of exact runtime type. A boxed short or decimal matches none of the
            // checks and is stored as its ToString text under System.String.
            if (p_oValue is string)
            {
                SetString(p_strXMLPath, (string)p_oValue);
                return;
			}

			if (p_oValue is int)
			{
				SetInt32(p_strXMLPath, (int)p_oValue);
				return;
			}

			if (p_oValue is long)
			{
				SetInt64(p_strXMLPath, (long)p_oValue);
				return;
			}

			if (p_oValue is float)
			{
				SetSingle(p_strXMLPath, (float)p_oValue);
				return;
			}

			if (p_oValue is double)
			{
				SetDouble(p_strXMLPath, (double)p_oValue);
				return;
			}

			if (p_oValue is bool)
			{
				SetBool(p_strXMLPath, (bool)p_oValue);
				return;
			}

			// A null value matches no check and reaches this call, which throws
			// NullReferenceException.
			SetString(p_strXMLPath, p_oValue.ToString());
        }

		/// <summary>
		/// Gets entry list
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3</param>
		/// <returns>Dictionary of key and value</returns>
		public IDictionary<string, object> GetEntryDict(string p_strXMLPath)
		{
			RegistryKey hklmKey;

			// Only null is rejected. An empty path selects the main node itself, because
			// ConvertToXPathNode then returns an empty string.
			if (p_strXMLPath == null)
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception("Invalid use of method GetEntryDict(). Configuration is not initialized.");
			}

            if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}

			IDictionary<string, object> dtsReturnDict = new Dictionary<string, object>();

			XmlNode xmlNode;
			// HasNode reads every segment as a Folder, so "a/b" names Folder b inside Folder a,
			// not an Item.
			if (HasNode(p_strXMLPath, out xmlNode))
			{
				foreach (XmlNode child in xmlNode.ChildNodes)
				{
					if (child.Name == "Item")
					{
						// Only direct Item children are collected, with their values as stored
						// strings. List, Dictionary and Folder children are skipped.
						dtsReturnDict.Add(child.Attributes.GetNamedItem("name").Value, child.FirstChild.Value);
					}
				}
			}
			else
			{
				// Falls back to the registry key for the same path, where each value keeps its
				// registry type.
				hklmKey = Registry.LocalMachine.OpenSubKey(ConvertToRegPathNode(p_strXMLPath));

				if (hklmKey != null)
				{
					foreach (object myValue in hklmKey.GetValueNames())
					{
						dtsReturnDict.Add((string)myValue, hklmKey.GetValue(myValue.ToString()));
					}
				}

				return dtsReturnDict;

			}

			return dtsReturnDict;
		}


		private static string ConvertToXPathNode(string p_strXMLPath)
        {
            StringBuilder sbReturn = new StringBuilder();

            if (String.IsNullOrEmpty(p_strXMLPath))
            {
                return string.Empty;
            }

			string[] arrKeySplitValues = p_strXMLPath.Trim(new Char[] { '/' }).Split(new Char[] { '/' });

			if (arrKeySplitValues.Length < 1)
			{
				throw new ArgumentException(MIMENIX.ApplicationData.Properties.Resources.ConvertToXPathInvalidUse);
			}

			// Unlike ConvertToXPath, every segment, the last included, becomes a Folder step, e.g.
			// "a/b" gives /Folder[@name='a']/Folder[@name='b'].
			for (int i = 0; i <= arrKeySplitValues.Length - 1; i++)
			{
				sbReturn.Append("/");
				sbReturn.Append("Folder[@name='" + arrKeySplitValues[i] + "']");

			}

			return sbReturn.ToString();
        }

        private bool HasNode(string p_strXMLPath, out XmlNode p_oNode)
        {
            if (m_xmlDocument.DocumentElement == null)
            {
                p_oNode = null;
                return false;
            }
            XmlNode xmlHelp = m_xmlDocument.DocumentElement.SelectSingleNode(m_strMainXMLNode + ConvertToXPathNode(p_strXMLPath));

            // A folder with no children counts as missing.
            if (xmlHelp == null || !xmlHelp.HasChildNodes || xmlHelp.ChildNodes.Count < 1)
            {
                p_oNode = null;
                return false;
            }
            else
            {
                p_oNode = xmlHelp;
                return true;
            }
        }

		/// <summary>
		/// Builds the registry key path with every segment treated as a subkey. Example: for bundle
		/// "Tools", application "Viewer" and "a/b", the result is
		/// Software\MIMENIX\Tools\Viewer\a\b\.
		/// </summary>
		private string ConvertToRegPathNode(string p_strValueKey)
		{
			StringBuilder sbHelp = new StringBuilder();


			string strHelp = "\\MIMENIX";
            string strBundleName = GetBundleName(m_strApplicationPath);
            string strApplicationName = GetApplicationName(m_strApplicationPath);
			
			if (m_eConfigurationSection == eConfigurationSection.SECTION_BUNDLE)
            {
                strHelp = strBundleName + "\\";
                if (String.IsNullOrEmpty(strBundleName))
                {
                    strHelp = "\\MIMENIX\\";
                }
			}
			else if (m_eConfigurationSection == eConfigurationSection.SECTION_APPLICATION)
            {
                strHelp = strBundleName + "\\" + strApplicationName;
                if (String.IsNullOrEmpty(strBundleName))
                {
                    strHelp = "\\MIMENIX\\" + strApplicationName;
                }
			}

			// An empty key returns the section's key without a trailing backslash.
			if (p_strValueKey.Equals(string.Empty))
			{
				return @"Software\MIMENIX\" + strHelp;
			}
			else
			{
				strHelp = strHelp + "" + "\\";
			
            }
			
			// HKLM/namespace1/namespace2/namespace3/value/
			// remove first and last slash no matter if exists
			string[] arrKeySplitValues = p_strValueKey.Trim(new Char[] { '/' }).Split(new Char[] { '/' });

			// Every segment, the last included, becomes a subkey, because this names a key whose
			// values are listed rather than a single value.
			if (arrKeySplitValues.Length >= 1)
			{
				for (int i = 0; i <= arrKeySplitValues.Length - 1; i++)
				{
					sbHelp.Append(arrKeySplitValues[i]);
					sbHelp.Append("\\");
				}
			}

			return @"Software\MIMENIX\" + strHelp + sbHelp.ToString();
		}

		public Version Version
		{

			get
			{
                XmlNode xmlNode;
                if (m_eTranscationMode != eTransactionMode.DelayCommit)
                {
                    Reload();
                }

				if (m_xmlDocument.DocumentElement == null)
				{
					throw new Exception("Can not get format version of configuration file. Document element is null.");
				}

				// Version is looked up as a direct child of the root element, relative to
				// DocumentElement.
				xmlNode = m_xmlDocument.DocumentElement.SelectSingleNode("Version");

				if (xmlNode == null)
				{
					// A file without a Version element is read as 1.0.0.0.
					return new Version(1, 0, 0, 0);
				}

				// System.Version parses two to four dot-separated numbers and throws for any other
				// text.
				return new Version(xmlNode.InnerText);
			}

			set
			{
                XmlNode xmlNode;
                if (m_eTranscationMode != eTransactionMode.DelayCommit)
                {
                    Reload();
                }

				if (m_xmlDocument.DocumentElement == null)
				{
					throw new Exception("Can not set format version of configuration file. Document element is null.");
				}

				xmlNode = m_xmlDocument.DocumentElement.SelectSingleNode("Version");

				if (xmlNode == null)
				{
					// The setter only updates an existing Version element and never creates one.
					throw new Exception("Can not set format version of configuration file. Entry does not exist.");
				}

				xmlNode.InnerText = value.ToString();

                if (m_eTranscationMode != eTransactionMode.DelayCommit)
                {
                    SaveConfiguration();
                }

			}
		}

		public void Initialize(string p_strApplicationPath, eConfigurationSection p_eConfigType, eTransactionMode p_eTranscationMode)
		{
			// The mode is stored first, so the two-argument Initialize, which only replaces
			// Undetermined, keeps it.
			this.m_eTranscationMode = p_eTranscationMode;
			Initialize(p_strApplicationPath, p_eConfigType);

		}

		/// <summary>
		/// In DelayCommit mode the setters neither reload nor save. This is the only way
		/// their edits reach the file.
		/// </summary>
		public void Commit()
		{
			// In other modes this simply saves again, and it stamps LastModified as every save
			// does.
			SaveConfiguration();
		}

		/// <summary>
		/// Checks if an key/value exists
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		public bool IsBoolEntryExisting(string p_strXMLPath)
		{
			XmlNode xmlNode;

			if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetStringInvalidUse);
			}

			// Reloads whatever the mode, like IsStringEntryExisting.
			Reload();

			// An Item without a child node counts as missing here and falls through to the
			// registry.
			if (HasKey(p_strXMLPath, out xmlNode) && xmlNode.FirstChild != null)
			{
				return true;
			}

			object oReturn = GetKeyFromRegistry(p_strXMLPath);

			if (oReturn == null)
			{
				return false;
			}

			// These are the types GetBool converts. Any other registry type, such as binary data,
			// counts as missing.
			if (oReturn.GetType() == Type.GetType("System.Boolean") ||
				oReturn.GetType() == Type.GetType("System.String") ||
				oReturn.GetType() == Type.GetType("System.Int32") ||
				oReturn.GetType() == Type.GetType("System.Int64"))
			{
				return true;
            }

			return false;
		}

		/// <summary>
		/// Checks if an key/value exists
		/// </summary>
		/// <param name="p_strXMLPath">Registry path in notation of xml: namespace1/namespace2/namespace3/value is stored into HKEY_LOCAL_MACHINE/namespace1/namespace2/namespace3</param>
		public bool IsSingleEntryExisting(string p_strXMLPath)
		{
			XmlNode xmlNode;

			NumberFormatInfo dblFormat = new NumberFormatInfo();
			dblFormat.NumberDecimalSeparator = ".";

			if (string.IsNullOrEmpty(p_strXMLPath))
			{
				throw new ArgumentException();
			}

			if (m_xmlDocument == null)
			{
				throw new Exception(MIMENIX.ApplicationData.Properties.Resources.MethodGetSingleInvalidUse);
			}

			if (m_eTranscationMode != eTransactionMode.DelayCommit)
			{
				Reload();
			}

			if (HasKey(p_strXMLPath, out xmlNode))
			{
				// The Item counts only when its text parses as a float: "1.5" does and "abc" does
				// not. An Item that does not parse returns false without consulting the registry.
				if (float.TryParse(xmlNode.FirstChild.Value, NumberStyles.Float, dblFormat, out _))
				{
					return true;
				}
			}
			else
			{
				object oReturn = GetKeyFromRegistry(p_strXMLPath);

				if (oReturn == null)
				{
					return false;
				}

				if (oReturn is float)
				{
					return true;
				}

				// A registry string "1,5" is checked as "1.5", matching how GetSingle reads it.
				string strHelp = Convert.ToString(oReturn).Replace(',', '.');

				if (float.TryParse(strHelp, NumberStyles.Float, dblFormat, out float fReturn))
				{
					return true;
				}
			}

			return false;
		}
		#endregion
	}
}
