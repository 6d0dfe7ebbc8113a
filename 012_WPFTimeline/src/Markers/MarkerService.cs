/*
 * Turns marker actions from the UI into calls on the timeline engine and the selection gate. A
 * marker whose MediaId is zero or less is treated as a timeline marker, and any other marker as a
 * clip marker. Each kind goes to a different engine or gate overload. New markers are placed by
 * converting a frame to time units with the project's DurationPerFrame. FocusOnMarkerNameEvent is
 * published only when no marker already sat at the target frame, which starts inline renaming.
 * Showing a marker is handed to the parameter service using the repository's MixerMarkers view.
 */
using InteropDependencies;
using InteropDependencies.Timeline;
using WPFCommonFiles.Interfaces;
using Prism.Events;
using SharedManagedTypes;
using WPFCommonFiles.Events;
using WPFCommonFiles.Input;
using WPFTimeline.Interfaces;
using WPFTimeline.Parameters;

namespace WPFTimeline.Markers;

public class MarkerService(
    ITimeline timeline,
    ISelectionGate selectionGate,
    IEventAggregator eventAggregator,
    IMediaProvider mediaProvider,
    IMarkerRepository markerRepository,
    ITimelineParameterService timelineParameterService,
    WPFCommonFiles.ProjectEditRate.IProjectRatesProvider projectRatesProvider
) : IMarkerService
{
    private readonly ITimeline _timeline = timeline ?? throw new ArgumentNullException(nameof(timeline));
    private readonly ISelectionGate _selectionGate = selectionGate ?? throw new ArgumentNullException(nameof(selectionGate));
    private readonly IEventAggregator _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
    private readonly IMediaProvider _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
    private readonly IMarkerRepository _markerRepository = markerRepository ?? throw new ArgumentNullException(nameof(markerRepository));
    private readonly ITimelineParameterService _timelineParameterService = timelineParameterService ?? throw new ArgumentNullException(nameof(timelineParameterService));
    private readonly WPFCommonFiles.ProjectEditRate.IProjectRatesProvider _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));

    /// <summary>
    /// Checks only the frame and ignores media visibility, unlike
    /// MarkersExistOnTimelineOrVisibleMedia.
    /// </summary>
    private bool MarkerExistsAtFrame(IEnumerable<ParameterViewModel> markers, long frame)
    {
        return markers.Any(m => m.GlobalFrame == frame);
    }

    public bool MarkersExistOnTimelineOrVisibleMedia(IEnumerable<ParameterViewModel> markers, long frame)
    {
        // A MediaId of zero or less counts as a timeline marker and always matches; a clip marker
        // matches only when its media exists and is not invisible.
        return markers.Any(m => m.GlobalFrame == frame && (m.MediaId <= (ObjectId)0 || (_mediaProvider.MediaFromId(m.MediaId) != null && !(_mediaProvider.MediaFromId(m.MediaId)?.IsInvisible ?? true))));
    }

    public void AddMarkerToMedia(IEnumerable<ParameterViewModel> markers, long frameOnMedia, long globalFrame, ObjectId mediaId)
    {
        // Checked before the engine call, so it only sees markers that existed before this add.
        // For example, if a marker already sits at global frame 120, adding another at 120
        // publishes no rename focus event.
        var showInlineRenaming = !MarkerExistsAtFrame(markers, globalFrame);

        // The engine receives the position within the clip (frameOnMedia). globalFrame is used
        // only for the existence check above.
        _timeline.AddMarkerToMedia(mediaId, TimeHelper.FrameToTimeUnits(frameOnMedia, _projectRatesProvider.DurationPerFrame));

        if (showInlineRenaming)
        {
            _eventAggregator.GetEvent<FocusOnMarkerNameEvent>().Publish();
        }
    }

    public void AddMarkerToTimeline(IEnumerable<ParameterViewModel> markers, long frame)
    {
        var showInlineRenaming = !MarkerExistsAtFrame(markers, frame);

        _timeline.AddMarkerToTimeline(TimeHelper.FrameToTimeUnits(frame, _projectRatesProvider.DurationPerFrame));

        if (showInlineRenaming)
        {
            _eventAggregator.GetEvent<FocusOnMarkerNameEvent>().Publish();
        }
    }

    public void StartMarkerDrag(ParameterViewModel parameter)
    {
        // Match the original behavior: When starting to drag a marker, set 
        // it as the currently selected Marker
        var isMultipleSelect = KeyboardUtil.IsMultipleSelectionKeyDown() && parameter.IsSelected;
        // If the multi-select key is down but this marker is not selected, SelectMarker runs with
        // multiple set to true and adds the marker to the current selection. With the key down and
        // the marker already selected, the existing selection is left as it is, so the whole group
        // can be dragged.
        if (!isMultipleSelect) SelectMarker(parameter, true);

        // Selection is settled before the engine begins the drag, and IsDragging is set only once
        // the drag has started.
        _timeline.StartMarkerDrag();
        parameter.IsDragging = true;
    }

    public void EndMarkerDrag(ParameterViewModel parameter)
    {
        // Reverses StartMarkerDrag in the same order: the engine drag ends first, then the view
        // model flag is cleared.
        _timeline.EndMarkerDrag();
        parameter.IsDragging = false;
    }

    public void DragMarker(ParameterViewModel parameter, long time)
    {
        // Check if it's a timeline marker based on its MediaId.
        if (parameter.MediaId <= (ObjectId)0)
        {
            // Timeline markers are identified by their ParameterId alone; clip markers also need
            // their MediaId.
            _timeline.MarkerDragOnTimeline(parameter.ParameterId, time);
            return;
        }

        _timeline.MarkerDragOnMedia(parameter.MediaId, parameter.ParameterId, time);
    }

    public void SelectMarker(ParameterViewModel marker, bool isSelected)
    {
        // The key state is read on every call. When DeselectMarkers runs with the key held, each
        // deselection is sent with multiple set to true.
        var multiple = KeyboardUtil.IsMultipleSelectionKeyDown();

        // Check if it's a timeline marker based on its MediaId
        if (marker.MediaId <= (ObjectId)0)
        {
            _selectionGate.SelectMarker(marker.ParameterId, isSelected, multiple);
            return;
        }

        _selectionGate.SelectMarker(marker.MediaId, marker.ParameterId, isSelected, multiple);
    }

    public void DeselectMarkers(IEnumerable<ParameterViewModel> markers)
    {
        // Only markers that are currently selected cause a gate call; unselected ones are skipped.
        foreach (var marker in markers)
        {
            if (marker.IsSelected)
            {
                SelectMarker(marker, false);
            }
        }
    }

    public void ShowMarker(ParameterViewModel parameterViewModel)
    {
        // Passes the unfiltered MixerMarkers view rather than VisibleMarkersInMixer.
        _timelineParameterService.ShowParameter(_markerRepository.MixerMarkers, parameterViewModel);
    }
}
