/*
 * View model for one segment of consecutive path keyframes. The coordinator fills it through
 * PathKeyframes, FirstKeyframe and LastKeyframe. Its duration in frames and pixels comes from the
 * first and last keyframes and the pixels-per-frame provider, and it is re-announced when the zoom
 * changes or a keyframe moves. Like a keyframe, it can be dragged: StartDrag selects all its
 * keyframes through the gate, Drag moves the selected keyframes through the segment editor, and
 * EndDrag may deselect them. The segment counts as selected only when each of its keyframes is
 * selected.
 */
using InteropDependencies;
using InteropDependencies.PathEdit;
using Prism.Commands;
using Prism.Mvvm;
using SharedManagedTypes;
using System;
using System.Collections.ObjectModel;
using System.Windows;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Input;
using WPFCommonFiles.ProjectEditRate;
using System.Linq;

namespace WPFTimeline.PathEdit
{
    public class PathEditSegmentViewModel : BindableBase, IPathEditSegmentViewModel
    {
        public IPixelsPerFrameProvider PixelsPerFrameProvider { get; }

        public ObservableCollection<IPathEditKeyframeViewModel> PathKeyframes { get; } = new ObservableCollection<IPathEditKeyframeViewModel>();

        private readonly IProjectRatesProvider _projectRatesProvider;
        private readonly IPathEditGate _pathEditGate;
        private readonly IPathEditSegmentEditor _pathEditSegmentEditor;

        /// <summary>
        /// These two flags carry state from StartDrag to EndDrag to decide whether a modifier click
        /// removes the segment's keyframes from the selection.
        /// </summary>
        private bool _movedDuringDrag = false;
        private bool _segmentWasSelected = false;

        private IPathEditKeyframeViewModel _firstKeyframe;
        private IPathEditKeyframeViewModel _lastKeyframe;

        public PathEditSegmentViewModel(IPixelsPerFrameProvider pixelsPerFrameProvider, IProjectRatesProvider projectRatesProvider, IPathEditGate pathEditGate,
            IPathEditSegmentEditor pathEditSegmentEditor)
        {
            PixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
            _pathEditGate = pathEditGate ?? throw new ArgumentNullException(nameof(pathEditGate));
            _pathEditSegmentEditor = pathEditSegmentEditor ?? throw new ArgumentNullException(nameof(pathEditSegmentEditor));

            // A weak subscription, so the provider does not keep this segment alive after a
            // rebuild discards it.
            WeakEventManager<IPixelsPerFrameProvider, EventArgs>.AddHandler(PixelsPerFrameProvider, nameof(PixelsPerFrameProvider.PixelsPerFrameChanged),
                OnPixelsPerFrameChanged);
        }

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
        /// Raises IsSelected here, then has each keyframe re-raise IsSegmentSelected and
        /// IsStartEndKeyframe.
        /// </summary>
        public void KeyframeWithinSegmentChangedSelection()
        {
            RaisePropertyChanged(nameof(IsSelected));

            foreach (var keyframe in PathKeyframes)
            {
                keyframe.KeyFrameWithinSegmentChangedSelection();
            }
        }

        public IPathEditKeyframeViewModel FirstKeyframe
        {
            get => _firstKeyframe;
            set => SetProperty(ref _firstKeyframe, value);
        }

        public IPathEditKeyframeViewModel LastKeyframe
        {
            get => _lastKeyframe;
            set => SetProperty(ref _lastKeyframe, value);
        }

        public long DurationInFrames
        {
            get
            {
                // Returns 0 until both ends are set. Example: first frame 10 and last frame 40
                // give 30 frames, which at a PixelsPerFrame of 2.5 is 75 pixels.
                if (LastKeyframe == null || FirstKeyframe == null)
                    return 0;
                else
                    return LastKeyframe.KeyframeParametricFrame - FirstKeyframe.KeyframeParametricFrame;
            }
        }

        public double DurationInPixels
        {
            get
            {
                return DurationInFrames * PixelsPerFrameProvider.PixelsPerFrame;
            }
        }

        #region IPathEditClickableObject implementation

        public void StartDrag()
        {
            _movedDuringDrag = false;
            _segmentWasSelected = false;

            // The prior state is read before the loop below, because selecting keyframes changes
            // IsSelected.
            if (IsSelected)
            {
                _segmentWasSelected = true;
            }

            var isMultiple = WPFCommonFiles.Input.KeyboardUtil.IsMultipleSelectionKeyDown();

            // Only the first call uses the real modifier state. Without the key, that call
            // replaces the selection and the later calls add the rest of the segment's keyframes.
            foreach (var keyframe in PathKeyframes)
            {
                _pathEditGate.SetKeyframeIsSelected(keyframe.ParentMediaId, keyframe.Id, true, isMultiple);
                isMultiple = true; // After the first keyframe, there is no question: The selection is multiple
            }
            _pathEditSegmentEditor.StartSelectedKeyframesDrag();
        }

        /// <summary>
        /// Frames are converted to time units, and the editor moves every selected keyframe, not
        /// only this segment's.
        /// </summary>
        public void Drag(long frameDelta)
        {
            var timeDelta = TimeHelper.FrameToTimeUnits(frameDelta, _projectRatesProvider.DurationPerFrame);
            _movedDuringDrag = true;
            _pathEditSegmentEditor.DragSelectedKeyframes(timeDelta);
        }

        public void EndDrag()
        {
            // A modifier click that did not move deselects each keyframe of a segment that was
            // fully selected when the drag began. The editor's drag is ended in every case.
            if (KeyboardUtil.IsMultipleSelectionKeyDown() && _segmentWasSelected && !_movedDuringDrag)
            {
                foreach (var keyframe in PathKeyframes)
                {
                    _pathEditGate.SetKeyframeIsSelected(keyframe.ParentMediaId, keyframe.Id, false, true);
                }
            }

            _pathEditSegmentEditor.EndSelectedKeyframesDrag();
        }

        public long GetReferenceFrameForMove()
        {
            // The last keyframe is the reference for the mover's anchor, so LastKeyframe must be
            // set before a drag.
            return LastKeyframe.KeyframeParametricFrame;
        }

        public bool IsSelected
        {
            get
            {
                // All returns true for an empty collection, so a segment with no keyframes reports
                // itself as selected.
                return PathKeyframes.All(kf => kf.IsSelected);
            }
        }
        #endregion IPathEditClickableObject implementation
    }
}
