/*
 * Chooses the value type cell template for a parameter row. Template parameters show their value
 * type as read-only text, while other parameters get a ComboBox for picking it. A null item or any
 * other item type falls back to the base DataTemplateSelector.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.TemplateSelectors
{
    public class DynamicValueTypeTemplateSelector : DataTemplateSelector
    {
        public DataTemplate ValueTypeDataTemplateComboBox { get; set; }
        public DataTemplate ValueTypeDataTemplateTextBlock { get; set; }

		public override DataTemplate SelectTemplate(Object p_oItem, DependencyObject p_oContainer)
        {
            if ( p_oItem == null )
                return base.SelectTemplate(null, p_oContainer);

            var vm = p_oItem as TrackItParameterViewModel;
            if ( vm == null)
                return base.SelectTemplate(p_oItem, p_oContainer);

			// OriginalParameter must be non-null. An unset template property returns null.
			return vm.OriginalParameter.IsTemplate ? ValueTypeDataTemplateTextBlock : ValueTypeDataTemplateComboBox;
        }
    }
}
