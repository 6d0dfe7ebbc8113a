/*
 * Sets out what the border view model must provide: a visibility flag, a color swatch flag, color
 * and thickness values, and a state refresh. It also takes a caller's dictionary of double values
 * keyed by property type for defaults, and lists the property types that make up the border color.
 */
using System.Collections.Generic;
using System.Windows.Media;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.ViewModel
{
    public interface IPropertiesPanelBorderViewModel
    {
        bool ShowBorderProperties { get; }

        bool ShowBorderColorSwatch { get; set; }
        Color BorderColor { get; set; }
        double BorderThickness { get; set; }

        void UpdateBorderState();

        void GetDefaultBorderValues(Dictionary<PropertyType, double> defaultValues);
        List<PropertyType> BorderColorComponents();
    }
}
