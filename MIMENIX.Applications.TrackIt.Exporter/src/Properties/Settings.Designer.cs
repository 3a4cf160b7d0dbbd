namespace MIMENIX.Applications.TrackIt.Exporter.Properties
{
    // Settings of the exporter (missing at the first commit): the stored user name and encrypted
    // token, the most recently used input files and server, and the certificate handling.
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string UserName {
            get {
                return ((string)(this["UserName"]));
            }
            set {
                this["UserName"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public string WebApiToken {
            get {
                return ((string)(this["WebApiToken"]));
            }
            set {
                this["WebApiToken"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection InputFileHistory {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["InputFileHistory"]));
            }
            set {
                this["InputFileHistory"] = value;
            }
        }
        
        [global::System.Configuration.UserScopedSettingAttribute()]
        public global::System.Collections.Specialized.StringCollection ServerUriHistory {
            get {
                return ((global::System.Collections.Specialized.StringCollection)(this["ServerUriHistory"]));
            }
            set {
                this["ServerUriHistory"] = value;
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AcceptSelfSignedCertificates {
            get {
                return ((bool)(this["AcceptSelfSignedCertificates"]));
            }
        }
    }
}
