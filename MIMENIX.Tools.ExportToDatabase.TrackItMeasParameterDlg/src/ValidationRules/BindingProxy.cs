/*
 * A Freezable that carries one arbitrary object in its Data dependency property. Because it is a
 * Freezable, it can be declared as a resource and take part in bindings, which lets elements
 * outside the visual tree reach Data.
 */
using System.Windows;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ValidationRules
{
    public class BindingProxy : Freezable
    {
        #region Overrides of Freezable

	    /// <summary>
	    /// Freezable requires this override so that clones and copies come back as BindingProxy
	    /// instances.
	    /// </summary>
	    protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        #endregion

        #region DependencyProperty definition

            #region public properties

        #region public properties
		/// <summary>
		/// Registered with a null default.
		/// </summary>
		public static readonly DependencyProperty DataProperty = DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new PropertyMetadata(null));
		public object Data
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        } 
	    #endregion

            #endregion

        #endregion
    }
}
