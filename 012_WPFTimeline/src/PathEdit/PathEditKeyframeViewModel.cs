/*
 * View model for a single path-edit keyframe. It holds the keyframe's frame relative to its parent
 * media, its ids and its owning segment, and it serves as the clickable and movable object for the
 * Thumb behaviors. Selection goes through the path edit gate, keyed by ParentMediaId and Id.
 * IsSelected is a plain settable property that this class never writes. Dragging runs StartDrag,
 * then any number of Drag calls, then EndDrag; the segment editor moves every selected keyframe.
 * Segment-dependent properties are re-raised when Segment changes or the segment reports a
 * selection change.
 */
using InteropDependencies;
using InteropDependencies.PathEdit;
using Prism.Mvvm;
using System;
using WPFCommonFiles.Input;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Media;

namespace WPFTimeline.PathEdit
{
    public class PathEditKeyframeViewModel : BindableBase, IPathEditKeyframeViewModel
    {
        public IPixelsPerFrameProvider PixelsPerFrameProvider { get; }

        public WPFTimeline.Interfaces.ITimelineCommandProvider TimelineCommandProvider { get; }

        #region Private variables
        private readonly IPathEditGate _pathEditGate;
        private readonly IProjectRatesProvider _projectRatesProvider;
        private readonly IMediaTimeDetails _mediaTimeDetails;
        private readonly IPathEditSegmentEditor _pathEditSegmentEditor;

        /// <summary>
        /// These two flags carry state from StartDrag to EndDrag, where they decide whether a
        /// modifier click removes the keyframe from the selection.
        /// </summary>
        private bool _movedDuringDrag = false;
        private bool _keyframeWasSelected = false;

        private long _keyframeFrame;
        private ObjectId _parentMediaId;
        private IPathEditSegmentViewModel _segment;
        private ObjectId _id;
        private bool _isSelected;
        #endregion Private variables

        public PathEditKeyframeViewModel(IPathEditGate pathEditGate, IPixelsPerFrameProvider pixelsPerFramePovider, IProjectRatesProvider projectRatesProvider,
          Interfaces.ITimelineCommandProvider timelineCommandProvider, IMediaTimeDetails mediaTimeDetails, IPathEditSegmentEditor pathEditSegmentEditor)
        {
            _pathEditGate = pathEditGate ?? throw new ArgumentNullException(nameof(pathEditGate));
            PixelsPerFrameProvider = pixelsPerFramePovider ?? throw new ArgumentNullException(nameof(pixelsPerFramePovider));
            _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
            TimelineCommandProvider = timelineCommandProvider ?? throw new ArgumentNullException(nameof(timelineCommandProvider));
            _mediaTimeDetails = mediaTimeDetails ?? throw new ArgumentNullException(nameof(mediaTimeDetails));
            _pathEditSegmentEditor = pathEditSegmentEditor ?? throw new ArgumentNullException(nameof(pathEditSegmentEditor));
        }

        public long KeyframeParametricFrame
        {
            get => _keyframeFrame;
            set => SetProperty(ref _keyframeFrame, value);
        }

        /// <summary>
        /// Adds the media's global start frame. Example: parametric frame 30 with GlobalStartFrame
        /// 1000 gives 1030, the frame a double-click sends to the playhead.
        /// </summary>
        public long GlobalKeyframeFrame => KeyframeParametricFrame + _mediaTimeDetails.GlobalStartFrame;

        /// <summary>
        /// Converts with the project's current DurationPerFrame, which is read on every access.
        /// </summary>
        public long KeyframeParametricTime => SharedManagedTypes.TimeHelper.FrameToTimeUnits(KeyframeParametricFrame, _projectRatesProvider.DurationPerFrame);

        public ObjectId ParentMediaId
        {
            get => _parentMediaId;
            set => SetProperty(ref _parentMediaId, value);
        }

        public IPathEditSegmentViewModel Segment
        {
            get => _segment;
            set
            {
                // The dependent notifications are raised only when SetProperty reports a real
                // change.
                if (SetProperty(ref _segment, value))
                {
                    RaisePropertyChanged(nameof(IsSegmentSelected));
                    RaisePropertyChanged(nameof(IsStartEndKeyframe));
                }
            }
        }

        public ObjectId Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        /// <summary>
        /// Is the segment of the keyframe selected?
        /// </summary>
        public bool IsSegmentSelected => Segment.IsSelected;

        /// <summary>
        /// Compares by reference: true only when this instance is the segment's first or last
        /// keyframe.
        /// </summary>
        public bool IsStartEndKeyframe => Segment.FirstKeyframe == this || Segment.LastKeyframe == this;

        public double PointX { get; set; }
        public double PointY { get; set; }

        #region IPathEditClickableObject implementation

        public void StartDrag()
        {
            _movedDuringDrag = false;
            _keyframeWasSelected = false;

            bool multiple = KeyboardUtil.IsMultipleSelectionKeyDown();

            // The prior selection state is recorded before SetIsSelected, because that call can
            // change IsSelected.
            if (IsSelected)
            {
                _keyframeWasSelected = true;
            }

            // Without the multiple-selection key, pressing on the keyframe replaces the current
            // selection. With the key held, the keyframe is added to it.
            SetIsSelected(true, multiple);

            _pathEditSegmentEditor.StartSelectedKeyframesDrag();
        }

        public void Drag(long frameDelta)
        {
            // Frames are converted to time units first, because the segment editor moves keyframes
            // by time.
            long timeDelta = SharedManagedTypes.TimeHelper.FrameToTimeUnits(frameDelta, _projectRatesProvider.DurationPerFrame);
            _movedDuringDrag = true;
            _pathEditSegmentEditor.DragSelectedKeyframes(timeDelta);
        }
    
        public void EndDrag()
        {
            // A modifier click that did not move the keyframe deselects it, but only if it was
            // already selected when the drag began. A modifier click on an unselected keyframe
            // leaves it selected. The editor's drag is ended in every case.
            if (KeyboardUtil.IsMultipleSelectionKeyDown() && _keyframeWasSelected && !_movedDuringDrag)
            {
                SetIsSelected(false, true);
            }

            _pathEditSegmentEditor.EndSelectedKeyframesDrag();
        }

        /// <summary>
        /// Called by the owning segment when the selection of any of its keyframes changes.
        /// </summary>
        public void KeyFrameWithinSegmentChangedSelection()
        {
            RaisePropertyChanged(nameof(IsSegmentSelected));
            RaisePropertyChanged(nameof(IsStartEndKeyframe));
        }

        /// <summary>
        /// With selected false and multiple true, only this keyframe is removed and the rest of the
        /// selection stays.
        /// </summary>
        public void SetIsSelected(bool selected, bool multiple)
        {
            _pathEditGate.SetKeyframeIsSelected(ParentMediaId, Id, selected, multiple);
        }

        /// <summary>
        /// The mover compares this frame before and after Drag to shift its mouse anchor.
        /// </summary>
        public long GetReferenceFrameForMove()
        {
            return KeyframeParametricFrame;
        }
        #endregion IPathEditClickableObject implementation
    }
}
