// Stand-in for WPFLocalizeExtension (not served here): reads texts from the .resx resources of an
// assembly; a window names the default assembly and dictionary with attached properties.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows;

namespace WPFLocalizeExtension.Providers
{
    public static class ResxLocalizationProvider
    {
        public static readonly DependencyProperty DefaultAssemblyProperty =
            DependencyProperty.RegisterAttached("DefaultAssembly", typeof(string), typeof(ResxLocalizationProvider));

        public static readonly DependencyProperty DefaultDictionaryProperty =
            DependencyProperty.RegisterAttached("DefaultDictionary", typeof(string), typeof(ResxLocalizationProvider));

        public static string GetDefaultAssembly(DependencyObject p_oObject) => (string)p_oObject.GetValue(DefaultAssemblyProperty);

        public static void SetDefaultAssembly(DependencyObject p_oObject, string p_strValue) => p_oObject.SetValue(DefaultAssemblyProperty, p_strValue);

        public static string GetDefaultDictionary(DependencyObject p_oObject) => (string)p_oObject.GetValue(DefaultDictionaryProperty);

        public static void SetDefaultDictionary(DependencyObject p_oObject, string p_strValue) => p_oObject.SetValue(DefaultDictionaryProperty, p_strValue);
    }

    /// <summary>
    /// Looks texts up; names no WPF type.
    /// </summary>
    internal static class ResxLookup
    {
        private static readonly Dictionary<string, ResourceManager> msro_oManagers = new Dictionary<string, ResourceManager>();

        /// <summary>
        /// The text of <paramref name="p_strKey"/> in the resources "*.{dictionary}.resources" of the
        /// assembly; the key itself when there is none.
        /// </summary>
        public static string GetString(string p_strAssembly, string p_strDictionary, string p_strKey, CultureInfo p_oCulture)
        {
            ResourceManager oManager;
            lock (msro_oManagers)
            {
                string strId = p_strAssembly + ":" + p_strDictionary;
                if (!msro_oManagers.TryGetValue(strId, out oManager))
                {
                    Assembly oAssembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.GetName().Name == p_strAssembly);
                    try
                    {
                        oAssembly = oAssembly ?? Assembly.Load(p_strAssembly);
                    }
                    catch (Exception)
                    {
                        // no such assembly: no texts
                    }

                    string strResource = oAssembly?.GetManifestResourceNames().FirstOrDefault(x => x.EndsWith("." + p_strDictionary + ".resources", StringComparison.Ordinal));
                    oManager = strResource == null ? null : new ResourceManager(strResource.Substring(0, strResource.Length - ".resources".Length), oAssembly);
                    msro_oManagers[strId] = oManager;
                }
            }

            return oManager?.GetString(p_strKey, p_oCulture) ?? p_strKey;
        }
    }
}
