/*
 * Shows a ghost marker preview over a clip while the pointer hovers, and adds a marker to that
 * clip on request. Both actions do nothing unless marker editing is active. The ghost service and
 * the clip view model each hold a show flag, and the two are always set together. Resetting hides
 * the ghost whatever the editing state.
 */
using WPFCommonFiles.EditingState;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Markers;

public class MediaGhostMarkerLogic(
    IGhostMarker ghostMarker,
    IEditingStateSignaller editingStateSignaller,
    IMarkerManager markerManager) : IMediaGhostMarkerLogic
{
    private readonly IGhostMarker _ghostMarker = ghostMarker ?? throw new ArgumentNullException(nameof(ghostMarker));
    private readonly IEditingStateSignaller _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
    private readonly IMarkerManager _markerManager = markerManager ?? throw new ArgumentNullException(nameof(markerManager));

    public void SetGhostParameterState(
        double horizontalPosition,
        IMediaViewModel mediaViewModel)
    {
        if (!_editingStateSignaller.IsMarkerEditing)
        {
            return;
        }

        // On a clip that is not editable the ghost is hidden, but its frame is still updated from
        // the position.
        var showSnapLine = !mediaViewModel.IsNotEditable;

        _ghostMarker.ShouldShowGhostMediaMarker = showSnapLine;
        mediaViewModel.ShouldShowGhostMarker = showSnapLine;

        _ghostMarker.SetGhostMediaMarkerGlobalFrame(horizontalPosition, mediaViewModel);
    }

    public void ResetGhostParameterState(IMediaViewModel mediaViewModel)
    {
        // Runs without the editing check, so the ghost can be cleared even after marker editing
        // has ended.
        _ghostMarker.ShouldShowGhostMediaMarker = false;
        mediaViewModel.ShouldShowGhostMarker = false;
    }

    public void AddParameter(
         double horizontalPosition,
          IMediaViewModel mediaViewModel)
    {
        if (!_editingStateSignaller.IsMarkerEditing)
        {
            return;
        }

        // The marker manager turns the horizontal position into a frame on the clip.
        _markerManager.AddMarkerToMedia(horizontalPosition, mediaViewModel);
    }
}
