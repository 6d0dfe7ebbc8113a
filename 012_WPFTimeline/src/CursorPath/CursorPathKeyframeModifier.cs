/*
 * Mirrors cursor path keyframe changes from the track into each media item's path edit view
 * models. Added, removed and changed keyframes arrive with their media id, and ids the media
 * provider cannot resolve are skipped. Parametric times are converted to frames using the
 * project's duration per frame. After keyframe values or selection change, the segment holding
 * each affected keyframe is notified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using InteropDependencies.PathEdit;
using InteropDependencies.Timeline;
using InteropDependencies.Timeline.Tracks;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using WPFTimeline.PathEdit;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.CursorPath;

public class CursorPathKeyframeModifier
{
    private readonly ITrack _trackGate;
    private readonly IPathEditGate _pathEditGate;
    private readonly ISelectionGate _selectionGate;
    private readonly IMediaProvider _mediaProvider;
    private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
    private readonly IProjectRatesProvider _projectRatesProvider;
    private readonly ITimelineCommandProvider _timelineCommandProvider;

    /// <summary>
    /// All dependencies are required. The track's three keyframe events and the path edit point
    /// selection event are subscribed here, so handling starts as soon as the instance exists.
    /// </summary>
    public CursorPathKeyframeModifier(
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

        _trackGate.CursorPathKeyframesAdded += OnCursorPathKeyframesAdded;
        _trackGate.CursorPathKeyframesRemoved += OnCursorPathKeyframesRemoved;
        _trackGate.CursorPathKeyframesChanged += OnCursorPathKeyframesChanged;
        _selectionGate.PathEditPointSelectionChanged += OnPathEditPointSelectionChanged;
    }

    /// <summary>
    /// Groups incoming keyframes by media id so each known media receives a single
    /// AddCursorPathKeyframes call with all of its new keyframes.
    /// </summary>
    private void OnCursorPathKeyframesAdded(object sender, PathEditKeyframeEventArgs e)
    {
        foreach (IGrouping<ObjectId, PathEditKeyframeInfo> group in e.Keyframes.GroupBy(info => info.MediaId))
        {
            ObjectId mediaId = group.Key;
            var media = _mediaProvider.MediaFromId(mediaId);
            // Skips an unknown media id so later groups in the same event are still added.
            if (media == null)
            {
                continue;
            }
            // Each new view model gets the media's time details and its own
            // CursorPathSegmentEditor. Its frame is the parametric time converted by the project's
            // duration per frame, and its point comes straight from the event.
            IEnumerable<PathEditKeyframeViewModel> keyframesToAdd = group.Select(keyframeInfo => new PathEditKeyframeViewModel(_pathEditGate, _pixelsPerFrameProvider, _projectRatesProvider, _timelineCommandProvider, media.MediaTimeDetails,
                new CursorPathSegmentEditor(_pathEditGate))
                {
                    ParentMediaId = mediaId,
                    Id = keyframeInfo.KeyframeId,
                    KeyframeParametricFrame = SharedManagedTypes.TimeHelper.TimeUnitsToFrame(keyframeInfo.ParametricTime, _projectRatesProvider.DurationPerFrame),
                    PointX = keyframeInfo.PointX,
                    PointY = keyframeInfo.PointY
                });
            if (!keyframesToAdd.Any())
            {
                return;
            }
            media.AddCursorPathKeyframes(keyframesToAdd);
        }
    }

    /// <summary>
    /// Resolves each removed keyframe to the media's view model by id and passes the whole group to
    /// RemoveCursorPathKeyframes in one call; groups for unknown media are skipped.
    /// </summary>
    private void OnCursorPathKeyframesRemoved(object sender, PathEditKeyframeEventArgs e)
    {
        foreach (IGrouping<ObjectId, PathEditKeyframeInfo> group in e.Keyframes.GroupBy(info => info.MediaId))
        {
            ObjectId mediaId = group.Key;
            var media = _mediaProvider.MediaFromId(mediaId);
            if (media != null)
            {
                var keyFramesToRemove = group.Select(keyframeInfo => media.CursorPathKeyframeWithId(keyframeInfo.KeyframeId));
                media.RemoveCursorPathKeyframes(keyFramesToRemove);
            }
        }
    }

    /// <summary>
    /// Applies new frame and position values to each known keyframe. The segments that contain them
    /// are collected in a set, so each segment is notified once even when several of its keyframes
    /// move in the same event.
    /// </summary>
    private void OnCursorPathKeyframesChanged(object sender, PathEditKeyframeEventArgs e)
    {
        HashSet<IPathEditSegmentViewModel> segmentsToNotify = new ();
        foreach (PathEditKeyframeInfo keyframeInfo in e.Keyframes)
        {
            var media = _mediaProvider.MediaFromId(keyframeInfo.MediaId);
            if (media == null)
            {
                continue;
            }
            IPathEditKeyframeViewModel? keyframeToChange = media.CursorPathKeyframeWithId(keyframeInfo.KeyframeId);
            if (keyframeToChange == null)
            {
                continue;
            }
            keyframeToChange.KeyframeParametricFrame = SharedManagedTypes.TimeHelper.TimeUnitsToFrame(keyframeInfo.ParametricTime, _projectRatesProvider.DurationPerFrame);
            keyframeToChange.PointX = keyframeInfo.PointX;
            keyframeToChange.PointY = keyframeInfo.PointY;

            // The segment lookup comes after the keyframe is updated; a keyframe that belongs to
            // no segment just skips notification.
            IPathEditSegmentViewModel? segmentToNotify = media.CursorPathSegmentWithKeyframeId(keyframeInfo.KeyframeId);
            if (segmentToNotify != null)
            {
                segmentsToNotify.Add(segmentToNotify);
            }
        }

        // Notification happens only after all keyframes are updated, so each segment sees its
        // final keyframe values.
        foreach (var segment in segmentsToNotify)
        {
            segment.KeyframeWithinSegmentMoved();
        }
    }

    /// <summary>
    /// Applies IsSelected to the keyframes listed in the event and tells each affected segment its
    /// selection changed. The selected list is processed before the deselected one, so a keyframe
    /// in both lists ends up deselected.
    /// </summary>
    private void OnPathEditPointSelectionChanged(object sender, PathEditPointSelectionChangedEventArgs e)
    {
        foreach (var selectedKeyframe in e.SelectedPathEditPoints)
        {
            IMediaViewModel? media = _mediaProvider.MediaFromId(selectedKeyframe.MediaId);
            if (media == null)
            {
                continue;
            }
            var kvm = media.CursorPathKeyframeWithId(selectedKeyframe.KeyframeId);
            if (kvm == null)
            {
                continue;
            }
            kvm.IsSelected = true;

            IPathEditSegmentViewModel? pesvm = media.CursorPathSegmentWithKeyframeId(selectedKeyframe.KeyframeId);
            // Unlike the change handler, segments are notified per keyframe, so a segment with two
            // selected keyframes is told twice.
            pesvm?.KeyframeWithinSegmentChangedSelection();
        }

        foreach (var deselectedKeyframe in e.DeselectedPathEditPoints)
        {
            IMediaViewModel? media = _mediaProvider.MediaFromId(deselectedKeyframe.MediaId);
            if (media == null)
            {
                continue;
            }
            var kvm = media.CursorPathKeyframeWithId(deselectedKeyframe.KeyframeId);
            if (kvm == null)
            {
                continue;
            }
            kvm.IsSelected = false;

            IPathEditSegmentViewModel? pesvm = media.CursorPathSegmentWithKeyframeId(deselectedKeyframe.KeyframeId);
            pesvm?.KeyframeWithinSegmentChangedSelection();
        }
    }
}
