/*
 * Holds one object in a dependency property registered as TrackItUnitData; because the class
 * derives from Freezable, an instance placed in XAML resources can take part in bindings and pass
 * that value on.
 */
using System.Windows;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels
{
    public class BindingProxyTrackItUnits : Freezable
    {
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("TrackItUnitData", typeof(object), typeof(BindingProxyTrackItUnits));

        public object TrackItUnitData
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxyTrackItUnits();
        }
    }
}
