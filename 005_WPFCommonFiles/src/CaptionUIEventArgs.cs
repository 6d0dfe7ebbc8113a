/*
 * Base event data for caption events, naming the caption keyframe by its id.
 */
using System;

using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles
{
    public class CaptionUIEventArgs : EventArgs
    {
        public ObjectId CaptionKeyframeId { get; set; }
    }
}
