using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.XPath;
using MIMENIX.ApplicationData.XML;
using MIMENIX.Interfaces;
using MIMENIX.ApplicationData.Properties;

namespace MIMENIX.ApplicationData
{
	#region documentation
	/// <summary>
	/// Provides functions for all tasks in the context of network exchange.<br></br>
	/// <b>Note: this class contains only <u>static</u> methods.</b>
	/// <para>
	/// One example would be the comparation functions: use them to find
	/// out the differences between a directory on the local computer and
	/// a directory on the remote computer (i.e. the network drive).<br></br>
	/// If there are differences found, you can use other functions to
	/// update the local directory (which is then consistent with the
	/// remote directory).
	/// </para>
	/// <threadsafety static="true" instance="false"/>
	/// </summary>
	#endregion documentation
	[ComVisible(false)]
	public class MIMENIXNetworkExchange
	{
		#region methods
		/// <summary>
		/// Compares the files at the given paths and returns the result.
		/// </summary>
        /// <param Name="p_strSource">Path of first file</param>
		/// <param Name="p_strDestination">Path of second file</param>
		/// <param Name="p_strVersion">Local version for version check</param>
		/// <param Name="p_xmlTools">An XMLTools-Object (for internal use).</param>
		/// <param Name="p_eCompareVersionMode">MajMin1Min2/Full</param>
        /// <exception cref="ArgumentNullException">If any of the given paths, the given version or the XMLTools-Object is null.</exception>
		/// <exception cref="ArgumentException">If any of the given files does not exist or the files are not of the same type.</exception>
		/// <returns>
		/// The result is a flag and contains different information
		/// about the difference between the given files:
		/// <list type="bullet">
		/// <item>
		/// <description>Comparing the two given files using the file version:<br></br>
		/// <list type="bullet">
		/// <item>
		/// <description> 2 for: source higher than destination</description>
		/// </item>
		/// <item>
		/// <description> 1 for: source lower than destination</description>
		/// </item>
		/// <item>
		/// <description> if both are 0: </description>
		/// </item>
		/// <item>
		/// <listheader>Comparing the two given files using the files last write time:</listheader>
		/// <description> 8 for: source newer then destination</description>
		/// </item>
		/// <item>
		/// <description> 4 for: source older then destination</description>
		/// </item>
		/// <item>
		/// <description> if both are 0: </description>
		/// </item>
		/// <item>
		/// <listheader>Comparing the two given files using the files content:</listheader>
		/// <description> 16 or 20 for: source and destination have a different content<br></br>
		/// 20 if the source is also older than the destination.<br></br>
		/// </description>
		/// </item>
		/// <item>
		/// <description> 0 for: source and destination have the same content</description>
		/// </item>
		/// </list>
		/// </description>
		/// </item>
		/// <item>
		/// <description>If comparing two binary files:<br></br>
		/// <list type="bullet">
		/// <item>
		/// <listheader>Comparing the two given files using the files last write time:</listheader>
		/// <description>8 for: source newer then destination</description>
		/// </item>
		/// <item>
		/// <description>4 for: source older then destination</description>
		/// </item>
		/// <item>
		/// <description>if none is 0:</description>
		/// </item>
		/// <item>
		/// <listheader>Comparing the two given files using the files content:</listheader>
		/// <description>16 for: source and destination have a different content</description>
		/// </item>
		/// <item>
		/// <description>0 for: source and destination have the same content</description>
		/// </item>
		/// </list>
		/// </description>
		/// </item>
		/// </list>
		/// This method is likely to be called a lot for many files or directory
		/// structures. Thus, the return value is a differencing flag.
		/// </returns>
		///<threadsafety static="true" instance="false"/>
		public static int CompareFile(string p_strSource, string p_strDestination, string p_strVersion, IXmlTools p_xmlTools, mimenixCompareVersionMode p_eCompareVersionMode)
		{
			if (p_strSource == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.PathNullError); }
			if (p_strDestination == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.PathNullError); }
			if (p_strVersion == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.VersionNullError); }
			if (p_xmlTools == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.XMLToolsNullError); }

			FileInfo l_FileInfoSource = new FileInfo(p_strSource);
			FileInfo l_FileInfoDestination = new FileInfo(p_strDestination);

			int l_iResult = (int)(mimenixFileDifference.None);
			bool l_bIsSourceValidMIMENIXFile;
			bool l_bIsDestinationValidMIMENIXFile;
			XmlDocument l_DOM_Source;
			XmlDocument l_DOM_Destination;
			mimenixFileLastModified l_eLastModified;
			bool l_bFileContentEqual;
			mimenixFileVersion l_eVersionDifference;

			if(!l_FileInfoSource.Exists) { throw new ArgumentException(Resources.SourceFileNotExist); }
			if(!l_FileInfoDestination.Exists) { throw new ArgumentException(Resources.DestinationFileNotExist); }

			// Both files are parsed here. The parsed documents are reused for the version, date
			// and content checks below.
			l_bIsSourceValidMIMENIXFile = p_xmlTools.IsXMLFile(p_strSource, out l_DOM_Source);
			l_bIsDestinationValidMIMENIXFile = p_xmlTools.IsXMLFile(p_strDestination, out l_DOM_Destination);

			// Both files are valid MIMENIX Files
			if(l_bIsSourceValidMIMENIXFile && l_bIsDestinationValidMIMENIXFile)
			{
				// ** Start the version-compare
				l_eVersionDifference = p_xmlTools.CompareVersionDOM(l_DOM_Source, l_DOM_Destination, p_eCompareVersionMode);
				// A higher or lower version decides the result on its own, so the date and content
				// checks run only when the versions match or cannot be told apart.
				switch(l_eVersionDifference)
				{
					case mimenixFileVersion.Higher:
						return (	  (int)(mimenixFileDifference.FileVersionHigher) );
					case mimenixFileVersion.Lower:
						return (	  (int)(mimenixFileDifference.FileVersionLower));
				}

				// ** Start the datetime-compare
				l_eLastModified = p_xmlTools.CompareLastModifiedDOM(l_DOM_Source, l_DOM_Destination);
				// A newer source returns FileLastModifiedNewer alone. Older or equal dates go on to
				// the content check, so the result can combine FileLastModifiedOlder with
				// FileDifferentContent.
				if(l_eLastModified == mimenixFileLastModified.Newer) { return (int)mimenixFileDifference.FileLastModifiedNewer; }
				
				// ** Start the filecontent-compare
				l_bFileContentEqual = p_xmlTools.CompareContentDOM(l_DOM_Source, l_DOM_Destination);

				if(l_bFileContentEqual == true)
				{
					// Any other last-modified value leaves the result at NoDifference.
					switch (l_eLastModified)
					{
						case mimenixFileLastModified.Older:
                            l_iResult = (int)(mimenixFileDifference.FileLastModifiedOlder);
                            break;
						case mimenixFileLastModified.Equal:
							l_iResult = (int)(mimenixFileDifference.None);
							break;
					}
				}
				else	// l_bFileContentEqual == false
				{
					// For example, an older source with different content yields
					// FileLastModifiedOlder | FileDifferentContent, one value holding both bits.
					switch (l_eLastModified)
					{
						case mimenixFileLastModified.Older:
							l_iResult = ((int)(mimenixFileDifference.FileLastModifiedOlder)) | ((int)(mimenixFileDifference.FileDifferentContent));
							break;
						case mimenixFileLastModified.Equal:
							l_iResult = (int)(mimenixFileDifference.FileDifferentContent);
							break;
					}
				}
				return l_iResult;
			}
			else if(!l_bIsSourceValidMIMENIXFile && !l_bIsDestinationValidMIMENIXFile)
			{
				// ** Start the datetime-compare
				if(l_FileInfoSource.LastWriteTime > l_FileInfoDestination.LastWriteTime) { return (int)mimenixFileDifference.FileLastModifiedNewer; }
				if(l_FileInfoSource.LastWriteTime < l_FileInfoDestination.LastWriteTime) { return (int)mimenixFileDifference.FileLastModifiedOlder; }

				// ** Start the filecontent-compare
				l_bFileContentEqual = _CompareFilesBinary(p_strSource, p_strDestination);

				if(l_bFileContentEqual == true)
				{
					l_iResult = (int)(mimenixFileDifference.None);
				}
				else if (l_bFileContentEqual == false)
				{
					l_iResult = (int)(mimenixFileDifference.FileDifferentContent);
				}
				return l_iResult;
			}
			else
			{
				// Comparing an XML file with a non-XML file is refused rather than answered with a
				// difference value.
				throw new ArgumentException(MIMENIX.ApplicationData.Properties.Resources.FilesNotSameType);
			}
		}

		/// <summary>
		/// Copies a complete directory structure from one local path to another.
		/// </summary>
		///	<param p_strSrc>Path for local source directory</param>
		/// <param p_strDest>Path for destination</param>
		/// <param p_node>Folder-node on the Directory-Compare-DOM</param>
		/// <exception cref="ArgumentNullException">If any of the given paths or the node is null</exception>
		/// <exception cref="System.IO.IOException">Read- or write-errors</exception>
		/// <exception cref="ArgumentException">If any of the given paths is invalid or the node is from the wrong document type</exception>
		public static void CopyDirectory(string p_strSource, string p_strDestination, XmlNode p_node)
		{
			if (p_strSource == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.PathNullError); }
			if (p_strDestination == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.PathNullError); }
			if (p_node == null) {  throw new ArgumentNullException(Resources.DSDNullError); }

            // Add backslash to path if it does run without it
			if(p_strSource[p_strSource.Length-1] != Path.DirectorySeparatorChar) { p_strSource += Path.DirectorySeparatorChar; }
			if(p_strDestination[p_strDestination.Length-1] != Path.DirectorySeparatorChar) { p_strDestination += Path.DirectorySeparatorChar; }
			// Start method for XML-File: scan all subfolders
            XmlNodeList l_NodeFolders_Tree = p_node.SelectNodes("Folder");
            XmlNode l_NodeFolderName;
            FileInfo l_FileInfoFile_Source;
            FileInfo l_FileInfoFile_Destination;
            string l_strFile_DestinationPath;
            string[] l_arFiles;
            IList<string> l_colExtensions;

			foreach (XmlNode l_NodeFolder in l_NodeFolders_Tree)
			{
				l_NodeFolderName = l_NodeFolder.SelectSingleNode("Name");
				l_colExtensions = _GetDirectoryXMLExtensions(l_NodeFolder);

				// The destination folder is created even when nothing inside it gets copied.
				if (!Directory.Exists(p_strDestination + l_NodeFolderName.FirstChild.Value))
					Directory.CreateDirectory(p_strDestination + l_NodeFolderName.FirstChild.Value);
				
				l_arFiles = Directory.GetFiles(p_strSource + l_NodeFolderName.FirstChild.Value);

				foreach(string l_strFile in l_arFiles)
				{
					// Scan every file in this folder and copy them
					if (File.Exists(l_strFile))
					{
						l_FileInfoFile_Source = new FileInfo(l_strFile);
						// Only files whose lower-case extension is listed for this folder are
						// copied, so a folder without FileExtension nodes copies no files.
						if (l_colExtensions.Contains(l_FileInfoFile_Source.Extension.ToLower()))
						{
							// The read-only flag is cleared on the source file itself before
							// copying, so the source is changed too.
							l_FileInfoFile_Source.IsReadOnly = false;
							l_strFile_DestinationPath = p_strDestination + l_NodeFolderName.FirstChild.Value + Path.DirectorySeparatorChar + l_FileInfoFile_Source.Name;
							File.Copy(l_strFile, l_strFile_DestinationPath, true);
							l_FileInfoFile_Destination = new FileInfo(l_strFile_DestinationPath);
							// Attributes and timestamps are copied so that later date comparisons
							// treat the copy as equal to its source. Read-only is then cleared
							// again.
							l_FileInfoFile_Destination.Attributes = l_FileInfoFile_Source.Attributes;
							l_FileInfoFile_Destination.CreationTime = l_FileInfoFile_Source.CreationTime;
							l_FileInfoFile_Destination.LastAccessTime = l_FileInfoFile_Source.LastAccessTime;
							l_FileInfoFile_Destination.LastWriteTime = l_FileInfoFile_Source.LastWriteTime;
							l_FileInfoFile_Destination.IsReadOnly = false;
						}
					}
				}
				// Copy all files which are in subfolders by now.
				CopyDirectory(p_strSource + l_NodeFolderName.FirstChild.Value, p_strDestination + l_NodeFolderName.FirstChild.Value, l_NodeFolder);
			}
		}

		/// <summary>
		/// Checks if a given local directory and all subdirectories have the node
		/// specified by a given Directory Structure Document or not.<br></br>
		/// If not, the node or nodes are sign with an attribute 'IsMissing' with value
		/// 'true'.
		/// </summary>
		///	<param name="p_strDirectory">Path in local directory structure</param>
		/// <param name="p_domDocument">DSD</param>
		/// <exception cref="ArgumentNullException">If any of the given paths or the DSD is null.</exception>
		/// <exception cref="ArgumentException">If the path is not a valid path for an existing drive, path or any of the subdirectories or files.</exception>
		public static void CheckDirectoryStructureByDOM(string p_strDirectory, XmlDocument p_domDocument)
		{
			if (p_strDirectory == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.PathNullError); }
			if (p_domDocument == null) {  throw new ArgumentNullException(Resources.DSDNullError); }

			// Start method for XML-File: scan all subfolders XML structure with folders
            XmlNode l_NodeFolderStructure = p_domDocument.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure");
            // Folders that are missing are marked on the document itself.
            // GetMissingDirectoriesFromDSD and AnyMissingDirectories read those marks later.
            _CheckFolderXML(p_strDirectory, l_NodeFolderStructure);
		}

		/// <summary>
		/// Copies a whole directory structure from one path to another.<br></br>
		/// The Source may be read/only and all subdirectories and files are copied.<br></br>
		/// <b>File  are overwritten.<br></br> 
		/// Subdirectories are no overwritten(otherwise new files may disappear).</b><br></br>
		/// A destination directory will be created if needed.
		/// </summary>
		///	<param p_strSource>Path for local source directory</param>
		///	<param p_strDestination>Path for local destination directory</param>
		/// <exception cref="System.IO.IOException">Read- or write-errors</exception>
		/// <exception cref="ArgumentNullException">If the path is null.</exception>
		/// <exception cref="ArgumentException">If the path doesn't exist.</exception>
		/// <remarks>Destination directory will be created if needed.</remarks>
		public static void CopyDirectoryWithoutConstraints(string p_strSource, string p_strDestination)
		{
			if (p_strSource == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.PathNullError); }
			if (p_strDestination == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.PathNullError); }
			if (!Directory.Exists(p_strSource)) { throw new ArgumentException(MIMENIX.ApplicationData.Properties.Resources.DirectoryNotExist); }
            // Copy files and subdirectories, keeping the read-only status of the files
            _CopyDirectoryWithoutConstraints(p_strSource, p_strDestination, true, true);
        }

        /// <summary>
		/// Compares two complete local(!) directory structures.
		/// </summary>
		///	<param p_strSource>Path for local source directory</param>
		///	<param p_strDestination>Path for local destination directory</param>
		/// <param name="p_dom">A Directory Structure Document (DSD) which holds information about
		/// folder names, file extensions, xml tag names etc., which are therefore only variables in this context.</param>
		///	<param name="p_differences">A list which contains the differences between the given directorys</param>
		///	<exception cref="IOException">In case of read/write errors</exception>
		/// <exception cref="System.ArgumentNullException">If any of the given pathss or the DSD is null.</exception>
		/// <exception cref="ArgumentException">If any of the given paths does not exist or doesn't have a subdirectory/subfile.</exception>
		public static void CompareDirectories(string p_strSource, string p_strDestination, XmlDocument p_dom, out IList<DirectoryDifference> p_differences)
		{
			if (p_strSource == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.PathNullError); }
			if (p_strDestination == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.PathNullError); }
			if (p_dom == null) {  throw new ArgumentNullException(Resources.DSDNullError); }
			if (!Directory.Exists(p_strSource)) { throw new ArgumentException(Resources.DirectoryNotExist + ": " + p_strSource); }
			if (!Directory.Exists(p_strDestination)) { throw new ArgumentException(Resources.DirectoryNotExist + ": " + p_strDestination); }

			IXmlTools xmlTools;
			IList<DirectoryDifference> l_Differences = new List<DirectoryDifference>();

			xmlTools = new XMLTools();
            // The known extensions from the whole document decide which files IsXMLFile treats as
            // XML during the comparison.
            xmlTools.SetKnownXMLExtensions(MIMENIXNetworkExchange.GetAllKnownXMLExtensions(p_dom));

			// Start method for XML-File: scan all subfolders XML structure with folders
            XmlNode l_NodeFolderStructure = p_dom.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure");
			// The comparison writes its results into the document through AppendToDOM, in addition
			// to filling the returned list.
			_CompareFolderXML(p_strSource, p_strDestination , l_NodeFolderStructure, xmlTools, ref l_Differences);

			p_dom = l_NodeFolderStructure.OwnerDocument;
			p_differences = l_Differences;
		}

		/// <summary>
		/// This method copies files and directories from a source to a destination directory.<br></br>
		/// It is very closely linked to the <see cref="MIMENIXNetworkExchange.CompareDirectories"/> method.
		/// Please assure that the given DSD corresponds to the given source and destination
		/// paths.<br></br>
		/// <b>Note:</b> Files will be copied if their difference passes the allowed difference as given per bit-set.
		/// </summary>
		/// <param name="p_strSource">Source path</param>
		/// <param name="p_strDestination">Destination path which the source path is copied to</param>
		/// <param name="p_DOM">DSD containing the differences between source and destination path</param>
		/// <param name="p_iAllowedDiff">Bit based field with values describing what difference between source and destination path is
		/// allowed to be transferred from one to the other path</param>
		/// <exception cref="ArgumentNullException">Thrown if source or destination path or the DSD is null</exception>
        /// <exception cref="ArgumentException">Thrown if the paths are the same or directories don't exist</exception>
        public static void TransferDirectory(string p_strSource, string p_strDestination, XmlDocument p_DOM, int p_iAllowedDiff)
		{
			if (p_strSource == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.PathNullError); }
			if (p_strDestination == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.PathNullError); }
			if (p_DOM == null) {  throw new ArgumentNullException(Resources.DSDNullError); }
			// Paths are compared case-insensitively, so "C:\A" and "c:\a" count as the same
			// directory.
			if(p_strSource.ToLower() == p_strDestination.ToLower()) { throw new ArgumentException(Resources.SameDirectories + ": " + p_strSource); }
			if (!Directory.Exists(p_strSource)) { throw new ArgumentException(Resources.DirectoryNotExist + ": " + p_strSource); }
			if (!Directory.Exists(p_strDestination)) { throw new ArgumentException(Resources.DirectoryNotExist + ": " + p_strDestination); }

			XmlNode l_NodeFolderStructure = p_DOM.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure");
            // Missing destination folders are created and the read-only status of copied files is
            // kept.
            _CopyDirectory(p_strSource, p_strDestination, l_NodeFolderStructure, p_iAllowedDiff, true, true);
        }

        /// <summary>
		/// Creates a directory structure defined by the given Directory Structure 
		/// Document in the given path.
		/// </summary>
		/// <param name="p_strDirectory">Directory path</param>
		/// <param name="p_domDocument">Directory Structure Document</param>
		/// <exception cref="ArgumentNullException">If any of the given paths or the DSD is null.</exception>
		public static void CreateDirectoryStructure(string p_strDirectory, XmlDocument p_domDocument)
		{
			if (p_domDocument == null) {  throw new ArgumentNullException(Resources.DSDNullError); }
			if (p_strDirectory == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.PathNullError); }

			DirectoryInfo l_Directory = new DirectoryInfo(p_strDirectory);
			if (!l_Directory.Exists)
			{
				Directory.CreateDirectory(l_Directory.FullName);
			}
            XmlNode l_NodeFolderStructure = p_domDocument.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure");
			// Existing folders are left alone. Only Folder nodes without a matching directory lead
			// to new directories.
			_CreateFolderXML(p_strDirectory, l_NodeFolderStructure);
		}

		/// <summary>
		/// Gets all folders which are missing in a given directory path according
		/// to a given DSD from a comparing two directories.
		/// </summary>
		/// <param name="p_strDirectory">Directory path</param>
		/// <param name="p_dom">Directory Structure Document</param>
        /// <exception cref="ArgumentNullException">If any of the given paths or the DSD is null.</exception>
        /// <exception cref="ArgumentException">If the given full path directory doesn't exist.</exception>
		public static IList<string> GetMissingDirectoriesFromDSD(string p_strDirectory, XmlDocument p_dom)
		{
			if (p_dom == null) {  throw new ArgumentNullException(Resources.DSDNullError); }
			if (p_strDirectory == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.PathNullError); }
			if (!Directory.Exists(p_strDirectory)) { throw new ArgumentException(Resources.DirectoryNotExist + ": " + p_strDirectory); }

			XmlNodeList l_nodesMissingDirectories;
			string l_strCurrentMissingDirectory;
			IList<string> l_listOfMissingDirectories = new List<string>();

			// This relies on the IsMissing marks set by CheckDirectoryStructureByDOM. Without that
			// earlier call the list is empty.
			l_nodesMissingDirectories = p_dom.DocumentElement.SelectNodes("//Folder[@IsMissing='true']");

			foreach (XmlNode l_MissingDirectory in l_nodesMissingDirectories)
			{
				l_strCurrentMissingDirectory = "";
				XPathNavigator l_Navigator = l_MissingDirectory.CreateNavigator();
				// The ancestor axis includes the node itself, so the missing folder's own name is
				// part of the path.
				XPathNodeIterator l_ancestorFolder = l_Navigator.SelectAncestors("Folder", String.Empty, true);
				while (l_ancestorFolder.MoveNext())
				{
					XPathNavigator anc = l_ancestorFolder.Current;
					// Ancestors come nearest first, so prepending each name builds the path from
					// the root down. For example, folders A > B > C give "A\B\C\".
					l_strCurrentMissingDirectory = anc.SelectSingleNode("Name").Value + Path.DirectorySeparatorChar + l_strCurrentMissingDirectory;
				}
				// Removes the separator left at the end by the last prepend.
				l_strCurrentMissingDirectory = l_strCurrentMissingDirectory.TrimEnd(Path.DirectorySeparatorChar);
				string l_strCurrentMissingDirPath = p_strDirectory + Path.DirectorySeparatorChar + l_strCurrentMissingDirectory;

				l_listOfMissingDirectories.Add(l_strCurrentMissingDirPath);
			}

			return l_listOfMissingDirectories;
		}

		/// <summary>
		/// Gets all the possible XML extensions defined in the given Directory Structure Document.
		/// </summary>
		/// <intro>
		/// Every folder node holds a 'FileExtension' node to indicate which XML file extensions could be in this folder.
		/// <br></br>
		/// This function provides all those extensions.
		/// </intro>
		/// <param name="p_dom">Directory Structure Document</param>
        /// <exception cref="ArgumentNullException">If the given DSD is null.</exception>
		/// <returns>List of extension strings</returns>
		public static IList<string> GetAllKnownXMLExtensions(XmlDocument p_dom)
		{
			if (p_dom == null) {  throw new ArgumentNullException(Resources.DSDNullError); }

			XmlNodeList l_nodelist;
			IList<string> l_listOfExtensions = new List<string>();
			
			l_nodelist = p_dom.DocumentElement.SelectNodes("//FileExtension");

			foreach (XmlNode l_node in l_nodelist)
			{
				// Each extension gets a leading dot and is lower-cased to match
				// FileInfo.Extension.ToLower(). Duplicates are kept.
				l_listOfExtensions.Add("." + l_node.FirstChild.Value.ToLower());
			}

			return l_listOfExtensions;
		}

		/// <summary>
		/// Creates a back up copy of a given directory according to a given DSD.
		/// </summary>
		/// <param name="p_strDirectory">Directory path</param>
		/// <param name="p_dom">Directory Structure Document</param>
        /// <exception cref="ArgumentNullException">If the given DSD is null.</exception>
        /// <exception cref="ArgumentException">If the given directory doesn't exist.</exception>
		public static void CreateBackup(string p_strDirectory, XmlDocument p_dom)
		{
			if (p_dom == null) {  throw new ArgumentNullException(Resources.DSDNullError); }
			if (String.IsNullOrEmpty(p_strDirectory)) { throw new ArgumentException(Resources.PathNullError); }
			if (!Directory.Exists(p_strDirectory)) { throw new ArgumentException(Resources.DirectoryNotExist + ": " + p_strDirectory); }

			// The backup is a sibling folder named after the directory with "_backup" appended.
			String l_strBackupPath = p_strDirectory + "_backup";

			if (Directory.Exists(l_strBackupPath))
			{
				// An existing backup is deleted first, so no files from an earlier backup remain.
				Interfaces.DirectoryExtended.RobustDelete(l_strBackupPath, true);
			}

            XmlNode l_NodeFolderStructure = p_dom.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure");
            // Only the folders and extensions described in the document are backed up.
            CopyDirectory(p_strDirectory, l_strBackupPath, l_NodeFolderStructure);
        }

        /// <summary>
		/// Checks if any difference element contains a difference value of 256 (FileVersionTooHigh)
		/// </summary>
		/// <param name="p_dom">Directory Structure Document</param>
        /// <exception cref="ArgumentNullException">If the given DSD is null.</exception>
        /// <returns>True if there is any file version to high, False otherwise</returns>
		public static bool CheckDSDForAnyFileVersionsTooHigh(XmlDocument p_dom)
		{
			if (p_dom == null) {  throw new ArgumentNullException(Resources.DSDNullError); }

			XmlNodeList l_nodesDifferences = p_dom.DocumentElement.SelectNodes("//Difference");

			foreach(XmlNode l_node in l_nodesDifferences)
			{
				// 256 is the value the summary gives for FileVersionTooHigh. A Difference text
				// that is not numeric makes Convert.ToInt32 throw.
				if (Convert.ToInt32(l_node.FirstChild.Value) == 256)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Checks if any file version is too high in a given directory path according to given DSD.
		/// </summary>
		/// <param name="p_strPath">Directory path</param>
		/// <param name="p_node">Node from a part of a Directory Structure Document</param>
		/// <param name="p_bResult">Return value which is true is any file versions are too high,
		/// false otherwise.</param>
        /// <exception cref="ArgumentException">If the given path is null or empty.</exception>
        /// <exception cref="ArgumentNullException">If the DSD or the node is null.</exception>
        public static void AnyFileVersionsTooHigh(string p_strPath, XmlNode p_node, ref bool p_bResult)
		{
			if (String.IsNullOrEmpty(p_strPath)) { throw new ArgumentException(Resources.PathNullError); }
			if (p_node == null) {  throw new ArgumentNullException(Resources.DSDNullError); }

			XmlNodeList l_NodeFolders_Tree;
			XmlNode l_NodeFolderName;
			XmlNode l_NodeFolderVersion;
            MIMENIX.ApplicationData.XML.IXmlTools l_xmlTools = new XMLTools();
            string l_strFolderVersion;
			DirectoryInfo l_Dir;
			FileInfo[] l_Files;
			XmlDocument l_DOM_File;

            // Takes the extension list from the whole document the node belongs to, not only from
            // this subtree.
            l_xmlTools.SetKnownXMLExtensions(GetAllKnownXMLExtensions(p_node.OwnerDocument));

			l_NodeFolders_Tree = p_node.SelectNodes("Folder");

			foreach(XmlNode l_NodeFolder in l_NodeFolders_Tree)
			{
				l_NodeFolderName = l_NodeFolder.SelectSingleNode("Name");
				l_NodeFolderVersion = l_NodeFolder.SelectSingleNode("Version");

				if (l_NodeFolderVersion == null)
				{
					l_strFolderVersion = String.Empty;
				}
				else
				{
					l_strFolderVersion = l_NodeFolderVersion.FirstChild.Value;
				}

				IList<string> l_colExtensions = _GetDirectoryXMLExtensions(l_NodeFolder);

				l_Dir = new DirectoryInfo(p_strPath + Path.DirectorySeparatorChar + l_NodeFolderName.FirstChild.Value);
				l_Files = l_Dir.GetFiles();

				foreach (FileInfo l_file in l_Files)
				{
					if (l_xmlTools.IsXMLFile(l_file.FullName, out l_DOM_File))
					{
						// Each XML file is checked in Full mode against the version set on its
						// folder; an empty string stands for no Version node.
						if (l_xmlTools.CheckVersionDOM(l_DOM_File, l_strFolderVersion, mimenixCompareVersionMode.Full) == mimenixFileVersion.Higher)
						{
							p_bResult = true;
							break;
						}
					}
				}
				// Stops at the first hit. The flag is passed by ref, so a hit in a subfolder also
				// ends the loops of the callers.
				if (p_bResult) break;

				AnyFileVersionsTooHigh(p_strPath + Path.DirectorySeparatorChar + l_NodeFolderName.FirstChild.Value, l_NodeFolder, ref p_bResult);
			}			
		}

		/// <summary>
		/// Checks if any file version is too low in a given directory path according to given DSD.<br></br>
		/// <b>Note: this method requires a previous comparison of the directory structure!</b>
		/// </summary>
		/// <param name="p_dom">Directory Structure Document</param>
		/// <returns>true if any file versions are too low, false otherwise.</returns>
        /// <exception cref="ArgumentNullException">If the given DSD is null.</exception>
        public static bool AnyFileVersionsLower(XmlDocument p_dom)
		{
			if (p_dom == null) {  throw new ArgumentNullException(Resources.DSDNullError); }

			XmlNodeList l_nodesDifferences = p_dom.DocumentElement.SelectNodes("//Difference");

			foreach(XmlNode l_node in l_nodesDifferences)
			{
				// 1 is the value the summary gives for "source lower than destination".
				if (Convert.ToInt32(l_node.FirstChild.Value) == 1)
				{
					return true;
				}
			}

			return false;
		}

        /// <summary>
		/// Checks if there are any missing directories in a given DSD.<br></br>
		/// <b>Note: this method requires a previous comparison of the directory structure!</b>
		/// </summary>
		/// <param name="p_dom">Directory Structure Document</param>
		/// <returns>true if there are any missing directories, false otherwise.</returns>
        /// <exception cref="ArgumentNullException">If the given DSD is null.</exception>
        public static bool AnyMissingDirectories(XmlDocument p_dom)
		{
			if (p_dom == null) {  throw new ArgumentNullException(Resources.DSDNullError); }

			XmlNodeList l_nodesDifferences = p_dom.DocumentElement.SelectNodes("//Folder[@IsMissing='true']");

			if (l_nodesDifferences.Count > 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Checks if there are any differences in a given DSD.
		/// </summary>
		/// <param name="p_dom">Directory Structure Document</param>
		/// <returns>true if there are any missing directories or file differences, false otherwise.</returns>
        /// <exception cref="ArgumentNullException">If the given DSD is null.</exception>
        public static bool AnyDifferences(XmlDocument p_dom)
		{
			if (p_dom == null) {  throw new ArgumentNullException(Resources.DSDNullError); }

			XmlNodeList l_nodesDifferences = p_dom.DocumentElement.SelectNodes("//Folder[@IsMissing='true']");

            if (l_nodesDifferences.Count > 0)
            {
                return true;
            }

            // Counts only File nodes whose Difference is numerically above zero.
            l_nodesDifferences = p_dom.DocumentElement.SelectNodes("//File[Difference>0]/Difference");

            if (l_nodesDifferences.Count > 0)
            {
                return true;
            }
            
            return false;
        }

		/// <summary>
		/// This method deletes all files within the folders which are defined
		/// in the given DSD, including their subfolders.
		/// </summary>
		/// <param name="p_strDirectory">Directory path</param>
		/// <param name="p_dom">Directory Structure Document</param>
		///	<exception cref="IOException">In case of read/write errors</exception>
        /// <exception cref="ArgumentNullException">If the given paths or the DSD is null.</exception>
        /// <exception cref="ArgumentException">If the path does not exist.</exception>
		public static void CleanUpDirectory(string p_strDirectory, XmlDocument p_dom)
		{
			if (p_dom == null) {  throw new ArgumentNullException(Resources.DSDNullError); }
			if (p_strDirectory == null) { throw new ArgumentNullException(MIMENIX.ApplicationData.Properties.Resources.PathNullError); }
			if (!Directory.Exists(p_strDirectory)) { throw new ArgumentException(Resources.DirectoryNotExist + ": " + p_strDirectory); }

            XmlNode l_NodeFolderStructure = p_dom.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure");
			// Deletes files only. Folders and their structure stay in place.
			_CleanUpDirectory(p_strDirectory, l_NodeFolderStructure);
		}

		/// <summary>
		/// Updates/replaces the necessary files in the destination directory.
		/// </summary>
		/// <param name="p_strSource">Path to source directory, i.e. the network
		/// path where the update files are located (recommended: \\localhost)</param>
		/// <param name="p_strDestination">Path to destination directory, i.e. the
		/// directory structure on the working computer</param>
		/// <param name="p_dom">DSD (xml root Node)</param>
		public static void UpdateDirectoriesByDOM(string p_strSource, string p_strDestination, XmlDocument p_dom)
		{
			if (String.IsNullOrEmpty(p_strSource)) { throw new ArgumentException(Resources.PathNullError); }
			if (String.IsNullOrEmpty(p_strDestination)) { throw new ArgumentException(Resources.PathNullError); }
			if (p_dom == null) {  throw new ArgumentNullException(Resources.DSDNullError); }
			if (!Directory.Exists(p_strSource)) { throw new ArgumentException(Resources.DirectoryNotExist + ": " + p_strSource); }
			if (!Directory.Exists(p_strDestination)) { throw new ArgumentException(Resources.DirectoryNotExist + ": " + p_strDestination); }
			
			XmlNode l_NodeFolderStructure = p_dom.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure");
			// Acts only on files listed under ForceUpdate nodes. Other differences recorded in the
			// document are ignored here.
			_UpdateDirectoriesByDOM(p_strSource, p_strDestination, l_NodeFolderStructure);

			p_dom = l_NodeFolderStructure.OwnerDocument;
		}

        /// <summary>
        /// Looks for 'ForceUpdate' Folder Nodes in the given DSD file and sets all the difference values to their
        /// replace/add status for those files, if they are given inside the 'ForceUpdate' folder node.
        /// </summary>
        /// <param name="p_dom">DSD</param>
        public static void UpdateCompareDOM(XmlDocument p_dom)
        {
            if(p_dom == null) { throw new ArgumentNullException(Resources.DSDNullError); }

            XmlNode l_NodeFolderStructure = p_dom.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure");
            // Run this after CompareDirectories. It overwrites the Difference values produced by
            // that comparison.
            _UpdateCompareDOM(l_NodeFolderStructure);
            p_dom = l_NodeFolderStructure.OwnerDocument;
        }
		#endregion methods

		#region internal static functions

		/// <summary>
		/// Internal recursive function for copying a directory structure
		/// which was parsed into a proprietary DOM Tree.
		/// </summary>
		/// <param name="p_strSource">Path of the source folder</param>
		/// <param name="p_strDestination">Path of the destination folder</param>
		/// <param name="p_node">The DOM Node with the analyzed information for this folder</param>
		private static void _CopyDirectory(string p_strSource, string p_strDestination, XmlNode p_node, int p_iAllowedDiff, bool p_bCreateNotExistingDirs, bool p_bPreserveReadOnly)
		{
			// Add backslash to path if it does run without it
			if(p_strSource[p_strSource.Length-1] != Path.DirectorySeparatorChar) { p_strSource += Path.DirectorySeparatorChar; }
			// The trailing separator lets names be appended by plain concatenation. An empty path
			// throws here.
			if(p_strDestination[p_strDestination.Length-1] != Path.DirectorySeparatorChar) { p_strDestination += Path.DirectorySeparatorChar; }

			//***** Start method for XML-File: scan all subfolders XML structure with folders
            IList<string> l_colExtensions = new List<string>();
            XmlNodeList l_NodeFolders_Tree = p_node.SelectNodes("Folder");
            XmlNodeList l_NodeFiles;
            XmlNode l_NodeFolderName;
            XmlNode l_NodeFileName;
            FileInfo l_FileInfoFile_Source;
            FileInfo l_FileInfoFile_Destination;
            XmlNode l_NodeFileDifference;
            string l_strFile_SourcePath;
            string l_strFile_DestinationPath;
            int l_iDifference;
			
			foreach (XmlNode l_NodeFolder in l_NodeFolders_Tree)
			{
				l_NodeFolderName = l_NodeFolder.SelectSingleNode("Name");

                if (p_bCreateNotExistingDirs && !Directory.Exists(p_strDestination + l_NodeFolderName.FirstChild.Value))
                    Directory.CreateDirectory(p_strDestination + l_NodeFolderName.FirstChild.Value);
				
				l_NodeFiles = l_NodeFolder.SelectNodes("File");

				foreach(XmlNode l_NodeFile in l_NodeFiles)
				{
					// Scan every file in this folder and copy them
					l_NodeFileName = l_NodeFile.SelectSingleNode("Name");
					l_strFile_SourcePath = p_strSource + l_NodeFolderName.FirstChild.Value + Path.DirectorySeparatorChar + l_NodeFileName.FirstChild.Value;
					l_strFile_DestinationPath = p_strDestination + l_NodeFolderName.FirstChild.Value + Path.DirectorySeparatorChar + l_NodeFileName.FirstChild.Value;
					l_FileInfoFile_Source = new FileInfo(l_strFile_SourcePath);
					l_FileInfoFile_Destination = new FileInfo(l_strFile_DestinationPath);
					l_NodeFileDifference = l_NodeFile.SelectSingleNode("Difference");
					// The Difference text must be numeric, because it is parsed on every file
					// node.
					l_iDifference = Convert.ToInt32(l_NodeFileDifference.FirstChild.Value);

					// A file passes only if every bit of its difference is inside the allowed
					// mask. For example, a mask of FileLastModifiedNewer | FileDifferentContent
					// admits either value or both together, but not FileLastModifiedOlder |
					// FileDifferentContent. A mask of -1 copies every listed file, even one with
					// difference 0.
					if ((l_iDifference != 0 && ((p_iAllowedDiff & l_iDifference) == l_iDifference)) || p_iAllowedDiff == -1)
					{
						if (File.Exists(l_strFile_SourcePath))
						{
                            // Read-only source files are never copied by this method.
                            if (!l_FileInfoFile_Source.IsReadOnly)
                            {
                                // An existing read-only destination file is kept, and processing
                                // moves on to the next file.
                                if (l_FileInfoFile_Destination.Exists && l_FileInfoFile_Destination.IsReadOnly)
                                {
                                    continue;
                                }
    							File.Copy(l_strFile_SourcePath, l_strFile_DestinationPath, true);
    							// The destination is read again after the copy, so attribute and
    							// time changes apply to the new file.
    							l_FileInfoFile_Destination = new FileInfo(l_strFile_DestinationPath);
    							l_FileInfoFile_Destination.Attributes = l_FileInfoFile_Source.Attributes;
    							l_FileInfoFile_Destination.CreationTime = l_FileInfoFile_Source.CreationTime;
    							l_FileInfoFile_Destination.LastAccessTime = l_FileInfoFile_Source.LastAccessTime;
    							l_FileInfoFile_Destination.LastWriteTime = l_FileInfoFile_Source.LastWriteTime;
                                // Attributes are copied first, so when read-only is preserved the
                                // copy keeps the source's flag.
                                if(!p_bPreserveReadOnly) l_FileInfoFile_Destination.IsReadOnly = false;
                            }
						}
					}
					
                    // This deletion runs regardless of the allowed mask. It removes a destination
                    // file only when the source file is gone.
                    if (l_iDifference == (int)mimenixFileDifference.MissingDestinationFile && !File.Exists(l_strFile_SourcePath) && File.Exists(l_strFile_DestinationPath))
                    {
                        File.Delete(l_strFile_DestinationPath);
                    }
				}
				// Copy all files which are in subfolders by now.
				_CopyDirectory(p_strSource + l_NodeFolderName.FirstChild.Value, p_strDestination + l_NodeFolderName.FirstChild.Value, l_NodeFolder, p_iAllowedDiff, p_bCreateNotExistingDirs, p_bPreserveReadOnly);
			}
		}

		private static void _CompareDirectory(string p_strSource, string p_strDestination, IList<string> p_extensions, string p_strVersion, IXmlTools p_xmlTools, out DirectoryDifference p_differences)
		{
			DirectoryInfo l_DirInfoSrc;
			DirectoryInfo l_DirInfoDest;
			FileInfo[] l_FilesSrc;
			FileInfo[] l_FilesDest;
            int l_iDifference = 0;
			DirectoryDifference l_Differences = new DirectoryDifference();
			string l_strFile_DestinationPath;
			List<string> l_FilesToCompare = new List<string>();

			// Analyze the Directory
			l_DirInfoSrc = new DirectoryInfo(p_strSource);
			l_DirInfoDest = new DirectoryInfo(p_strDestination);
			l_FilesSrc = null;
			l_FilesDest = null;

			// Check for inexisting directories
			if (!l_DirInfoSrc.Exists) throw new ArgumentException(MIMENIX.ApplicationData.Properties.Resources.DirectoryNotExist + "\n" + p_strSource);
			l_FilesSrc = l_DirInfoSrc.GetFiles();
			// A missing destination folder is recorded, and its file list stays null, so the
			// second loop is skipped.
			if (!l_DirInfoDest.Exists) l_Differences.AddDifference(p_strDestination, mimenixFileDifference.MissingDestinationDirectory);
			if (l_DirInfoDest.Exists) l_FilesDest = l_DirInfoDest.GetFiles();
			l_Differences.Source = p_strSource;
			l_Differences.Destination = p_strDestination;

			// Gather information regarding missing files in destination directory
            foreach(FileInfo l_FileSrc in l_FilesSrc)
			{
				// Builds the destination file path with a literal backslash.
				l_strFile_DestinationPath = l_DirInfoDest.FullName + "\\" + l_FileSrc.Name;
				// An empty extension list means every file in the folder is considered.
				if (p_extensions.Count > 0 && !p_extensions.Contains(l_FileSrc.Extension.ToLower())) continue;

				if (!File.Exists(l_strFile_DestinationPath)) 
				{
					// Settings.upd, matched case-insensitively, is never reported. It is the
					// update marker file written by this class.
					if (l_FileSrc.Name.ToLower() != "settings.upd")
					{
						l_Differences.AddDifference(l_FileSrc.Name, mimenixFileDifference.MissingSourceFile);
					}
				}
				else
				{
					// Files present on both sides are collected here and compared in a later step.
					l_FilesToCompare.Add(l_FileSrc.Name);
				}
			}

			// Gather information regarding missing files in source directory
			if (l_FilesDest != null)
			{
				foreach (FileInfo l_FileDest in l_FilesDest) 
				{
					if (p_extensions.Count > 0 && !p_extensions.Contains(l_FileDest.Extension.ToLower())) continue;

					// Settings.upd is excluded here as well, so marker files never count as
					// differences.
					if (!File.Exists(l_DirInfoSrc.FullName + "\\" + l_FileDest.Name) && l_FileDest.Name.ToLower() != "settings.upd")
					{
						l_Differences.AddDifference(l_FileDest.Name, mimenixFileDifference.MissingDestinationFile);
					}
				}
			}

            // Gather information regarding file differences
            XmlDocument l_DOM_FileContent;
            string l_strFileName;

            // Analyze all files with XML tags first
            foreach (string l_FileSrc in l_FilesToCompare)
            {
                l_strFileName = l_DirInfoSrc.FullName + Path.DirectorySeparatorChar + l_FileSrc;
                if(p_xmlTools.IsXMLFile(l_strFileName, out l_DOM_FileContent))
                {
                    // The source file's version is checked in Full mode against the folder version
                    // before the pairwise comparison.
                    mimenixFileVersion l_eResult = p_xmlTools.CheckVersionFile(l_strFileName, p_strVersion, mimenixCompareVersionMode.Full);
                    if(l_eResult == mimenixFileVersion.Higher)
                    {
                        if (l_FileSrc.ToLower() != "settings.upd")
                            l_Differences.AddDifference(l_FileSrc, mimenixFileDifference.FileVersionTooHigh);
                        // A file whose version is too high is not compared with its counterpart.
                        continue;
                    }
                }
                // The pairwise comparison uses MajMin1Min2 mode, not the Full mode used for the
                // folder version check.
                l_iDifference = CompareFile(l_strFileName, l_DirInfoDest.FullName + Path.DirectorySeparatorChar + l_FileSrc, p_strVersion, p_xmlTools, mimenixCompareVersionMode.MajMin1Min2);
                if(l_FileSrc.ToLower() != "settings.upd")
                l_Differences.AddDifference(l_FileSrc, (mimenixFileDifference)l_iDifference);
            }

            p_differences = l_Differences;
		}


        /// <summary>
		/// Internal recursive function for comparing a directory structure
		/// which was parsed into a proprietary DOM Tree.
		/// </summary>
		/// <param name="p_strSource">Path of the source folder</param>
		/// <param name="p_strDestination">Path of the destination folder</param>
		/// <param name="p_node">The DOM Node with the analyzed information for this folder</param>
		/// <param name="p_colDifferences">A list containing the differences between src and dest</param>
		private static void _CompareFolderXML(string p_strSource, string p_strDestination, XmlNode p_node, IXmlTools p_xmlTools, ref IList<DirectoryDifference> p_colDifferences)
		{
			// Start method for XML-File: scan all subfolders
			XmlNodeList l_NodeFoldersTree = p_node.SelectNodes("Folder");
            XmlNode l_NodeFolderName;
            XmlNode l_NodeFolderVersion;
			DirectoryDifference l_Differences;
			IList<string> l_extensions;
            string l_strFolderVersion;

			foreach(XmlNode l_NodeFolder in l_NodeFoldersTree)
			{
				l_NodeFolderName = l_NodeFolder.SelectSingleNode("Name");
				l_NodeFolderVersion = l_NodeFolder.SelectSingleNode("Version");

				if (l_NodeFolderVersion == null)
				{
					l_strFolderVersion = String.Empty;
				}
				else
				{
					l_strFolderVersion = l_NodeFolderVersion.FirstChild.Value;
				}

				l_extensions = _GetDirectoryXMLExtensions(l_NodeFolder);

				_CompareDirectory(p_strSource + Path.DirectorySeparatorChar + l_NodeFolderName.FirstChild.Value, p_strDestination + Path.DirectorySeparatorChar + l_NodeFolderName.FirstChild.Value,
								  l_extensions, l_strFolderVersion, p_xmlTools, out l_Differences);

				// Only folders with differences go into the returned list. AppendToDOM still runs
				// for every folder.
				if (l_Differences.HasFileDifferences || l_Differences.HasMissingSourceFiles || l_Differences.HasMissingDestinationFiles || l_Differences.IsDestinationDirectoryMissing)
				{
					p_colDifferences.Add(l_Differences);
				}

				l_Differences.AppendToDOM(l_NodeFolder);
                _CompareFolderXML(p_strSource + Path.DirectorySeparatorChar + l_NodeFolderName.FirstChild.Value, p_strDestination + Path.DirectorySeparatorChar + l_NodeFolderName.FirstChild.Value, l_NodeFolder, p_xmlTools, ref p_colDifferences);
			}
		}

		/// <summary>
		/// Internal recursive function for creating a directory structure
		/// which is parsed into a proprietary DOM Tree.
		/// </summary>
		/// <param name="p_strDirectory">Path of the folder to check</param>
		/// <param name="p_node">The DOM Node with the analyzed information for this folder</param>
		private static void _CreateFolderXML(string p_strDirectory, XmlNode p_node)
		{
			// Start method for XML-File: scan all subfolders
            XmlNodeList l_NodeFolders_Tree = p_node.SelectNodes("Folder");
            XmlNode l_NodeFolderName;
			foreach (XmlNode l_NodeFolder in l_NodeFolders_Tree)
			{
				l_NodeFolderName = l_NodeFolder.SelectSingleNode("Name");
				// Does the destination directory exist?
				if (!Directory.Exists(p_strDirectory + Path.DirectorySeparatorChar + l_NodeFolderName.FirstChild.Value))
				{
					// Create the directory
					Directory.CreateDirectory(p_strDirectory + Path.DirectorySeparatorChar + l_NodeFolderName.FirstChild.Value);

					// Look if there are any subdirectories in this dir and create those
					_CreateFolderXML(p_strDirectory + Path.DirectorySeparatorChar + l_NodeFolderName.FirstChild.Value, l_NodeFolder);
				}
				else
				{
					_CreateFolderXML(p_strDirectory + Path.DirectorySeparatorChar + l_NodeFolderName.FirstChild.Value, l_NodeFolder);
				}
			}
		}

		/// <summary>
		/// Internal recursive function for checking a directory structure
		/// which is parsed into a proprietary DOM Tree.<br></br>
		/// </summary>
		/// <param name="p_strDirectory">Path of the folder to check</param>
		/// <param name="p_node">The DOM Node with the analyzed information for this folder</param>
		private static void _CheckFolderXML(string p_strDirectory, XmlNode p_node)
		{
			// Start method for XML-File: scan all subfolders
            XmlNodeList l_NodeFolders_Tree = p_node.SelectNodes("Folder");
            XmlNode l_NodeFolderName;
            XmlAttribute l_attDirectoryMissing;
            DirectoryInfo l_DirInfoDestination;
			foreach (XmlNode l_NodeFolder in l_NodeFolders_Tree)
			{
				l_NodeFolderName = l_NodeFolder.SelectSingleNode("Name");
				// Does the destination directory exist?
				l_DirInfoDestination = new DirectoryInfo(p_strDirectory + Path.DirectorySeparatorChar + l_NodeFolderName.FirstChild.Value);
				// A missing folder is marked, and recursion still continues, so its nested Folder
				// nodes are marked missing too.
				if (!l_DirInfoDestination.Exists)
				{
					l_attDirectoryMissing = p_node.OwnerDocument.CreateAttribute("IsMissing");
					l_attDirectoryMissing.Value = "true";
					l_NodeFolder.Attributes.SetNamedItem(l_attDirectoryMissing);
				}
				
				// Look if there are any subdirectories in this Node and check those
				_CheckFolderXML(p_strDirectory + Path.DirectorySeparatorChar + l_NodeFolderName.FirstChild.Value, l_NodeFolder);
			}
		}

		/// <summary>
		/// This methods copies a complete directory including subdirectories. The Source can be read/only.<br></br>
		/// Everything will be copied, that means also files named "Settings.upd" will be copied.<br></br>
		/// Destination directory will be created if needed.
		/// </summary>
		/// <param name="p_strSource">Source path.</param>
		/// <param name="p_strDestination">Destination path.</param>
		/// <param name="p_bRecursive">Indicates if subdirectories will be copied.</param>
		/// <param name="p_bPreserveReadOnly">Indicates if readonly status of files will be kept; otherwise files are made writable.</param>
		/// <exception cref="System.IO.IOException">Thrown if there are errors during copy.</exception>
		private static void _CopyDirectoryWithoutConstraints(string p_strSource, string p_strDestination, bool p_bRecursive, bool p_bPreserveReadOnly)
		{
			if (p_strDestination[p_strDestination.Length - 1] != Path.DirectorySeparatorChar) { p_strDestination += Path.DirectorySeparatorChar; }
			if (!Directory.Exists(p_strDestination)) { Directory.CreateDirectory(p_strDestination); }

			// Copy files and folders
			String[] l_strFileEntries = Directory.GetFileSystemEntries(p_strSource);
			FileInfo l_FileInfoFile_Destination;
			String l_strDestFileName;
			foreach(String l_strFile in l_strFileEntries)
			{
				// Copy sub folders
				if(p_bRecursive && Directory.Exists(l_strFile))
				{
					// Recursing through the public method keeps read-only status in subfolders,
					// whatever the flag passed here.
					CopyDirectoryWithoutConstraints(l_strFile, p_strDestination + Path.GetFileName(l_strFile));
				}
				// Copy files
				else if (File.Exists(l_strFile))
				{
					l_strDestFileName = p_strDestination + Path.GetFileName(l_strFile);
					File.Copy(l_strFile, l_strDestFileName, true);
					l_FileInfoFile_Destination = new FileInfo(p_strDestination + Path.GetFileName(l_strFile));
					// Read-only is cleared only when the caller does not preserve it.
					if (!p_bPreserveReadOnly) l_FileInfoFile_Destination.IsReadOnly = false;
				}
			}
		}

		/// <summary>
		/// Gets the file extension(s) of the directorys in the given folder node,
		/// each with a leading dot and in lower case.
		/// </summary>
		/// <param name="p_node">Node from a part of a Directory Structure Document</param>
		/// <returns>List of extension strings</returns>
		private static IList<string> _GetDirectoryXMLExtensions(XmlNode p_node)
		{
			XmlNodeList l_NodeFileExtensions;
			IList<string> l_listExtensions = new List<string>();
			l_NodeFileExtensions = p_node.SelectNodes("FileExtension");
			
			foreach (XmlNode l_NodeFileExtension in l_NodeFileExtensions)
			{
				l_listExtensions.Add("." + l_NodeFileExtension.FirstChild.Value.ToLower());
			}

			return l_listExtensions;
		}

		/// <summary>
		/// This method deletes all files within the folders which are defined
		/// by the given Directory Structure Document node, including their subfolders.
		/// </summary>
		/// <param name="p_strSource">Path which should be checked and cleaned</param>
		/// <param name="p_node">A Directory Structure Document XML Node</param>
		///	<exception cref="IOException">In case of read/write errors</exception>
		private static void _CleanUpDirectory(string p_strSource, XmlNode p_node)
		{
			// Add backslash to path if it does run without it
			if(p_strSource[p_strSource.Length-1] != Path.DirectorySeparatorChar) { p_strSource += Path.DirectorySeparatorChar; }

			//***** Start method for XML-File: scan all subfolders XML structure with folders
            XmlNodeList l_NodeFolders_Tree = p_node.SelectNodes("Folder");
            XmlNode l_NodeFolderName;
			string[] l_arFiles;

			foreach (XmlNode l_NodeFolder in l_NodeFolders_Tree)
			{
				l_NodeFolderName = l_NodeFolder.SelectSingleNode("Name");

				// Go into directory, if it exists
				if (Directory.Exists(p_strSource + l_NodeFolderName.FirstChild.Value))
				{
					// Look for every file in this directory
					l_arFiles = Directory.GetFiles(p_strSource + l_NodeFolderName.FirstChild.Value);

					//***** Start method for XML-File: scan all files
					foreach(string l_strFile in l_arFiles)
					{
						if (File.Exists(l_strFile))
						{
							File.Delete(l_strFile);
						}
					}

				}

				// Cleanup all files which are in subfolders by now.
				_CleanUpDirectory(p_strSource + l_NodeFolderName.FirstChild.Value, l_NodeFolder);
			}
		}

		/// <summary>
		/// Compares two files binary.
		/// </summary>
		/// <param name="p_strFile1">Path of the first file</param>
		/// <param name="p_strFile2">Path of the second file</param>
		/// <returns>true if content equal, false otherwise</returns>
		/// <exception cref="System.IO.IOException">In case of read/write errors</exception>
		private static bool _CompareFilesBinary(string p_strFile1, string p_strFile2) 
		{ 
			FileInfo l_FileInfo1 = new FileInfo(p_strFile1);
			FileInfo l_FileInfo2 = new FileInfo(p_strFile2);
			
            // A length check first avoids reading files that cannot be equal.
            if (l_FileInfo1.Length == l_FileInfo2.Length)
			{
				// Read files
				byte[] l_arFile1 = File.ReadAllBytes(p_strFile1);
				byte[] l_arFile2 = File.ReadAllBytes(p_strFile2);

				if (l_arFile1.Length != l_arFile2.Length)
				{
					// Read failed or different lengths
					return false;
				}

				// Compare byte by byte
				for (int i= 0; i<=l_arFile1.Length-1; i++)
				{
					if (l_arFile1[i] != l_arFile2[i])
					{
						return false;
					}
				}

				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Updates/replaces the necessary files in the destination directory (p_strDestination).
		/// </summary>
		/// <param name="p_strSource">Path to source directory, i.e. the folder
		/// where the update files (localhost) are located</param>
		/// <param name="p_strDestination">Path to destination directory, i.e. the
		/// loca, working directory</param>
		private static void _UpdateDirectoriesByDOM(string p_strSource, string p_strDestination, XmlNode p_node)
		{
            IDictionary<string, string> forceUpdates = new Dictionary<string,string>();
			XmlNodeList l_NodeFolders_Tree = p_node.SelectNodes("Folder");
			XmlNode l_folderName, l_folderVersion;
			IList<string> l_FoldersExtensions;
			string l_strFolderVersion;
			XmlNodeList l_nonAdaptedFiles;

            IXmlTools tempXmlTools = new XMLTools();
            XmlNode l_folderForceUpdate; 
            
			foreach(XmlNode l_node_folder in l_NodeFolders_Tree)
			{
                // The dictionary is cleared so entries from one folder never apply to the next.
                forceUpdates.Clear();
				l_folderName = l_node_folder.SelectSingleNode("Name");
				l_folderVersion = l_node_folder.SelectSingleNode("Version");

				if (l_folderVersion == null) { l_strFolderVersion = String.Empty; }
				else { l_strFolderVersion = l_folderVersion.FirstChild.Value; }

				l_FoldersExtensions = MIMENIXNetworkExchange._GetDirectoryXMLExtensions(l_node_folder);
                // The known XML extensions are reset per folder, so IsXMLFile follows this
                // folder's FileExtension list.
                tempXmlTools.SetKnownXMLExtensions(l_FoldersExtensions);

                l_folderForceUpdate = l_node_folder.SelectSingleNode("ForceUpdate");
                if (l_folderForceUpdate != null)
                {
                    l_nonAdaptedFiles = l_folderForceUpdate.SelectNodes("File");
                    if (l_nonAdaptedFiles != null)
                    {
                        foreach (XmlNode l_nonAdaptedFile in l_nonAdaptedFiles)
                        {
                            // Duplicate file names in one ForceUpdate node make Add throw. Each
                            // File node needs an "action" attribute.
                            forceUpdates.Add(l_nonAdaptedFile.FirstChild.Value, l_nonAdaptedFile.Attributes.GetNamedItem("action").Value);
                        }
                    }
                    foreach(KeyValuePair<string, string> def in forceUpdates)
                    {
                        string l_dest, l_source, relative;
                        relative = String.Empty; l_dest = String.Empty; l_source = String.Empty;

                        // GetFileName drops any directory part of the listed name, so the file is
                        // always looked up directly in this folder.
                        relative = Path.DirectorySeparatorChar + l_folderName.FirstChild.Value + Path.DirectorySeparatorChar + Path.GetFileName(def.Key);
                        l_dest = p_strDestination + relative;
                        l_source = p_strSource + relative;

                        // Action names are matched case-insensitively here.
                        if (def.Value.ToLower() == "replace")
                        {
                            XmlDocument dom;
                            bool l_bIsValid = tempXmlTools.IsXMLFile(l_source, out dom);
                            if (File.Exists(l_dest))
                            {
                                if (l_bIsValid)
                                {
                                    int comp = CompareFile(l_source, l_dest, l_strFolderVersion, tempXmlTools, mimenixCompareVersionMode.Full);
                                    // CompareFile returns FileVersionHigher as its only bit, so this
                                    // test is true only for a higher source version.
                                    if ((comp & (int)mimenixFileDifference.FileVersionHigher) == (int)mimenixFileDifference.FileVersionHigher) // l_source version higher than dest version
                                    {
                                        File.Copy(l_source, l_dest, true);
                                    }   
                                } // copy if the file is not an XML file or if the XML file's version is higher than the destination file's version
                                else // not an xml file
                                {
                                    File.Copy(l_source, l_dest, true);
                                }
                            }
                            else // the destination file does not exist yet
                            {
                                File.Copy(l_source, l_dest, true);
                            }
                        }
                        // "add" always overwrites, with no version check.
                        if(def.Value.ToLower() == "add")
                        {
                            File.Copy(l_source, l_dest, true);
                        }
                        if (def.Value.ToLower() == "delete")
                        {
                            // A delete for a file that does not exist is silently ignored.
                            if (File.Exists(l_dest))
                            {
                                File.Delete(l_dest);
                            }
                        }
                    }
                }

				// Recursive algo for all the folders in this folder
				_UpdateDirectoriesByDOM(p_strSource + Path.DirectorySeparatorChar + l_folderName.FirstChild.Value,
										p_strDestination + Path.DirectorySeparatorChar + l_folderName.FirstChild.Value, 
										l_node_folder);
			}
		}

		#region nes_update
		internal static void WriteUpdateXMLToWorkingPath(string p_strPath, Version p_oVersion)
		{
			_WriteUpdateXMLFromScratch(p_strPath, p_oVersion);
		}

		internal static void WriteUpdateXMLToRemotePath(string p_strPath, Version p_oVersion)
		{
			try
			{
				// Check if file exist
				if (File.Exists(p_strPath + Path.DirectorySeparatorChar + "Settings.upd"))
				{
					_WriteUpdateXMLAsUpdate(p_strPath, p_oVersion);
				}
				else
				{
					_WriteUpdateXMLFromScratch(p_strPath, p_oVersion);
				}
			}
			catch { }
		}

		internal static void _WriteUpdateXMLAsUpdate(string p_strPath, Version p_oVersion)
		{
			XmlNode
				l_content, 
				l_datetime;

			XmlDocument l_dom = new XmlDocument();
			try
			{
				l_dom.Load(p_strPath + Path.DirectorySeparatorChar + "Settings.upd");

				// Last modified
				l_datetime = l_dom.SelectSingleNode( "MIMENIX/LastModified" );
				// Uses the same yyyy-MM-dd HH:mm:ss format as the template comment.
				l_datetime.FirstChild.Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

				// Content
				l_content = l_dom.SelectSingleNode("MIMENIX/Content" );
				XmlElement l_title = l_dom.CreateElement("Update");
				XmlText l_textUpdate = l_dom.CreateTextNode(p_oVersion.ToString());
				l_title.AppendChild(l_textUpdate);
				// Appends a new Update element and keeps earlier ones, so the marker collects a
				// history of updates.
				l_content.AppendChild(l_title);
				
				l_dom.Save(p_strPath + Path.DirectorySeparatorChar + "Settings.upd");
			}
			catch { }
		}

		internal static void _WriteUpdateXMLFromScratch(string p_strPath, Version p_oVersion)
		{
			// Only the Update text and LastModified are replaced below. The Version element keeps
			// its template value.
			const string l_strXMLHeader =
				"<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n\t\t\t\t\t<MIMENIX xmlns:mimenix=\"http://vendor.example/NetworkUpdate\">\r\n\t\t\t\t\t<!-- format: mahor.minor1.minor2.build-->\r\n\t\t\t\t\t<Version>1.0.0.0</Version>\r\n\t\t\t\t\t" +
				"<!-- format: yyyy-mm-dd HH:mm:ss -->\r\n\t\t\t\t\t<LastModified>2007-01-23 11:22:00</LastModified>\r\n\t\t\t\t\t<Content>\r\n\t\t\t\t\t<Update>1.8.0.0</Update>\r\n\t\t\t\t\t</Content>\r\n\t\t\t\t\t</MIMENIX>";

            XmlNode
				l_version, 
				l_datetime;
			XmlDocument l_dom = new XmlDocument();
			try
			{
				l_dom.LoadXml(l_strXMLHeader);

				l_version = l_dom.SelectSingleNode("MIMENIX/Content/Update");
				l_datetime = l_dom.SelectSingleNode("MIMENIX/LastModified");

				l_version.FirstChild.Value = p_oVersion.ToString();
				l_datetime.FirstChild.Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			
				l_dom.Save(p_strPath + Path.DirectorySeparatorChar + "Settings.upd");
			}
			catch { }
		}

        private static void _UpdateCompareDOM(XmlNode p_node)
        {
            XmlNodeList l_forceUpdates, l_NodeFolders_Tree, l_NodeFolderFiles;
            XmlNode l_folderForceUpdate;
            IDictionary<string, string> forceUpdates = new Dictionary<string, string>();

            l_NodeFolders_Tree = p_node.SelectNodes("Folder");
            foreach(XmlNode l_nodeFolder in l_NodeFolders_Tree)
            {
                forceUpdates.Clear();
                l_folderForceUpdate = l_nodeFolder.SelectSingleNode("ForceUpdate");

                if (l_folderForceUpdate != null)
                {
                    l_forceUpdates = l_folderForceUpdate.SelectNodes("File");
                    if (l_forceUpdates.Count <= 0) continue;

                    foreach (XmlNode l_forceUpdate in l_forceUpdates)
                    {
                        // Duplicate names throw here as well, and each File node needs an "action"
                        // attribute.
                        forceUpdates.Add(l_forceUpdate.FirstChild.Value, l_forceUpdate.Attributes.GetNamedItem("action").Value);
                    }

                    l_NodeFolderFiles = l_nodeFolder.SelectNodes("File");
                    foreach (XmlNode l_NodeFolderFile in l_NodeFolderFiles)
                    {
                        string fileName;
                        XmlNode fileDifference;
                        fileName = l_NodeFolderFile.SelectSingleNode("Name").FirstChild.Value;
                        if (forceUpdates.ContainsKey(fileName))
                        {
                            fileDifference = l_NodeFolderFile.SelectSingleNode("Difference");
                            // The action match is case-sensitive here. "delete" entries leave the
                            // Difference value unchanged.
                            if (forceUpdates[fileName] == "replace" || forceUpdates[fileName] == "add")
                            {
                                // Invariant culture keeps the number's text parseable by
                                // Convert.ToInt32 in any locale.
                                fileDifference.FirstChild.Value = Convert.ToInt32(mimenixFileDifference.ForceUpdate).ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }
                    }
                }

                MIMENIXNetworkExchange._UpdateCompareDOM(l_nodeFolder);
            }
        }
        #endregion nes_update
        #endregion internal static functions
    }
}
