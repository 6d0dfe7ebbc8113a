/*
 * Names a caption keyframe by its media and keyframe ids and gives its new time.
 */
using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class CaptionKeyframeMovedEventArgs : EventArgs
    {
        public ObjectId MediaId { get; set; }
        public ObjectId KeyframeId { get; set; }
        public long Time { get; set; }
    }
}
