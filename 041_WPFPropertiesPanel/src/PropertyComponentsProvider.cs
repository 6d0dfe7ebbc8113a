using InteropDependencies.PropertiesPanel;
using WPFPropertiesPanel.Annotations;

namespace WPFPropertiesPanel
{
    /// <summary>
    /// The property types that together make up one colour, one per channel, so a colour is
    /// reverted as a whole.
    /// </summary>
    public static class PropertyComponentsProvider
    {
        /// <summary>
        /// A new list is built on each access, so callers may change the result without affecting
        /// other callers.
        /// </summary>
        public static IEnumerable<PropertyType> FillColorPropertyTypes
            => new List<PropertyType>
            {
                PropertyType.FillColorRed,
                PropertyType.FillColorGreen,
                PropertyType.FillColorBlue
            };

        public static IEnumerable<PropertyType> BorderColorPropertyTypes => AnnotationComponentData.BorderColorProperties;

        public static IEnumerable<PropertyType> TextStrokePropertyTypes
            => new List<PropertyType>
            {
                PropertyType.TextStroke
            };
    }
}
