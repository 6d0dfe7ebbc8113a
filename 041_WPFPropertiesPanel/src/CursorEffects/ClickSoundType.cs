/*
 * Click sound kinds: MouseClick 0, LaptopClick 1, Unknown 2.
 */
namespace WPFPropertiesPanel.CursorEffects;

public enum ClickSoundType
{
    MouseClick,
    LaptopClick,
    Unknown,
}
