/*
 * Two file categories, visual and audio; the trailing comma adds no member.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    public enum FileCategories
    {
        Visual,
        Audio,
    }
}
