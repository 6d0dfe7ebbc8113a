using System.Windows.Media;
using InteropDependencies.Text;

namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The font settings of a quick-properties text: font, style, size, color, decorations and
    /// alignment.
    /// </summary>
    public class AdvancedTextProperties
    {
        public string FontName { get; set; }
        public TextFontStyle FontStyle { get; set; }
        public int FontSize { get; set; }
        public Color Color { get; set; }
        public bool Underline { get; set; }
        public bool Strikethrough { get; set; }
        public FontHorizontalAlignment HAlign { get; set; }
        public FontVerticalAlignment VAlign { get; set; }

        /// <summary>
        /// A separate instance with the same values, so editing one leaves the other unchanged.
        /// </summary>
        public AdvancedTextProperties Copy()
        {
            return (AdvancedTextProperties)MemberwiseClone();
        }
    }
}
