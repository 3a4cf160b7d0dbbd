namespace MIMENIX.Framework
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;

    /// <summary>
    /// Helper to access the general html help.
    /// </summary>
    public class HTMLHelp
    {
        /// <summary>
        /// Keys are lower-case window names from the index file, values their map ids.
        /// </summary>
        private readonly IDictionary<string, int> m_collApps;
        private string m_strHelpFile;
        private string m_strHelpPath;
        private string m_strIndexFile;

        /// <summary>
        /// Initializes a new instance of the <see cref="HTMLHelp"/> class.
        /// </summary>
        public HTMLHelp()
        {
            m_collApps = new Dictionary<string, int>();
            m_strHelpPath = string.Empty;
            m_strHelpFile = string.Empty;
            m_strIndexFile = string.Empty;
        }

        /// <summary>
        /// Gets the path to help file
        /// </summary>
        public string HelpPath
        {
            get
            {
                return m_strHelpPath;
            }
        }

        /// <summary>
        /// Gets or sets the name of help file (no path). The path must be set previously using the SetHelpPath method!
        /// </summary>
        public string HelpFile
        {
            get
            {
                return m_strHelpFile;
            }

            set
            {
                m_strHelpFile = value;
            }
        }

        /// <summary>
        /// Gets the whole qualified name (with path).
        /// </summary>
        public string HelpPathAndFile
        {
            get
            {
                // With no file name the path alone is returned, so File.Exists in Start then tests
                // a directory path.
                return m_strHelpFile.Length == 0 ? m_strHelpPath : m_strHelpPath + Path.DirectorySeparatorChar + m_strHelpFile;
            }
        }

        /// <summary>
        /// Gets all declared references from the index file which must be stored next to the index file.
        /// </summary>
        public IDictionary<string, int> IndexList
        {
            get
            {
                return m_collApps;
            }
        }

        /// <summary>
        /// Gets the index file, including the path
        /// </summary>
        public string IndexFile
        {
            get
            {
                return m_strIndexFile;
            }
        }

        /// <summary>
        /// Sets the path to the help file.
        /// </summary>
        /// <param name="p_strPath">the path to the help folder</param>
        /// <param name="p_bSearchHelpFile">If set to true the helper searches for the help file next to the index file.</param>
        /// <returns>True if path found with help file or false if path not found or the index file not found</returns>
        public bool SetHelpPath(string p_strPath, bool p_bSearchHelpFile)
        {
            // does the path exist?
            if (!Directory.Exists(p_strPath))
            {
                return false;
            }

            // The path is stored even when the method returns false below.
            m_strHelpPath = p_strPath;

            if (!p_bSearchHelpFile)
            {
                // Without a search the result is false even though the path is valid and stored.
                return false;
            }

            var l_dirInfo = new DirectoryInfo(m_strHelpPath);

            // Takes the first .chm file listed; with several, which one depends on directory
            // enumeration order.
            FileInfo[] l_arrTheFiles = l_dirInfo.GetFiles("*.chm");
            if (l_arrTheFiles.Length > 0)
            {
                FileInfo l_oFileInfo = l_arrTheFiles[0];
                m_strHelpFile = l_oFileInfo.Name;
                return FillIndexFromFile();
            }

            // Falls back to the parent folder, and only then moves the help path to that folder.
            l_dirInfo = l_dirInfo.Parent;
            l_arrTheFiles = l_dirInfo.GetFiles("*.chm");
            if (l_arrTheFiles.Length <= 0)
            {
                return false;
            }

            m_strHelpPath = l_dirInfo.FullName;
            FileInfo l_oFileInfo2 = l_arrTheFiles[0];
            m_strHelpFile = l_oFileInfo2.Name;
            return FillIndexFromFile();
        }

        /// <summary>
        /// Starts the html help viewer.
        /// </summary>
        /// <returns>True if the process has not exited.</returns>
        public bool Start()
        {
            return this.Start(0);
        }

        /// <summary>
        /// Starts the html help viewer.
        /// </summary>
        /// <param name="p_nAPPID">the global application id. If a value less 0 is provided, an exception will be thrown.</param>
        /// <returns>True if the process has not exited.</returns>
        /// <exception cref="System.Exception">No help file exists!</exception>
        public bool Start(int p_nAPPID)
        {
            // Relies on hh.exe being found through the process search path.
            const string l_cHelpExe = "hh.exe";

            // invalid app id found
            if (p_nAPPID < 0 | !File.Exists(HelpPathAndFile))
            {
                throw new Exception("No help file exists!");
            }

            Process l_oStartedProcess;

            string l_strOption = null;
            // Id 0 means no topic, so the help opens at its default page.
            if (p_nAPPID > 0)
            {
                l_strOption = string.Format("-mapid {0} \"{1}\"", p_nAPPID, HelpPathAndFile);
            }
            else
            {
                l_strOption = "\"" + HelpPathAndFile + "\"";
            }

            l_oStartedProcess = Process.Start(l_cHelpExe, l_strOption);
            // Waits at most 100 ms for the viewer to become idle; a viewer that quits on a bad map
            // id is caught by the check below.
            l_oStartedProcess.WaitForInputIdle(100);
            l_oStartedProcess.Refresh();
            // If the viewer closed, it is started once more without a map id, so the help still
            // opens at its default page.
            if (l_oStartedProcess.HasExited)
            {
                // Since we are affraid if our suffice method does not work everytime
                // we give it line a short try to allow to open at least the help
                // without any context menu.
                l_oStartedProcess = Process.Start(l_cHelpExe, "\"" + HelpPathAndFile + "\"");
            }

            return !l_oStartedProcess.HasExited;
        }

        /// <summary>
        /// Starts the html help viewer.
        /// </summary>
        /// <param name="p_strNameOrID">the string name defined for the page using the "WINDOW" tag. If the name does not exist but it is a number going to convert it.</param>
        /// <returns>True if the process has not exited.</returns>
        public bool Start(string p_strNameOrID)
        {
            int l_nID;
            // Numeric text goes straight to the id overload, without a lookup in the index list.
            if (int.TryParse(p_strNameOrID, out l_nID))
            {
                return this.Start(l_nID);
            }

            l_nID = this.ConvertNameToIndex(p_strNameOrID);
            // 0 marks a name that was not found, so a name defined as 0 can never be started this
            // way.
            if (l_nID == 0)
            {
                return false;
            }

            return this.Start(l_nID);
        }

        /// <summary>
        /// Converts a string name onto an internal used index.
        /// </summary>
        /// <param name="p_strName">String to look for.</param>
        /// <returns>the index; 0 if it is an invalid name</returns>
        public int ConvertNameToIndex(string p_strName)
        {
            Int32 l_nID;
            // Keys are stored in lower case, so the name is lowered to match. An exact key wins;
            // otherwise the first stored key containing the name wins.
            if (TryGetIndexOfKey(p_strName.ToLower(), out l_nID))
            {
                return l_nID;
            }

            return 0;
        }

        /// <summary>
        /// Converts an index back onto a name 
        /// </summary>
        /// <param name="p_nID">the index to convert</param>
        /// <returns>the name; empty string if index does not exist.</returns>
        public string ConvertIndexToName(int p_nID)
        {
            // Linear scan; if several names share the id, the first in dictionary order is
            // returned.
            foreach (var l_oEntry in m_collApps)
            {
                if (l_oEntry.Value == p_nID)
                {
                    return l_oEntry.Key;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Fills the index list from file.
        /// </summary>
        /// <returns>True if the file (given by path) exists; otherwise false</returns>
        private bool FillIndexFromFile()
        {
            // Let's look for the index file next to the help file.
            if (this.ReadLines(m_strHelpPath))
            {
                return true;
            }

            // Let's try on the parent directory
            var l_dirInfo = new DirectoryInfo(m_strHelpPath);
            l_dirInfo = l_dirInfo.Parent;

            // Searches the parent folder when the help folder holds no .hh file.
            if (this.ReadLines(l_dirInfo.FullName))
            {
                return true;
            }

            return false;
        }

        private bool ReadLines(string l_strFolder)
        {
            var l_dirInfo = new DirectoryInfo(l_strFolder);

            try
            {
                // Only the first .hh file listed is read.
                FileInfo[] l_arrayFiles = l_dirInfo.GetFiles("*.hh");

                if (l_arrayFiles.Length > 0)
                {
                    // Open the file with the DEFINES
                    FileInfo l_fileInfo = l_arrayFiles[0];
                    string l_strIndexFile = l_fileInfo.FullName;

                    using (var l_strReader = new StreamReader(l_strIndexFile))
                    {
                        string l_strLine;
                        while ((l_strLine = l_strReader.ReadLine()) != null)
                        {
                            // A failing line throws into the catch below; entries added before it
                            // stay in the list and the index file is not recorded.
                            this.AddIndex(l_strLine);
                        }
                    }

                    // The index file is recorded only after every line was read.
                    m_strIndexFile = l_strIndexFile;
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }

        private void AddIndex(string p_strLine)
        {
            if (p_strLine.Length == 0)
            {
                return;
            }

            int l_nPos = 0;
            string l_strWindowName = null;
            int l_nWindowID = 0;
            int l_nFoundID;

            // search for index with "#define" at the beginning (pos == 0 to 1)
            l_nPos = p_strLine.IndexOf("#define", StringComparison.InvariantCulture);

            // "#define" must start at position 0 or 1, so an indented or commented-out define is
            // ignored.
            if (l_nPos < 0 | l_nPos > 1)
            {
                return;
            }

            // Get the value af the key sequence
            p_strLine = p_strLine.Substring(8);

            // Name and id must be separated by exactly one tab; spaces or extra tabs make the line
            // be skipped.
            string[] l_arrayValue = p_strLine.Split('\t');

            if (l_arrayValue.Length != 2)
            {
                return;
            }

            l_strWindowName = l_arrayValue[0];
            // A non-numeric id throws FormatException, which ends reading the file in ReadLines.
            l_nWindowID = Convert.ToInt32(l_arrayValue[1]);

            // Catch double-defined items and ignore them
            l_strWindowName = l_strWindowName.ToLower();
            // A duplicate name takes the value of the later line; an equal value leaves the entry
            // unchanged.
            if (m_collApps.ContainsKey(l_strWindowName))
            {
                if (!this.TryGetIndexOfKey(l_strWindowName, out l_nFoundID))
                {
                    return;
                }

                if (l_nWindowID != l_nFoundID)
                {
                    m_collApps.Remove(l_strWindowName);
                    m_collApps.Add(l_strWindowName, l_nWindowID);
                }
            }
            else
            {
                m_collApps.Add(l_strWindowName, l_nWindowID);
            }
        }

        /// <summary>
        /// Gets the index of the key.
        /// </summary>
        /// <param name="p_strKey">The key item.</param>
        /// <param name="p_lIndex">Index of the l.</param>
        /// <returns>True if item at 'p_lIndex' found, otherwise false</returns>
        private bool TryGetIndexOfKey(string p_strKey, out int p_lIndex)
        {
            if (m_collApps.TryGetValue(p_strKey, out p_lIndex))
            {
                return true;
            }

            foreach (var l_oEntry in m_collApps)
            {
                if (l_oEntry.Key.Contains(p_strKey))
                {
                    // return the defined value
                    p_lIndex = l_oEntry.Value;
                    return true;
                }
            }

            p_lIndex = 0;
            return false;
        }
    }
}
