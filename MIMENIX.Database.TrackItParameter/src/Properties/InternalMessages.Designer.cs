namespace MIMENIX.Database.TrackItParameter.Properties {
	using System.Reflection;

	#pragma warning disable 1591

	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
	public class InternalMessages {
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		[global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
		internal InternalMessages() { }

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					var cVAsm = typeof(InternalMessages).GetTypeInfo().Assembly;
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MIMENIX.Database.TrackItParameter.Properties.InternalMessages", cVAsm);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

		public static string LOGERROR_ContextFactory_InvalidContextType {
			get {
				return ResourceManager.GetString("LOGERROR_ContextFactory_InvalidContextType", resourceCulture);
			}
		}

		public static string LOGERROR_DatabaseInterfaceFactory_Fail {
			get {
				return ResourceManager.GetString("LOGERROR_DatabaseInterfaceFactory_Fail", resourceCulture);
			}
		}

		public static string LOGERROR_TrackItParameterContext_IdNotFound {
			get {
				return ResourceManager.GetString("LOGERROR_TrackItParameterContext_IdNotFound", resourceCulture);
			}
		}

		public static string LOGERROR_TrackItParameterContext_MeasurementParameterWithNameExists {
			get {
				return ResourceManager.GetString("LOGERROR_TrackItParameterContext_MeasurementParameterWithNameExists", resourceCulture);
			}
		}

		public static string LOGINFO_ContextFactory_ConnectionType_Default {
			get {
				return ResourceManager.GetString("LOGINFO_ContextFactory_ConnectionType_Default", resourceCulture);
			}
		}

		public static string LOGINFO_ContextFactory_ConnectionType_Fail {
			get {
				return ResourceManager.GetString("LOGINFO_ContextFactory_ConnectionType_Fail", resourceCulture);
			}
		}

		public static string LOGINFO_ContextFactory_ConnectionType_Http {
			get {
				return ResourceManager.GetString("LOGINFO_ContextFactory_ConnectionType_Http", resourceCulture);
			}
		}

		public static string LOGINFO_ContextFactory_ConnectionType_Local {
			get {
				return ResourceManager.GetString("LOGINFO_ContextFactory_ConnectionType_Local", resourceCulture);
			}
		}

		public static string LOGINFO_DatabaseSelection_MissingSettingsFile {
			get {
				return ResourceManager.GetString("LOGINFO_DatabaseSelection_MissingSettingsFile", resourceCulture);
			}
		}
	}
}
