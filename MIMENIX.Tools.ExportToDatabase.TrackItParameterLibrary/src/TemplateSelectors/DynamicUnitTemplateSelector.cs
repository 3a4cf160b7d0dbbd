using MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace MIMENIX.Tools.ExportToDatabase.TrackItParameterLibrary.TemplateSelectors
{
  /// <summary>
  /// In this template selector integration controls are loaded at runtime.
  /// </summary>
  public class DynamicUnitTemplateSelector : DataTemplateSelector
  {
    /// <summary>
    /// DataTemplate ComboBox.
    /// </summary>
    public DataTemplate UnitDataTemplateComboBox { get; set; }

    /// <summary>
    /// DataTemplate TextBlock.
    /// </summary>
    public DataTemplate UnitDataTemplateTextBlock { get; set; }

    /// <summary>
    /// Simple class selection class template.
    /// </summary>
    /// <param name="p_oItem">Parameter.</param>
    /// <param name="p_oContainer">Container.</param>
    /// <returns>DataTemplate.</returns>
    public override DataTemplate SelectTemplate(object p_oItem, DependencyObject p_oContainer)
    {
      // A null item has no parameter to inspect, so the choice falls back to the base selector
      // instead of dereferencing it.
      if (p_oItem == null)
      {
        return base.SelectTemplate(null, p_oContainer);
      }

      // Rows of any other type keep the default template; only parameter view models get the
      // unit-specific choice.
      var oParameterItem = p_oItem as TrackItParameterViewModel;
      if (oParameterItem == null)
      {
        return base.SelectTemplate(p_oItem, p_oContainer);
      }

      // Template parameters show their unit read-only as text, while user-defined ones get a combo
      // box so the unit can be changed.
      return oParameterItem.OriginalParameter.IsTemplate ? UnitDataTemplateTextBlock : UnitDataTemplateComboBox;
    }
  } // class DynamicUnitTemplateSelector
}
