/*
 * Builds marker view models. One factory keeps the pixels-per-frame provider, project rates
 * provider and marker service given at construction and hands those same instances to each
 * MarkerViewModel it creates, filling its ids, frames and text from the Create arguments.
 */
using InteropDependencies;
using System;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Parameters;

namespace WPFTimeline.Markers
{
  public class MarkerFactory : IMarkerFactory
  {
    private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
    private readonly IProjectRatesProvider _projectRatesProvider;
    private readonly IMarkerService _markerService;

    public MarkerFactory(IPixelsPerFrameProvider pixelsPerFrameProvider,
            IProjectRatesProvider projectRatesProvider,
            IMarkerService markerService)
    {
      // Any null dependency throws ArgumentNullException here, so created view models never
      // receive a null provider or service.
      _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
      _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
      _markerService = markerService ?? throw new ArgumentNullException(nameof(markerService));
    }

    /// <summary>
    /// Each call returns a new MarkerViewModel typed as ParameterViewModel.
    /// </summary>
    public ParameterViewModel Create(ObjectId mediaId, ObjectId markerId,
      long globalFrame, long parametricFrame, string text) =>
      new MarkerViewModel(_pixelsPerFrameProvider, _projectRatesProvider, _markerService)
      {
        MediaId = mediaId,
        ParameterId = markerId,
        GlobalFrame = globalFrame,
        ParametricFrame = parametricFrame,
        Text = text
      };
  }
}
