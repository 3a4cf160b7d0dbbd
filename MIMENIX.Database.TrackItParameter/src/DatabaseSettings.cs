/*
 * Holds the configured TrackIt parameters database in a singleton that loads lazily and is read
 * from and written to an XML settings file. The first access to Instance loads SettingsFile, or
 * the default settings file when SettingsFile is unset, so SettingsFile has to be set before that
 * first access.
 */
using System;
using System.IO;
using System.Runtime.Serialization;

namespace MIMENIX.Database.TrackItParameter {
	[DataContract(Namespace = "http://www.mimenix.example")]
	public class DatabaseSettings {
		private static readonly Lazy<DatabaseSettings> msro_oLazyInstance = new Lazy<DatabaseSettings>(Load);

		private object m_oLock = new object();


		private DatabaseSettings() {
			TrackItParametersDatabase = SettingsSerializer.ExpandEnvironmentVariables(Properties.Settings.Default.Database_Default_TrackItParametersFileName);
		}

		public static string SettingsFile { get; set; }

		public static DatabaseSettings Instance => msro_oLazyInstance.Value;


		[DataMember]
		public string TrackItParametersDatabase { get; set; }

		public void Save() {
			var oSettingsFile = new FileInfo(SettingsFile ?? SettingsSerializer.ExpandEnvironmentVariables(Properties.Settings.Default.Database_Default_SettingsFile));

			lock (m_oLock) {
				SettingsSerializer.Serialize(this, oSettingsFile);
			}
		}

		public void Reset() {
			lock (m_oLock) {
				var oSettings = Load();
				Instance.TrackItParametersDatabase = oSettings.TrackItParametersDatabase;
			}
		}


		private static DatabaseSettings Load() {
			var oSettingsFile = new FileInfo(SettingsFile ?? SettingsSerializer.ExpandEnvironmentVariables(Properties.Settings.Default.Database_Default_SettingsFile));

			// A missing or empty file gives the defaults from the application settings instead of
			// a deserialization error.
			if (!oSettingsFile.Exists || oSettingsFile.Length == 0) {
				Logger.Instance.Info(Properties.InternalMessages.LOGINFO_DatabaseSelection_MissingSettingsFile);
				return new DatabaseSettings();
			} else {
				return SettingsSerializer.Deserialize<DatabaseSettings>(oSettingsFile);
			}
		}

		/// <summary>
		/// DataContractSerializer runs neither constructors nor field initializers, so without this
		/// callback the lock object would be null and Save or Reset would throw.
		/// </summary>
		[OnDeserialized]
		void OnDeserializedCallback(StreamingContext p_oContext){
			m_oLock = new object();
		}
	}
}
