/*
 * Transition placement: full or half overlap, static frames or crossfade.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum TransitionStyle
    {
        FullOverlap,
        HalfOverlap,
        StaticFrames,
        CrossFade
    }
}
