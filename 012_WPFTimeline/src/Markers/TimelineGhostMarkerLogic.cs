/*
 * Shows a ghost marker preview on the timeline itself and adds a timeline marker at the pointer's
 * horizontal position. Both paths require marker editing to be active. Showing the ghost also
 * requires the position to fall within the active media host's range. Resetting clears only the
 * timeline ghost flag and runs unconditionally.
 */
using InteropDependencies.Timeline;
using WPFCommonFiles.EditingState;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.Markers;

public class TimelineGhostMarkerLogic(
    IGhostMarker ghostMarker,
    IEditingStateSignaller editingStateSignaller,
    ITimelineTabContainerViewModel timelineTabContainerViewModel,
    IMarkerManager markerManager) : ITimelineGhostMarkerLogic
{
    private readonly IGhostMarker _ghostMarker = ghostMarker ?? throw new ArgumentNullException(nameof(ghostMarker));
    private readonly IEditingStateSignaller _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
    private readonly ITimelineTabContainerViewModel _timelineTabContainerViewModel = timelineTabContainerViewModel ?? throw new ArgumentNullException(nameof(timelineTabContainerViewModel));
    private readonly IMarkerManager _markerManager = markerManager ?? throw new ArgumentNullException(nameof(markerManager));

    public void SetGhostParameterState(double horizontalPosition)
    {
        if (!_editingStateSignaller.IsMarkerEditing)
        {
            return;
        }

        // A position outside the range returns without hiding the ghost, so a ghost shown earlier
        // stays visible until ResetGhostParameterState runs.
        if (!_timelineTabContainerViewModel.ActiveMediaHost.IsInRange(horizontalPosition))
        {
            return;
        }

        // The flag is set before the frame is computed. This method only ever turns the flag on.
        _ghostMarker.ShouldShowGhostTimelineMarker = true;

        _ghostMarker.SetGhostTimelineMarkerGlobalFrame(horizontalPosition);
    }

    public void ResetGhostParameterState()
    {
        _ghostMarker.ShouldShowGhostTimelineMarker = false;
    }

    public void AddParameter(double horizontalPosition)
    {
        if (!_editingStateSignaller.IsMarkerEditing)
        {
            return;
        }

        // Unlike SetGhostParameterState, adding skips the range check, so the marker manager
        // receives any position.
        _markerManager.AddMarkerToMixer(horizontalPosition);
    }
}
