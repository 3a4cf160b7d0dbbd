namespace MIMENIX.Tools.ExportToDatabase.TrackitDataModel.Properties {
    
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MIMENIX.Tools.ExportToDatabase.TrackitDataModel.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BeamAdjust ähnelt.
        /// </summary>
        public static string Enum_Application_BeamAdjust {
            get {
                return ResourceManager.GetString("Enum_Application_BeamAdjust", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die BEAMDOSE ähnelt.
        /// </summary>
        public static string Enum_Application_Beamdose {
            get {
                return ResourceManager.GetString("Enum_Application_Beamdose", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die EpidSoft ähnelt.
        /// </summary>
        public static string Enum_Application_Epidsoft {
            get {
                return ResourceManager.GetString("Enum_Application_Epidsoft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die ISOCHECKepid ähnelt.
        /// </summary>
        public static string Enum_Application_Isocheckepid {
            get {
                return ResourceManager.GetString("Enum_Application_Isocheckepid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Multicheck ähnelt.
        /// </summary>
        public static string Enum_Application_Multicheck {
            get {
                return ResourceManager.GetString("Enum_Application_Multicheck", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die NOMEX ähnelt.
        /// </summary>
        public static string Enum_Application_Nomex {
            get {
                return ResourceManager.GetString("Enum_Application_Nomex", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die Unknown ähnelt.
        /// </summary>
        public static string Enum_Application_None {
            get {
                return ResourceManager.GetString("Enum_Application_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die PQASoft ähnelt.
        /// </summary>
        public static string Enum_Application_PQASoft {
            get {
                return ResourceManager.GetString("Enum_Application_PQASoft", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die MIMENIXAnalyze ähnelt.
        /// </summary>
        public static string Enum_Application_Ptwanalyze {
            get {
                return ResourceManager.GetString("Enum_Application_Ptwanalyze", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die QCW ähnelt.
        /// </summary>
        public static string Enum_Application_Qcw {
            get {
                return ResourceManager.GetString("Enum_Application_Qcw", resourceCulture);
            }
        }

        public static string Enum_Application_UnisoftIaea398 {
            get {
                return ResourceManager.GetString("Enum_Application_UnisoftIaea398", resourceCulture);
            }
        }

        public static string Enum_Application_UnisoftTG51 {
            get {
                return ResourceManager.GetString("Enum_Application_UnisoftTG51", resourceCulture);
            }
        }

        /// <summary>
        ///   Sucht eine lokalisierte Zeichenfolge, die VeriSoft ähnelt.
        /// </summary>
        public static string Enum_Application_Verisoft {
            get {
                return ResourceManager.GetString("Enum_Application_Verisoft", resourceCulture);
            }
        }
    }
}
