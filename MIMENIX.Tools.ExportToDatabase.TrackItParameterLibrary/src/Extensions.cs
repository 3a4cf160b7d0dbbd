/*
 * Gets a localized string through WPFLocalizeExtension, looking the key up in the Resources
 * dictionary of the assembly that called this method.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using WPFLocalizeExtension.Extensions;

// ReSharper disable ArrangeThisQualifier

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary
{
    public static class Extensions
    {
        public static string GetLocalizedValue(this string p_strResourceKey)
        {
            // For example, key "Ok" called from assembly "App" becomes "App:Resources:Ok".
            return LocExtension.GetLocalizedValue<string>(Assembly.GetCallingAssembly().GetName().Name + ":Resources:" + p_strResourceKey);
        }
    }
}
