/*
 * Picks the WPF display template for a parameter row from the ValueType of the wrapped
 * TrackItParameterViewModel. Each value type has its own template, except String and Enum, which
 * share StringTemplate. Null items, other item types, and a null or unlisted value type fall back
 * to the base selector. DynamicEditTemplateSelector dispatches on the same switch, so a new
 * ParameterValueType needs a case in both to get a template.
 */
using System.Windows;
using System.Windows.Controls;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.TemplateSelectors
{
    /// <summary>
    /// One template per value type. All are set from XAML, and an unset one yields null for its
    /// types.
    /// </summary>
    public class DynamicTemplateSelector : DataTemplateSelector
    {
        #region templates
        public DataTemplate StringTemplate { get; set; }
        public DataTemplate LongTemplate { get; set; }
		public DataTemplate FloatingPointTemplate { get; set; }
        public DataTemplate BooleanTemplate { get; set; }
        public DataTemplate AreaTemplate { get; set; }
        public DataTemplate ModalityTemplate { get; set; }
        #endregion

        public override DataTemplate SelectTemplate(object p_oItem, DependencyObject p_oContainer)
        {
            if (p_oItem == null)
            {
                return base.SelectTemplate(p_oItem, p_oContainer);
            }

            var l_oTrackItParameterViewModel = p_oItem as TrackItParameterViewModel;
            if (l_oTrackItParameterViewModel == null)
            {
                return base.SelectTemplate(p_oItem, p_oContainer);
            }

            switch (l_oTrackItParameterViewModel.OriginalTrackItParameter.ValueType)
            {
                case null:
                    return base.SelectTemplate(p_oItem, p_oContainer);
                case ParameterValueType.Area:
                    return AreaTemplate;
                case ParameterValueType.Boolean:
                    return BooleanTemplate;
                case ParameterValueType.Double:
                    return FloatingPointTemplate;
                case ParameterValueType.Long:
                    return LongTemplate;
                case ParameterValueType.Modality:
                    return ModalityTemplate;
                case ParameterValueType.String:
                // Enum values are shown through the string template, so they appear as their raw
                // text.
                case ParameterValueType.Enum:
                    return StringTemplate;
                default:
                    // Unlisted enum values reach the base selector with a null item rather than
                    // the view model.
                    return base.SelectTemplate(null, p_oContainer);
            }
        }
    }
}
