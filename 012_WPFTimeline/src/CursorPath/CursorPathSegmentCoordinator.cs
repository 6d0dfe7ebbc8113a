/*
 * Holds the ordered list of cursor-path keyframe view models and splits it into segments. After
 * updating the list, adds, removes, resets and frame-rate changes rebuild all segments from
 * scratch, asking ICursorPathGate which keyframes start a new one, and then raise SegmentsRebuilt.
 * The add checks decide whether a frame lies inside a segment, where a point may go, or outside
 * all segments, where a new segment may go.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using InteropDependencies;
using InteropDependencies.CursorPath;
using SharedManagedTypes;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using WPFCommonFiles.Interfaces;

namespace WPFTimeline.CursorPath
{
    public interface ICursorPathSegmentCoordinator
    {
        event EventHandler SegmentsRebuilt;

        void AddCursorPathKeyframes(IEnumerable<ICursorPathKeyframeViewModel> addedKeyframeVMs);
        void RemoveCursorPathKeyframes(IEnumerable<ICursorPathKeyframeViewModel> removedKeyframeVMs);

        ICursorPathKeyframeViewModel CursorPathKeyframeWithId(ObjectId keyframeId);

        bool CanAddCursorPathPoint(long parametricFrame);
        bool CanAddCursorPathSegment(long parametricFrame);

        IEnumerable<ICursorPathSegmentViewModel> GetSegments();
        IEnumerable<ICursorPathKeyframeViewModel> GetKeyframes();

        void ResetAll();
    }

    public class CursorPathSegmentCoordinator : ICursorPathSegmentCoordinator
    {
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly IProjectRatesProvider _projectRatesProvider;
        private readonly ICursorPathGate _cursorPathGate;

        /// <summary>
        /// Kept in ascending KeyframeFrame order by AddCursorPathKeyframes; RebuildSegments relies
        /// on that order to cut contiguous segments.
        /// </summary>
        private List<ICursorPathKeyframeViewModel> _keyframes = new List<ICursorPathKeyframeViewModel>();
        private List<ICursorPathSegmentViewModel> _segments = new List<ICursorPathSegmentViewModel>();

        public CursorPathSegmentCoordinator(IPixelsPerFrameProvider pixelsPerFrameProvider,
            IProjectRatesProvider projectRatesProvider,
            ICursorPathGate cursorPathGate)
        {
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _projectRatesProvider = projectRatesProvider ?? throw new System.ArgumentNullException(nameof(projectRatesProvider));
            _cursorPathGate = cursorPathGate ?? throw new ArgumentNullException(nameof(cursorPathGate));

            WeakEventManager<IProjectRatesProvider, FrameRateChangedEventArgs>.AddHandler(_projectRatesProvider, nameof(_projectRatesProvider.FrameRateChanged),
                OnFrameRateChanged);
        }

        /// <summary>
        /// Frame numbers are remapped to the new rate before rebuilding, so segment boundaries and
        /// durations use the converted frames.
        /// </summary>
        private void OnFrameRateChanged(object sender, FrameRateChangedEventArgs e)
        {
            foreach (var keyframe in _keyframes)
            {
                keyframe.KeyframeFrame = e.ConvertOldFrameToNewFrame(keyframe.KeyframeFrame);
            }

            RebuildSegments();
        }

        public void AddCursorPathKeyframes(IEnumerable<ICursorPathKeyframeViewModel> addedKeyframeVMs)
        {
            foreach (var addedKeyframeVM in addedKeyframeVMs)
            {
                if (addedKeyframeVM == null)
                {
                    // A null item ends the whole call: later items are skipped and RebuildSegments
                    // does not run, while items already inserted stay in the list.
                    return;
                }

                // A keyframe at the same frame is replaced. With frames 10, 20, 30, adding another
                // at 20 removes the old one, finds 10 as the last earlier keyframe and inserts
                // after it, giving 10, 20, 30 again.
                var keyframeInExactPos = _keyframes.LastOrDefault(x => x.KeyframeFrame == addedKeyframeVM.KeyframeFrame);
                if (keyframeInExactPos != null)
                {
                    _keyframes.Remove(keyframeInExactPos);
                }

                var prevKeyframe = _keyframes.LastOrDefault(x => x.KeyframeFrame < addedKeyframeVM.KeyframeFrame);

                if (prevKeyframe == null)
                {
                    _keyframes.Insert(0, addedKeyframeVM);
                }
                else
                {
                    _keyframes.Insert(_keyframes.IndexOf(prevKeyframe) + 1, addedKeyframeVM);
                }
            }

            RebuildSegments();
        }

        public void ResetAll()
        {
            // Works on a copy, because removing from the list while enumerating it would throw;
            // going through RemoveCursorPathKeyframes also rebuilds the segments and raises
            // SegmentsRebuilt.
            RemoveCursorPathKeyframes(_keyframes.ToList());
        }

        public void RemoveCursorPathKeyframes(IEnumerable<ICursorPathKeyframeViewModel> removedKeyframeVMs)
        {
            foreach (var removedKeyframeVM in removedKeyframeVMs)
            {
                if (removedKeyframeVM != null)
                {
                    _keyframes.Remove(removedKeyframeVM);
                }
            }

            RebuildSegments();
        }

        public ICursorPathKeyframeViewModel CursorPathKeyframeWithId(ObjectId keyframeId)
        {
            return _keyframes.FirstOrDefault(keyframe => keyframe.Id == keyframeId);
        }

        /// <summary>
        /// True only inside a segment's inclusive frame range and off its keyframes. For a segment
        /// with keyframes 10, 20, 30, frame 15 gives true and 20 gives false; a frame before the
        /// first segment or in the gap before the next segment's first keyframe gives false.
        /// </summary>
        public bool CanAddCursorPathPoint(long parametricFrame)
        {
            if (!_segments.Any())
            {
                return false;
            }

            var segment = _segments
                .FirstOrDefault(seg =>
                    parametricFrame >= seg.FirstKeyframe.KeyframeFrame &&
                    parametricFrame <= seg.LastKeyframe.KeyframeFrame);

            if (segment == null)
            {
                return false;
            }

            return segment.CursorPathKeyframes.All(k => k.KeyframeFrame != parametricFrame);
        }

        /// <summary>
        /// The counterpart of CanAddCursorPathPoint: allowed only outside every segment range, not
        /// on any keyframe, and when the gate permits it.
        /// </summary>
        public bool CanAddCursorPathSegment(long parametricFrame)
        {
            return !CanAddCursorPathPoint(parametricFrame)
                   && _keyframes.All(k => k.KeyframeFrame != parametricFrame)
                   && _cursorPathGate.CanAddCursorPathSegment();
        }

        private void RebuildSegments()
        {
            ICursorPathSegmentViewModel createOrGetCursorPathSegment(bool isLastKeyframeInPausePoint)
            {
                // A keyframe that the gate flags as the last keyframe in a pause point opens a new
                // segment and becomes its first keyframe; the very first keyframe always opens
                // one. With A, B, C, D and only C flagged, the result is A-B and C-D.
                if (isLastKeyframeInPausePoint || !_segments.Any())
                {
                    _segments.Add(new CursorPathSegmentViewModel(_pixelsPerFrameProvider, _projectRatesProvider, _cursorPathGate));
                }

                return _segments.Last();
            }

            // Segment view models are recreated on every rebuild, so references held from an
            // earlier rebuild are no longer updated; SegmentsRebuilt tells listeners to fetch the
            // new ones.
            _segments.Clear();

            foreach (var kf in _keyframes)
            {
                var isLastKeyframeInPausePoint = _cursorPathGate.IsLastKeyframeInPausePoint(kf.Id);

                var segment = createOrGetCursorPathSegment(isLastKeyframeInPausePoint);

                if (!segment.CursorPathKeyframes.Any())
                {
                    segment.FirstKeyframe = kf;
                }

                segment.CursorPathKeyframes.Add(kf);
                kf.Segment = segment;
                segment.LastKeyframe = kf;
            }

            SegmentsRebuilt?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns the live list rather than a copy, so callers see later changes.
        /// </summary>
        public IEnumerable<ICursorPathSegmentViewModel> GetSegments()
        {
            return _segments;
        }

        public IEnumerable<ICursorPathKeyframeViewModel> GetKeyframes()
        {
            return _keyframes;
        }

        public event EventHandler SegmentsRebuilt;
    }
}
