/*
 * Reads and writes settings objects as XML with DataContractSerializer and expands environment
 * variables in settings paths. Read and write failures are logged through Logger and then rethrown
 * unchanged, so callers still get the original exception.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace MIMENIX.Database.TrackItParameter {
	public static class SettingsSerializer {
		/// <summary>
		/// Opens the file for reading only, so a read-only settings file can be loaded.
		/// </summary>
		public static T Deserialize<T>(FileInfo p_oFile) where T : class {
			if (p_oFile == null) {
				throw new ArgumentNullException(string.Format(Properties.Resources.LOGERROR_InvalidSettingsPath, ""));
			}

			try {
				using (var oDataStream = new FileStream(p_oFile.FullName, FileMode.Open, FileAccess.Read)) {
					using (var reader = XmlReader.Create(oDataStream)) {
						var deserializer = new DataContractSerializer(typeof(T));
						return (T)deserializer.ReadObject(reader);
					}
				}
			} catch (Exception oException) {
				Logger.Instance.Exception(oException);
				throw;
			}
		}

		public static void Serialize<T>(T p_oSettings, FileInfo p_oFile) where T : class {
			if (p_oSettings == null || p_oFile == null) {
				throw new ArgumentNullException(string.Format(Properties.Resources.LOGERROR_InvalidSettingsPath, ""));
			}

			string strSettingsPath = p_oFile.DirectoryName;
			// DirectoryName is null for a path with no parent directory, such as a drive root, and
			// such a path cannot hold the file.
			if(string.IsNullOrWhiteSpace(strSettingsPath)){
				throw new ArgumentException(string.Format(Properties.Resources.LOGERROR_InvalidSettingsPath, p_oFile.FullName));
			}
			var oSettingsFolder = new DirectoryInfo(strSettingsPath);
			// Creates the folder along with any missing parent folders, so a first save to a new
			// location succeeds.
			if (!oSettingsFolder.Exists) {
				oSettingsFolder.Create();
			}

			try {

				// FileMode.Create truncates an existing file, so the old settings are replaced
				// completely.
				using (var oDataStream = new FileStream(p_oFile.FullName, FileMode.Create, FileAccess.ReadWrite)) {
					using (var writer = XmlWriter.Create(oDataStream, new XmlWriterSettings { Indent = true, IndentChars = "\t" })) {
						var serializer = new DataContractSerializer(typeof(T));
						serializer.WriteObject(writer, p_oSettings);
					}
				}
			} catch (Exception oException) {
				Logger.Instance.Exception(oException);
				throw;
			}
		}

		public static string ExpandEnvironmentVariables(string p_strPath) {
			// Windows versions below 6.0 may not define %PROGRAMDATA%, so the code replaces it
			// with the common application data folder before the general expansion.
			if (Environment.OSVersion.Version < new Version(6, 0)) {
				p_strPath = p_strPath.Replace("%PROGRAMDATA%", Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
			}

			return Environment.ExpandEnvironmentVariables(p_strPath);
		}
	}
}
