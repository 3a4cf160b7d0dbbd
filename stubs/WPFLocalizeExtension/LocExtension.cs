// Stand-in for WPFLocalizeExtension (not served here): the markup extension {lex:Loc Key} and the
// lookup "Assembly:Dictionary:Key" in the culture of LocalizeDictionary.
using System;
using System.Windows;
using System.Windows.Markup;
using System.Xaml;
using WPFLocalizeExtension.Engine;
using WPFLocalizeExtension.Providers;

namespace WPFLocalizeExtension.Extensions
{
    [MarkupExtensionReturnType(typeof(object))]
    public class LocExtension : MarkupExtension
    {
        public LocExtension()
        {
        }

        public LocExtension(string p_strKey)
        {
            Key = p_strKey;
        }

        /// <summary>
        /// "Key", "Dictionary:Key" or "Assembly:Dictionary:Key".
        /// </summary>
        [ConstructorArgument("key")]
        public string Key { get; set; }

        /// <summary>
        /// The text of a key "Assembly:Dictionary:Key".
        /// </summary>
        public static T GetLocalizedValue<T>(string p_strKey)
        {
            return (T)(object)Localize(p_strKey, null, null);
        }

        /// <summary>
        /// The text in the current culture. Assembly and dictionary the key does not name come from
        /// the attached properties of ResxLocalizationProvider on the root element (default: the
        /// root element's assembly, "Resources").
        /// </summary>
        public override object ProvideValue(IServiceProvider p_oServiceProvider)
        {
            var oRoot = (p_oServiceProvider.GetService(typeof(IRootObjectProvider)) as IRootObjectProvider)?.RootObject as DependencyObject;
            string strAssembly = oRoot == null ? null : ResxLocalizationProvider.GetDefaultAssembly(oRoot) ?? oRoot.GetType().Assembly.GetName().Name;
            string strDictionary = oRoot == null ? null : ResxLocalizationProvider.GetDefaultDictionary(oRoot);
            return Localize(Key, strAssembly, strDictionary);
        }

        private static string Localize(string p_strKey, string p_strAssembly, string p_strDictionary)
        {
            string[] arrParts = p_strKey.Split(':');
            string strKey = arrParts[arrParts.Length - 1];
            string strDictionary = arrParts.Length > 1 ? arrParts[arrParts.Length - 2] : p_strDictionary ?? "Resources";
            string strAssembly = arrParts.Length > 2 ? arrParts[0] : p_strAssembly;
            return ResxLookup.GetString(strAssembly, strDictionary, strKey, LocalizeDictionary.Instance.Culture);
        }
    }
}
