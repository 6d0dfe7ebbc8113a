/*
 * Runs one edge drag and decides, on the first outward movement, whether to extend a frame instead
 * of trimming. ModifyBegin asks the rule whether extending is allowed. If so, it selects the media
 * and defers the trim; if not, it starts a trim on the boundary modifier at once. On each
 * cumulative delta that points past the edge while extending is still allowed, any open trim is
 * canceled and the frame extender extends the edge once; the shared state then marks the edge as
 * in progress. Other deltas feed the trim, which is started on demand. Completion and cancel end
 * open work only when no extension happened.
 */
using System;
using System.Windows;
using InteropDependencies.Timeline;
using WPFTimeline.AttachedBehaviors;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using static WPFTimeline.ViewModel.ViewModelBase.IMediaMetadata;
using static WPFTimeline.ViewModel.ViewModelBase.MediaViewModelBase;

namespace WPFTimeline.ExtendFrame;

public class TimelineMediaEdgeModifier : IMediaEdgeModifier
{
    private readonly IMediaBoundaryModifier _mediaBoundaryModifier;
    private readonly IFrameExtender _frameExtender;
    private readonly IMediaEdgeModifyRule _mediaEdgeModifyRule;
    private readonly ITimelineMediaBoundaryModificationState _timelineMediaBoundaryModificationState;

    /// <summary>
    /// True while an extension may still happen in this drag; cleared once it happens.
    /// </summary>
    private bool _shouldExtendForCurrentModification;
    /// <summary>
    /// Set when this drag extended a frame; from then on deltas are no longer forwarded to the
    /// trim.
    /// </summary>
    private bool _extended;
    private bool _startedExtendFrame;
    /// <summary>
    /// True while a trim is open on the boundary modifier and must still be completed or canceled.
    /// </summary>
    private bool _startedModification;
    private bool _isRippleMode;

    public TimelineMediaEdgeModifier(IMediaBoundaryModifier mediaBoundaryModifier,
            IFrameExtender frameExtender,
            IMediaEdgeModifyRule mediaEdgeModifyRule,
            ITimelineMediaBoundaryModificationState timelineMediaBoundaryModificationState)
    {
        _mediaEdgeModifyRule = mediaEdgeModifyRule ?? throw new ArgumentNullException(nameof(mediaEdgeModifyRule));
        _mediaBoundaryModifier = mediaBoundaryModifier ?? throw new ArgumentNullException(nameof(mediaBoundaryModifier));
        _frameExtender = frameExtender ?? throw new ArgumentNullException(nameof(frameExtender));
        _timelineMediaBoundaryModificationState = timelineMediaBoundaryModificationState ?? throw new ArgumentNullException(nameof(timelineMediaBoundaryModificationState));
    }

    public void ModifyBegin(bool isShiftDown,
            DragPosition dragPosition,
            IMediaMetadata mediaMetadata)
    {
        _isRippleMode = isShiftDown;
        // Clears the edge's flag before asking the rule, because the rule refuses to extend while
        // that flag is set.
        _timelineMediaBoundaryModificationState.SetModificationInProgress(dragPosition, false);

        _shouldExtendForCurrentModification =
                _mediaEdgeModifyRule.ShouldExtend(mediaMetadata.MediaId, dragPosition, _isRippleMode);

        if (_shouldExtendForCurrentModification)
            mediaMetadata.SetIsSelected(true, false);

        if (!_shouldExtendForCurrentModification)
        {
            _mediaBoundaryModifier.ModifyBegin(isShiftDown, dragPosition, mediaMetadata);
            _startedModification = true;
        }
    }

    public void ModifyCumulativeDelta(long totalTimeDeltaDuringCurrentModification,
            Point mousePosition,
            DragPosition dragPosition,
            IMediaMetadata mediaMetadata)
    {
        // Example, End edge: a delta of -2 first starts a trim further below. A later +1 cancels
        // that trim and extends instead. Because the flag is cleared afterwards, the extension
        // happens at most once per drag.
        if (_shouldExtendForCurrentModification && ModifyDeltasAreBeyondEdge(totalTimeDeltaDuringCurrentModification, dragPosition))
        {
            // A trim started by an earlier inward delta is canceled, so the extension starts from
            // the original edge.
            if (_startedModification)
            {
                _mediaBoundaryModifier.ModifyCanceled(dragPosition, mediaMetadata);
                _startedModification = false;
            }
            _frameExtender.StartExtendFrame();
            _startedExtendFrame = true;
            _extended = true;
            _frameExtender.EdgeExtendFrame(dragPosition, _isRippleMode);
            _shouldExtendForCurrentModification = false;
            _timelineMediaBoundaryModificationState.SetModificationInProgress(dragPosition, true);
        }

        // After an extension, deltas for the rest of the drag are ignored.
        if (!_extended)
        {
            // A trim not started at begin, because extending was allowed, starts at its first delta.
            if (!_startedModification)
            {
                _mediaBoundaryModifier.ModifyBegin(_isRippleMode, dragPosition, mediaMetadata);
                _startedModification = true;
            }
            _mediaBoundaryModifier.ModifyCumulativeDelta(totalTimeDeltaDuringCurrentModification, mousePosition,
                    dragPosition, mediaMetadata);
        }
    }

    public void ModifyCompleted(DragPosition dragPosition,
            IMediaMetadata mediaMetadata)
    {
        // When an extension happened, only the extended and ripple flags are reset here.
        if (!_extended)
        {
            if (_startedModification)
            {
                _mediaBoundaryModifier.ModifyCompleted(dragPosition, mediaMetadata);
                _startedModification = false;
            }

            if (_startedExtendFrame)
            {
                _frameExtender.EndExtendFrame(true);
                _startedExtendFrame = false;
            }

            _timelineMediaBoundaryModificationState.SetModificationInProgress(dragPosition, false);
        }

        _extended = false;
        _isRippleMode = false;
    }

    public void ModifyCanceled(DragPosition dragPosition,
        IMediaMetadata mediaMetadata)
    {
        if (!_extended)
        {
            if (_startedModification)
            {
                _mediaBoundaryModifier.ModifyCanceled(dragPosition, mediaMetadata);
                _startedModification = false;
            }

            if (_startedExtendFrame)
            {
                _frameExtender.EndExtendFrame(false);
                _startedExtendFrame = false;
            }

            _timelineMediaBoundaryModificationState.SetModificationInProgress(dragPosition, false);
        }

        _extended = false;
        _isRippleMode = false;
    }

    private bool ModifyDeltasAreBeyondEdge(long cumulativeDelta,
            DragPosition dragPosition)
    {
        // The End edge goes outward with positive deltas and Start with negative ones; a delta of
        // 0 never counts as beyond.
        return (dragPosition == DragPosition.End)
            ? cumulativeDelta > 0
            : cumulativeDelta < 0;
    }
}
