/*
 * Carries a caption's new rich text and a split index, alongside the keyframe id.
 */
using WPFCommonFiles.DataTypes;
using InteropDependencies.Captions;

namespace WPFCommonFiles
{
    public class CaptionTextChangedUIEventArgs : CaptionUIEventArgs
    {
        public RichText RichText { get; set; }
        public int SplitIndex { get; set; }
    }
}
