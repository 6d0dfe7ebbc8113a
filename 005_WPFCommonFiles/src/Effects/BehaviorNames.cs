/*
 * Thirteen behavior identifiers. Each value is its constant's name with the first letter
 * lowercased, such as "jumpAndFall". Plain string equality is case-sensitive, so "Fade" does not
 * match Fade.
 */
namespace WPFCommonFiles.Effects
{
    public static class BehaviorNames
    {
        public const string Drifting = "drifting";
        public const string Fade = "fade";
        public const string JumpAndFall = "jumpAndFall";
        public const string PopUp = "popUp";
        public const string Pulsating = "pulsating";
        public const string Reveal = "reveal";
        public const string Scale = "scale";
        public const string Shifting = "shifting";
        public const string Sliding = "sliding";
        public const string Explode = "explode";
        public const string FlyIn = "flyIn";
        public const string Tremble = "tremble";
        public const string Wiggle = "wiggle";
    }
}
