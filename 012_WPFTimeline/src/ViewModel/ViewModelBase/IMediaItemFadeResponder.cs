/*
 * Exposes media time details, the global time range of the thumbnail and display name, and a
 * range-changed event.
 */
using WPFTimeline.Media;
using System;

namespace WPFTimeline.ViewModel.ViewModelBase
{
    public interface IMediaItemFadeResponder
    {
        event EventHandler MediaGlobalRangeChanged;

        IMediaTimeDetails MediaTimeDetails { get; }

        long ThumbnailAndDisplayNameGlobalStartTime { get; }

        long ThumbnailAndDisplayNameGlobalEndTime { get; }
    }
}
