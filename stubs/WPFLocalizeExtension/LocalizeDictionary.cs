// Stand-in for WPFLocalizeExtension (not served here): the culture the texts are shown in and the
// cultures there are texts for. The class names no WPF type outside the attached property, so
// library code (008's Configuration) can use it where WPF does not run.
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://wpflocalizeextension.codeplex.com", "WPFLocalizeExtension.Engine")]
[assembly: XmlnsDefinition("http://wpflocalizeextension.codeplex.com", "WPFLocalizeExtension.Extensions")]
[assembly: XmlnsDefinition("http://wpflocalizeextension.codeplex.com", "WPFLocalizeExtension.Providers")]
[assembly: XmlnsPrefix("http://wpflocalizeextension.codeplex.com", "lex")]

namespace WPFLocalizeExtension.Engine
{
    public class LocalizeDictionary
    {
        private CultureInfo m_oCulture = CultureInfo.CurrentUICulture;

        public static LocalizeDictionary Instance { get; } = new LocalizeDictionary();

        /// <summary>
        /// When true, setting <see cref="Culture"/> also sets the current thread's culture and UI culture.
        /// </summary>
        public bool SetCurrentThreadCulture { get; set; }

        /// <summary>
        /// Whether <see cref="MergedAvailableCultures"/> lists the invariant culture.
        /// </summary>
        public bool IncludeInvariantCulture { get; set; } = true;

        /// <summary>
        /// The culture the localized texts are read in.
        /// </summary>
        public CultureInfo Culture
        {
            get { return m_oCulture; }
            set
            {
                m_oCulture = value ?? throw new ArgumentNullException(nameof(value));
                if (SetCurrentThreadCulture)
                {
                    Thread.CurrentThread.CurrentCulture = value;
                    Thread.CurrentThread.CurrentUICulture = value;
                }
            }
        }

        /// <summary>
        /// The cultures there are texts for: the invariant culture (if included), the neutral
        /// resources language the program declares, and each culture folder with satellite
        /// assemblies beside the program. A new collection on every read.
        /// </summary>
        public ObservableCollection<CultureInfo> MergedAvailableCultures
        {
            get
            {
                var oCultures = new ObservableCollection<CultureInfo>();
                if (IncludeInvariantCulture)
                {
                    oCultures.Add(CultureInfo.InvariantCulture);
                }

                string strNeutral = Assembly.GetEntryAssembly()?.GetCustomAttribute<NeutralResourcesLanguageAttribute>()?.CultureName;
                if (!string.IsNullOrEmpty(strNeutral))
                {
                    oCultures.Add(CultureInfo.GetCultureInfo(strNeutral));
                }

                foreach (string strDirectory in Directory.GetDirectories(AppDomain.CurrentDomain.BaseDirectory).Where(x => Directory.GetFiles(x, "*.resources.dll").Length > 0))
                {
                    try
                    {
                        CultureInfo oCulture = CultureInfo.GetCultureInfo(Path.GetFileName(strDirectory));
                        if (!oCultures.Contains(oCulture))
                        {
                            oCultures.Add(oCulture);
                        }
                    }
                    catch (CultureNotFoundException)
                    {
                        // a folder that is not named after a culture
                    }
                }

                return oCultures;
            }
        }

        /// <summary>
        /// The culture a designer shows; no effect at run time.
        /// </summary>
        public static string GetDesignCulture(DependencyObject p_oObject)
        {
            return (string)p_oObject.GetValue(Attached.DesignCultureProperty);
        }

        public static void SetDesignCulture(DependencyObject p_oObject, string p_strValue)
        {
            p_oObject.SetValue(Attached.DesignCultureProperty, p_strValue);
        }

        private static class Attached
        {
            public static readonly DependencyProperty DesignCultureProperty =
                DependencyProperty.RegisterAttached("DesignCulture", typeof(string), typeof(LocalizeDictionary));
        }
    }
}
