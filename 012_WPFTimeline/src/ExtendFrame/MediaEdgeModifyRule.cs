/*
 * Decides whether a drag on a media edge should extend a frame. Alt must be held, no extension may
 * already be in progress for that edge, and the frame extender must accept the edge for the given
 * ripple mode.
 */
using System;
using System.Windows.Input;
using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonFiles.Wrappers;
using WPFTimeline.ViewModel.MediaViewModel;

namespace WPFTimeline.ExtendFrame;

public class MediaEdgeModifyRule : IMediaEdgeModifyRule
{
    private readonly IKeyboard _keyboard;
    private readonly ITimelineMediaBoundaryModificationState _timelineMediaBoundaryModificationState;
    private readonly IFrameExtender _frameExtender;

    public MediaEdgeModifyRule(IKeyboard keyboard,
            ITimelineMediaBoundaryModificationState timelineMediaBoundaryModificationState,
            IFrameExtender frameExtender)
    {
        _keyboard = keyboard ?? throw new ArgumentNullException(nameof(keyboard));
        _timelineMediaBoundaryModificationState = timelineMediaBoundaryModificationState ?? throw new ArgumentNullException(nameof(timelineMediaBoundaryModificationState));
        _frameExtender = frameExtender ?? throw new ArgumentNullException(nameof(frameExtender));
    }

    public bool ShouldExtend(ObjectId mediaId, DragPosition dragPosition, bool isRippleMode)
    {
        // The && short-circuits, so the modification state and the frame extender are consulted
        // only while Alt is held.
        return IsAltDown() && IsMediaExtendable(mediaId, dragPosition, isRippleMode);
    }

    /// <summary>
    /// HasFlag means Alt still counts when it is combined with other modifiers, for example
    /// Alt+Shift.
    /// </summary>
    private bool IsAltDown() => _keyboard.GetModifiers.HasFlag(ModifierKeys.Alt);

    private bool IsMediaExtendable(ObjectId mediaId, DragPosition dragPosition, bool isRippleMode)
    {
        // The in-progress flag for an edge blocks a second extension on that edge until the flag
        // is cleared again.
        return !_timelineMediaBoundaryModificationState.IsModificationInProgress(dragPosition) && _frameExtender.CanEdgeExtendFrame(mediaId, dragPosition, isRippleMode);
    }
}
