namespace MIMENIX.Applications.Navigator.Properties {
    using System;

    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }

        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("MIMENIX.Applications.Navigator.Properties.Resources", typeof(Resources).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Navigator.
        /// </summary>
        internal static string ApplicationFolder {
            get {
                return ResourceManager.GetString("ApplicationFolder", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The licence for this product is not valid. Please register the product..
        /// </summary>
        internal static string LicenseForProductInvalid {
            get {
                return ResourceManager.GetString("LicenseForProductInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Licence invalid.
        /// </summary>
        internal static string LicenseInvalid {
            get {
                return ResourceManager.GetString("LicenseInvalid", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to The trial period of this product has expired. Please register the product..
        /// </summary>
        internal static string TrialExpired {
            get {
                return ResourceManager.GetString("TrialExpired", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to This is a trial version. It can be used for another {0} day{1}..
        /// </summary>
        internal static string TrialPeriod {
            get {
                return ResourceManager.GetString("TrialPeriod", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Trial version.
        /// </summary>
        internal static string TrialVersion {
            get {
                return ResourceManager.GetString("TrialVersion", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to MIMENIX.
        /// </summary>
        internal static string VendorFolder {
            get {
                return ResourceManager.GetString("VendorFolder", resourceCulture);
            }
        }
    }
}
