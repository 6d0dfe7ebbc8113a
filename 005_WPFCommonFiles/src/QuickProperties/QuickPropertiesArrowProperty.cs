/*
 * Quick-property entry for an arrow. Label, linked object IDs and theme mappings go into inherited
 * BaseQuickProperty members. Color, stroke width and stroke style are exposed here as read-only
 * values set once in the constructor.
 */
using System.Collections.Generic;
using InteropDependencies;
using InteropDependencies.QuickProperties;
using WPFCommonFiles.DataTypes;
using ColorMedia = System.Windows.Media.Color;

namespace WPFCommonFiles.QuickProperties
{
    public class QuickPropertiesArrowProperty : BaseQuickProperty
    {
        public QuickPropertiesArrowProperty(string label,
            IEnumerable<ObjectId> linkedObjectIds,
            ColorMedia color,
            string style,
            double strokeWidth,
            Dictionary<string, string> themeMappings)
        {
            Label              = label;
            LinkedObjectIds    = linkedObjectIds;
            Color              = color;
            // The style arrives as text and CalloutConverter converts it once here, so Style
            // always holds the converted RemixCalloutStrokeStyle, never the raw string.
            Style              = CalloutConverter.StringToStrokeStyle(style);
            StrokeWidth        = strokeWidth;
            ThemeMappings      = themeMappings;
        }

        public ColorMedia Color { get; }
        public RemixCalloutStrokeStyle Style { get; }
        public double StrokeWidth { get; }
    }
}
