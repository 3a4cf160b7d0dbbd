namespace MIMENIX.ApplicationData
{
    using System;
    using System.Collections.Generic;
    using Properties;
    using System.Xml;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Globalization;

    /// <summary>
    /// The difference between 2 directories. This class stores all the different information
    /// about the contents of the 2 directories expressed in relation to each other.
    /// Basically it keeps a list of the files that have differences in 2 differents ways:
    /// <li>File names</li>
    /// <li>File type (in respect to Demo or Dongle PasswordToWin hard-locks information)</li>
    /// </summary>
    [ComVisible(false)]
    public sealed class DirectoryDifference
    {
        #region Fields

        private readonly Dictionary<string, mimenixFileDifference> m_colDirDifferences;
        private bool m_bMissingSourceFiles;
        private bool m_bMissingDestinationFiles;
        private bool m_bDifferentFileContents;
        private bool m_bDestinationDirectoryMissing;
        private string m_strSource;
        private string m_strDestination;
        private bool m_bFileVersionTooHigh;

        #endregion

        #region Constructors

        /// <summary>
        /// Instatiates a new list to hold the file differences.
        /// </summary>
        public DirectoryDifference()
        {
            m_bMissingSourceFiles = false;
            m_bMissingDestinationFiles = false;
            m_bDifferentFileContents = false;
            m_bDestinationDirectoryMissing = false;
            m_bFileVersionTooHigh = false;
            m_colDirDifferences = new Dictionary<string, mimenixFileDifference>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Source directory path.
        /// </summary>
        public string Source
        {
            get { return m_strSource; }

            set { m_strSource = value; }
        }

        /// <summary>
        /// Destination directory path.
        /// </summary>
        public string Destination
        {
            get { return m_strDestination; }

            set { m_strDestination = value; }
        }

        /// <summary>
        /// Has missing files in destination directory in comparison with the source directory.
        /// </summary>
        public bool HasMissingDestinationFiles
        {
            get { return m_bMissingDestinationFiles; }
        }

        /// <summary>
        /// Has missing files in source directory in comparison with the destination directory.
        /// </summary>
        public bool HasMissingSourceFiles
        {
            get { return m_bMissingSourceFiles; }
        }

        /// <summary>
        /// Has files in both directories that have differences.
        /// </summary>
        public bool HasFileDifferences
        {
            get { return m_bDifferentFileContents; }
        }

        /// <summary>
        /// Destination directory does not exist at all.
        /// </summary>
        public bool IsDestinationDirectoryMissing
        {
            get { return m_bDestinationDirectoryMissing; }
        }

        /// <summary>
        /// Has files in one of the directories that have version to high
        /// </summary>
        public bool HasFileVersionTooHigh
        {
            get { return m_bFileVersionTooHigh; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds a new difference to the list and evaluates the difference flag of the difference.
        /// </summary>
        public void AddDifference(string p_strFile, mimenixFileDifference p_eDirDifference)
        {
            if (p_eDirDifference == mimenixFileDifference.MissingDestinationFile)
            {
                m_bMissingDestinationFiles = true;
            }
            if (p_eDirDifference == mimenixFileDifference.MissingSourceFile)
            {
                m_bMissingSourceFiles = true;
            }
            // Only exact single values set this flag; a combined value such as FileVersionHigher |
            // FileLastModifiedNewer matches none of these comparisons and leaves
            // HasFileDifferences false.
            if (p_eDirDifference == mimenixFileDifference.FileDifferentContent ||
                p_eDirDifference == mimenixFileDifference.FileLastModifiedNewer ||
                p_eDirDifference == mimenixFileDifference.FileLastModifiedOlder ||
                p_eDirDifference == mimenixFileDifference.FileVersionHigher ||
                p_eDirDifference == mimenixFileDifference.FileVersionLower)
            {
                m_bDifferentFileContents = true;
            }
            if (p_eDirDifference == mimenixFileDifference.MissingDestinationDirectory)
            {
                m_bDestinationDirectoryMissing = true;
            }
            if (p_eDirDifference == mimenixFileDifference.FileVersionTooHigh)
            {
                m_bFileVersionTooHigh = true;
            }

            // Dictionary.Add throws ArgumentException on a duplicate file path, so each file can
            // be recorded only once; the flags above are already set when that happens.
            m_colDirDifferences.Add(p_strFile, p_eDirDifference);
        }

        /// <summary>
        /// Returns the internal list of differences.
        /// </summary>
        public Dictionary<string, mimenixFileDifference> GetDifferences()
        {
            // Callers get the live dictionary, so adding to it directly bypasses the summary flags
            // kept by AddDifference.
            return m_colDirDifferences;
        }

        /// <summary>
        /// Human readable format of the mimenixDifferences value
        /// </summary>
        public String MimenixDifferenceToString(mimenixFileDifference p_eDiff)
        {
            StringBuilder o_sbDifferences = new StringBuilder();

            // The single-meaning values return at once; anything else is read as a combination of
            // the five change flags below and their texts are joined.
            switch (p_eDiff)
            {
                case mimenixFileDifference.None:
                    return Resources.mimenixFileDifference_None;
                case mimenixFileDifference.MissingSourceFile:
                    return Resources.mimenixFileDifference_MissingSourceFile;
                case mimenixFileDifference.MissingDestinationFile:
                    return Resources.mimenixFileDifference_MissingDestinationFile;
                case mimenixFileDifference.MissingDestinationDirectory:
                    return Resources.mimenixFileDifference_MissingDestinationDirectory;
                case mimenixFileDifference.FileVersionTooHigh:
                    return Resources.mimenixFileDifference_FileVersionTooHigh;
                case mimenixFileDifference.ForceUpdate:
                    return Resources.mimenixFileDifference_ForceUpdate;
                default:
                    // Each test needs all bits of the flag to be present, so a value made of
                    // several flags yields several texts appended with no separator.
                    if ((p_eDiff & mimenixFileDifference.FileVersionHigher) == mimenixFileDifference.FileVersionHigher)
                    {
                        o_sbDifferences.Append(Resources.mimenixFileDifference_FileVersionHigher);
                    }
                    if ((p_eDiff & mimenixFileDifference.FileVersionLower) == mimenixFileDifference.FileVersionLower)
                    {
                        o_sbDifferences.Append(Resources.mimenixFileDifference_FileVersionLower);
                    }
                    if ((p_eDiff & mimenixFileDifference.FileLastModifiedNewer) == mimenixFileDifference.FileLastModifiedNewer)
                    {
                        o_sbDifferences.Append(Resources.mimenixFileDifference_FileLastModifiedNewer);
                    }
                    if ((p_eDiff & mimenixFileDifference.FileLastModifiedOlder) == mimenixFileDifference.FileLastModifiedOlder)
                    {
                        o_sbDifferences.Append(Resources.mimenixFileDifference_FileLastModifiedOlder);
                    }
                    if ((p_eDiff & mimenixFileDifference.FileDifferentContent) == mimenixFileDifference.FileDifferentContent)
                    {
                        o_sbDifferences.Append(Resources.mimenixFileDifference_FileDifferentContent);
                    }
                    // A value holding none of the tested flags ends here as an empty string.
                    return o_sbDifferences.ToString();
            }
        }

        /// <summary>
        /// XML serialization function to create a XML representation of the object structure.
        /// </summary>
        /// <param name="p_node">Node where to append the XML structure to.</param>
        public void AppendToDOM(XmlNode p_node)
        {
            //Check if the node has differences
            foreach (KeyValuePair<string, mimenixFileDifference> oValue in m_colDirDifferences)
            {
                //The node is missing all information about the shape of the original
                //folder if it is missing all its contents. Must take this in consideration.
                if (oValue.Value == mimenixFileDifference.MissingDestinationDirectory)
                {
                    XmlAttribute oMissing = p_node.OwnerDocument.CreateAttribute("IsMissing");
                    oMissing.Value = "true";
                    p_node.Attributes.SetNamedItem(oMissing);
                }
                else
                {
                    bool bAlreadySaved = false;
                    // Existing File/Name texts are read back so that calling this method again on
                    // the same node does not write a file twice.
                    XmlNodeList oNameFiles = p_node.SelectNodes("File/Name");
                    foreach (XmlNode oFile in oNameFiles)
                    {
                        // The name is stored in a CDATA section, so its value is the node's first
                        // child; a Name with no child is skipped.
                        if (oFile.FirstChild != null && oFile.FirstChild.Value == oValue.Key)
                        {
                            //Even if we are working with a dictionary, we do not know if someone earlier
                            //has called the append to dom more than one time. We must pick up the same
                            //file more than one time (in case it has aditional differences) and only
                            //save it once.
                            bAlreadySaved = true;
                            break;
                        }
                    }
                    if (bAlreadySaved)
                    {
                        continue;
                    }
                    // Name comes before Difference inside each File element, and the File element
                    // is attached to the node before its contents are filled in.
                    XmlElement oFileNode = p_node.OwnerDocument.CreateElement("File");
                    XmlElement oNameNode = p_node.OwnerDocument.CreateElement("Name");
                    XmlElement oDiffNode = p_node.OwnerDocument.CreateElement("Difference");
                    oFileNode.AppendChild(oNameNode);
                    oFileNode.AppendChild(oDiffNode);
                    p_node.AppendChild(oFileNode);

                    XmlCDataSection oName = p_node.OwnerDocument.CreateCDataSection(oValue.Key);
                    oNameNode.AppendChild(oName);

                    // The difference is written as its integer value in invariant culture, so
                    // readers must parse it as a number rather than as the enum name; for example
                    // a value of 3 is written as "3".
                    XmlNode oDifference = p_node.OwnerDocument.CreateTextNode(Convert.ToInt32(oValue.Value).ToString(CultureInfo.InvariantCulture));
                    oDiffNode.AppendChild(oDifference);
                }
            }
        }

        #endregion

    }
}
