/*
 * Adds the kind of selection update to the caption keyframe id.
 */
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles
{
    public class CaptionSelectionChangedUIEventArgs : CaptionUIEventArgs
    {
        public CaptionSelectionUpdateType CaptionSelectionUpdateType { get; set; }
    }
}
