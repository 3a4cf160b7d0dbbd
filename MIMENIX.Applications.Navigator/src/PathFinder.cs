using System;
using System.IO;
using System.Reflection;
using MIMENIX.Applications.Navigator.Properties;

namespace MIMENIX.Applications.Navigator
{
	/// <summary>
	/// Utility class that provides paths to commonly used
	/// file locations
	/// </summary>
	public static class PathFinder
	{
		/// <summary>
		/// Program-data folder, from the vendor and application resource names under the common
		/// application data folder.
		/// </summary>
		public static string CommonAppDataPath { get; private set; }
		public static string InstallationPath { get; private set; }

		static PathFinder()
		{
			// Set once in the static constructor; only the test setters change it later.
			CommonAppDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
				Resources.VendorFolder, Resources.ApplicationFolder);

			Assembly oEntryAssembly = Assembly.GetEntryAssembly();
			if (oEntryAssembly != null)
			{
				InstallationPath = Path.GetDirectoryName(oEntryAssembly.Location);
			}
			else
			{
				// No entry assembly, as when hosted by some test runners: the path is empty and
				// later Path.Combine results are relative to the working directory.
				InstallationPath = string.Empty;
			}
		}

		// only for unit testing
		internal static void SetCommonAppDataPath(string p_strPath)
		{
			CommonAppDataPath = p_strPath;
		}

		// only for unit testing
		internal static void SetInstallationPath(string p_strPath)
		{
			InstallationPath = p_strPath;
		}
	}
}
