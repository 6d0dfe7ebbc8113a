using System;
using WPFCommonFiles;
using MovePlayheadContext = InteropDependencies.Timeline.MovePlayheadContext;
using TimelinePlayStateEventArgs = InteropDependencies.Timeline.TimelinePlayStateEventArgs;

namespace WPFTimeline.Playhead
{
    /// <summary>
    /// All times here are frame numbers.
    /// </summary>
    public interface IPlayheadInfoProvider
    {
        // Current or at least "last seen" (during playback) playhead time.
        long CurrentFrame { get; }

        // Selection, except when playhead itself is multiple-frame selected (playhead chop is in progress).
        // In that situation, just the start and end of the playhead selection.
        long SelectionStartFrame { get; }
        /// <summary>
        /// See SelectionStartFrame.
        /// </summary>
        long SelectionEndFrame { get; }

        // Selection duration in overall containing timeline/editable entity (mixer, clip, etc.)
        // For example: single media clips, the (mixer) duration, etc. may be longer
        // than the actual playhead selection. (and vice-versa)
        long SelectionDuration { get; }

        /// <summary>
        /// True when the selection comes from the playhead itself.
        /// </summary>
        bool HasPlayheadSelection { get; }

        bool SelectionStartAttachedToPlayhead { get; }

        bool SelectionEndAttachedToPlayhead { get; }

        // May actually be playing or scrubbing/preview/warp/whatever.
        bool IsPlaying { get; }

        event EventHandler<PlayHeadEventArgs> PlayHeadChanged;
        event EventHandler<TimelinePlayStateEventArgs> PlayStateChanged;

        /// <summary>
        /// Applies a playhead move request.
        /// </summary>
        void HandleMovePlayheadContext(MovePlayheadContext mpContext);
    }
}
