using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace MIMENIX.Tools.ExportToDatabase.ExportService
{
    /// <summary>
    /// This class ensures that only single instance of application is running
    /// </summary>
    [SuppressMessage(
        "Microsoft.Usage",
        "CA1806:DoNotIgnoreMethodResults",
        MessageId = "System.Threading.Mutex",
        Justification = "Mutex is never released see code below.")]
    [ExcludeFromCodeCoverage]
    public static class SingleInstanceHelper
    {
        /// <summary>
        /// The mutex that marks the running instance.
        /// </summary>
        private static Mutex ms_oMutex;

        /// <summary>
        /// Activates the given application if already running.
        /// </summary>
        /// <param name="p_strAppName">The name of the application.</param>
        /// <returns> false if another instance is not already running.</returns>
        public static bool ActivateExistingInstance(string p_strAppName)
        {
            // Every call runs the mutex check, which reassigns the static mutex field each time.
            if (!IsApplicationAlreadyRunning())
            {
                return false;
            }

            Process oProcess = Process.GetCurrentProcess();
            // Matching is by process name only, so another program with the same name counts as
            // the running instance.
            foreach (Process oProc in Process.GetProcessesByName(p_strAppName))
            {
                // The current process is listed as well and has to be skipped.
                if (oProcess.Id != oProc.Id)
                {
                    // A process without a main window yields a zero handle, and the native calls
                    // below then get that zero handle.
                    IntPtr iHWnd = oProc.MainWindowHandle;
                    // A minimized window is restored first, because bringing it to the foreground
                    // alone leaves it minimized.
                    if (UnsafeNativeMethods.IsIconic(iHWnd))
                    {
                        UnsafeNativeMethods.ShowWindowAsync(
                            iHWnd,
                            UnsafeNativeMethods.SW_RESTORE);
                    }

                    UnsafeNativeMethods.SetForegroundWindow(iHWnd);
                    // Only the first other process found is activated.
                    return true;
                }
            }

            // Reached when the mutex is held but no process with the given name other than this
            // one is found.
            return false;
        }

        /// <summary>Determines whether a process is running.</summary>
        /// <param name="p_strName">Name of the program without .exe.</param>
        /// <returns><c>true</c> if process is running; otherwise, <c>false</c>.</returns>
        public static bool IsProcessRunning(string p_strName)
        {
            // Contains is a substring test, so a short name also matches longer process names that
            // include it.
            return !string.IsNullOrWhiteSpace(p_strName) &&
                Process.GetProcesses().Any(p => p.ProcessName.Contains(p_strName));
        }

        /// <summary>Determines whether the current application is already running.</summary>
        /// <param name="p_strLocation">File name and path of the application.</param>
        /// <returns><c>true</c> if the current application is already running; otherwise, <c>false</c>.</returns>
        private static bool IsApplicationAlreadyRunning(string p_strLocation = null)
        {
            string strLocation = p_strLocation;
            if (string.IsNullOrWhiteSpace(p_strLocation))
            {
                // With no location given, the path of this assembly is used, so the mutex name
                // follows its file name.
                strLocation = Assembly.GetExecutingAssembly().Location;
            }

            if (!string.IsNullOrWhiteSpace(strLocation))
            {
                // Only the file name is used, so copies of the same file in different folders
                // share one mutex.
                string strApplicationName =
                    new FileInfo(strLocation).Name;
                bool bCreatedIfNotExist;
                // The Global prefix makes the mutex visible across all sessions on the machine,
                // not only the current one.
                try
                {
                    ms_oMutex = new Mutex(
                        true,
                        "Global\\" + strApplicationName,
                        out bCreatedIfNotExist);
                }
                catch (UnauthorizedAccessException)
                {
                    // The mutex was created by another user (access denied), so another instance holds it.
                    return true;
                }
                // The new mutex is released at once but stays open through the static field, so
                // the name exists while this process runs and later starts see it as taken.
                if (bCreatedIfNotExist)
                {
                    ms_oMutex.ReleaseMutex();
                }

                // Not having created the mutex means another process already holds the name.
                return !bCreatedIfNotExist;
            }

            return false;
        }

        /// <summary>
        /// Native method definition.
        /// </summary>
        private static class UnsafeNativeMethods
        {
            #region Fields

            /// <summary>
            /// Activates and displays the window. If the window is minimized,
            /// maximized, or arranged, the system restores it to its
            /// original size and position.
            /// An application should specify this flag when
            /// restoring a minimized window.
            /// </summary>
            public const int SW_RESTORE = 9;

            #endregion

            #region Methods

            /// <summary>
            /// Brings the thread that created the specified window into the foreground and activates the window.
            /// Keyboard input is directed to the window, and various visual cues are changed for the user.
            /// The system assigns a slightly higher priority to the thread that created the foreground window
            /// than it does to other threads.
            /// </summary>
            /// <param name="p_oHWnd">
            /// A handle to the window that should be activated and
            /// brought to the foreground.
            /// </param>
            /// <returns>
            /// If the window was brought to the foreground, the return value is nonzero.
            /// </returns>
            [DllImportAttribute("user32.dll", EntryPoint = "SetForegroundWindow")]
            public static extern bool SetForegroundWindow(IntPtr p_oHWnd);

            /// <summary>
            /// Shows the window asynchronous.
            /// If the calling thread and the thread that owns the window are attached to different input queues,
            /// the system posts the request to the thread that owns the window.
            /// This prevents the calling thread from blocking its execution while other threads process the request.
            /// </summary>
            /// <param name="p_oHWnd">
            /// A handle to the window. The window can be in any thread of the current process.
            /// </param>
            /// <param name="p_iCmdShow">Command to show.</param>
            /// <returns>
            /// If the function succeeds, the return value is nonzero.
            /// </returns>
            [DllImportAttribute("user32.dll", EntryPoint = "ShowWindowAsync")]
            public static extern bool ShowWindowAsync(IntPtr p_oHWnd, int p_iCmdShow);

            /// <summary>
            /// Determines whether a window is minimized (iconic).
            /// </summary>
            /// <param name="p_oHWnd">
            /// A handle to the window to be tested.
            /// </param>
            /// <returns>
            /// If the window is minimized, the return value is true.
            /// </returns>
            [DllImportAttribute("user32.dll", EntryPoint = "IsIconic")]
            public static extern bool IsIconic(IntPtr p_oHWnd);

            #endregion
        }
    }
}
