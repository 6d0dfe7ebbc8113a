/*
 * Defines how quick properties are edited. One group of setters each take an integer index and a
 * new value: text, colors, shape, stroke, media, font or alignment. The index picks the entry that
 * changes. A second group reads the quick property list of the selected media, links or splits its
 * entries, and saves it back.
 */
using System.Windows.Media;
using WPFCommonFiles.Fonts;
using WPFCommonFiles.DataTypes;
using FontHorizontalAlignment = InteropDependencies.Text.FontHorizontalAlignment;
using FontVerticalAlignment = InteropDependencies.Text.FontVerticalAlignment;

namespace WPFCommonFiles.Interfaces
{
    public interface IQuickProperties
    {
        /// <summary>
        /// Every setter has this shape: the index selects the entry and the second argument is its
        /// new value, with colors as System.Windows.Media.Color.
        /// </summary>
        void ChangeQuickPropertiesText(int index, string text);
        void ChangeQuickPropertiesFillColor(int index, Color value);
        void ChangeQuickPropertiesColor(int index, Color value);
        void ChangeQuickPropertiesOutlineColor(int index, Color value);
        void ChangeQuickPropertiesShape(int index, string shape);
        void ChangeQuickPropertiesStrokeStyle(int index, string style);
        void ChangeQuickPropertiesStrokeWidth(int index, double width);
        void ChangeQuickPropertiesStrokeColor(int index, Color color);
        void RemoveQuickPropertiesMedia(int index);
        void ReplaceQuickPropertiesMedia(int index, string filepath);
        void ChangeQuickPropertiesFontName(int index, string fontName);
        void ChangeQuickPropertiesFontSize(int index, int fontSize);
        void ChangeQuickPropertiesFontStyle(int index, TextFontStyle textFontStyle);
        void ChangeQuickPropertiesFontColor(int index, Color color);
        void ChangeQuickPropertiesUnderline(int index, bool underline);
        void ChangeQuickPropertiesStrikethrough(int index, bool strikethrough);
        void ChangeQuickPropertiesHorizontalTextAlignment(int index, FontHorizontalAlignment hAlign);
        /// <summary>
        /// Alignments use the InteropDependencies text enums aliased at the top of the file, not
        /// the WPF ones.
        /// </summary>
        void ChangeQuickPropertiesVerticalTextAlignment(int index, FontVerticalAlignment vAlign);
        /// <summary>
        /// Linking merges entries into one backed by the gate; unlinking splits one into a property per object.
        /// </summary>
        InteropDependencies.QuickProperties.BaseQuickProperty CreateQuickPropertyBasedOnExistingQuickProperty(WPFCommonFiles.QuickProperties.IQuickPropertyEditorQuickProperty quickProperty, System.Collections.Generic.IEnumerable<InteropDependencies.QuickProperties.QuickPropertyLinkedObject> linkedObjects);
        /// <summary>
        /// Returns the separate properties that one linked entry splits into when it is unlinked,
        /// one for each object.
        /// </summary>
        System.Collections.Generic.IEnumerable<InteropDependencies.QuickProperties.BaseQuickProperty> GetUnlinkedQuickPropertyObjects(WPFCommonFiles.QuickProperties.IQuickPropertyEditorQuickProperty quickProperty);
        /// <summary>
        /// The quick properties of the selected media, and the defaults (type and label) it does not use yet.
        /// </summary>
        System.Collections.Generic.IEnumerable<InteropDependencies.QuickProperties.BaseQuickProperty> GetQuickPropertiesForSelectedMedia();
        /// <summary>
        /// defaultNames maps each QuickPropertyType to a label used for the unused entries this
        /// returns.
        /// </summary>
        System.Collections.Generic.IEnumerable<InteropDependencies.QuickProperties.BaseQuickProperty> GetUnusedQuickPropertiesForSelectedMedia(System.Collections.Generic.IDictionary<WPFCommonFiles.QuickProperties.QuickPropertyType, string> defaultNames);
        /// <summary>
        /// Saves the given list, in its order, as the quick properties of the selected media.
        /// </summary>
        void UpdateQuickProperties(System.Collections.Generic.IEnumerable<WPFCommonFiles.QuickProperties.IQuickPropertyEditorQuickProperty> quickProperties);
    }
}
