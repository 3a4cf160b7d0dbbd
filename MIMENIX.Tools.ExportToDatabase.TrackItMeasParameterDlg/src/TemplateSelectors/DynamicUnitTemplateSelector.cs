using System.Windows;
using System.Windows.Controls;
using MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.ViewModel;
using MIMENIX.Tools.ExportToDatabase.TrackitDataModel;

namespace MIMENIX.Tools.ExportToDatabase.TrackItMeasParameterDlg.TemplateSelectors
{
    /// <summary>
    /// Template Selector for units, shows drop-down list for units, no list otherwise
    /// </summary>
    public class DynamicUnitTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Template without drop-down list
        /// </summary>
        public DataTemplate UnitTemplate { get; set; }

        /// <summary>
        /// Template with drop-down list
        /// </summary>
        public DataTemplate AreaUnitTemplate { get; set; }

        /// <summary>
        /// Determine template according to unit value type
        /// </summary>
        /// <param name="p_oItem">current instance to be displayed</param>
        /// <param name="p_oContainer">UI element in which current instance will be displayed</param>
        /// <returns>Template to be shown</returns>
        public override DataTemplate SelectTemplate(object p_oItem, DependencyObject p_oContainer)
        {
            // A null item falls back to the base selector, which yields no template, so the cell
            // stays empty.
            if (p_oItem == null)
            {
                return base.SelectTemplate(null, p_oContainer);
            }

            TrackItParameterViewModel l_oTrackItParameter = p_oItem as TrackItParameterViewModel;

            // Items that are not parameter view models are passed on unchanged to the base
            // selector.
            if (l_oTrackItParameter == null)
            {
                return base.SelectTemplate(p_oItem, p_oContainer);
            }

            // get unit type
            ParameterValueType? l_eValueType = l_oTrackItParameter.OriginalTrackItParameter.ValueType;

            // A parameter with no value type is passed to the base selector as well; only a known
            // type picks one of the two templates.
            if (l_eValueType.HasValue)
            {
                switch (l_eValueType.Value)
                {
                    // Area
                    case ParameterValueType.Area:
                        // Only area values get the template with the unit drop-down list.
                        return AreaUnitTemplate;

                    // Charge
                    case ParameterValueType.Charge:
                        return UnitTemplate;

                    // Distance
                    case ParameterValueType.Distance:
                        return UnitTemplate;

                    // Energy
                    case ParameterValueType.Energy:
                        return UnitTemplate;

                    // Angle
                    case ParameterValueType.Angle:
                        return UnitTemplate;

                    // NumberUnitless
                    case ParameterValueType.NumberUnitless:
                        return UnitTemplate;

                    // Any value type not listed here gets no template, so a new enum member shows
                    // nothing until it is added as a case.
                    default:
                        return base.SelectTemplate(null, p_oContainer);
                }
            }

            return base.SelectTemplate(p_oItem, p_oContainer);
        }
    }
}
