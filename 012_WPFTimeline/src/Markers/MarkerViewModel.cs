using WPFCommonFiles.Interfaces;
using WPFTimeline.Parameters;

namespace WPFTimeline.Markers;

/// <summary>
/// Marker-specific parameter view model; holds the marker service so views bound to it can drive
/// selection and dragging.
/// </summary>
public class MarkerViewModel : ParameterViewModel
{
    public MarkerViewModel(IPixelsPerFrameProvider pixelsPerFrameProvider, WPFCommonFiles.ProjectEditRate.IProjectRatesProvider projectRatesProvider, IMarkerService markerService) :
        base(pixelsPerFrameProvider, projectRatesProvider)
    {
        // Required; a null service throws here rather than on the first drag or select.
        MarkerService = markerService ?? throw new ArgumentNullException(nameof(markerService));
    }

    public IMarkerService MarkerService { get; }

    /// <summary>
    /// The marker's id, which the factory stores as the parameter id.
    /// </summary>
    public ObjectId MarkerId => ParameterId;
}
