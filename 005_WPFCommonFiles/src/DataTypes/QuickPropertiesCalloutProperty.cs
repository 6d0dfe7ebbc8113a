/*
 * Quick properties entry for a callout: fill color, outline color, shape name, and whether fill
 * and outline are present. The label, linked object ids and theme mappings are stored on the base
 * class. Every value comes from the constructor, and this type's own properties have private
 * setters.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Media;
using InteropDependencies;
using InteropDependencies.QuickProperties;

namespace WPFCommonFiles.DataTypes
{
    [DebuggerDisplay("QuickPropertiesCalloutProperty Label: {Label}; Shape: {Shape}; Color: {Color}")]
    public class QuickPropertiesCalloutProperty : BaseQuickProperty
    {
        public Color Color { get; private set; }
        public string Shape { get; private set; }
        public Color OutlineColor { get; private set; }
        public bool HasFill { get; private set; }
        public bool HasOutline { get; private set; }

        public QuickPropertiesCalloutProperty(
            string label,
            IEnumerable<ObjectId> linkedObjectIds,
            Color clr,
            Color outlineColor, 
            string shape,
            bool hasFill,
            bool hasOutline, 
            Dictionary<string, string> themeMappings)
        {
            Label = label;
            LinkedObjectIds = linkedObjectIds;
            // The colors are kept even when HasFill or HasOutline is false; nothing here links
            // them.
            Color = clr; 
            OutlineColor = outlineColor;
            Shape = shape;
            HasFill = hasFill;
            HasOutline = hasOutline;
            ThemeMappings = themeMappings;
        }
    }
}
