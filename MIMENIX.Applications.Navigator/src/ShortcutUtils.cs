using System;
using System.Diagnostics;

namespace MIMENIX.Applications.Navigator
{
	/// <summary>
	/// Reads a .lnk shortcut through the Windows Script Host shell.
	/// </summary>
	public static class ShortcutUtils
	{
		private static dynamic OpenShortcut(string p_strShortcut)
		{
			dynamic oShell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell"));
			return oShell.CreateShortcut(p_strShortcut);
		}

		public static string ResolveShortcut(string p_strShortcut)
		{
			return (string)OpenShortcut(p_strShortcut).TargetPath;
		}

		/// <summary>
		/// The shortcut's window style: 3 is maximized, 7 minimized, anything else normal.
		/// </summary>
		public static ProcessWindowStyle GetwindowState(string p_strShortcut)
		{
			switch ((int)OpenShortcut(p_strShortcut).WindowStyle)
			{
				case 3:
					return ProcessWindowStyle.Maximized;
				case 7:
					return ProcessWindowStyle.Minimized;
				default:
					return ProcessWindowStyle.Normal;
			}
		}

		public static string GetWorkingdirectory(string p_strShortcut)
		{
			return (string)OpenShortcut(p_strShortcut).WorkingDirectory;
		}
	}
}
