/*
 * View model for one cursor-path segment: a run of keyframes filled in by
 * CursorPathSegmentCoordinator, with its length in frames and in pixels. Selection is derived and
 * is true when all of its keyframes are selected. Dragging a segment selects its keyframes and
 * then moves them through ICursorPathGate, in the same start, drag, end order the keyframe view
 * model uses. Duration notifications are raised when a keyframe inside moves or the
 * pixels-per-frame scale changes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using InteropDependencies.CursorPath;
using Prism.Mvvm;
using SharedManagedTypes;
using WPFCommonFiles.Input;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using WPFCommonFiles.Interfaces;

namespace WPFTimeline.CursorPath
{
    public interface ICursorPathSegmentViewModel
    {
        ObservableCollection<ICursorPathKeyframeViewModel> CursorPathKeyframes { get; }
        ICursorPathKeyframeViewModel FirstKeyframe { get; set; }
        ICursorPathKeyframeViewModel LastKeyframe { get; set; }
        double DurationInPixels { get; }
        long DurationInFrames { get; }
        bool IsSelected { get; }

        void StartDrag();

        void Drag(long frameDelta);
        void EndDrag();

        void KeyframeWithinSegmentChangedSelection();
        void KeyframeWithinSegmentMoved();
    }

    public class CursorPathSegmentViewModel : BindableBase, ICursorPathSegmentViewModel, ICursorPathMovableObject
    {
        public IPixelsPerFrameProvider PixelsPerFrameProvider { get; }
        private readonly IProjectRatesProvider _projectRatesProvider;
        private readonly ICursorPathGate _cursorPathGate;
        private bool _movedDuringDrag;
        private bool _segmentWasSelected;

        public CursorPathSegmentViewModel(IPixelsPerFrameProvider pixelsPerFrameProvider, IProjectRatesProvider projectRatesProvider, ICursorPathGate cursorPathGate)
        {
            PixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _projectRatesProvider = projectRatesProvider ?? throw new System.ArgumentNullException(nameof(projectRatesProvider));
            _cursorPathGate = cursorPathGate ?? throw new System.ArgumentNullException(nameof(cursorPathGate));
            // Subscribed through WeakEventManager, so the provider does not keep this segment
            // alive after the coordinator drops it in a rebuild.
            WeakEventManager<IPixelsPerFrameProvider, EventArgs>.AddHandler(PixelsPerFrameProvider,
                nameof(pixelsPerFrameProvider.PixelsPerFrameChanged), OnPixelsPerFrameChanged);
        }

        private ICursorPathKeyframeViewModel _firstKeyframe;
        private ICursorPathKeyframeViewModel _lastKeyframe;
        public ObservableCollection<ICursorPathKeyframeViewModel> CursorPathKeyframes { get; } = new ObservableCollection<ICursorPathKeyframeViewModel>();

        
        public void KeyframeWithinSegmentMoved()
        {
            RaiseDurationChangedNotifications();
        }

        private void OnPixelsPerFrameChanged(object sender, EventArgs e)
        {
            RaiseDurationChangedNotifications();
        }

        private void RaiseDurationChangedNotifications()
        {
            RaisePropertyChanged(nameof(DurationInFrames));
            RaisePropertyChanged(nameof(DurationInPixels));
        }

        /// <summary>
        /// Each keyframe re-raises its IsSegmentSelected and IsStartEndKeyframe too, since those
        /// depend on the whole segment.
        /// </summary>
        public void KeyframeWithinSegmentChangedSelection()
        {
            RaisePropertyChanged(nameof(IsSelected));
            foreach (var keyframe in CursorPathKeyframes)
            {
                keyframe.KeyFrameWithinSegmentChangedSelection();
            }
        }

        public ICursorPathKeyframeViewModel FirstKeyframe
        {
            get => _firstKeyframe;
            set => SetProperty(ref _firstKeyframe, value);
        }

        public ICursorPathKeyframeViewModel LastKeyframe
        {
            get => _lastKeyframe;
            set => SetProperty(ref _lastKeyframe, value);
        }

        /// <summary>
        /// Span from the first to the last keyframe, and 0 until both are set. Keyframes at 10 and
        /// 40 give 30 frames, and at 2.5 pixels per frame DurationInPixels is 75. Setting
        /// FirstKeyframe or LastKeyframe does not re-raise these; KeyframeWithinSegmentMoved and a
        /// pixels-per-frame change do.
        /// </summary>
        public long DurationInFrames
        {
            get
            {
                if (LastKeyframe == null || FirstKeyframe == null)
                {
                    return 0;
                }

                return LastKeyframe.KeyframeFrame - FirstKeyframe.KeyframeFrame;
            }
        }

        public double DurationInPixels => DurationInFrames * PixelsPerFrameProvider.PixelsPerFrame;

        #region IMovableObject Members

        public void StartDrag()
        {
            _movedDuringDrag = false;
            _segmentWasSelected = false;

            // Stored before the keyframes are selected below, so EndDrag can see whether the whole
            // segment was already selected.
            if (IsSelected)
            {
                _segmentWasSelected = true;
            }

            var multiple = KeyboardUtil.IsMultipleSelectionKeyDown();
            foreach (var keyframe in CursorPathKeyframes)
            {
                _cursorPathGate.SetKeyframeIsSelected(keyframe.ParentMediaId, keyframe.Id, true, multiple);
                // Only the first keyframe passes the key state; every later one passes true, so
                // the segment's own keyframes are kept selected together.
                multiple = true;
            }
            _cursorPathGate.StartSelectedKeyframesDrag();
        }

        public void Drag(long frameDelta)
        {
            var movedTimeDelta =
                TimeHelper.FrameToTimeUnits(frameDelta, _projectRatesProvider.DurationPerFrame);
            _movedDuringDrag = true;
            _cursorPathGate.DragSelectedKeyframes(movedTimeDelta);
        }

        public void EndDrag()
        {
            // A click without movement on an already selected segment, with the multi-selection
            // key held, deselects all of its keyframes.
            if (KeyboardUtil.IsMultipleSelectionKeyDown() && _segmentWasSelected && !_movedDuringDrag)
            {
                foreach (var keyframe in CursorPathKeyframes)
                {
                    _cursorPathGate.SetKeyframeIsSelected(keyframe.ParentMediaId, keyframe.Id, false, true);
                }
            }
            _cursorPathGate.EndSelectedKeyframesDrag();
        }

        /// <summary>
        /// Uses the last keyframe's frame, so LastKeyframe must be set; RebuildSegments sets it for
        /// every segment it creates.
        /// </summary>
        public long GetReferenceFrameForMove()
        {
            return LastKeyframe.KeyframeFrame;
        }
        #endregion

        #region ISelectableObject Members

        /// <summary>
        /// All on an empty collection is true, so a segment without keyframes counts as selected.
        /// </summary>
        public bool IsSelected => CursorPathKeyframes.All(kf => kf.IsSelected);


        #endregion
    }
}
