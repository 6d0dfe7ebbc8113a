/*
 * Turns a drag that lingers over a clip's start or end edge into a ripple insert.
 * UpdateTrimEdgeDropZones receives the media and edge under the pointer. When that target
 * qualifies, it remembers the target, starts the injected timer and raises an edge flag on the
 * media. If the pointer stays on the same target until the timer ticks, the tick passes a track
 * time to the media's dragger and then clears everything through Reset. Any target that does not
 * qualify also calls Reset.
 */
using System;
using System.Linq;
using InteropDependencies.Timeline;
using WPFSharedFiles;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.AttachedBehaviors;

public class RippleInsertResolver : IRippleInsertResolver
{
    public DragPosition LastDragPositionUnderMouse { get; private set; } = DragPosition.Neither;
    public IMediaViewModel LastMediaUnderMouse { get; private set; }

    private readonly ITimerWrapper _timerWrapper;
    public RippleInsertResolver(ITimerWrapper timerWrapper)
    {
        _timerWrapper = timerWrapper ?? throw new ArgumentNullException(nameof(timerWrapper));
        _timerWrapper.Tick += RippleInsertTimerTick;
    }

    private void RippleInsertTimerTick(object sender, EventArgs e)
    {
        // The start edge inserts at the clip's start time and the end edge at start plus duration,
        // e.g. start 100 and duration 50 give 150.
        var targetStartTime = LastDragPositionUnderMouse == DragPosition.Start
            ? LastMediaUnderMouse.MediaTimeDetails.StartTimeOnTrack
            : LastMediaUnderMouse.MediaTimeDetails.StartTimeOnTrack + LastMediaUnderMouse.MediaTimeDetails.Duration;

        LastMediaUnderMouse.MediaDragger.RippleInsertUpdateDrag(LastMediaUnderMouse.TrackId, targetStartTime);
        Reset();
    }


    public void UpdateTrimEdgeDropZones(IMediaViewModel mediaUnderTarget, DragPosition dragPositionUnderTarget, 
        IMediaProvider mediaProvider)
    {
        // Any selected media on the same track blocks the drop zone, not only the target clip
        // itself.
        var draggingOverSelectedMedia = mediaUnderTarget != null &&
                                        mediaProvider.SelectedMedia().Any(mediaVM => mediaVM.TrackId == mediaUnderTarget.TrackId);

        if (mediaUnderTarget != null &&
            (dragPositionUnderTarget == DragPosition.Start || dragPositionUnderTarget == DragPosition.End) &&
            !draggingOverSelectedMedia &&
            !mediaUnderTarget.IsNotEditable)
        {
            // On the same clip and edge as before, return so the running timer is not restarted.
            if (mediaUnderTarget == LastMediaUnderMouse && dragPositionUnderTarget == LastDragPositionUnderMouse)
            {
                return;
            }

            // Reset first so the previous clip's edge flags are cleared before the new target
            // replaces it.
            Reset();
            LastMediaUnderMouse = mediaUnderTarget;
            LastDragPositionUnderMouse = dragPositionUnderTarget;

            _timerWrapper.StartTimer();

            LastMediaUnderMouse.RippleInsertStartEdgeTimerRunning = LastDragPositionUnderMouse == DragPosition.Start;
            LastMediaUnderMouse.RippleInsertEndEdgeTimerRunning = LastDragPositionUnderMouse == DragPosition.End;
        }
        else
        {
            Reset();
        }
    }

    public void Reset()
    {
        if (LastMediaUnderMouse != null)
        {
            LastMediaUnderMouse.RippleInsertStartEdgeTimerRunning = LastMediaUnderMouse.RippleInsertEndEdgeTimerRunning = false;
        }
        LastMediaUnderMouse = null;
        LastDragPositionUnderMouse = DragPosition.Neither;
        _timerWrapper.StopTimer();
    }
}
