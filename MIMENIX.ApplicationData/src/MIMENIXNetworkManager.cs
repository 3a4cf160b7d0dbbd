/*
 * Moves a bundle of settings files between a network share and the local machine around one
 * application session, and tracks two access modes: the one in effect now and the one for next
 * time. Each mode is local, global read-only or global read-write. At startup
 * HandleTransferFilesGlobalToWork clears leftover TemporarySettings folders, copies the share into
 * them and creates a "_backup" twin. At shutdown HandleTransferFilesWorkToGlobal compares the
 * working copy with that backup and with the share, writes edits back, may seed a newly chosen
 * share, then makes the next mode current and serializes the configuration. Each step reports
 * through a wait box and message boxes, and several failures fall back to
 * SwitchSettingsAccessToLocal. All members share m_oSettingsAccess, which only Initialize or the
 * copy constructor creates, so one of them must run before any member that reads it.
 */
#region

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using MIMENIX.Interfaces;

#endregion

namespace MIMENIX.ApplicationData
{
    /// <summary>
    /// Class to manage the network .
    /// </summary>
    // ReSharper disable once InconsistentNaming
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F9DCD8D0-ABDA-451F-8F40-5E1274796B2A")]
    public class MIMENIXNetworkManager : ELLETRANetworkManager
    {
        /// <summary>
        /// Access to the network configuration.
        /// </summary>
        private MIMENIXSettingsAccessConfig m_oSettingsAccess;

        /// <summary>
        /// Access to the MIMENIX data.
        /// </summary>
        private ELLETRAApplicationData m_oApplicationData;

        /// <summary>
        /// The application path.
        /// </summary>
        private string m_strApplicationPath;

        /// <summary>
        /// Holds the most recently shown dialog comparing the working copy with its backup.
        /// SynchronizeWorkToRemoteCurrentSession reads its UserAction after ShowDialog, and Cancel
        /// there stops the save.
        /// </summary>
        private frmFileDifferences2 m_frmFileDifferences2;
        /// <summary>
        /// Holds the most recently shown dialog listing share changes since the backup. In either
        /// synchronize-to-remote method, a UserAction of Cancel ends that method early with
        /// Success.
        /// </summary>
        private frmDiffBackRemote m_frmFileDifferences;

        #region Constructor/Destructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MIMENIXNetworkManager()
        {
            // Only the application data is created here. m_oSettingsAccess and
            // m_strApplicationPath stay null until Initialize, so any member that reads the
            // configuration throws NullReferenceException if it is called first.
            m_oApplicationData = new MIMENIXApplicationData();
        }

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="p_oNetworkManager">.</param>
        public MIMENIXNetworkManager(ELLETRANetworkManager p_oNetworkManager)
        {
            // The argument is cast to MIMENIXNetworkManager, so any other ELLETRANetworkManager
            // implementation throws InvalidCastException here. The application path string is
            // taken over as is.
            m_strApplicationPath = ((MIMENIXNetworkManager) p_oNetworkManager).m_strApplicationPath;
            // A new MIMENIXSettingsAccessConfig is built from the source's configuration instead
            // of reusing its reference. The copy therefore has its own configuration object, which
            // Equals and HandleRestartIfNecessary can later compare with the source's.
            m_oSettingsAccess = new MIMENIXSettingsAccessConfig(((MIMENIXNetworkManager) p_oNetworkManager).m_oSettingsAccess);
            // Application data is not taken from the source; a fresh MIMENIXApplicationData is
            // created, as in the other constructors.
            m_oApplicationData = new MIMENIXApplicationData();
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Must run before any member that reads m_oSettingsAccess. Calling it again replaces the
        /// configuration and application data objects built earlier.
        /// </summary>
        public void Initialize(string p_strApplicationPath)
        {
            m_strApplicationPath = p_strApplicationPath;
            // The configuration receives the same application path that GetWorkingPath and both
            // transfer methods later hand to the application data object.
            m_oSettingsAccess = new MIMENIXSettingsAccessConfig(p_strApplicationPath);
            m_oApplicationData = new MIMENIXApplicationData();
        }

        /// <summary>
        /// Shows the network configuration dialog.
        /// </summary>
        /// <returns>
        /// The return type is eMIMENIXSettingsState instead bool to handel the failure case:
        /// In this case a restart of the application is ignored therefore the comparison
        /// of the external and the local object must not be done.
        /// </returns>
        public eMIMENIXSettingsAccessEqualsState ShowNetworkConfiguration()
        {
            // Snapshot taken before the dialog opens. It is the baseline against which the edited
            // configuration is compared after the dialog closes.
            MIMENIXSettingsAccessConfig oSettingsAccessCopy = new MIMENIXSettingsAccessConfig(m_oSettingsAccess);

            frmConfigPath oConfigPathForms = new frmConfigPath();

            // While the dialog is open, its copy request runs CopyGlobalToLocal on this manager.
            // That handler copies the share bundle of the next mode into the local bundle.
            oConfigPathForms.CopyGlobalToLocal += CopyGlobalToLocal;

            // The field is passed by reference, so the dialog can replace the configuration object
            // itself, not only change its values. After ShowDialog the field may point to a
            // different instance than the snapshot's source.
            oConfigPathForms.Initialize(m_oApplicationData.GetApplicationDataPath(m_strApplicationPath),
                ref m_oSettingsAccess);

            // ShowDialog blocks until the dialog closes, so the comparison below sees the final
            // edits.
            oConfigPathForms.ShowDialog();

            // Returns whatever IsEqual reports. HandleRestartIfNecessary tests this same kind of
            // value against eMIMENIXSettingsAccessEqualsState.None before copying and saving.
            return oSettingsAccessCopy.IsEqual(m_oSettingsAccess);
        }

        /// <summary>
        /// Retrieves a string from the network access object.
        /// </summary>
        /// <param name="p_eAccessMode">.</param>
        /// <param name="p_eAccessPathMode">.</param>
        /// <returns></returns>
        public string GetPath(eMIMENIXSettingsPath p_eAccessMode, eMIMENIXSettingsAccessPathMode p_eAccessPathMode)
        {
            // Work is resolved by the current access mode. Local and Global ask the configuration
            // for the given path kind in a fixed mode. Global always maps to GlobalReadWrite, so a
            // GlobalReadOnly path is never returned here, and an unlisted enum value yields an
            // empty string.
            switch (p_eAccessMode)
            {
                case eMIMENIXSettingsPath.Work:
                    return GetWorkingPath();

                case eMIMENIXSettingsPath.Local:
                    return m_oSettingsAccess.GetSettingsPathByAccessMode(p_eAccessPathMode, eMIMENIXSettingsAccessMode.Local);

                case eMIMENIXSettingsPath.Global:
                    return m_oSettingsAccess.GetSettingsPathByAccessMode(p_eAccessPathMode, eMIMENIXSettingsAccessMode.GlobalReadWrite);

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Checks whether the settings exist using the global or the local path.
        /// </summary>
        public void CheckIfSettingsExist()
        {
            // Only the bundle path of the mode currently in effect is checked, so in Local mode
            // this tests the local folder despite the variable name.
            string strGlobalPath = m_oSettingsAccess.GetSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle,
                                                                                 m_oSettingsAccess.SettingsAccessMode);

            bool bWriteProtected = false;
            
            // The check is asked not to display a message. bWriteProtected is filled as a second
            // result and is evaluated on its own, independent of bResult.
            bool bResult = m_oSettingsAccess.IsPathValid(strGlobalPath, false, ref bWriteProtected);

            // The message resource is chosen by the mode before switching: a global mode gets the
            // global text and Local gets the local text. In both cases the formatted path is the
            // one just tested.
            if (bResult == false)
            {
                if (m_oSettingsAccess.SettingsAccessMode != eMIMENIXSettingsAccessMode.Local)
                {
                    SwitchSettingsAccessToLocal(string.Format(Properties.Resources.GlobalPathNotAvailable,
                        strGlobalPath));
                }
                else
                {
                    SwitchSettingsAccessToLocal(string.Format(Properties.Resources.LocalPathNotAvailable,
                        strGlobalPath));
                }
            }

            // This check runs even if the block above already switched. That switch sets the mode
            // to Local, so an invalid path that is also flagged write-protected shows two
            // warnings, the second with the local write-protected text. A valid but
            // write-protected path shows only this warning.
            if (bWriteProtected)
            {
                if (m_oSettingsAccess.SettingsAccessMode != eMIMENIXSettingsAccessMode.Local)
                {
                    SwitchSettingsAccessToLocal(string.Format(Properties.Resources.GlobalPathWriteProtected,
                        strGlobalPath));
                }
                else
                {
                    SwitchSettingsAccessToLocal(string.Format(Properties.Resources.LocalPathWriteProtected,
                        strGlobalPath));
                }
            }
        }

        /// <summary>
        /// Copies the settings access configuration.
        /// </summary>
        /// <returns>A copy of this object.</returns>
        public ELLETRANetworkManager Copy()
        {
            // Builds the result through the copy constructor, so the copy has its own settings
            // configuration object and a fresh application data object.
            return new MIMENIXNetworkManager(this);
        }

        /// <summary>
        /// Compares the given network manager object with this instance.
        /// </summary>
        /// <param name="p_oNetworkManager">The network manager to compare.</param>
        /// <returns>Shows whether the external network manager is equal to the local instance.</returns>
        public bool GetStateChanges(ELLETRANetworkManager p_oNetworkManager)
        {
            // True means both managers have the same runtime type and their settings
            // configurations compare equal. A true result therefore signals no changes, despite
            // the method name.
            return Equals(p_oNetworkManager);
        }

        /// <summary>
        /// Evaluates whether the given path exists.
        /// </summary>
        /// <param name="p_strPath"></param>
        /// <param name="p_bDisplayMessage"></param>
        /// <param name="p_bIsWriteProtected"></param>
        /// <returns></returns>
        public bool IsPathValid(string p_strPath, bool p_bDisplayMessage, ref bool p_bIsWriteProtected)
        {
            // Passes all three arguments to the configuration unchanged, including the ref flag,
            // so the write-protection result it sets reaches the caller.
            return m_oSettingsAccess.IsPathValid(p_strPath, p_bDisplayMessage, ref p_bIsWriteProtected);
        }

        /// <summary>
        /// Evaluates whether a restart is desired and performs it if conformed by the user.
        /// Additionally the network manager of this instance will be updated with the given
        /// network manager instance parameter value.
        /// </summary>
        /// <param name="p_oMIMENIXNetworkManager">The network manager instance to retrieve the reference restart value to.</param>
        public void HandleRestartIfNecessary(ELLETRANetworkManager p_oMIMENIXNetworkManager)
        {
            // The restart check and the save below are independent. The save runs whenever the
            // configurations differ, whether or not a restart message was shown.
            if (CheckRestartNecessary(p_oMIMENIXNetworkManager))
            {
                m_oSettingsAccess.DisplayRestartMessage();
            }

            //have to copy due to the lokal serialize method of the network manager obj.
            if (m_oSettingsAccess.IsEqual(((MIMENIXNetworkManager)p_oMIMENIXNetworkManager).m_oSettingsAccess) !=
                eMIMENIXSettingsAccessEqualsState.None)
            {
                // The given manager's configuration is copied into this instance's existing
                // object, so the field keeps its reference, and the result is then serialized.
                m_oSettingsAccess.Copy(((MIMENIXNetworkManager)p_oMIMENIXNetworkManager).m_oSettingsAccess);
                m_oSettingsAccess.SerializeSettingsAccess();
            }
        }

        /// <summary>
        /// Evaluates whether a restart is necessary.
        /// </summary>
        /// <param name="p_oNetworkManager"></param>
        public bool CheckRestartNecessary(ELLETRANetworkManager p_oNetworkManager)
        {
            // The argument must be a MIMENIXNetworkManager. Any other ELLETRANetworkManager
            // implementation throws an InvalidCastException at this cast.
            MIMENIXSettingsAccessConfig oMIMENIXReferenceConfig = ((MIMENIXNetworkManager) p_oNetworkManager).m_oSettingsAccess;
            // The decision comes from the static
            // MIMENIXSettingsAccessConfig.CheckRestartNecessary, which receives only the given
            // manager's configuration; this instance's configuration is not passed.
            return MIMENIXSettingsAccessConfig.CheckRestartNecessary(oMIMENIXReferenceConfig);
        }

        /// <summary>
        /// Compares the settings access of the given network manager with this instance.
        /// </summary>
        /// <param name="p_oMIMENIXNetworkManager">The object to compare.</param>
        /// <returns>True if both settings accesses are equal.</returns>
        [ComVisible(false)]
        public override bool Equals(object p_oMIMENIXNetworkManager)
        {
            // GetType is compared exactly, so an instance of a derived class never equals a
            // MIMENIXNetworkManager even with identical settings. A null argument returns false
            // instead of throwing.
            if (p_oMIMENIXNetworkManager == null || p_oMIMENIXNetworkManager.GetType() != GetType())
            {
                return false;
            }

            // Equality depends only on the settings configuration. The application path, the
            // application data and the dialog fields are ignored.
            if (m_oSettingsAccess.Equals(((MIMENIXNetworkManager)p_oMIMENIXNetworkManager).m_oSettingsAccess))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the hash code of the settings access.
        /// </summary>
        [ComVisible(false)]
        public override int GetHashCode()
        {
            // Hashes the same field that Equals compares, so equal managers get equal hash codes.
            // Throws NullReferenceException if neither Initialize nor the copy constructor has set
            // m_oSettingsAccess.
            return m_oSettingsAccess.GetHashCode();
        }

        /// <summary>
        /// Exposes the mode currently in effect, not NextSettingsAccessMode. It changes when
        /// SwitchSettingsAccessToLocal runs or when HandleTransferFilesWorkToGlobal adopts the next
        /// mode.
        /// </summary>
        public eMIMENIXSettingsAccessMode AccessMode => m_oSettingsAccess.SettingsAccessMode;

        /// <summary>
        /// Handles the file transfering from global path to working path.
        /// </summary>
        /// <param name="p_bShowDetails">Show the status window.</param>
        /// <remarks>This function should be called at the application start.</remarks>
        public void HandleTransferFilesGlobalToWork(bool p_bShowDetails)
        {
            // When IsTheOnlyAccess returns false, the method ends before touching any folder, so
            // the mode and the TemporarySettings folders stay as they are. An exception from this
            // call is not caught here.
            if (m_oSettingsAccess.IsTheOnlyAccess() == false)
            {
                return;
            }

            //Build backup directory to check if an update interrupted before.
            string strWorkingPath = m_oApplicationData.GetBundleDataPath(m_strApplicationPath) + System.IO.Path.DirectorySeparatorChar + "TemporarySettings";
            XmlDocument oDOMGlobalAccessConfig = new XmlDocument();
            oDOMGlobalAccessConfig.Load(m_oSettingsAccess.NetworkAccessDefintionFile);

            // Both paths use the first Folder/Name node of the access definition file. Example: a
            // bundle data path of C:\Data and a folder name Settings give
            // C:\Data\TemporarySettings\Settings and C:\Data\TemporarySettings_backup\Settings. A
            // missing node throws NullReferenceException here, outside the try block.
            string strWorkingPath2 = strWorkingPath + System.IO.Path.DirectorySeparatorChar +
                                               oDOMGlobalAccessConfig.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure/Folder/Name").FirstChild.Value;

            string strBackupDirectory = strWorkingPath + "_backup" + System.IO.Path.DirectorySeparatorChar + oDOMGlobalAccessConfig.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure/Folder/Name").FirstChild.Value;

            //The temporary settings folder can be deleted here.
            try
            {
                // Leftovers from an earlier session are removed before the fresh copy is made.
                // This happens in every mode, including Local, because the Local test only comes
                // afterwards.
                if (System.IO.Directory.Exists(strWorkingPath2))
                {
                    DirectoryExtended.RobustDelete(strWorkingPath2, true);
                }
                if (System.IO.Directory.Exists(strBackupDirectory))
                {
                    DirectoryExtended.RobustDelete(strBackupDirectory, true);
                }
            }
            catch (Exception err)
            {
                // A failed delete warns twice: first this error box, then the switch-to-local
                // warning with no extra text. The Local test below then ends the method.
                StringBuilder strMessage = new StringBuilder();
                strMessage.Append(Properties.Resources.CleanUpDirectory);
                strMessage.Append("\n");
                strMessage.Append(Properties.Resources.CloseApplication);
                strMessage.Append("\n\n");
                strMessage.Append(err.Message);
                MessageBox.Show(strMessage.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                SwitchSettingsAccessToLocal(String.Empty);
            }
            // Only continue in remote state.
            if(m_oSettingsAccess.SettingsAccessMode == eMIMENIXSettingsAccessMode.Local)
            {
                return;
            }

            // The TemporarySettings root, not the folder below it, is passed as the copy target
            // for the share's folder structure.
            eSynchronizeResult eResult = SynchronizeRemoteToWork(strWorkingPath, p_bShowDetails);

            // SynchronizeRemoteToWork returns only Success or DirectoryAccessError, and only the
            // error changes anything. In that case the session falls back to Local and the partly
            // filled working and backup folders are deleted again.
            switch (eResult)
            {
                case eSynchronizeResult.DirectoryAccessError:
                    SwitchSettingsAccessToLocal(string.Empty);
                    //We not have to copy to the local path because the local path already contains the missing files (backup)
                    if (System.IO.Directory.Exists(strWorkingPath2))
                    {
                        DirectoryExtended.RobustDelete(strWorkingPath2, true);
                    }
                    if (System.IO.Directory.Exists(strBackupDirectory))
                    {
                        DirectoryExtended.RobustDelete(strBackupDirectory, true);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles the file transfering from working path to global path.
        /// </summary>
        /// <param name="p_bShowDiffBackup">Specifies whether the differences in the backup shall be shown.</param>
        /// <param name="p_bShowDiffToRemote">Specifies whether the differences to remote shall be shown.</param>
        /// <remarks>This function should be called at the application end.</remarks>
        public void HandleTransferFilesWorkToGlobal(bool p_bShowDiffBackup, bool p_bShowDiffToRemote)
        {
            #region Declarations

            string strWorkingPath;

            #endregion

            // Unlike the startup method, an exception from IsTheOnlyAccess is caught here. The
            // session switches to Local with the exception text and the method continues, so the
            // remaining steps still run and the Local configuration is serialized at the end.
            try
            {
            if(m_oSettingsAccess.IsTheOnlyAccess() == false)
            {
                return;
            }
            }
            catch (Exception e)
            {
                SwitchSettingsAccessToLocal(e.Message);
            }

            // Same TemporarySettings root that startup filled from the share and next to which it
            // created the _backup twin.
            strWorkingPath = m_oApplicationData.GetBundleDataPath(m_strApplicationPath) + System.IO.Path.DirectorySeparatorChar + "TemporarySettings";

            // The current-session sync returns Success without doing any work unless the current
            // mode is GlobalReadWrite. Its result only gates the next-session sync below and is
            // otherwise dropped.
            eSynchronizeResult eResult = SynchronizeWorkToRemoteCurrentSession(strWorkingPath, p_bShowDiffBackup,
                p_bShowDiffToRemote);

            // Seeding a next share is considered only when the next mode is GlobalReadWrite. After
            // SwitchSettingsAccessToLocal both modes are Local, so this block is skipped.
            if (m_oSettingsAccess.NextSettingsAccessMode == eMIMENIXSettingsAccessMode.GlobalReadWrite)
            {
                // Evaluate if the remote paths are different.
                string strCurrentRemotePath = m_oSettingsAccess.GetSettingsPathByAccessMode(
                    eMIMENIXSettingsAccessPathMode.Bundle, eMIMENIXSettingsAccessMode.GlobalReadWrite).ToLower();
                // Both paths are lowercased, which makes the comparison case-insensitive. Example:
                // X:\Share\Bundle now and x:\share\bundle next count as the same share, so unless
                // the session switches from Local, no next-session sync runs.
                string strNextRemotePath = m_oSettingsAccess.GetNextSettingsPathByAccessMode(
                    eMIMENIXSettingsAccessPathMode.Bundle, eMIMENIXSettingsAccessMode.GlobalReadWrite).ToLower();

                // True when the session ran Local and a global mode is chosen for next time. The
                // share is then prepared even if its path is unchanged.
                bool bSwitchRemoteFromLocal = m_oSettingsAccess.SettingsAccessMode == eMIMENIXSettingsAccessMode.Local &&
                                              m_oSettingsAccess.NextSettingsAccessMode != eMIMENIXSettingsAccessMode.Local;
                
                if ((strCurrentRemotePath.ToLower() != strNextRemotePath.ToLower()) || (bSwitchRemoteFromLocal))
                {
                    // The next share is prepared only after the current sync reported Success.
                    // That result also covers the cases where that sync returned early without
                    // work, such as a non-read-write current mode or a Cancel in one of its
                    // dialogs. The next-session result itself is not checked.
                    if (eResult == eSynchronizeResult.Success)
                    {
                        // Synchronize to global location.
                        SynchronizeWorkToRemoteNextSession(strWorkingPath, p_bShowDiffBackup, p_bShowDiffToRemote);
                    }
                }
            }

            // The next mode becomes current only now, after both syncs, because
            // SynchronizeWorkToRemoteNextSession still reads the current mode when it decides
            // whether to show its share-change dialog.
            m_oSettingsAccess.SettingsAccessMode = m_oSettingsAccess.NextSettingsAccessMode;

            // For a global mode, the next root path of that mode is stored as its current root. In
            // Local mode the roots are left as they are.
            if (m_oSettingsAccess.SettingsAccessMode != eMIMENIXSettingsAccessMode.Local)
            {
                m_oSettingsAccess.SetSettingsRootPathByAccessMode(m_oSettingsAccess.SettingsAccessMode,
                    m_oSettingsAccess.GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Root,
                        m_oSettingsAccess.SettingsAccessMode));
            }

            // The mode and root changes stay in memory until this call writes them out. Every run
            // that passes the IsTheOnlyAccess test reaches it, unless an exception escapes.
            m_oSettingsAccess.SerializeSettingsAccess();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Copy from global path to local path.
        /// </summary>
        /// <param name="sender">The object that called the eventhandler.</param>
        /// <param name="e">The event arguments.</param>
        private void CopyGlobalToLocal(object sender, EventArgs e)
        {
            // The dialog raises a plain EventHandler. Arguments of any other type are ignored, and
            // then no copy happens.
            MIMENIXCopySettingsEventArg eventArgs = e as MIMENIXCopySettingsEventArg;
            if (eventArgs != null)
            {
                CopyGlobalToLocal(eventArgs);
            }
        }

        /// <summary>
        /// Switches the settings access mode to 'Local'.
        /// </summary>
        /// <param name="pi_sErrMessage">Error message to show (if any).</param>
        private void SwitchSettingsAccessToLocal(string pi_sErrMessage)
        {
            // An empty string shows only the generic switch text; any other message is appended on
            // a new line. A null argument throws at the Length test before anything is shown.
            string strErrMsg = Properties.Resources.AppSwitchToLocalMode;

            if (pi_sErrMessage.Length > 0)
            {
                strErrMsg += "\n";
                strErrMsg += pi_sErrMessage;
            }

            MessageBox.Show(strErrMsg, Properties.Resources.DialogTitle, MessageBoxButtons.OK,
                MessageBoxIcon.Warning);                   
            // Both the current and the next mode become Local. The Local tests in the transfer
            // methods then end their work, and when HandleTransferFilesWorkToGlobal later adopts
            // the next mode it stays Local.
            m_oSettingsAccess.SettingsAccessMode = eMIMENIXSettingsAccessMode.Local;
            m_oSettingsAccess.NextSettingsAccessMode = eMIMENIXSettingsAccessMode.Local;

            // The current global read-write root is stored as the next root for that mode, so the
            // share path is kept in the configuration while the session works locally.
            m_oSettingsAccess.SetNextSettingsRootPathByAccessMode(
                eMIMENIXSettingsAccessMode.GlobalReadWrite,
                m_oSettingsAccess.GetSettingsPathByAccessMode(
                    eMIMENIXSettingsAccessPathMode.Root,
                    eMIMENIXSettingsAccessMode.GlobalReadWrite));

                // Written out at once rather than at shutdown, so the fallback is saved even if
                // HandleTransferFilesWorkToGlobal never runs.
                m_oSettingsAccess.SerializeSettingsAccess();
        }

        /// <summary>
        /// Retrieve the path from the network access object.
        /// </summary>
        private string GetWorkingPath()
        {
            string sPath = String.Empty;
            // In Local mode the working files are the local bundle itself. In either global mode
            // they are the TemporarySettings copy that startup filled from the share. Any other
            // mode value leaves the empty string.
            switch (m_oSettingsAccess.SettingsAccessMode)
            {
                case eMIMENIXSettingsAccessMode.Local:
                    sPath = m_oSettingsAccess.GetSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, eMIMENIXSettingsAccessMode.Local);
                    break;
                case eMIMENIXSettingsAccessMode.GlobalReadOnly:
                case eMIMENIXSettingsAccessMode.GlobalReadWrite:
                    sPath = m_oApplicationData.GetBundleDataPath(m_strApplicationPath) + System.IO.Path.DirectorySeparatorChar + "TemporarySettings";
                    break;
            }
            return sPath;
        }

        /// <summary>
        /// Synchronizes the remote settings to the working path.
        /// </summary>
        private eSynchronizeResult SynchronizeRemoteToWork(string p_strGlobalPath, bool p_bShowDetails)
        {
            #region Declarations

            // Here p_strGlobalPath receives the TemporarySettings working root from
            // HandleTransferFilesGlobalToWork, so it is the copy target, not the share.
            frmWaitBox oFormWaitBox = new frmWaitBox();
            XmlDocument oDOMsettingsInfo;
            string strGlobalPath2, strLocalPath;
            XmlDocument oDOMGlobalAccessConfig = new XmlDocument();

            // The definition file is loaded twice. oDOMGlobalAccessConfig goes to the version,
            // copy, update and backup helpers, while oDOMsettingsInfo only serves the version
            // lookup.
            oDOMGlobalAccessConfig.Load(m_oSettingsAccess.NetworkAccessDefintionFile);

            #endregion

            oDOMsettingsInfo = new XmlDocument();
            oDOMsettingsInfo.Load(m_oSettingsAccess.NetworkAccessDefintionFile);

            // Network version.
            // ReSharper disable once InconsistentNaming
            Version oMIMENIXVersionNetwork;
            // The access definition file must contain MIMENIX/Version with parseable text.
            // Otherwise a NullReferenceException or FormatException is thrown here, outside any
            // try block.
            XmlNode oDOMVPTWVersionNode = oDOMsettingsInfo.SelectSingleNode("MIMENIX/Version");
            oMIMENIXVersionNetwork = new Version(oDOMVPTWVersionNode.FirstChild.Value);

            // The share is always read through its GlobalReadWrite bundle path, even when the
            // current mode is GlobalReadOnly. The local bundle path is handed to
            // UpdateDirectoriesByDOM together with the working root.
            strGlobalPath2 = m_oSettingsAccess.GetSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, eMIMENIXSettingsAccessMode.GlobalReadWrite);
            strLocalPath = m_oSettingsAccess.GetSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, eMIMENIXSettingsAccessMode.Local);

            oFormWaitBox.Show();

            // Are there any file versions too high?
            bool bResult = false;

            // Every failure from here on closes the wait box, shows a message and returns
            // DirectoryAccessError, which makes the caller switch to Local and delete the working
            // folders.
            try
            {
                oFormWaitBox.SetStateLabel(Properties.Resources.CheckingFileVersions);
				MIMENIXNetworkExchange.AnyFileVersionsTooHigh(strGlobalPath2, oDOMGlobalAccessConfig.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure"), ref bResult);
                oFormWaitBox.SetStateLabel(Properties.Resources.CheckingFileVersionsFinished);
            }
            catch (Exception e)
            {
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.GlobalPathError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(Properties.Resources.CheckingFileVersionsError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(e.Message);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return eSynchronizeResult.DirectoryAccessError;
            }

            // When AnyFileVersionsTooHigh sets bResult, nothing is copied. The wait box is hidden,
            // and the DirectoryAccessError result leads the caller to work locally.
            if (bResult)
            {
                oFormWaitBox.Visible = false;
                var oMessage = new StringBuilder();
                oMessage.Append(Properties.Resources.NewerFileVersionsAvailable);
                oMessage.Append("\n");
                oMessage.Append(Properties.Resources.UpgradeSoftwareWorkOnLocal);
                MessageBox.Show(oMessage.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return eSynchronizeResult.DirectoryAccessError;
            }

            try
            {
                oFormWaitBox.SetStateLabel(Properties.Resources.CopyingFilesLabel);
                // Copies the share bundle into the working root, guided by the
                // SettingsDirectoryStructure node of the definition file.
                MIMENIXNetworkExchange.CopyDirectory(strGlobalPath2, p_strGlobalPath, oDOMGlobalAccessConfig.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure"));
                oFormWaitBox.SetStateLabel(Properties.Resources.CopyingFilesFinishedLabel);
            }
            catch (Exception e)
            {
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.CopyRemoteLocalError);
                oStringBuilder.Append("\n\n");
                oStringBuilder.Append(e.Message);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return eSynchronizeResult.DirectoryAccessError;
            }

            // Write update.xml from network drive to working path.
            try
            {
                // When Settings.upd exists on the share, its highest Update version is compared
                // with the share's MIMENIX/Version. Working files are updated only when the share
                // version is newer. For example, with entries 1.2 and 1.10 (sorted as versions,
                // not as text, so 1.10 ranks above 1.2) and a network version of 1.11, the update
                // runs.
                if (System.IO.File.Exists(strGlobalPath2 + System.IO.Path.DirectorySeparatorChar + "Settings\\Settings.upd"))
                {
                    XmlDocument oDOM = new XmlDocument();
                    oDOM.XmlResolver = null;
                    oDOM.Load(strGlobalPath2 + System.IO.Path.DirectorySeparatorChar + "Settings\\Settings.upd");
                    // Each Update entry must parse as a Version. An empty list makes the index
                    // below -1 and throws ArgumentOutOfRangeException, which the catch turns into
                    // DirectoryAccessError.
                    XmlNodeList updates = oDOM.SelectNodes("MIMENIX/Content/Update");
                    List<Version> myvlist = new List<Version>();
                    foreach (XmlNode xnl in updates)
                    {
                        myvlist.Add(new Version(xnl.FirstChild.Value));
                    }
                    myvlist.Sort();
                    Version ptwversionnet = myvlist[myvlist.Count - 1];
                    // The comparison is strictly greater, so a network version equal to the
                    // highest listed update skips the update and the version write.
                    if (oMIMENIXVersionNetwork > ptwversionnet)
                    {
                        oFormWaitBox.SetStateLabel(Properties.Resources.UpdatingWorkingFilesLabel);
                        MIMENIXNetworkExchange.UpdateDirectoriesByDOM(strLocalPath, p_strGlobalPath, oDOMGlobalAccessConfig);
                        oFormWaitBox.SetStateLabel(Properties.Resources.UpdatingWorkingFilesFinished);
                        oFormWaitBox.SetStateLabel(Properties.Resources.WriteUpdateXMLtoWorkingPathLabel);
                        MIMENIXNetworkExchange.WriteUpdateXMLToWorkingPath(p_strGlobalPath + System.IO.Path.DirectorySeparatorChar + "Settings", oMIMENIXVersionNetwork);
                        oFormWaitBox.SetStateLabel(Properties.Resources.WriteUpdateXMLtoWorkingPathFinished);
                    }
                }
                else
                {
                    // Without a Settings.upd on the share, the update runs only if the definition
                    // file contains a ForceUpdate element at any depth. Otherwise the working copy
                    // stays exactly as copied.
                    XmlNodeList ForceUpdatelist = oDOMGlobalAccessConfig.SelectNodes("//ForceUpdate");
                    if (ForceUpdatelist.Count > 0)
                    {
                        oFormWaitBox.SetStateLabel(Properties.Resources.UpdatingWorkingFilesLabel);
                        MIMENIXNetworkExchange.UpdateDirectoriesByDOM(strLocalPath, p_strGlobalPath, oDOMGlobalAccessConfig);
                        oFormWaitBox.SetStateLabel(Properties.Resources.UpdatingWorkingFilesFinished);
                        oFormWaitBox.SetStateLabel(Properties.Resources.WriteUpdateXMLtoWorkingPathLabel);
                        MIMENIXNetworkExchange.WriteUpdateXMLToWorkingPath(p_strGlobalPath + System.IO.Path.DirectorySeparatorChar + "Settings", oMIMENIXVersionNetwork);
                        oFormWaitBox.SetStateLabel(Properties.Resources.WriteUpdateXMLtoWorkingPathFinished);

                    }
                }
            }
            catch (Exception e)
            {
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.WriteUpdateXMLtoWorkingPathErr);
                oStringBuilder.Append("\n\n");
                oStringBuilder.Append(e.Message);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return eSynchronizeResult.DirectoryAccessError;
            }

            try
            {
                oFormWaitBox.SetStateLabel(Properties.Resources.CreatingBackupLabel);
                // The backup is created only after copying and updating, so it matches the working
                // copy the user starts from. The end-of-session comparison with "_backup" then
                // shows only this session's edits.
                MIMENIXNetworkExchange.CreateBackup(p_strGlobalPath, oDOMGlobalAccessConfig);
                oFormWaitBox.SetStateLabel(Properties.Resources.CreatingBackupFinishedLabel);
            }
            catch (Exception e)
            {
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.CreateBackupError);
                oStringBuilder.Append("\n\n");
                oStringBuilder.Append(e.Message);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return eSynchronizeResult.DirectoryAccessError;
            }
            // Reached only when every step succeeded. Each earlier return closed the wait box
            // itself.
            oFormWaitBox.Close();
            return eSynchronizeResult.Success;
        }

        /// <summary>
        /// Synchronization of working path to remote path for current session (could also be changed from global to local)
        /// </summary>
        /// <param name="p_strGlobalPath">.</param>
        public eSynchronizeResult SynchronizeWorkToRemoteCurrentSession(string p_strGlobalPath, bool p_bShowDiffBackup, bool p_bShowDiffToRemote)
        {
            #region Declarations

            frmWaitBox oFormWaitBox;
            XmlDocument oDOMGlobalAccessConfig, oDOMDirectoryCheck, oDOMGlobalAccessConfig2, oDOMGlobalAccessConfig3, oDOMGlobalAccessConfig4;
            IList<DirectoryDifference> oListDifference, oListSettingsRemoteToBackup, oListSettingsRemote;
            string strGlobalPath, strLocalPath;

            #endregion

            #region ASSERT && INIT

            // Only a read-write global session writes back. In every other mode the method returns
            // Success without touching any folder.
            if(m_oSettingsAccess.SettingsAccessMode != eMIMENIXSettingsAccessMode.GlobalReadWrite)
            {
                return eSynchronizeResult.Success;
            }
            
            oDOMGlobalAccessConfig = new XmlDocument();
            oDOMGlobalAccessConfig.Load(m_oSettingsAccess.NetworkAccessDefintionFile);
            // Four deep clones of the definition document are made because the helpers leave their
            // results in the document they receive. AnyMissingDirectories, AnyDifferences and
            // AnyFileVersionsLower later read those results, and one clone per check keeps them
            // apart.
            oDOMDirectoryCheck = (XmlDocument)oDOMGlobalAccessConfig.CloneNode(true);
            oDOMGlobalAccessConfig2 = (XmlDocument)oDOMGlobalAccessConfig.CloneNode(true);
            oDOMGlobalAccessConfig3 = (XmlDocument)oDOMGlobalAccessConfig.CloneNode(true);
            oDOMGlobalAccessConfig4 = (XmlDocument)oDOMGlobalAccessConfig.CloneNode(true);

            oFormWaitBox = new frmWaitBox();
            oFormWaitBox.Show();

            // strGlobalPath is the share's current bundle. p_strGlobalPath is the
            // TemporarySettings working root, and p_strGlobalPath + "_backup" is the twin created
            // at startup.
            strGlobalPath = m_oSettingsAccess.GetSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, eMIMENIXSettingsAccessMode.GlobalReadWrite);
            strLocalPath = m_oSettingsAccess.GetSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, eMIMENIXSettingsAccessMode.Local);

            #endregion

            try
            {
                oFormWaitBox.SetStateLabel(Properties.Resources.CheckingRemoteDirStructureLabel);
                // For "save settings in global path" (while work local) this routine checks if remote settings directory structure has been available.
                MIMENIXNetworkExchange.CheckDirectoryStructureByDOM(strGlobalPath, oDOMDirectoryCheck);
                oFormWaitBox.SetStateLabel(Properties.Resources.CheckingDirStructuresFinishedLabel);
            }
            catch (Exception e)
            {
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.GlobalPathError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(Properties.Resources.SettingsCanNotBeSaved);
                oStringBuilder.Append("\n\n");
                oStringBuilder.Append(Properties.Resources.CheckDirectoryStructureError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(e.Message);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return eSynchronizeResult.GeneralError;
            }

            // Network version
            // ReSharper disable once InconsistentNaming
            Version oMIMENIXVersionNetwork;

            // Evaluate if version to copy is lower than higher version already existing on remote drive before.
            if (MIMENIXNetworkExchange.AnyMissingDirectories(oDOMDirectoryCheck) == false)
            {
                // All further steps run only when the share has every directory the definition
                // lists. A missing one leads to the else branch, which reports that the settings
                // cannot be saved.
                bool bResultVersionsToHigh = false;
                try
                {
                    oFormWaitBox.SetStateLabel(Properties.Resources.CheckingFileVersions);
                    MIMENIXNetworkExchange.AnyFileVersionsTooHigh(strGlobalPath, oDOMGlobalAccessConfig.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure"), ref bResultVersionsToHigh);
                    oFormWaitBox.SetStateLabel(Properties.Resources.CheckingFileVersionsFinished);
                }
                catch (Exception e)
                {
                    oFormWaitBox.Close();
                    StringBuilder oStringBuilder = new StringBuilder();
                    oStringBuilder.Append(Properties.Resources.GlobalPathError);
                    oStringBuilder.Append("\n");
                    oStringBuilder.Append(Properties.Resources.SettingsCanNotBeSaved);
                    oStringBuilder.Append("\n\n");
                    oStringBuilder.Append(Properties.Resources.CheckingFileVersionsError);
                    oStringBuilder.Append("\n");
                    oStringBuilder.Append(e.Message);
                    MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return eSynchronizeResult.GeneralError;
                }
                // Newer file versions on the share end the save with RestartApp.
                // HandleTransferFilesWorkToGlobal does not treat that result as Success, so no
                // next-session sync follows.
                if (bResultVersionsToHigh)
                {
                    oFormWaitBox.Close();
                    StringBuilder oStringBuilder = new StringBuilder();
                    oStringBuilder.Append(Properties.Resources.NewerFileVersionsAvailable);
                    oStringBuilder.Append("\n");
                    oStringBuilder.Append(Properties.Resources.SettingsCanNotBeSaved);
                    oStringBuilder.Append("\n\n");
                    oStringBuilder.Append(Properties.Resources.WorkOnLocalOrUpgradeSoftware);
                    MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return eSynchronizeResult.RestartApp;
                }

                try
                {
                    oFormWaitBox.SetStateLabel(Properties.Resources.ComparingDirectoriesLabel);
                    // Comparing the working root with _backup yields this session's own edits; the
                    // result is kept in oDOMGlobalAccessConfig2.
                    MIMENIXNetworkExchange.CompareDirectories(p_strGlobalPath, p_strGlobalPath + "_backup", oDOMGlobalAccessConfig2, out oListDifference);
                    oFormWaitBox.SetStateLabel(Properties.Resources.ComparingDirectoriesFinishedLabel);
                }
                catch (Exception e)
                {
                    oFormWaitBox.Close();
                    StringBuilder oStringBuilder = new StringBuilder();
                    oStringBuilder.Append(Properties.Resources.CompareRemoteLocalError);
                    oStringBuilder.Append("\n\n");
                    oStringBuilder.Append(e.Message);
                    MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return eSynchronizeResult.GeneralError;
                }

                // Cancel in this review dialog ends the save with Success, so nothing is written
                // to the share, yet the caller goes on as after a completed sync. Any other action
                // resumes the save.
                if (p_bShowDiffBackup && MIMENIXNetworkExchange.AnyDifferences(oDOMGlobalAccessConfig2))
                {
                    oFormWaitBox.Visible = false;
                    m_frmFileDifferences2 = new frmFileDifferences2(p_strGlobalPath, p_strGlobalPath + "_backup",
                        oDOMGlobalAccessConfig2);
                    m_frmFileDifferences2.SetSourceLabel(Properties.Resources.GlobalDirLabel);
                    m_frmFileDifferences2.SetDestinationLabel(Properties.Resources.BackupDirLabel);
                    m_frmFileDifferences2.SetStateLabel(Properties.Resources.ChangedSomeFilesLabel);
                    m_frmFileDifferences2.ShowDialog();
                    // ReSharper disable once SwitchStatementMissingSomeCases
                    switch (m_frmFileDifferences2.UserAction)
                    {
                        case eUserAction.Cancel:
                            oFormWaitBox.Close();
                            return eSynchronizeResult.Success;
                    }
                    oFormWaitBox.Visible = true;
                }

                try
                {
                    oFormWaitBox.SetStateLabel(Properties.Resources.ComparingDirectoriesLabel);
                    // oDOMGlobalAccessConfig3 receives the working-to-share differences and is
                    // later handed to TransferDirectory. oDOMGlobalAccessConfig4 receives the
                    // backup-to-share differences, which reflect changes made on the share since
                    // startup.
                    MIMENIXNetworkExchange.CompareDirectories(p_strGlobalPath, strGlobalPath, oDOMGlobalAccessConfig3, out oListSettingsRemoteToBackup);
                    MIMENIXNetworkExchange.CompareDirectories(p_strGlobalPath + "_backup", strGlobalPath, oDOMGlobalAccessConfig4, out oListSettingsRemote);
                    oFormWaitBox.SetStateLabel(Properties.Resources.ComparingDirectoriesFinishedLabel);
                }
                catch (Exception e)
                {
                    oFormWaitBox.Close();
                    StringBuilder oStringBuilder = new StringBuilder();
                    oStringBuilder.Append(Properties.Resources.CompareRemoteLocalError);
                    oStringBuilder.Append("\n");
                    oStringBuilder.Append(e.Message);
                    MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return eSynchronizeResult.GeneralError;
                }

                #region Compare

                try
                {
                    // When the working Settings folder holds Settings.upd, both comparison
                    // documents pass through UpdateCompareDOM before they are evaluated or used
                    // for the transfer.
                    if (System.IO.File.Exists(p_strGlobalPath + System.IO.Path.DirectorySeparatorChar + "Settings\\Settings.upd"))
                    {
                        MIMENIXNetworkExchange.UpdateCompareDOM(oDOMGlobalAccessConfig3);
                        MIMENIXNetworkExchange.UpdateCompareDOM(oDOMGlobalAccessConfig4);
                    }
                }
                catch (Exception e)
                {
                    oFormWaitBox.Close();
                    StringBuilder oStringBuilder = new StringBuilder();
                    oStringBuilder.Append(Properties.Resources.CompareRemoteLocalError);
                    oStringBuilder.Append("\n");
                    oStringBuilder.Append(e.Message);
                    MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return eSynchronizeResult.GeneralError;
                }

                // Share changes since startup are shown only when p_bShowDiffToRemote is set. If
                // AnyFileVersionsLower flags them, the dialog is informational only and the save
                // ends with DirectoryAccessError. Otherwise the user may cancel, which returns
                // Success without copying.
                if (p_bShowDiffToRemote && MIMENIXNetworkExchange.AnyDifferences(oDOMGlobalAccessConfig4))
                {
                    if (MIMENIXNetworkExchange.AnyFileVersionsLower(oDOMGlobalAccessConfig4))
                    {
                        oFormWaitBox.Visible = false;
                        m_frmFileDifferences2 = new frmFileDifferences2(p_strGlobalPath + "_backup", strGlobalPath, oDOMGlobalAccessConfig4);
                        m_frmFileDifferences2.SetSourceLabel(Properties.Resources.GlobalDirLabel);
                        m_frmFileDifferences2.SetDestinationLabel(Properties.Resources.RemoteDirLabel);
                        m_frmFileDifferences2.SetStateLabel(Properties.Resources.NewerFileVersionsAvailable + " " + Properties.Resources.WorkOnLocalOrUpgradeSoftware);
                        m_frmFileDifferences2.ShowDialog();
                        oFormWaitBox.Close();
                        return eSynchronizeResult.DirectoryAccessError;

                    }
                    oFormWaitBox.Visible = false;
                    m_frmFileDifferences = new frmDiffBackRemote(strGlobalPath, oDOMGlobalAccessConfig4);
                    m_frmFileDifferences.SetStateLabel(Properties.Resources.GlobalDataHasChanged);
                    m_frmFileDifferences.ShowDialog();
                    switch (m_frmFileDifferences.UserAction)
                    {
                        case eUserAction.Cancel:
                            oFormWaitBox.Close();
                            return eSynchronizeResult.Success;
                    }
                    oFormWaitBox.Visible = true;
                }

                try
                {
                    // The value 570 is handed unchanged to TransferDirectory. At the same position
                    // CopyGlobalToLocal passes -1 and the next-session sync passes 58.
                    int iFileSize = 570;
                    oFormWaitBox.SetStateLabel(Properties.Resources.CopyingFilesLabel);
                    MIMENIXNetworkExchange.TransferDirectory(p_strGlobalPath, strGlobalPath, oDOMGlobalAccessConfig3, iFileSize);
                    oFormWaitBox.SetStateLabel(Properties.Resources.CopyingFilesFinishedLabel);
                }
                catch (Exception e)
                {
                    oFormWaitBox.Close();
                    StringBuilder oStringBuilder = new StringBuilder();
                    oStringBuilder.Append(Properties.Resources.CopyRemoteLocalError);
                    oStringBuilder.Append("\n");
                    oStringBuilder.Append(e.Message);
                    MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return eSynchronizeResult.GeneralError;
                }
                #endregion

                //  write update.xml to network path (after copying)
                try
                {
                    // After copying, the version from the definition file is written into the
                    // share's Settings folder, but only when the working copy has Settings.upd. A
                    // definition without MIMENIX/Version skips this step silently.
                    if (System.IO.File.Exists(p_strGlobalPath + System.IO.Path.DirectorySeparatorChar + "Settings\\Settings.upd"))
                    {
                        XmlNode oDOMVPTWVersionNode = oDOMGlobalAccessConfig.SelectSingleNode("MIMENIX/Version");
                        if (oDOMVPTWVersionNode != null)
                        {
                            oMIMENIXVersionNetwork = new Version(oDOMVPTWVersionNode.FirstChild.Value);
                            oFormWaitBox.SetStateLabel(Properties.Resources.WriteUpdateXMLtoRemotePathLabel);
                            MIMENIXNetworkExchange.WriteUpdateXMLToRemotePath(strGlobalPath + System.IO.Path.DirectorySeparatorChar + "Settings", oMIMENIXVersionNetwork);
                            oFormWaitBox.SetStateLabel(Properties.Resources.WriteUpdateXMLtoRemotePathFinished);
                        }
                    }
                }
                catch (Exception e)
                {
                    oFormWaitBox.Close();
                    StringBuilder oStringBuilder = new StringBuilder();
                    oStringBuilder.Append(Properties.Resources.WriteUpdateXMLtoRemotePathErr);
                    oStringBuilder.Append("\n");
                    oStringBuilder.Append(e.Message);
                    MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return eSynchronizeResult.GeneralError;
                }
            }
            else
            {
                // Missing share directories end the save with GeneralError. Unlike the startup
                // path, this does not switch the session to Local.
                oFormWaitBox.Close();
                MessageBox.Show(Properties.Resources.GlobalPathError + "\n" + Properties.Resources.SettingsCanNotBeSaved, Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return eSynchronizeResult.GeneralError;
            }
            oFormWaitBox.Close();
            return eSynchronizeResult.Success;
        }

        /// <summary>
        /// Synchronization of working path to globally set path for next session
        /// </summary>
        /// <param name="p_strGlobalPath">.</param>
        // ReSharper disable once InconsistentNaming
        public eSynchronizeResult SynchronizeWorkToRemoteNextSession(string p_strGlobalPath, bool p_bShowDiffBackup, bool p_bShowDiffToRemote)
        {
            // Only a next mode of GlobalReadWrite is prepared here. Local and GlobalReadOnly end
            // at once with Success.
            if(m_oSettingsAccess.NextSettingsAccessMode == eMIMENIXSettingsAccessMode.Local)
            {
                return eSynchronizeResult.Success;
            }

            if (m_oSettingsAccess.NextSettingsAccessMode == eMIMENIXSettingsAccessMode.GlobalReadOnly)
            {
                return eSynchronizeResult.Success;
            }

            #region Declarations

            frmWaitBox oFormWaitBox = new frmWaitBox();
            XmlDocument oDOMGlobalAccessConfig, oDOMDirectoryCheck, oDOMGlobalAccessConfig2, oDOMGlobalAccessConfig3, oDOMGlobalAccessConfig4;
            IList<DirectoryDifference> oListDifference, oListSettingsRemoteToBackup, oListSettingsRemote;
            string strGlobalPath, strLocalPath;

            #endregion

            #region ASSERT && INIT

            oDOMGlobalAccessConfig = new XmlDocument();
            oDOMGlobalAccessConfig.Load(m_oSettingsAccess.NetworkAccessDefintionFile);
            oDOMDirectoryCheck = (XmlDocument)oDOMGlobalAccessConfig.CloneNode(true);
            oDOMGlobalAccessConfig2 = (XmlDocument)oDOMGlobalAccessConfig.CloneNode(true);
            oDOMGlobalAccessConfig3 = (XmlDocument)oDOMGlobalAccessConfig.CloneNode(true);
            oDOMGlobalAccessConfig4 = (XmlDocument)oDOMGlobalAccessConfig.CloneNode(true);
            // The target is the bundle of the next-session share, not the current one. The local
            // bundle seeds any working folders that are missing.
            strGlobalPath = m_oSettingsAccess.GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, eMIMENIXSettingsAccessMode.GlobalReadWrite);
            strLocalPath = m_oSettingsAccess.GetSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, eMIMENIXSettingsAccessMode.Local);
            // Setting Visible to true shows the wait box, just as Show would.
            oFormWaitBox.Visible = true;

            #endregion

            try
            {
                oFormWaitBox.SetStateLabel(Properties.Resources.CheckingRemoteDirStructureLabel);
                // For "save settings in global path" (while work local) this routine checks if remote settings directory structure has been available.
                MIMENIXNetworkExchange.CheckDirectoryStructureByDOM(strGlobalPath, oDOMDirectoryCheck);
                oFormWaitBox.SetStateLabel(Properties.Resources.CheckingDirStructuresFinishedLabel);
            }
            catch (Exception e)
            {
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.GlobalPathError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(Properties.Resources.SettingsCanNotBeSaved);
                oStringBuilder.Append("\n\n");
                oStringBuilder.Append(Properties.Resources.CheckDirectoryStructureError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(e.Message);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return eSynchronizeResult.GeneralError;
            }

            // A next share that already has the whole directory structure is left alone, and the
            // method returns Success. Only a share with some directories missing is created and
            // filled below. Example: a freshly chosen empty folder reports missing directories and
            // gets populated, while an existing settings share is not written by this method.
            if (MIMENIXNetworkExchange.AnyMissingDirectories(oDOMDirectoryCheck) == false)
            {
                oFormWaitBox.Close();
                return eSynchronizeResult.Success;
            }

            // Create directory.
            try
            {
                oFormWaitBox.SetStateLabel(Properties.Resources.CreatingRemoteDirLabel);
                // The structure is created from the same document that the directory check just
                // filled.
                MIMENIXNetworkExchange.CreateDirectoryStructure(strGlobalPath, oDOMDirectoryCheck);
                oFormWaitBox.SetStateLabel(Properties.Resources.CreatingRemoteDirFinishedLabel);
            }
            catch (Exception e)
            {
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.GlobalPathError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(Properties.Resources.SettingsCanNotBeSaved);
                oStringBuilder.Append("\n\n");
                oStringBuilder.Append(Properties.Resources.CreatingDirStructureFailed);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(e.Message);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return eSynchronizeResult.DirectoryAccessError;
            }

            try
            {
                oFormWaitBox.SetStateLabel(Properties.Resources.CreateNonExistingWorkPaths);
                // The working and _backup folders can be absent here, for example when the session
                // ran Local and startup skipped the copy. They are then filled from the local
                // bundle, so the comparisons below have both sides.
                CreateNonExistingWorkPaths(strLocalPath, p_strGlobalPath, oDOMGlobalAccessConfig);
                oFormWaitBox.SetStateLabel(Properties.Resources.CreateNonExistingWorkPathsFinished);
            }
            catch (Exception e)
            {
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.GlobalPathError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(Properties.Resources.SettingsCanNotBeSaved);
                oStringBuilder.Append("\n\n");
                oStringBuilder.Append(Properties.Resources.CreateDirectoryError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(e.Message);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return eSynchronizeResult.DirectoryAccessError;
            }

            try
            {
                oFormWaitBox.SetStateLabel(Properties.Resources.ComparingDirectoriesLabel);
                MIMENIXNetworkExchange.CompareDirectories(p_strGlobalPath, p_strGlobalPath + "_backup", oDOMGlobalAccessConfig2, out oListDifference);
                oFormWaitBox.SetStateLabel(Properties.Resources.ComparingDirectoriesFinishedLabel);
            }
            catch (Exception e)
            {
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.GlobalPathError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(Properties.Resources.SettingsCanNotBeSaved);
                oStringBuilder.Append("\n\n");
                oStringBuilder.Append(Properties.Resources.CompareRemoteLocalError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(e.Message);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return eSynchronizeResult.GeneralError;
            }

            // Unlike in the current-session sync, this review dialog has no Cancel branch; the
            // save continues whatever the user chooses.
            if (p_bShowDiffBackup && MIMENIXNetworkExchange.AnyDifferences(oDOMGlobalAccessConfig2))
            {
                oFormWaitBox.Visible = false;
                m_frmFileDifferences2 = new frmFileDifferences2(p_strGlobalPath, p_strGlobalPath + "_backup", oDOMGlobalAccessConfig2);
                m_frmFileDifferences2.SetSourceLabel(Properties.Resources.GlobalDirLabel);
                m_frmFileDifferences2.SetDestinationLabel(Properties.Resources.BackupDirLabel);
                m_frmFileDifferences2.SetStateLabel(Properties.Resources.ChangedSomeFilesLabel);
                m_frmFileDifferences2.ShowDialog();
                oFormWaitBox.Visible = true;
            }

            try
            {
                oFormWaitBox.SetStateLabel(Properties.Resources.ComparingDirectoriesLabel);
                MIMENIXNetworkExchange.CompareDirectories(p_strGlobalPath, strGlobalPath, oDOMGlobalAccessConfig3, out oListSettingsRemoteToBackup);
                MIMENIXNetworkExchange.CompareDirectories(p_strGlobalPath + "_backup", strGlobalPath, oDOMGlobalAccessConfig4, out oListSettingsRemote);
                oFormWaitBox.SetStateLabel(Properties.Resources.ComparingDirectoriesFinishedLabel);
            }
            catch (Exception e)
            {
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.GlobalPathError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(Properties.Resources.SettingsCanNotBeSaved);
                oStringBuilder.Append("\n\n");
                oStringBuilder.Append(Properties.Resources.CompareRemoteLocalError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(e.Message);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return eSynchronizeResult.GeneralError;
            }

            // The share-change dialog appears only if four things hold: p_bShowDiffToRemote is
            // set, the session ran in a non-Local mode, the next share bundle path equals the
            // current one (compared case-insensitively via ToUpper), and the backup differs from
            // that share.
            if (p_bShowDiffToRemote && (m_oSettingsAccess.SettingsAccessMode != eMIMENIXSettingsAccessMode.Local &&
                m_oSettingsAccess.GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, eMIMENIXSettingsAccessMode.GlobalReadWrite).ToUpper() == m_oSettingsAccess.GetSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, eMIMENIXSettingsAccessMode.GlobalReadWrite).ToUpper()) &&
                MIMENIXNetworkExchange.AnyDifferences(oDOMGlobalAccessConfig4))
            {
                oFormWaitBox.Visible = false;
                m_frmFileDifferences = new frmDiffBackRemote(strGlobalPath, oDOMGlobalAccessConfig4);
                m_frmFileDifferences.SetStateLabel(Properties.Resources.GlobalDataHasChanged);
                m_frmFileDifferences.ShowDialog();
                switch (m_frmFileDifferences.UserAction)
                {
                    case eUserAction.Cancel:
                        oFormWaitBox.Close();
                        return eSynchronizeResult.Success;
                }
                oFormWaitBox.Visible = true;
            }

            try
            {
                // Passes 58 to TransferDirectory at the position where the current-session sync
                // passes 570.
                int iFileSize = 58;
                oFormWaitBox.SetStateLabel(Properties.Resources.CopyingFilesLabel);
                MIMENIXNetworkExchange.TransferDirectory(p_strGlobalPath, strGlobalPath, oDOMGlobalAccessConfig3, iFileSize);
                oFormWaitBox.SetStateLabel(Properties.Resources.CopyingFilesFinishedLabel);
            }
            catch (Exception e)
            {
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.GlobalPathError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(Properties.Resources.SettingsCanNotBeSaved);
                oStringBuilder.Append("\n\n");
                oStringBuilder.Append(Properties.Resources.CopyRemoteLocalError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(e.Message);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return eSynchronizeResult.GeneralError;
            }

            //  write update.xml to network path (after copying)
            try
            {
                // The test is the reverse of the one in the current-session method: here the
                // version is written to the new share only when the working Settings folder has no
                // Settings.upd.
                if (System.IO.File.Exists(p_strGlobalPath + System.IO.Path.DirectorySeparatorChar + "Settings\\Settings.upd") == false)
                {
                    XmlNode oDOMVPTWVersionNode = oDOMGlobalAccessConfig.SelectSingleNode("MIMENIX/Version");
                    if (oDOMVPTWVersionNode != null)
                    {
                        // ReSharper disable once InconsistentNaming
                        Version oMIMENIXVersionNetwork = new Version(oDOMVPTWVersionNode.FirstChild.Value);
                        oFormWaitBox.SetStateLabel(Properties.Resources.WriteUpdateXMLtoRemotePathLabel);
                        MIMENIXNetworkExchange.WriteUpdateXMLToRemotePath(strGlobalPath + System.IO.Path.DirectorySeparatorChar + "Settings", oMIMENIXVersionNetwork);
                        oFormWaitBox.SetStateLabel(Properties.Resources.WriteUpdateXMLtoRemotePathFinished);
                    }
                }
            }
            catch (Exception e)
            {
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.WriteUpdateXMLtoRemotePathErr);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(e.Message);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return eSynchronizeResult.GeneralError;
            }
            oFormWaitBox.Close();
            return eSynchronizeResult.Success;
        }

        /// <summary>
        /// Copy operation from global settings to working path 
        /// </summary>
        /// <param name="p_eventArgs">The event arguments specifying sender, source and destination path.</param>
        private void CopyGlobalToLocal(MIMENIXCopySettingsEventArg p_eventArgs)
        {
            XmlDocument oDOMGlobalAccessConfig = new XmlDocument();
            // The definition file and both paths come from the configuration carried by the event.
            // The mode used for the source path, however, is the next mode of this manager's own
            // configuration.
            oDOMGlobalAccessConfig.Load(p_eventArgs.SettingsAccessConfig.NetworkAccessDefintionFile);

            frmWaitBox oFormWaitBox = new frmWaitBox();
            IList<DirectoryDifference> oListDifference = null;

            string strGlobalPath = p_eventArgs.SettingsAccessConfig.GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, m_oSettingsAccess.NextSettingsAccessMode);
            string strLocalPath = p_eventArgs.SettingsAccessConfig.GetSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle, eMIMENIXSettingsAccessMode.Local);

            oFormWaitBox.Show();

            try
            {
                oFormWaitBox.SetStateLabel(Properties.Resources.CheckingRemoteDirStructureLabel);
                // One document serves the structure check, the comparison and the version test, so
                // each later helper sees the results the earlier ones left in it.
                MIMENIXNetworkExchange.CheckDirectoryStructureByDOM(strGlobalPath, oDOMGlobalAccessConfig);
                oFormWaitBox.SetStateLabel(Properties.Resources.CheckingDirStructuresFinishedLabel);
                if (MIMENIXNetworkExchange.AnyMissingDirectories(oDOMGlobalAccessConfig))
                {
                    oFormWaitBox.Close();
                    StringBuilder oStringBuilder = new StringBuilder();
                    oStringBuilder.Append(Properties.Resources.CopyGlobalLocalError);
                    oStringBuilder.Append("\n");
                    oStringBuilder.Append(Properties.Resources.GlobalDirNotValid);
                    MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            catch
            {
                // Any exception from the check, of any type, gives the same invalid-directory
                // message as a missing directory, and the exception text is not shown.
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.CopyGlobalLocalError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(Properties.Resources.GlobalDirNotValid);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            try
            {
                oFormWaitBox.SetStateLabel(Properties.Resources.ComparingDirectoriesLabel);
                MIMENIXNetworkExchange.CompareDirectories(strGlobalPath, strLocalPath, oDOMGlobalAccessConfig, out oListDifference);
                oFormWaitBox.SetStateLabel(Properties.Resources.ComparingDirectoriesFinishedLabel);
            }
            catch (Exception e)
            {
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.CopyGlobalLocalError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(Properties.Resources.CompareGlobalLocalError);
                oStringBuilder.Append("\n\n");
                oStringBuilder.Append(e.Message);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The version test reads the document filled by the comparison. Newer versions stop
            // the handler before TransferDirectory runs, so the local bundle is not touched.
            if (MIMENIXNetworkExchange.CheckDSDForAnyFileVersionsTooHigh(oDOMGlobalAccessConfig))
            {
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.CopyGlobalLocalError);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(Properties.Resources.NewerFileVersionsAvailable);
                oStringBuilder.Append("\n");
                oStringBuilder.Append(Properties.Resources.UpgradeSoftware);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            try
            {
                // Files go from the share into the local bundle, with -1 as the size argument.
                // Because the handler returns nothing, failures are only reported by message.
                int iFileSize = -1;
                oFormWaitBox.SetStateLabel(Properties.Resources.CopyingFilesLabel);
                MIMENIXNetworkExchange.TransferDirectory(strGlobalPath, strLocalPath, oDOMGlobalAccessConfig, iFileSize);
                oFormWaitBox.SetStateLabel(Properties.Resources.CopyingFilesFinishedLabel);
            }
            catch (Exception e)
            {
                oFormWaitBox.Close();
                StringBuilder oStringBuilder = new StringBuilder();
                oStringBuilder.Append(Properties.Resources.CopyGlobalLocalError);
                oStringBuilder.Append("\n\n");
                oStringBuilder.Append(e.Message);
                MessageBox.Show(oStringBuilder.ToString(), Properties.Resources.DialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            oFormWaitBox.Close();
        }

        /// <summary>
        /// Creates missing working path directories.
        /// </summary>
        /// <param name="p_strLocalPath">Local path.</param>
        /// <param name="p_strGlobalPath">Global path.</param>
        /// <param name="p_dom">Settings directory structure file.</param>
        private void CreateNonExistingWorkPaths(string p_strLocalPath, string p_strGlobalPath, XmlDocument p_dom)
        {
            //Working path
            if (System.IO.Directory.Exists(
                    p_strGlobalPath + System.IO.Path.DirectorySeparatorChar + p_dom.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure/Folder/Name").FirstChild.Value)
                == false)
            {
                // Only the top folder named by the first Folder/Name node is tested. If it is
                // absent, the structure is copied from the local bundle; a present but incomplete
                // folder is left as it is.
                MIMENIXNetworkExchange.CopyDirectory(p_strLocalPath, p_strGlobalPath,
                                                      p_dom.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure"));
            }

            //Working Path _backup
            if (System.IO.Directory.Exists(
                    p_strGlobalPath + "_backup" + System.IO.Path.DirectorySeparatorChar + p_dom.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure/Folder/Name").FirstChild.Value)
                == false)
            {
                // The _backup twin is seeded the same way, so the working-to-backup comparison has
                // both folders even when no startup copy was made.
                MIMENIXNetworkExchange.CopyDirectory(p_strLocalPath, p_strGlobalPath + "_backup",
                                                      p_dom.DocumentElement.SelectSingleNode("/MIMENIX/Content/SettingsDirectoryStructure"));
            }

        }
        #endregion

        /// <summary>
        /// Provides a string representation of the class properties.
        /// </summary>
        /// <returns>String, that represents the objects properties.</returns>
        public override string ToString()
        {
            StringBuilder strOut = new StringBuilder();
            // Reads m_oSettingsAccess below, so it throws NullReferenceException on an instance
            // where neither Initialize nor the copy constructor has run.
            strOut.Append("Application Path = " + m_strApplicationPath + "\n\n");

            strOut.Append($"Current Mode = {m_oSettingsAccess.SettingsAccessMode}\n");
            strOut.Append($"Next Mode = {m_oSettingsAccess.NextSettingsAccessMode}\n\n");

            // Bundle paths for all three modes are listed for both the current and the next
            // settings.
            strOut.Append("Current Settings Path (local) = " +
                          m_oSettingsAccess.GetSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle,
                              eMIMENIXSettingsAccessMode.Local) + "\n");
            strOut.Append("Current Settings Path (global ro) = " +
                          m_oSettingsAccess.GetSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle,
                              eMIMENIXSettingsAccessMode.GlobalReadOnly) + "\n");
            strOut.Append("Current Settings Path (global rw) = " +
                          m_oSettingsAccess.GetSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle,
                              eMIMENIXSettingsAccessMode.GlobalReadWrite) + "\n");
            strOut.Append("Next Settings Path (local) = " +
                          m_oSettingsAccess.GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle,
                              eMIMENIXSettingsAccessMode.Local) + "\n");
            strOut.Append("Next Settings Path (global ro) = " +
                          m_oSettingsAccess.GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle,
                              eMIMENIXSettingsAccessMode.GlobalReadOnly) + "\n");
            strOut.Append("Next Settings Path (global rw) = " +
                          m_oSettingsAccess.GetNextSettingsPathByAccessMode(eMIMENIXSettingsAccessPathMode.Bundle,
                              eMIMENIXSettingsAccessMode.GlobalReadWrite) + "\n");

            // Prepends base.ToString(), so the report follows the base text after a blank line.
            return base.ToString() + "\n\n" + strOut.ToString();
        }
    }
}
