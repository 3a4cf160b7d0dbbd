/*
 * Chooses the name cell template for a parameter row: TextBlock for template parameters and
 * TextBox for the rest, so template names cannot be edited. A null item or any other item type
 * falls back to the base DataTemplateSelector.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.TemplateSelectors
{
    public class DynamicNameTemplateSelector : DataTemplateSelector
    {
        public DataTemplate NameDataTemplateTextBox { get; set; }
        public DataTemplate NameDataTemplateTextBlock { get; set; }

		public override DataTemplate SelectTemplate(Object p_oItem, DependencyObject p_oContainer)
        {
            if ( p_oItem == null )
                return base.SelectTemplate(null, p_oContainer);

            var vm = p_oItem as TrackItParameterViewModel;
            if ( vm == null)
                return base.SelectTemplate(p_oItem, p_oContainer);

			// OriginalParameter must be non-null. An unset template property returns null.
			return vm.OriginalParameter.IsTemplate ? NameDataTemplateTextBlock : NameDataTemplateTextBox;
        }
    }
}
