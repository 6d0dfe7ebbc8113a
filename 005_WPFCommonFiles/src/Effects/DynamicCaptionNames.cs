/*
 * Eight block preset identifiers, where BlockN is "blockPresetN" for N from 1 to 8. A new preset
 * should continue the same numbering.
 */
namespace WPFCommonFiles.Effects
{
    public static class DynamicCaptionNames
    {
        public const string Block1 = "blockPreset1";
        public const string Block2 = "blockPreset2";
        public const string Block3 = "blockPreset3";
        public const string Block4 = "blockPreset4";
        public const string Block5 = "blockPreset5";
        public const string Block6 = "blockPreset6";
        public const string Block7 = "blockPreset7";
        public const string Block8 = "blockPreset8";
    }
}
