using System.Windows.Media;
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.DataTypes;
using FontHorizontalAlignment = InteropDependencies.Text.FontHorizontalAlignment;
using FontVerticalAlignment = InteropDependencies.Text.FontVerticalAlignment;

namespace WPFPropertiesPanel.Extensibility.Contexts
{
    /// <summary>
    /// An IAppContext through which the quick properties feature changes the text of a text quick
    /// property and its font settings. The index selects the quick-property item.
    /// </summary>
    public interface IUpdateQuickPropertiesTextContext : IAppContext
    {
        void ChangeQuickPropertiesText(int index, string text);
        void ChangeQuickPropertiesFontName(int index, string fontName);
        void ChangeQuickPropertiesFontSize(int index, int fontSize);
        void ChangeQuickPropertiesFontStyle(int index, TextFontStyle textFontStyle);
        void ChangeQuickPropertiesFontColor(int index, Color color);
        void ChangeQuickPropertiesUnderline(int index, bool underline);
        void ChangeQuickPropertiesStrikethrough(int index, bool strikethrough);
        void ChangeQuickPropertiesHorizontalTextAlignment(int index, FontHorizontalAlignment hAlign);
        void ChangeQuickPropertiesVerticalTextAlignment(int index, FontVerticalAlignment vAlign);
    }
}
