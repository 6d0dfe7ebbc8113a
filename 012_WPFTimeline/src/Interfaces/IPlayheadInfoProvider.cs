/*
 * Declares what a playhead source exposes: the current frame, a selection range with its duration,
 * whether each selection end follows the playhead and whether playback runs, plus events for
 * playhead and play-state changes and a handler for MovePlayheadContext requests.
 */
using System;
using WPFCommonFiles;
using MovePlayheadContext = InteropDependencies.Timeline.MovePlayheadContext;
using TimelinePlayStateEventArgs = InteropDependencies.Timeline.TimelinePlayStateEventArgs;

namespace WPFTimeline.Interfaces
{
    public interface IPlayheadInfoProvider
    {
        long CurrentFrame { get; }

        long SelectionStartFrame { get; }
        long SelectionEndFrame { get; }
        long SelectionDuration { get; }

        bool IsPlayheadSelection { get; }
        bool SelectionStartAttachedToPlayhead { get; }
        bool SelectionEndAttachedToPlayhead { get; }
        bool IsPlaying { get; }

        event EventHandler<PlayHeadEventArgs> PlayHeadChanged;

        event EventHandler<TimelinePlayStateEventArgs> PlayStateChanged;

        void HandleMovePlayheadContext(MovePlayheadContext mpContext);
    }
}
