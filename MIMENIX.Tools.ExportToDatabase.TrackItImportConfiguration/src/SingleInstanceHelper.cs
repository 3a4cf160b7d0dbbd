using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace MIMENIX.Tools.ExportToDatabase.TrackItImportConfiguration
    {
    /// <summary>
    /// Helper class for controlling a single instance
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static class SingleInstanceHelper
        {
        #region Private Class ---------------------------------------------------------

        private static class UnsafeNativeMethods
            {
            [DllImport( "user32.dll" )]
            public static extern bool SetForegroundWindow( IntPtr hWnd );

            [DllImport( "user32.dll" )]
            public static extern bool ShowWindowAsync( IntPtr hWnd, int nCmdShow );

            [DllImport( "user32.dll" )]
            public static extern bool IsIconic( IntPtr hWnd );

            public const int SW_RESTORE = 9;
            }

        #endregion

        #region Members ------------------------------------------------------

        /// <summary>
        /// Mutex
        /// </summary>
        private static Mutex ms_oMutex;

        #endregion Members

        #region Functions ----------------------------------------------------

        /// <summary>
        ///  Restores and activates another instance whose "Name" matches the name specified.
        ///  Autoassume exe name matches Name if p_strAppName is null or empty
        /// </summary>
        /// <param name="p_strAppName">The name to compare the name to</param>
        /// <returns>'True' if successful, 'False' otherwise</returns>
        public static bool ActivateExistingInstance( string p_strAppName )
            {
            // The mutex probe runs for the executing assembly regardless of p_strAppName; the name
            // is used only to find the other process's window.
            if ( !IsApplicationAlreadyRunning( null ) )
                {
                return false;
                }

            Process oCurrentProcess = Process.GetCurrentProcess();
            string strProcessName = string.IsNullOrEmpty( p_strAppName ) ? oCurrentProcess.ProcessName : p_strAppName;
            // Matches by process name, so instances started from other folders are found here even
            // though the mutex check keys only on the file name.
            Process[] oProcesses = Process.GetProcessesByName( strProcessName );

            foreach ( Process oProcess in oProcesses )
                {
                // Skips this process so only the other instance is activated.
                if ( oCurrentProcess.Id == oProcess.Id )
                    {
                    continue;
                    }

                IntPtr hWnd = oProcess.MainWindowHandle;
                // A minimized window must be restored first, otherwise SetForegroundWindow brings
                // up an icon.
                if ( UnsafeNativeMethods.IsIconic( hWnd ) )
                    {
                    UnsafeNativeMethods.ShowWindowAsync( hWnd, UnsafeNativeMethods.SW_RESTORE );
                    }
                UnsafeNativeMethods.SetForegroundWindow( hWnd );

                // Only the first matching other process is activated.
                return true;
                }
            return false;
            }

        /// <summary>
        /// Checks If process runs
        /// </summary>
        /// <param name="p_strName">Name of the process.</param>
        /// <returns>True if process found</returns>
        public static bool IsProcessRunning( string p_strName )
            {
            // Substring match: any process whose name contains p_strName counts, so short names
            // can match unrelated processes.
            return !string.IsNullOrWhiteSpace( p_strName ) &&
                Process.GetProcesses().Any( p => p.ProcessName.Contains( p_strName ) );
            }

        /// <summary>
        /// Check if an instance of the specified Application is already running
        /// Will not detect same application running from a different location.
        /// Special care is needed if application is running across multiple users or seats, 
        /// these may be impacted by using a COM application as a mutex
        /// </summary>
        /// <param name="p_strLocation">The location of the Exe to check</param>
        /// <returns>'True' if the specified Application is already running, 'False' otherwise</returns>
        private static bool IsApplicationAlreadyRunning( string p_strLocation = null )
            {
            string strLocation = p_strLocation;
            if ( string.IsNullOrWhiteSpace( p_strLocation ) )
                {
                strLocation = Assembly.GetExecutingAssembly().Location;
                }

            if ( !string.IsNullOrWhiteSpace( strLocation ) )
                {
                System.IO.FileInfo oFileInfo = new System.IO.FileInfo( strLocation );
                string strAppName = oFileInfo.Name;

                // Check if mutex was already created
                bool bCreatedNew;
                // Owning the mutex at creation tells whether another process already holds the
                // same global name; "Global\" makes it visible across sessions.
                try
                    {
                    ms_oMutex = new Mutex( true, @"Global\" + strAppName, out bCreatedNew );
                    }
                catch ( UnauthorizedAccessException )
                    {
                    // The mutex was created by another user (access denied), so another instance holds it.
                    return true;
                    }

                if ( bCreatedNew )
                    {
                    // Released at once: the mutex is only a probe, but the static field keeps the
                    // handle open so later instances still see it.
                    ms_oMutex.ReleaseMutex();
                    }
                // True when the name already existed, meaning another instance holds it.
                return !bCreatedNew;
                }
            return false;
            }

        #endregion Functions
        }
    }
