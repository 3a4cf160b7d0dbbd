/*
 * Exposes an arbitrary object through a bindable Data dependency property on a Freezable;
 * subclasses of Freezable must return a new instance of their own type from CreateInstanceCore.
 */
using System.Windows;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
    public class BindingProxy : Freezable
    {
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new PropertyMetadata(null));

        public object Data
        {
            get => GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        protected override Freezable CreateInstanceCore() => new BindingProxy();
    }
}
