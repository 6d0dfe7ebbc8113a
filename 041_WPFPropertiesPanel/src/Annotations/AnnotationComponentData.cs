/*
 * Supplies the red, green and blue border color property types, and each read of the property
 * builds a new list.
 */
using InteropDependencies.PropertiesPanel;

namespace WPFPropertiesPanel.Annotations
{
    public static class AnnotationComponentData
    {
        public static IEnumerable<PropertyType> BorderColorProperties
            => new List<PropertyType>
            {
                PropertyType.BorderColorRed,
                PropertyType.BorderColorGreen,
                PropertyType.BorderColorBlue
            };
    }
}
