/*
 * Keeps the settings access of one application in memory and moves it to and from the bundle
 * section of its configuration. The constructor loads it, SerializeSettingsAccess writes it back,
 * and IsEqual, Equals and CheckRestartNecessary compare states. Current and next root paths are
 * kept in two-slot arrays: slot 0 is Local and slot 1 is shared by every other mode. The path
 * getters build the bundle and Settings folders from those roots on each call. IsPathValid,
 * IsTheOnlyAccess and DisplayRestartMessage check the file system and the running processes, or
 * ask the user.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using MIMENIX.ApplicationData.Properties;

namespace MIMENIX.ApplicationData
{
    /// <summary>
    /// Settings access of an application: the access mode of this and of the next session and the
    /// local and global root path (both global modes share one). It is stored in the bundle
    /// configuration under "SettingsAccess". The global modes add the bundle name to their root;
    /// the local root is the bundle data path.
    /// </summary>
    internal class MIMENIXSettingsAccessConfig
    {
        /// <summary>
        /// Prefix of every key this class reads or writes, giving keys such as
        /// "SettingsAccess/Mode" or "SettingsAccess/Next/Global".
        /// </summary>
        private const string c_strKey = "SettingsAccess/";
        /// <summary>
        /// Key name per slot; positions 0 and 1 match the slots that Index returns.
        /// </summary>
        private static readonly string[] c_arrNames = { "Local", "Global" };
        private string m_strApplicationPath;
        private eMIMENIXSettingsAccessMode m_eSettingsAccessMode;
        private eMIMENIXSettingsAccessMode m_eNextSettingsAccessMode;
        /// <summary>
        /// Root paths held without the bundle add-on, slot 0 for Local and slot 1 for all other
        /// modes; the arrays are readonly, so Copy fills them in place instead of replacing them.
        /// </summary>
        private readonly string[] m_arrRootPaths = new string[2];
        private readonly string[] m_arrNextRootPaths = new string[2];

        public MIMENIXSettingsAccessConfig(string p_strApplicationPath)
        {
            m_strApplicationPath = p_strApplicationPath;
            ELLETRAConfiguration oConfig = OpenConfiguration(eTransactionMode.CommitImmediately);
            // Defaults for missing keys: the mode is Local, and the next mode equals the current
            // mode.
            m_eSettingsAccessMode = (eMIMENIXSettingsAccessMode)oConfig.GetInt32(c_strKey + "Mode", (int)eMIMENIXSettingsAccessMode.Local);
            m_eNextSettingsAccessMode = (eMIMENIXSettingsAccessMode)oConfig.GetInt32(c_strKey + "NextMode", (int)m_eSettingsAccessMode);
            for (int i = 0; i < m_arrRootPaths.Length; i++)
            {
                // Only the Local slot (i == 0) has a computed default, the bundle data path; the
                // Global root defaults to empty, and each next root defaults to its current root.
                string strDefault = i == 0 ? new MIMENIXApplicationData().GetBundleDataPath(p_strApplicationPath) : string.Empty;
                m_arrRootPaths[i] = oConfig.GetString(c_strKey + "Current/" + c_arrNames[i], strDefault);
                m_arrNextRootPaths[i] = oConfig.GetString(c_strKey + "Next/" + c_arrNames[i], m_arrRootPaths[i]);
            }
        }

        /// <summary>
        /// The field initializers have already allocated both arrays before this body runs, which
        /// Copy needs because CopyTo writes into existing arrays.
        /// </summary>
        public MIMENIXSettingsAccessConfig(MIMENIXSettingsAccessConfig p_oSettingsAccess)
        {
            Copy(p_oSettingsAccess);
        }

        public eMIMENIXSettingsAccessMode SettingsAccessMode
        {
            get { return m_eSettingsAccessMode; }
            set { m_eSettingsAccessMode = value; }
        }

        public eMIMENIXSettingsAccessMode NextSettingsAccessMode
        {
            get { return m_eNextSettingsAccessMode; }
            set { m_eNextSettingsAccessMode = value; }
        }

        /// <summary>
        /// The directory structure description: &lt;bundle data&gt;\Administration\NetworkAccessDefinition.xml.
        /// </summary>
        public string NetworkAccessDefintionFile
        {
            get
            {
                return new MIMENIXApplicationData().GetBundleDataPath(m_strApplicationPath) + Path.DirectorySeparatorChar + "Administration" +
                       Path.DirectorySeparatorChar + "NetworkAccessDefinition.xml";
            }
        }

        /// <summary>
        /// "\&lt;bundle&gt;", or empty for an application without bundle.
        /// </summary>
        public string BundleSettingsPathAddOn()
        {
            string strBundle = new MIMENIXApplicationData().GetBundleName(m_strApplicationPath);
            return string.IsNullOrEmpty(strBundle) ? string.Empty : Path.DirectorySeparatorChar + strBundle;
        }

        public string GetSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode p_ePathMode, eMIMENIXSettingsAccessMode p_eMode)
        {
            // The root comes from the slot of p_eMode, so every global mode yields the same root
            // and differs only in what BuildPath appends.
            return BuildPath(m_arrRootPaths[Index(p_eMode)], p_ePathMode, p_eMode);
        }

        public string GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode p_ePathMode, eMIMENIXSettingsAccessMode p_eMode)
        {
            return BuildPath(m_arrNextRootPaths[Index(p_eMode)], p_ePathMode, p_eMode);
        }

        public eMIMENIXSettingsAccessError SetSettingsRootPathByAccessMode(eMIMENIXSettingsAccessMode p_eMode, string p_strRootPath)
        {
            // Stores the root with the add-on and trailing separators removed; nothing is checked,
            // and the result is always saError_none.
            m_arrRootPaths[Index(p_eMode)] = RemoveAddOn(p_strRootPath, p_eMode);
            return eMIMENIXSettingsAccessError.saError_none;
        }

        public eMIMENIXSettingsAccessError SetNextSettingsRootPathByAccessMode(eMIMENIXSettingsAccessMode p_eMode, string p_strRootPath)
        {
            m_arrNextRootPaths[Index(p_eMode)] = RemoveAddOn(p_strRootPath, p_eMode);
            return eMIMENIXSettingsAccessError.saError_none;
        }

        /// <summary>
        /// A path is valid when the directory exists; a directory where no file can be written is
        /// write protected.
        /// </summary>
        public bool IsPathValid(string p_strPath, bool p_bDisplayMessage, ref bool p_bIsWriteProtected)
        {
            // Reset first, so an invalid path never reports write protection left over from the
            // caller.
            p_bIsWriteProtected = false;
            bool bValid = !string.IsNullOrEmpty(p_strPath) && Directory.Exists(p_strPath);
            if (bValid)
            {
                // A GUID file name avoids hitting an existing file. If writing or deleting the
                // file fails, the path is marked write protected but still counts as valid.
                string strTestFile = Path.Combine(p_strPath, Guid.NewGuid().ToString("N") + ".tmp");
                try
                {
                    File.WriteAllText(strTestFile, string.Empty);
                    File.Delete(strTestFile);
                }
                catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
                {
                    p_bIsWriteProtected = true;
                }
            }
            else if (p_bDisplayMessage)
            {
                // The message appears only for a missing or empty path, and only when the caller
                // asks for it.
                MessageBox.Show(Resources.PathDoesNotExist + ": " + p_strPath, Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return bValid;
        }

        /// <summary>
        /// True when no other process of the same program runs, so no one else uses the settings.
        /// </summary>
        public bool IsTheOnlyAccess()
        {
            // The count includes this process, so a result of 1 means no other process has the
            // same name.
            return Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length <= 1;
        }

        /// <summary>
        /// None when equal, else the flags of what differs.
        /// </summary>
        public eMIMENIXSettingsAccessEqualsState IsEqual(MIMENIXSettingsAccessConfig p_oOther)
        {
            eMIMENIXSettingsAccessEqualsState eState = eMIMENIXSettingsAccessEqualsState.None;
            if (m_eSettingsAccessMode != p_oOther.m_eSettingsAccessMode) eState |= eMIMENIXSettingsAccessEqualsState.ModeCurrent;
            if (m_eNextSettingsAccessMode != p_oOther.m_eNextSettingsAccessMode) eState |= eMIMENIXSettingsAccessEqualsState.ModeNext;
            // The Local flag covers both the current and the next local root, while the two global
            // roots have separate flags; paths compare case-insensitively, and null counts as
            // empty.
            if (!SamePath(m_arrRootPaths[0], p_oOther.m_arrRootPaths[0]) || !SamePath(m_arrNextRootPaths[0], p_oOther.m_arrNextRootPaths[0]))
                eState |= eMIMENIXSettingsAccessEqualsState.Local;
            if (!SamePath(m_arrRootPaths[1], p_oOther.m_arrRootPaths[1])) eState |= eMIMENIXSettingsAccessEqualsState.Global;
            if (!SamePath(m_arrNextRootPaths[1], p_oOther.m_arrNextRootPaths[1])) eState |= eMIMENIXSettingsAccessEqualsState.NextGlobal;
            return eState;
        }

        public void Copy(MIMENIXSettingsAccessConfig p_oSource)
        {
            m_strApplicationPath = p_oSource.m_strApplicationPath;
            m_eSettingsAccessMode = p_oSource.m_eSettingsAccessMode;
            m_eNextSettingsAccessMode = p_oSource.m_eNextSettingsAccessMode;
            // Copies the elements into this object's own arrays, so later changes to the source's
            // arrays don't reach this copy.
            p_oSource.m_arrRootPaths.CopyTo(m_arrRootPaths, 0);
            p_oSource.m_arrNextRootPaths.CopyTo(m_arrNextRootPaths, 0);
        }

        /// <summary>
        /// Writes modes and root paths into the bundle configuration in one save.
        /// </summary>
        public void SerializeSettingsAccess()
        {
            // DelayCommit collects the Set calls below, so that Commit saves them together.
            ELLETRAConfiguration oConfig = OpenConfiguration(eTransactionMode.DelayCommit);
            oConfig.SetInt32(c_strKey + "Mode", (int)m_eSettingsAccessMode);
            oConfig.SetInt32(c_strKey + "NextMode", (int)m_eNextSettingsAccessMode);
            for (int i = 0; i < m_arrRootPaths.Length; i++)
            {
                // A null root is written as an empty string.
                oConfig.SetString(c_strKey + "Current/" + c_arrNames[i], m_arrRootPaths[i] ?? string.Empty);
                oConfig.SetString(c_strKey + "Next/" + c_arrNames[i], m_arrNextRootPaths[i] ?? string.Empty);
            }
            oConfig.Commit();
        }

        /// <summary>
        /// Asks to restart now; YES restarts the application.
        /// </summary>
        public void DisplayRestartMessage()
        {
            if (MessageBox.Show(Resources.RestartModules, Resources.DialogTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Application.Restart is reached only after Yes; No leaves the application running
                // with the old settings.
                Application.Restart();
            }
        }

        /// <summary>
        /// A restart is necessary when the next session uses another mode or another path.
        /// </summary>
        public static bool CheckRestartNecessary(MIMENIXSettingsAccessConfig p_oReference)
        {
            // Both paths are built for the next mode. Example: with mode Global in both sessions,
            // current root D:\A, next root D:\B and bundle N, D:\A\N differs from D:\B\N, so the
            // result is true. A root changed for the other mode is not looked at.
            eMIMENIXSettingsAccessMode eNext = p_oReference.NextSettingsAccessMode;
            return p_oReference.SettingsAccessMode != eNext ||
                   !SamePath(p_oReference.GetSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, eNext),
                             p_oReference.GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, eNext));
        }

        public override bool Equals(object p_oOther)
        {
            MIMENIXSettingsAccessConfig oOther = p_oOther as MIMENIXSettingsAccessConfig;
            // Equal only when IsEqual finds no flag; a null or foreign object is never equal.
            return oOther != null && IsEqual(oOther) == eMIMENIXSettingsAccessEqualsState.None;
        }

        public override int GetHashCode()
        {
            // The modes are mixed in first; each path is lower-cased before hashing, so paths that
            // Equals treats as the same under its case-insensitive compare hash alike.
            int iHash = ((int)m_eSettingsAccessMode << 4) ^ (int)m_eNextSettingsAccessMode;
            for (int i = 0; i < m_arrRootPaths.Length; i++)
            {
                iHash = iHash * 31 ^ (m_arrRootPaths[i] ?? string.Empty).ToLowerInvariant().GetHashCode();
                iHash = iHash * 31 ^ (m_arrNextRootPaths[i] ?? string.Empty).ToLowerInvariant().GetHashCode();
            }
            return iHash;
        }

        private ELLETRAConfiguration OpenConfiguration(eTransactionMode p_eTransactionMode)
        {
            ELLETRAConfiguration oConfig = new MIMENIXApplicationData();
            // Each read and each save opens a new configuration object on the bundle section of
            // the stored application path.
            oConfig.Initialize(m_strApplicationPath, eConfigurationSection.SECTION_BUNDLE, p_eTransactionMode);
            return oConfig;
        }

        /// <summary>
        /// Root = the root path; Bundle = root with add-on (global modes only), where the settings
        /// folders lie; Settings = its "Settings" folder. An unset root gives an empty path.
        /// </summary>
        private string BuildPath(string p_strRoot, eMIMENIXSettingsAccessPathMode p_ePathMode, eMIMENIXSettingsAccessMode p_eMode)
        {
            // An empty root stays empty in every path mode instead of turning into a bare add-on
            // or "\Settings".
            if (string.IsNullOrEmpty(p_strRoot) || p_ePathMode == eMIMENIXSettingsAccessPathMode.Root)
            {
                return p_strRoot ?? string.Empty;
            }
            // Example: for root D:\Data, a global mode and bundle B, Bundle gives D:\Data\B and
            // Settings gives D:\Data\B\Settings; for Local the add-on is left out.
            string strBundle = p_strRoot + (p_eMode == eMIMENIXSettingsAccessMode.Local ? string.Empty : BundleSettingsPathAddOn());
            return p_ePathMode == eMIMENIXSettingsAccessPathMode.Bundle ? strBundle : strBundle + Path.DirectorySeparatorChar + "Settings";
        }

        /// <summary>
        /// A chosen folder that already ends with the add-on is cut back to its root.
        /// </summary>
        private string RemoveAddOn(string p_strPath, eMIMENIXSettingsAccessMode p_eMode)
        {
            // Example: for D:\Data\B\ with add-on \B, trimming gives D:\Data\B and the
            // case-insensitive cut gives D:\Data; for Local only trailing separators go, and null
            // becomes empty.
            string strPath = (p_strPath ?? string.Empty).TrimEnd(Path.DirectorySeparatorChar, '\\');
            string strAddOn = p_eMode == eMIMENIXSettingsAccessMode.Local ? string.Empty : BundleSettingsPathAddOn();
            if (strAddOn.Length > 0 && strPath.EndsWith(strAddOn, StringComparison.OrdinalIgnoreCase))
            {
                strPath = strPath.Substring(0, strPath.Length - strAddOn.Length);
            }
            return strPath;
        }

        private static int Index(eMIMENIXSettingsAccessMode p_eMode)
        {
            // Local maps to slot 0, and every other mode maps to slot 1.
            return p_eMode == eMIMENIXSettingsAccessMode.Local ? 0 : 1;
        }

        private static bool SamePath(string p_strFirst, string p_strSecond)
        {
            // Ordinal compare ignoring case, with null treated as empty, so null and "" are the
            // same path.
            return string.Equals(p_strFirst ?? string.Empty, p_strSecond ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }
    }
}
