/*
 * Names the UI areas a freeze can target, plus None.
 */
namespace WPFCommonFiles.AttachedProperties
{
    public enum FreezeType
    {
        None,
        Media,
        Audio,
        Callout,
        Effects,
        ColorPicker,
        Caption,
        QuickProperties
    }
}
