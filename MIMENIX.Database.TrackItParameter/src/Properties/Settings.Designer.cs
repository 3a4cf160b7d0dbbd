namespace MIMENIX.Database.TrackItParameter.Properties {

	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

		public static Settings Default {
			get {
				return defaultInstance;
			}
		}

		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("%PROGRAMDATA%\\MIMENIX\\TrackIt\\TrackItParameters.sqlite")]
		public string Database_Default_TrackItParametersFileName {
			get {
				return ((string)(this["Database_Default_TrackItParametersFileName"]));
			}
		}

		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("%PROGRAMDATA%\\MIMENIX\\TrackIt\\DatabaseSettings.xml")]
		public string Database_Default_SettingsFile {
			get {
				return ((string)(this["Database_Default_SettingsFile"]));
			}
		}
	}
}
