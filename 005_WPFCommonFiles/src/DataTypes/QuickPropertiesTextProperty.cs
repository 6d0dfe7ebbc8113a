/*
 * Quick properties entry for text: the text and its advanced text properties, plus the label,
 * linked object ids and theme mappings held on the base class. Unlike the sibling types, Text and
 * AdvancedTextProperties have public setters, so they can change after construction.
 */
using System.Collections.Generic;
using System.Diagnostics;
using InteropDependencies;
using InteropDependencies.QuickProperties;

namespace WPFCommonFiles.DataTypes
{
    [DebuggerDisplay("QuickPropertiesTextProperty Label: {Label}; Text: {" + nameof(Text) + "}")]
    public class QuickPropertiesTextProperty : BaseQuickProperty
    {   
        public string Text { get; set; }
        public AdvancedTextProperties AdvancedTextProperties { get; set; }

        public QuickPropertiesTextProperty(string label, IEnumerable<ObjectId> linkedObjectIds, 
            string text, AdvancedTextProperties advancedTextProperties, Dictionary<string, string> themeMappings)
        {
            Label = label;
            Text = text;
            AdvancedTextProperties = advancedTextProperties;
            ThemeMappings = themeMappings;
            LinkedObjectIds = linkedObjectIds;
        }
    }
}
