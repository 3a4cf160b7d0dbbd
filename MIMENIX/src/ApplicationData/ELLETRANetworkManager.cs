/*
 * Declares a COM interface over settings storage in work, local and global locations, with file
 * transfers between global and work copies, path lookup and validation, and restart checks.
 * CheckRestartNecessary, GetStateChanges and HandleRestartIfNecessary each take another manager
 * instance as an argument, and Copy returns such an instance.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
namespace MIMENIX.ApplicationData
{
    [Guid("D23F6C5E-3965-4165-8722-43711086A469")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ELLETRANetworkManager
    {
        eMIMENIXSettingsAccessMode AccessMode { get; }

        void HandleTransferFilesGlobalToWork(bool ShowDetails);
        void HandleTransferFilesWorkToGlobal(bool ShowDiffBackup, bool ShowDiffToRemote);
        eMIMENIXSettingsAccessEqualsState ShowNetworkConfiguration();
        void Initialize(string ApplicationPath);
        string GetPath(eMIMENIXSettingsPath AccessMode, eMIMENIXSettingsAccessPathMode AccessPathMode);
        void CheckIfSettingsExist();
        bool CheckRestartNecessary(ELLETRANetworkManager MIMENIXNetworkManager);
        bool GetStateChanges(ELLETRANetworkManager MIMENIXNetworkManager);
        /// <summary>
        /// IsWriteProtected is ref, so it is both passed in and may be set, in addition to the bool
        /// result.
        /// </summary>
        bool IsPathValid(string Path, bool DisplayMessage, ref bool IsWriteProtected);
        void HandleRestartIfNecessary(ELLETRANetworkManager MIMENIXNetworkManager);
        /// <summary>
        /// Create copy of current object
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        ELLETRANetworkManager Copy();
        /// <summary>
        /// Redeclaring ToString gives it a COM vtable slot; any public ToString on the implementing
        /// class, including the one inherited from Object, satisfies it.
        /// </summary>
        string ToString();
    }
}
