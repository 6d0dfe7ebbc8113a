/*
 * Effect categories; Visual is explicitly 0 and each later member counts up by one from it.
 */
namespace WPFCommonFiles.Effects
{
    public enum EffectCategory
    {
        Visual = 0,
        CursorPath,
        Cursor,
        Audio,
        AudioKeyframe,
        HotSpot,
        ClipSpeed,
        UnsupportedVisual,
        UnsupportedAudio,
        BehaviorCat,
        Unknown
    }
}
