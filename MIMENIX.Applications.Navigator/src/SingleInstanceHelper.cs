/*
 * Detects a second launch of the entry executable through a machine-wide named mutex keyed on its
 * file name, then restores and foregrounds the other process's main window. A separate check looks
 * for any process whose name contains given text.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;

namespace MIMENIX.Applications.Navigator
{
	public static class SingleInstanceHelper
	{
		/// <summary>
		/// Held in a static field so the Mutex object, and the named mutex, stays open while the
		/// process lives.
		/// </summary>
		private static Mutex ms_oMutex;

		private static class CWin32API
		{
			public const int SW_RESTORE = 9;

			[DllImport("user32.dll")]
			public static extern bool SetForegroundWindow(IntPtr p_oHWnd);

			[DllImport("user32.dll")]
			public static extern bool ShowWindowAsync(IntPtr p_oHWnd, int p_iCmdShow);

			[DllImport("user32.dll")]
			public static extern bool IsIconic(IntPtr p_oHWnd);
		}

		public static bool ActivateExistingInstance()
		{
			var l_oAssembly = Assembly.GetEntryAssembly();

			if (!IsApplicationAlreadyRunning(l_oAssembly))
			{
				return false;
			}

			var l_oCurrentProcess = Process.GetCurrentProcess();

			// Matches processes by assembly name, excluding this process, and takes the first
			// other match.
			var l_oExistingInstance = Process.GetProcessesByName(l_oAssembly.GetName().Name)
				.FirstOrDefault(p => p.Id != l_oCurrentProcess.Id);

			if (l_oExistingInstance == null)
			{
				return false;
			}

			var l_oExistingWindowHandle = l_oExistingInstance.MainWindowHandle;

			if (l_oExistingWindowHandle == IntPtr.Zero)
			{
				return false;
			}

			if (CWin32API.IsIconic(l_oExistingWindowHandle))
			{
				CWin32API.ShowWindowAsync(l_oExistingWindowHandle, CWin32API.SW_RESTORE);
			}

			CWin32API.SetForegroundWindow(l_oExistingWindowHandle);

			return true;
		}

		private static bool IsApplicationAlreadyRunning(Assembly p_oAssembly)
		{
			if (p_oAssembly == null)
			{
				return false;
			}

			var l_strAssemblyPath = p_oAssembly.Location;

			if (string.IsNullOrEmpty(l_strAssemblyPath))
			{
				return false;
			}

			var l_oFileInfo = new FileInfo(l_strAssemblyPath);

			var l_strAssemblyFileName = l_oFileInfo.Name;

			try
			{
				bool l_bCreated;

				// When the name already exists, l_bCreated is false and a running instance is
				// reported; otherwise the new mutex is released at once.
				ms_oMutex = new Mutex(true, @"Global\" + l_strAssemblyFileName, out l_bCreated);

				if (l_bCreated)
				{
					ms_oMutex.ReleaseMutex();
				}

				return !l_bCreated;
			}
			catch (UnauthorizedAccessException)
			{
				// An existing mutex this account cannot open is treated as no running instance.
				return false;
			}
		}

		public static bool IsProcessRunning(string p_strName)
		{
			// The substring match is case-sensitive, so "Nav" matches "Navigator".
			return !String.IsNullOrWhiteSpace(p_strName) && Process.GetProcesses().Any(p => p.ProcessName.Contains(p_strName));
		}
	}
}
