/*
 * Binding converter that gives true only when the bound value equals the current UI culture, so a
 * view can mark which language is active.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace MIMENIX.Tools.ExportToDatabase.TrackItImportConfiguration
    {
    /// <summary>
    /// Represents a binding class for checking language selection.
    /// </summary>
    /// <seealso cref="IValueConverter" />
    public class IsLanguageSelectedConverter : IValueConverter
        {
        public object Convert( object p_oValue, Type p_oTargetType, object p_oParameter, CultureInfo p_oCulture )
            {
            // A null value gives false, and so does any value that is not an equal CultureInfo.
            return p_oValue != null && ( CultureInfo.CurrentUICulture.Equals( p_oValue ) );
            }

        public object ConvertBack( object p_oValue, Type p_oTargetType, object p_oParameter, CultureInfo p_oCulture )
            {
            throw new NotSupportedException();
            }
        }
    }
