/*
 * The DataContext must implement this so that a drag can start, apply and finish a media
 * replacement.
 */
using System.Collections.Generic;

namespace WPFTimeline.Media
{
    public interface IReplaceMediaDropTarget
    {
        void ReplaceMediaWithMedia(List<string> replacementContent, string replacementMediaType);
        void StartReplacingMedia();
        void FinishReplacingMedia();
        bool CanReplaceMedia { get;}
    }
}
