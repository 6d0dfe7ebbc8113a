/*
 * Names a caption keyframe by its media and keyframe ids and carries the keyframe's new text.
 */
using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class CaptionKeyframeChangedEventArgs : EventArgs
    {
        public ObjectId MediaId { get; set; }
        public ObjectId KeyframeId { get; set; }
        public string Text { get; set; }
    }
}
