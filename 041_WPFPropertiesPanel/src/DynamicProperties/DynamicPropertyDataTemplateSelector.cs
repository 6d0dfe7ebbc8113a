/*
 * Chooses the editor template for a dynamic property row by testing its default value's type, its
 * interface type and its unit in a fixed order. Items it cannot handle and text properties fall
 * back to the base selector.
 */
using System.Windows;
using System.Windows.Controls;
using InteropDependencies.Effects;

namespace WPFPropertiesPanel.DynamicProperties
{
    public class DynamicPropertyDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate DirectionalTemplate { get; set; }
        public DataTemplate AngleTemplate { get; set; }
        public DataTemplate BooleanTemplate { get; set; }
        public DataTemplate ColorTemplate { get; set; }
        public DataTemplate DoubleTemplate { get; set; }
        public DataTemplate PercentageTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            DynamicPropertyViewModel? dynamicPropertyViewModel = item as DynamicPropertyViewModel;

            if (dynamicPropertyViewModel == null)
            {
                //Unable to handle this item, return the base selector
                return base.SelectTemplate(item, container);
            }

            // The GetType checks are exact. A null default makes every one of them false, so such
            // a property skips them and ends on DoubleTemplate unless it is directional or a
            // percent.
            if (dynamicPropertyViewModel.DefaultValue?.GetType() == typeof(string))
            {
                return base.SelectTemplate(item, container);
            }

            // Directional is tested before the bool and color checks, so a directional property
            // with an Angle unit gets AngleTemplate whatever its default value's type.
            if (dynamicPropertyViewModel.UserInterfaceType == ParameterUserInterfaceType.Directional)
            {
                if (dynamicPropertyViewModel.UnitType == ParameterUnitType.Angle)
                {
                    return AngleTemplate;
                }

                return DirectionalTemplate;
            }

            if (dynamicPropertyViewModel.DefaultValue?.GetType() == typeof(bool))
            {
                return BooleanTemplate;
            }

            if(dynamicPropertyViewModel.DefaultValue?.GetType() == typeof(System.Windows.Media.Color))
            {
                return ColorTemplate;
            }

            if (dynamicPropertyViewModel.UnitType == ParameterUnitType.Percent)
            {
                return PercentageTemplate;
            }

            return DoubleTemplate;
        }
    }
}
