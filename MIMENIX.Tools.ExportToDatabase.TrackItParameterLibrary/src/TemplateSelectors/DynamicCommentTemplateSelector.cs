/*
 * Chooses the comment cell template for a parameter row. Template parameters get the read-only
 * TextBlock template and all other parameters get the editable TextBox template. A null item or
 * any item that is not a TrackItParameterViewModel falls back to the base selector.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.TemplateSelectors
{
    public class DynamicCommentTemplateSelector : DataTemplateSelector
    {
        public DataTemplate CommentDataTemplateTextBox { get; set; }
        public DataTemplate CommentDataTemplateTextBlock { get; set; }

		public override DataTemplate SelectTemplate(Object p_oItem, DependencyObject p_oContainer)
        {
            if ( p_oItem == null )
                return base.SelectTemplate(null, p_oContainer);

            var vm = p_oItem as TrackItParameterViewModel;
            if ( vm == null)
                return base.SelectTemplate(p_oItem, p_oContainer);

			// OriginalParameter must be non-null here. A template property that was never set
			// yields null.
			return vm.OriginalParameter.IsTemplate ? CommentDataTemplateTextBlock : CommentDataTemplateTextBox;
        }
    }
}
