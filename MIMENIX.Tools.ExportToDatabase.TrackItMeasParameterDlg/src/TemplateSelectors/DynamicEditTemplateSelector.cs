/*
 * Picks the WPF editing template for a parameter row from the ValueType of the parameter wrapped
 * in a TrackItParameterViewModel. Area and Double values get their own editors. Boolean, Long,
 * Modality, String and Enum values share the general editor. Items that are null or not such a
 * view model, and a null or unlisted value type, fall back to the base DataTemplateSelector.
 */
using System.Windows;
using System.Windows.Controls;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.TemplateSelectors
{
    /// <summary>
    /// The three templates are assigned in XAML. If one is left unset, SelectTemplate returns null
    /// for the value types that map to it.
    /// </summary>
    public class DynamicEditTemplateSelector : DataTemplateSelector
    {
        #region templates
        /// <summary>
        /// TemplateSelector handles template only for Values which change manually 
        /// </summary>
        public DataTemplate GeneralEditTemplate { get; set; }
        public DataTemplate AreaEditTemplate { get; set; }
		public DataTemplate FloatingEditTemplate { get; set; }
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

            // ValueType is nullable, so the null case is handled first and passed on to the base
            // selector with the item.
            switch (l_oTrackItParameterViewModel.OriginalTrackItParameter.ValueType)
            {
                case null:
                    return base.SelectTemplate(p_oItem, p_oContainer);
                case ParameterValueType.Area:
                    return AreaEditTemplate;
                case ParameterValueType.Boolean:
                    return GeneralEditTemplate;
                case ParameterValueType.Double:
                    return FloatingEditTemplate;
                case ParameterValueType.Long:
                    return GeneralEditTemplate;
                case ParameterValueType.Modality:
                    return GeneralEditTemplate;
                case ParameterValueType.String:
                // String and Enum fall through to the same general editor, the same as Boolean,
                // Long and Modality above.
                case ParameterValueType.Enum:
                    return GeneralEditTemplate;
                default:
                    // An enum value without a case reaches the base selector with a null item in
                    // place of the view model.
                    return base.SelectTemplate(null, p_oContainer);
            }
        }

    }
}
