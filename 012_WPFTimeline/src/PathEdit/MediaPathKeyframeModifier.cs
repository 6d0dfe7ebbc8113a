/*
 * Keeps the per-media keyframe view models in step with the track's media-path keyframe events and
 * the selection gate's path-point selection events. Each handler uses the media provider to find a
 * media view model, looks keyframes up by id, and skips any media or keyframe it does not find.
 * Added keyframes become new PathEditKeyframeViewModel instances. Removed ones are looked up and
 * handed back to their media. Changed ones get new frame and point values, and selection changes
 * set IsSelected. Segments that own the affected keyframes are then told to refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using InteropDependencies.PathEdit;
using InteropDependencies.Timeline;
using InteropDependencies.Timeline.Tracks;
using SharedManagedTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.PathEdit;

public class MediaPathKeyframeModifier
{
    public MediaPathKeyframeModifier(
        ITrack trackGate, 
        IPathEditGate pathEditGate, 
        ISelectionGate selectionGate,
        IMediaProvider mediaProvider,
        IPixelsPerFrameProvider pixelsPerFrameProvider, 
        IProjectRatesProvider projectRatesProvider,
        ITimelineCommandProvider timelineCommandProvider)
    {
        _trackGate = trackGate ?? throw new ArgumentNullException(nameof(trackGate));
        _pathEditGate = pathEditGate ?? throw new ArgumentNullException(nameof(pathEditGate));
        _selectionGate = selectionGate ?? throw new ArgumentNullException(nameof(selectionGate));
        _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
        _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
        _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
        _timelineCommandProvider = timelineCommandProvider ?? throw new ArgumentNullException(nameof(timelineCommandProvider));
        // The subscriptions are made once, here, so every later add, remove or change on the track
        // and every selection change reaches the handlers below.
        _trackGate.MediaPathKeyframesAdded += OnMediaPathKeyframesAdded;
        _trackGate.MediaPathKeyframesRemoved += OnMediaPathKeyframesRemoved;
        _trackGate.MediaPathKeyframesChanged += OnMediaPathKeyframesChanged;
        _selectionGate.PathEditPointSelectionChanged += OnPathEditPointSelectionChanged;
    }

    private void OnMediaPathKeyframesAdded(object? sender, PathEditKeyframeEventArgs e)
    {
        // Grouping by media id means each media is looked up once and gets all its new keyframes
        // in one AddMediaPathKeyframes call. For example, keyframes on media A, A and B give two
        // lookups and two calls.
        foreach (var group in e.Keyframes.GroupBy(info => info.MediaId))
        {
            var mediaId = group.Key;
            IMediaViewModel? media = _mediaProvider.MediaFromId(mediaId);
            // Media with no view model is skipped, and groups that come later are still handled.
            if (media == null)
            {
                continue;
            }
            var keyframeViewModels = group.Select(keyframeInfo => new PathEditKeyframeViewModel(
                    _pathEditGate,
                    _pixelsPerFrameProvider, 
                    _projectRatesProvider,
                    _timelineCommandProvider,
                    media.MediaTimeDetails,
                    new MediaPathSegmentEditor(_pathEditGate))
                    {
                        ParentMediaId = mediaId,
                        Id = keyframeInfo.KeyframeId,
                        KeyframeParametricFrame = TimeHelper.TimeUnitsToFrame(keyframeInfo.ParametricTime, _projectRatesProvider.DurationPerFrame),
                        PointX = keyframeInfo.PointX,
                        PointY = keyframeInfo.PointY
                    });
            if (!keyframeViewModels.Any())
            {
                return;
            }
            media.AddMediaPathKeyframes(keyframeViewModels);
        }
    }

    private void OnMediaPathKeyframesRemoved(object? sender, PathEditKeyframeEventArgs e)
    {
        foreach (var group in e.Keyframes.GroupBy(info => info.MediaId))
        {
            var mediaId = group.Key;
            IMediaViewModel? media = _mediaProvider.MediaFromId(mediaId);
            if (media != null)
            {
                // Removal goes by keyframe id and looks up the view models the media already
                // holds, rather than building new ones.
                var keyframeViewModels = group.Select(keyframeInfo => media.MediaPathKeyframeWithId(keyframeInfo.KeyframeId));
                media.RemoveMediaPathKeyframes(keyframeViewModels);
            }
        }
    }

    private void OnMediaPathKeyframesChanged(object? sender, PathEditKeyframeEventArgs e)
    {
        // A set is used, so a segment with several changed keyframes is told only once. Three
        // moved keyframes in one segment give one KeyframeWithinSegmentMoved call.
        var PathEditSegmentsChanged = new HashSet<IPathEditSegmentViewModel>();
        foreach (PathEditKeyframeInfo keyframeInfo in e.Keyframes)
        {
            IMediaViewModel? media = _mediaProvider.MediaFromId(keyframeInfo.MediaId);
            if (media != null)
            {
                // A keyframe with no view model on its media is skipped, and its segment is not
                // collected.
                IPathEditKeyframeViewModel? keyframeViewModel = media.MediaPathKeyframeWithId(keyframeInfo.KeyframeId);
                if (keyframeViewModel != null)
                {
                    keyframeViewModel.KeyframeParametricFrame = TimeHelper.TimeUnitsToFrame(keyframeInfo.ParametricTime, _projectRatesProvider.DurationPerFrame);
                    keyframeViewModel.PointX = keyframeInfo.PointX;
                    keyframeViewModel.PointY = keyframeInfo.PointY;
                    IPathEditSegmentViewModel? segmentViewModel = media.MediaPathSegmentWithKeyframeId(keyframeInfo.KeyframeId);
                    if (segmentViewModel != null)
                    {
                        PathEditSegmentsChanged.Add(segmentViewModel);
                    }
                }
            }
        }
        // Segments are notified only after every keyframe value in the event has been written, so
        // each segment sees all of its keyframes' new values.
        foreach (IPathEditSegmentViewModel segmentViewModel in PathEditSegmentsChanged)
        {
            segmentViewModel.KeyframeWithinSegmentMoved();
        }
    }

    /// <summary>
    /// Selections are applied before deselections, so a point listed in both ends up deselected.
    /// Unlike the change handler, this one does not gather segments in a set: a segment gets one
    /// KeyframeWithinSegmentChangedSelection call for each affected keyframe.
    /// </summary>
    private void OnPathEditPointSelectionChanged(object? sender, PathEditPointSelectionChangedEventArgs e)
    {
        foreach (PathEditPointSelectionChanged pointInfo in e.SelectedPathEditPoints)
        {
            IMediaViewModel? media = _mediaProvider.MediaFromId(pointInfo.MediaId);
            if (media != null)
            {
                IPathEditKeyframeViewModel? keyframeViewModel = media.MediaPathKeyframeWithId(pointInfo.KeyframeId);
                if (keyframeViewModel != null)
                {
                    keyframeViewModel.IsSelected = true;
                    IPathEditSegmentViewModel? segmentViewModel = media.MediaPathSegmentWithKeyframeId(pointInfo.KeyframeId);
                    if (segmentViewModel !=  null)
                    {
                        segmentViewModel.KeyframeWithinSegmentChangedSelection();
                    }
                }
            }
        }
        // Works like the loop above but clears IsSelected.
        foreach (PathEditPointSelectionChanged pointInfo in e.DeselectedPathEditPoints)
        {
            IMediaViewModel? media = _mediaProvider.MediaFromId(pointInfo.MediaId);
            if (media != null)
            {
                IPathEditKeyframeViewModel? keyframeViewModel = media.MediaPathKeyframeWithId(pointInfo.KeyframeId);
                if (keyframeViewModel != null)
                {
                    keyframeViewModel.IsSelected = false;
                    IPathEditSegmentViewModel? segmentViewModel = media.MediaPathSegmentWithKeyframeId(pointInfo.KeyframeId);
                    if (segmentViewModel !=  null)
                    {
                        segmentViewModel.KeyframeWithinSegmentChangedSelection();
                    }
                }
            }
        }
    }
    
    private readonly ITrack _trackGate;
    private readonly IPathEditGate _pathEditGate;
    private readonly ISelectionGate _selectionGate;
    private readonly IMediaProvider _mediaProvider;
    private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
    private readonly IProjectRatesProvider _projectRatesProvider;
    private readonly ITimelineCommandProvider _timelineCommandProvider;
}
