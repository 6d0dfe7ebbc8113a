/*
 * Constant theme mapping key strings in lowercase hyphenated form; only Logo's value carries a
 * numeric suffix.
 */
namespace WPFCommonFiles.QuickProperties;

public static class QuickPropertyEditorThemeMappings
{
    // themeMappingKey
    public const string FontColor = "font-color";
    public const string FontFamily = "font-family";
    public const string Fill = "fill";
    public const string Outline = "outline";
    public const string Logo = "logo-1";
}
