/*
 * Quick properties entry for a visual: file path, dimensions as a WPF Size, and an online flag.
 * The label, linked object ids and theme mappings are held on the base class. Every value is set
 * once in the constructor, and this type's own properties have private setters.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using InteropDependencies;
using InteropDependencies.QuickProperties;

namespace WPFCommonFiles.DataTypes
{
    [DebuggerDisplay("QuickPropertiesVisualProperty Label: {Label}; Visual Filepath: {" + nameof(Filepath) + "}; Dimensions: {Dimensions}")]
    public class QuickPropertiesVisualProperty : BaseQuickProperty
    {
        public string Filepath { get; private set; }
        /// <summary>
        /// Size holds the width and height as doubles.
        /// </summary>
        public Size Dimensions { get; private set; }
        public bool Online { get; private set; }

        public QuickPropertiesVisualProperty(
            string label,
            IEnumerable<ObjectId> linkedObjectIds,
            string filepath,
            Size dimensions, 
            bool online,
            Dictionary<string, string> themeMappings)
        {
            Label = label;
            LinkedObjectIds = linkedObjectIds;
            Filepath = filepath;
            Dimensions = dimensions;
            Online = online;
            ThemeMappings = themeMappings;
        }
    }
}
