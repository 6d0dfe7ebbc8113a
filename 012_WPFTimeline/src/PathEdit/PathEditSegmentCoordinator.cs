/*
 * Keeps all path keyframes in one list sorted by parametric frame and groups them into segments.
 * After every add, remove or frame-rate change, RebuildSegments rebuilds all segments from scratch
 * and raises SegmentsRebuilt. The first keyframe opens a segment, and so does each keyframe that
 * the segment editor reports as the last in a pause point; every other keyframe joins the current
 * segment. CanAddPathPoint and CanAddPathSegment use this grouping to decide whether a frame lies
 * inside a segment or in a gap. GetSegments and GetKeyframes return the live lists.
 */
using InteropDependencies;
using InteropDependencies.PathEdit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;

namespace WPFTimeline.PathEdit
{
    public class PathEditSegmentCoordinator : IPathEditSegmentCoordinator
    {
        /// <summary>
        /// The list stays sorted by ascending KeyframeParametricFrame with at most one keyframe per
        /// frame, because AddKeyframes replaces any keyframe at the same frame and inserts in
        /// order.
        /// </summary>
        private List<IPathEditKeyframeViewModel> _keyframes;
        private List<IPathEditSegmentViewModel> _segments;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly IProjectRatesProvider _projectRatesProvider;
        private readonly IPathEditGate _pathEditGate;
        private readonly IPathEditSegmentEditor _pathEditSegmentEditor;

        public PathEditSegmentCoordinator(IPixelsPerFrameProvider pixelsPerFrameProvider, IProjectRatesProvider projectRatesProvider, IPathEditGate pathEditGate,
            IPathEditSegmentEditor pathEditSegmentEditor)
        {
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
            _pathEditGate = pathEditGate ?? throw new ArgumentNullException(nameof(pathEditGate));
            _pathEditSegmentEditor = pathEditSegmentEditor ?? throw new ArgumentNullException(nameof(pathEditSegmentEditor));

            _keyframes = new List<IPathEditKeyframeViewModel>();
            _segments = new List<IPathEditSegmentViewModel>();

            // A weak subscription, so the rates provider does not keep this coordinator alive.
            WeakEventManager<IProjectRatesProvider, FrameRateChangedEventArgs>.AddHandler(_projectRatesProvider, nameof(_projectRatesProvider.FrameRateChanged),
              OnFrameRateChanged);
        }

        private void OnFrameRateChanged(object sender, FrameRateChangedEventArgs e)
        {
            foreach (var keyframe in _keyframes)
            {
                // Each stored frame is converted to the new rate before segments are rebuilt from
                // the updated frames.
                keyframe.KeyframeParametricFrame = e.ConvertOldFrameToNewFrame(keyframe.KeyframeParametricFrame);
            }

            RebuildSegments();
        }

        public event EventHandler SegmentsRebuilt;

        // These timelinePathKeyframes doen't need to be filtered by parentMediaId. In fact, this class has no knowledge of the parentMediaId
        public void AddKeyframes(IEnumerable<IPathEditKeyframeViewModel> addedKeyframeVMs)
        {
            foreach (var addedKeyframeVM in addedKeyframeVMs)
            {
                // A null entry ends the whole call, so the remaining keyframes are not added and
                // segments are not rebuilt.
                if (addedKeyframeVM == null)
                    return;

                // A keyframe already at the same frame is replaced by the new one.
                var existingKeyframeVM = _keyframes.LastOrDefault(x => x.KeyframeParametricFrame == addedKeyframeVM.KeyframeParametricFrame);
                if (existingKeyframeVM != null)
                    _keyframes.Remove(existingKeyframeVM);
                
                // Inserts after the last keyframe with a smaller frame. Example: frames [10, 20,
                // 40]; adding 30 finds 20 at index 1 and inserts at index 2, giving [10, 20, 30,
                // 40]. Adding 5 finds none and inserts at index 0.
                var nearestKeyframeVM = _keyframes.LastOrDefault(x => x.KeyframeParametricFrame < addedKeyframeVM.KeyframeParametricFrame);
                if (nearestKeyframeVM == null)
                    _keyframes.Insert(0, addedKeyframeVM);
                else
                    _keyframes.Insert(_keyframes.IndexOf(nearestKeyframeVM) + 1, addedKeyframeVM);
            }

            RebuildSegments();
        }

        public void ResetAll()
        {
            // The list is copied because RemoveKeyframes removes items from _keyframes while it
            // loops.
            RemoveKeyframes(_keyframes.ToList());
        }

        public void RemoveKeyframes(IEnumerable<IPathEditKeyframeViewModel> removedKeyframeVMs)
        {
            foreach (var removedKeyframeVM in removedKeyframeVMs)
            {
                // Null entries are skipped, and List.Remove ignores keyframes that are not in the
                // list.
                if (removedKeyframeVM != null)
                    _keyframes.Remove(removedKeyframeVM);
            }
            RebuildSegments();
        }

        public IPathEditKeyframeViewModel KeyframeWithId(ObjectId keyframeId)
        {
            // Returns null when no keyframe has this id.
            return _keyframes.FirstOrDefault(keyframe => keyframe.Id == keyframeId);
        }

        public bool CanAddPathPoint(long parametricFrame)
        {
            if (!_segments.Any())
                return false;

            // Both bounds are inclusive. A segment spanning frames 10 to 40 matches any frame from
            // 10 to 40, and the first matching segment is used.
            var segment = _segments.FirstOrDefault(seg => parametricFrame >= seg.FirstKeyframe.KeyframeParametricFrame && parametricFrame <= seg.LastKeyframe.KeyframeParametricFrame);
            if (segment == null)
                return false;

            // If any of the existing segment's keyframes has the same frame as the new keyframe, then we can't add the point at this time.
            return segment.PathKeyframes.All(k => k.KeyframeParametricFrame != parametricFrame);
        }

        public bool CanAddPathSegment(long parametricFrame)
        {
            // True only when the frame lies outside every segment, no keyframe sits on it, and the
            // segment editor allows a new segment.
            return !CanAddPathPoint(parametricFrame) && _keyframes.All(k => k.KeyframeParametricFrame != parametricFrame) && _pathEditSegmentEditor.CanAddPathEditSegment();
        }

        private void RebuildSegments()
        {
            // Starts a new segment for a pause-point keyframe or when none exists yet; otherwise
            // it returns the current last segment.
            IPathEditSegmentViewModel creatOrGetPathSegment(bool isLastKeyframeInPausePoint)
            {
                if (isLastKeyframeInPausePoint || !_segments.Any())
                {
                    _segments.Add(new PathEditSegmentViewModel(_pixelsPerFrameProvider, _projectRatesProvider, _pathEditGate, _pathEditSegmentEditor));
                }
                return _segments.Last();
            }

            // All old segment objects are dropped and every keyframe's Segment is reassigned.
            // Because keyframes are visited in sorted order, FirstKeyframe is the lowest frame and
            // LastKeyframe ends as the highest.
            _segments.Clear();
            foreach (var timelineKeyframe in _keyframes)
            {
                var keyframeIsLastKeyframeInPausePoint = _pathEditSegmentEditor.IsLastKeyframeInPausePoint(timelineKeyframe.Id);
                var pathSegment = creatOrGetPathSegment(keyframeIsLastKeyframeInPausePoint);

                if (!pathSegment.PathKeyframes.Any())
                    pathSegment.FirstKeyframe = timelineKeyframe;
                pathSegment.PathKeyframes.Add(timelineKeyframe);
                timelineKeyframe.Segment = pathSegment;
                pathSegment.LastKeyframe = timelineKeyframe;
            }

            SegmentsRebuilt?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns the internal list itself, so later rebuilds are visible to holders of the
        /// result.
        /// </summary>
        public IEnumerable<IPathEditSegmentViewModel> GetSegments()
        {
            return _segments;
        }

        public IEnumerable<IPathEditKeyframeViewModel> GetKeyframes()
        {
            return _keyframes;
        }
    }
}
