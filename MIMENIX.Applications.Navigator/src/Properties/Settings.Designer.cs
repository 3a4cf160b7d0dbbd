namespace MIMENIX.Applications.Navigator.Properties {

    /// <summary>
    /// The user's window layout and an optional folder holding Navigator.xml.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string locationNavigatorXML {
            get {
                return ((string)(this["locationNavigatorXML"]));
            }
            set {
                this["locationNavigatorXML"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool expandApplication {
            get {
                return ((bool)(this["expandApplication"]));
            }
            set {
                this["expandApplication"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool expandToolBox {
            get {
                return ((bool)(this["expandToolBox"]));
            }
            set {
                this["expandToolBox"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int skipApplicationElements {
            get {
                return ((int)(this["skipApplicationElements"]));
            }
            set {
                this["skipApplicationElements"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int skipToolBoxElements {
            get {
                return ((int)(this["skipToolBoxElements"]));
            }
            set {
                this["skipToolBoxElements"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public double mainLeft {
            get {
                return ((double)(this["mainLeft"]));
            }
            set {
                this["mainLeft"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("100")]
        public double mainTop {
            get {
                return ((double)(this["mainTop"]));
            }
            set {
                this["mainTop"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int windowState {
            get {
                return ((int)(this["windowState"]));
            }
            set {
                this["windowState"] = value;
            }
        }
    }
}
