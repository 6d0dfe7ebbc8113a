/*
 * Turns drags of a Thumb into audio-level keyframe edits, in one of two modes chosen once in
 * OnAttached by IsLineThumb. A line thumb shifts a keyframe and its next keyframe by the same
 * level change, and a point thumb moves a single keyframe in both time and level. Each drag
 * registers an entry under the instance's Guid in a static manager shared by all movers.
 * DragCompleted reads KeepDraggerRunning from the first entry and then removes its own. The Loaded
 * handler can re-raise a left-button-down and capture the mouse on a freshly loaded thumb.
 * DragStarted must run before DragDelta, because the delta handlers read _draggingKeyframeVM and
 * _parentKeyframe set there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Microsoft.Xaml.Behaviors;
using Path = System.Windows.Shapes.Path;

using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Input;

using WPFTimeline.CustomControls;
using WPFTimeline.DataTypes;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.KeyframeViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.AttachedBehaviors
{
    class AudioLevelKeyframeMover : Behavior<Thumb>
    {
        public static readonly DependencyProperty ShouldSnapOffHorizontalProperty =
    DependencyProperty.Register("ShouldSnapOffHorizontal", typeof(bool), typeof(AudioLevelKeyframeMover), new PropertyMetadata(false));

        public static readonly DependencyProperty ShouldSnapOffVerticalProperty =
            DependencyProperty.Register("ShouldSnapOffVertical", typeof(bool), typeof(AudioLevelKeyframeMover), new PropertyMetadata(false));

        public static readonly DependencyProperty PixelsPerFrameProperty =
            DependencyProperty.Register("PixelsPerFrame", typeof(double), typeof(AudioLevelKeyframeMover),
                new FrameworkPropertyMetadata(1.0));

        /// <summary>
        /// Key for this instance's entry in the shared drag-parameter dictionary, fixed for the
        /// behavior's lifetime.
        /// </summary>
        private readonly Guid _id;
        private AudioLevelKeyframeViewModel _draggingKeyframeVM;
        /// <summary>
        /// Enclosing AudioLevelKeyframe control; its section heights and AudioLevelPixelOffset
        /// drive every pixel-to-level conversion.
        /// </summary>
        private AudioLevelKeyframe _parentKeyframe;
        /// <summary>
        /// Entry inherited from another mover in the Loaded handler; null for a plain drag, in
        /// which case the manager stores a fresh one.
        /// </summary>
        private AudioLevelKeyframeDragParameter _dragParameter;
        private double _initialVerticalOffset;
        private double _initialHorizontalOffset;
        /// <summary>
        /// While a snapped flag is true, the point drag keeps that axis at its current value; once
        /// cleared it stays cleared until the next drag starts.
        /// </summary>
        private bool _isSnappedVertical;
        private bool _isSnappedHorizontal;
        /// <summary>
        /// Last level sent by DoRangeDrag; each range drag reports only the change from this value.
        /// </summary>
        private double _lineDelta;
        private bool _draggingTimelineSelection;
        /// <summary>
        /// Mouse position relative to the Timeline at drag start, shifted afterwards for undo/redo
        /// and scrolling so deltaMove stays consistent.
        /// </summary>
        private Point _prevMousePosition;
        private double _prevKeyframeTime;
        private double _prevKeyframeValue;
        private ScrollViewer _parentScrollViewer;
        private Visual _timelineVisual;
        private TimelineViewModel _TimelineVM;
        private MediaViewModelBase _MediaVM;
        /// <summary>
        /// Snap flags are copied from the properties on the first delta, not at drag start.
        /// </summary>
        private bool _isFirstDragDelta = true;

        public AudioLevelKeyframeMover()
        {
            _id = Guid.NewGuid();
        }
        public bool IsLineThumb { get; set; }
        public double SnapOffDistance { get; set; }

	    

        /// <summary>
        /// Looked up once on first use and cached.
        /// </summary>
        private Visual TimelineVisual
        {
            get {
                if (_timelineVisual != null)
                {
                    return _timelineVisual;
                }

                _timelineVisual = AssociatedObject.FindVisualAncestor<Timeline>();
                return _timelineVisual;
            }
        }

        public bool ShouldSnapOffHorizontal
        {
            get { return (bool)GetValue(ShouldSnapOffHorizontalProperty); }
            set { SetValue(ShouldSnapOffHorizontalProperty, value); }
        }
        public bool ShouldSnapOffVertical
        {
            get { return (bool)GetValue(ShouldSnapOffVerticalProperty); }
            set { SetValue(ShouldSnapOffVerticalProperty, value); }
        }
        public double PixelsPerFrame
        {
            get { return (double)GetValue(PixelsPerFrameProperty); }
            set { SetValue(PixelsPerFrameProperty, value); }
        }

        /// <summary>
        /// Handlers are chosen here from IsLineThumb, so IsLineThumb must be set before the
        /// behavior is attached; changing it later has no effect.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += AttachedElementLoaded;
            AssociatedObject.MouseRightButtonDown += RightButtonDownHandler;
            if (IsLineThumb)
            {
                AssociatedObject.DragStarted += LineThumbDragStarted;
                AssociatedObject.DragDelta += LineThumbDragDelta;
                AssociatedObject.DragCompleted += LineThumbDragCompleted;
            }
            else
            {
                AssociatedObject.DragStarted += AudioPointThumbDragStarted;
                AssociatedObject.DragDelta += AudioPointThumbDragDelta;
                AssociatedObject.DragCompleted += AudioPointThumbDragCompleted;
            }
        }

        private AudioLevelKeyframeViewModel KeyframeVM
        {
            get { return AssociatedObject.DataContext as AudioLevelKeyframeViewModel; }
        }

        /// <summary>
        /// Resolved from the Timeline ancestor on first access and then cached.
        /// </summary>
        private TimelineViewModel TimelineVM
        {
            get
            {
                if (_TimelineVM == null)
                {
                    Timeline timeline = AssociatedObject.FindVisualAncestor<Timeline>();
                    _TimelineVM = timeline.DataContext as TimelineViewModel;
                }
                return _TimelineVM;
            }
        }
        /// <summary>
        /// Resolved from the TimelineMediaViewBase ancestor on first access and then cached.
        /// </summary>
        private MediaViewModelBase MediaVM
        {
            get
            {
                if(_MediaVM == null)
                {
                    TimelineMediaViewBase timelineMediaView = AssociatedObject.FindVisualAncestor<TimelineMediaViewBase>();
                    _MediaVM = timelineMediaView.DataContext as MediaViewModelBase;
                }
                return _MediaVM;
            }
        }

        /// <summary>
        /// Linear interpolation: t = 0 gives x0 and t = 1 gives x1; for example t = 0.5, x0 = 2, x1
        /// = 4 gives 3.
        /// </summary>
        private static double Interp(double t, double x0, double x1)
        {
            return x0 + (x1 - x0) * t;
        }

        /// <summary>
        /// Runs when the thumb is loaded, possibly while a drag is still in progress, and restarts
        /// the drag on this element by re-raising the mouse-down.
        /// </summary>
        private void AttachedElementLoaded(object sender, RoutedEventArgs e)
        {
            if (KeyframeVM == null)
            {
                return;
            }

            var dragParameters = AudioLevelKeyframeDragParameterManager.Instance.DragParameterDictionary;
            // Only a line thumb can take over an existing entry, and only when the mouse is inside
            // the selection and this keyframe sits at the selection start. The selection start is
            // clamped to the media start; for example, global start 100 and selection start 90
            // give 100, which matches a keyframe at parametric frame 0.
            if (dragParameters.Count > 0 && IsLineThumb)
            {
                if (MediaVM is null)
                    return;

                long globalStart = MediaVM.MediaTimeDetails.GlobalStartFrame;
                long selectionStart = Math.Max(TimelineVM.PlayheadViewModel.SelectionStartFrame, globalStart);
                long keyframeGlobalFrame = globalStart + KeyframeVM.KeyframeParametricFrame;

                if (AttemptingDragOfSelectionLine() && keyframeGlobalFrame == selectionStart)
                {
                    // Marks every entry to keep running before inheriting the first one, so the
                    // completing drag reads the flag as true.
                    AudioLevelKeyframeDragParameterManager.Instance.SetKeepDraggerControllerRunning();
                    _dragParameter = dragParameters.First().Value;
                    RaiseMouseLeftButtonDownOnAttachedElement();
                }
            }
            // Independent of the branch above: a keyframe that its modifier reports as being
            // dragged also gets the mouse-down re-raised.
            if (KeyframeVM.KeyframeModifier.AudioKeyframeBeingDragged == KeyframeVM) 
            {
                RaiseMouseLeftButtonDownOnAttachedElement();
            }
        }

	    /// <summary>
	    /// Converts the mouse X over the media view into a global frame: global start + x /
	    /// pixels-per-frame, rounded by Convert.ToInt64 to the nearest integer, with ties going to
	    /// even. For example, 100 + 45/10 = 100 + 4.5 gives 104. The result is true only for an
	    /// inclusive hit on a non-empty selection.
	    /// </summary>
	    private bool AttemptingDragOfSelectionLine()
	    {
	        var timelineMediaViewBase = AssociatedObject.FindVisualAncestor<TimelineMediaViewBase>();
	        long selectionStart = TimelineVM.PlayheadViewModel.SelectionStartFrame;
	        long selectionEnd = TimelineVM.PlayheadViewModel.SelectionEndFrame;
	        Point mousePosition = timelineMediaViewBase.GetRelativeMousePosition();
	        long mousePositionOnGlobal = MediaVM.MediaTimeDetails.GlobalStartFrame +
	                                     Convert.ToInt64(mousePosition.X /
	                                                     TimelineVM.PixelsPerFrameProvider.PixelsPerFrame);
            return mousePositionOnGlobal >= selectionStart && mousePositionOnGlobal <= selectionEnd && selectionStart != selectionEnd;

        }

	    /// <summary>
	    /// Thumb begins a drag on a left-button-down, so a synthesized event with timestamp 0
	    /// starts one without a real click. The capture then routes the following mouse moves to
	    /// this element.
	    /// </summary>
	    private void RaiseMouseLeftButtonDownOnAttachedElement()
        {
            MouseButtonEventArgs mouseButtonEventArgs = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0,
                MouseButton.Left)
            {
                RoutedEvent = UIElement.MouseLeftButtonDownEvent
            };
            
	        AssociatedObject.RaiseEvent(mouseButtonEventArgs);
            Mouse.Capture(AssociatedObject, CaptureMode.Element);
        }

        /// <summary>
        /// Right-click selects an unselected keyframe, passing whether the multiple-selection key
        /// is down; an already selected one is left as it is.
        /// </summary>
        void RightButtonDownHandler(object sender, MouseButtonEventArgs e)
        {
            if(!KeyframeVM.IsSelected)
                KeyframeVM.SetIsSelected(true, KeyboardUtil.IsMultipleSelectionKeyDown());
        }
#region line
        /// <summary>
        /// Seeds _lineDelta with the level at the parent's current pixel offset, so the first
        /// DoRangeDrag delta is measured from the displayed level.
        /// </summary>
        private void LineThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            _parentKeyframe = AssociatedObject.FindVisualAncestor<AudioLevelKeyframe>();
            _lineDelta = AudioLevelKeyframe.AudioLevelFromPixelOffset(_parentKeyframe.AudioLevelPixelOffset, _parentKeyframe.BottomSectionHeight, _parentKeyframe.TopSectionHeight);
            if (_dragParameter != null)
            {
                // Clearing the inherited flag here means it stays true only if another Loaded
                // handler sets it again before completion.
                _dragParameter.KeepDraggerRunning = false;
            }
            AudioLevelKeyframeDragParameterManager.Instance.AddDragParameter(_id, _dragParameter);
            var dragParameters = AudioLevelKeyframeDragParameterManager.Instance.DragParameterDictionary;
            _draggingKeyframeVM = KeyframeVM;
            // The first keyframe recorded for an entry stays recorded; later starts on the same
            // entry do not overwrite it.
            if (dragParameters[_id].KeyframeBeingDragged == null)
            {
                dragParameters[_id].KeyframeBeingDragged = KeyframeVM;
            }
            _draggingTimelineSelection = AttemptingDragOfSelectionLine();
            if (_draggingKeyframeVM.HasNextKeyframe)
            {
                // If the inherited entry holds a keyframe later than this one, the drag moves to
                // that keyframe and its next.
                if (_dragParameter != null && _dragParameter.KeyframeBeingDragged != null &&
                    _dragParameter.KeyframeBeingDragged.KeyframeParametricTime > _draggingKeyframeVM.KeyframeParametricTime)
                {       
                    _draggingKeyframeVM = _dragParameter.KeyframeBeingDragged;
                }

                _draggingKeyframeVM.SetIsDragging(true);
                _draggingKeyframeVM.NextKeyframe?.SetIsDragging(true);
                _draggingKeyframeVM.StartDoubleKeyframeRangeDrag(_draggingTimelineSelection);
            }
            else
            {
                // Reached only without a next keyframe; !IsLineThumb is always false in this
                // handler.
                _draggingKeyframeVM.StartDrag(!IsLineThumb, _draggingTimelineSelection);
            }
        }

        /// <summary>
        /// Returns the level change that puts the line under the mouse at the cursor's X. It
        /// interpolates the line's pixel position and slope between the two keyframes' section
        /// transforms and divides the pixel gap by that slope.
        /// </summary>
        private double CalcLineThumbDragDelta(Point mousePos)
        {
            // Normalize the x-position in the media, to interpolate
            double t = (mousePos.X / AssociatedObject.ActualWidth).Clamp(0.0, 1.0);

            double topSectionHeight = _parentKeyframe.TopSectionHeight;
            double bottomSectionHeight = _parentKeyframe.BottomSectionHeight;
            double clipVolumeMax = 5.0;
            const double volumeZeroOffset = 1.0;
            // Volume is split at 1.0 between a bottom section and a top section, with 5.0 as the
            // top clip.
            var topSection = new AudioSection(volumeZeroOffset, topSectionHeight, clipVolumeMax, 0.0);
            var bottomSection = new AudioSection(0.0, topSectionHeight + bottomSectionHeight, volumeZeroOffset,
                                                 topSectionHeight);

            double v0 = _draggingKeyframeVM.KeyframeValue;
            double v1 = _draggingKeyframeVM.NextKeyframe.KeyframeValue;

            // Keeps both levels within 0 to 5; for example, v0 = 0.5 and v1 = 2 allow a delta from
            // -0.5 to 3.
            double minVal = -Math.Min(v0, v1);
            double maxVal = clipVolumeMax - Math.Max(v0, v1);

            // Tries the pairs bottom/bottom, bottom/top, top/bottom and top/top in that order. It
            // returns the first delta whose new levels actually fall in the sections assumed for
            // them, or 0 when no pair fits.
            AudioSection[] sections = { bottomSection, topSection };
            foreach (AudioSection firstSection in sections)
            {
                foreach (AudioSection secondSection in sections)
                {
                    LinearTransform val0NormalizedVolumeToPixels = firstSection.volumeToPixel;
                    LinearTransform val1NormalizedVolumeToPixels = secondSection.volumeToPixel;

                    // interpolates from first keyframe section to second. 
                    double delta = (mousePos.Y - Interp(t, val0NormalizedVolumeToPixels * v0,
                                             val1NormalizedVolumeToPixels * v1)) /
                                   Interp(t, val0NormalizedVolumeToPixels.m, val1NormalizedVolumeToPixels.m);

                    delta = delta.Clamp(minVal, maxVal);
                    
                    double newLevel = v0 + delta;
                    double newNextLevel = v1 + delta;

                    if (firstSection.IsVolumeInRange(newLevel) && secondSection.IsVolumeInRange(newNextLevel))
                    {
                        return delta;
                    }
                }
            }

            return 0.0;
        }

        private void LineThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            if(_draggingKeyframeVM is null)
                return;

            Point mousePos = AssociatedObject.GetRelativeMousePosition();
            // With a next keyframe the segment moves as a whole; without one the level is taken
            // straight from the mouse Y at an unchanged time.
            if (_draggingKeyframeVM.HasNextKeyframe)
            {
                double delta = CalcLineThumbDragDelta(mousePos);

                double newValue = _draggingKeyframeVM.KeyframeValue + delta;
             
                DoRangeDrag(newValue, _draggingTimelineSelection);
            }
            else
            {
                double level = AudioLevelKeyframe.AudioLevelFromPixelOffset(
                    mousePos.Y, _parentKeyframe.BottomSectionHeight, _parentKeyframe.TopSectionHeight);

                _draggingKeyframeVM.DoubleKeyframeDrag(_draggingKeyframeVM.KeyframeParametricTime, level, _draggingTimelineSelection);
            }
        }

        private void LineThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            // The flag is read from the first remaining entry before this instance removes its
            // own, which may be that same entry.
            bool keepDraggerControllerRunning = false;
            var dragParameters = AudioLevelKeyframeDragParameterManager.Instance.DragParameterDictionary;
            if (dragParameters.Count > 0)
            {
                keepDraggerControllerRunning = dragParameters.First().Value.KeepDraggerRunning;
            }
            AudioLevelKeyframeDragParameterManager.Instance.RemoveDragParameter(_id);
            
            _dragParameter = null;

            if (_draggingKeyframeVM != null && _draggingKeyframeVM.HasNextKeyframe)
            {
                // Clears IsDragging on the dragged keyframe and on every keyframe after it in the
                // chain, not only on the pair.
                for (var keyframeVM = _draggingKeyframeVM; keyframeVM != null; keyframeVM = keyframeVM.NextKeyframe as AudioLevelKeyframeViewModel)
                {
                    keyframeVM.SetIsDragging(false);
                }

                _draggingKeyframeVM.EndDoubleKeyframeRangeDrag(keepDraggerControllerRunning);
            }
            else
            {
                _draggingKeyframeVM.EndDrag();
            }
        }
#endregion
#region point
        private void AudioPointThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            if (KeyframeVM == null)
            {
                return;
            }
            _draggingKeyframeVM = KeyframeVM; 
            _parentKeyframe = AssociatedObject.FindVisualAncestor<AudioLevelKeyframe>();
            // Offsets of the press point within the thumb, used as the reference for the snap-off
            // distance.
            _initialHorizontalOffset = e.HorizontalOffset;
            _initialVerticalOffset = e.VerticalOffset;
            _isSnappedVertical = false;
            _isSnappedHorizontal = false;
            _isFirstDragDelta = true;

            _lineDelta = AudioLevelKeyframe.AudioLevelFromPixelOffset(_parentKeyframe.AudioLevelPixelOffset, _parentKeyframe.BottomSectionHeight, _parentKeyframe.TopSectionHeight);
            if (_dragParameter != null)
            {
                _dragParameter.KeepDraggerRunning = false;
            }

            AudioLevelKeyframeDragParameterManager.Instance.AddDragParameter(_id, _dragParameter);
            var dragParameters = AudioLevelKeyframeDragParameterManager.Instance.DragParameterDictionary;

            if (dragParameters[_id].KeyframeBeingDragged == null)
            {
                dragParameters[_id].KeyframeBeingDragged = _draggingKeyframeVM;
            }
            _draggingTimelineSelection = AttemptingDragOfSelectionLine();
            
             
            // Measured against the Timeline rather than the thumb, so the thumb's own movement
            // does not change the reference.
            _prevMousePosition = TimelineVisual.GetRelativeMousePosition();
            _prevKeyframeTime = _draggingKeyframeVM.KeyframeParametricTime;
            _prevKeyframeValue = _draggingKeyframeVM.KeyframeValue;

            _draggingKeyframeVM.StartDrag(true, _draggingTimelineSelection);
            _parentScrollViewer = AssociatedObject.FindVisualAncestor<ScrollViewer>();
            // handledEventsToo is true, so scroll changes are tracked even when another element
            // has already handled them.
            _parentScrollViewer?.AddHandler(
                ScrollViewer.ScrollChangedEvent,
                new ScrollChangedEventHandler(ParentScrollChanged),
                true);
        }

        private void AudioPointThumbDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_draggingKeyframeVM is null)
                return;

            // Snap state is taken from the properties at the first move and can only be released
            // afterwards.
            if (_isFirstDragDelta)
            {
                _isSnappedHorizontal = ShouldSnapOffHorizontal;
                _isSnappedVertical = ShouldSnapOffVertical;
                _isFirstDragDelta = false;
            }

            // If we redid/undid it's possible the time changed
            if (_draggingKeyframeVM.KeyframeParametricTime != _prevKeyframeTime)
            {
                _prevMousePosition.X += TimelineVM.PixelsPerFrameProvider.TimeUnitsToPixels((long)(_draggingKeyframeVM.KeyframeParametricTime - _prevKeyframeTime));
                _prevKeyframeTime = _draggingKeyframeVM.KeyframeParametricTime;
            }

            // If we redid/undid it's possible the value changed we need to adjust accordingly
            if (_draggingKeyframeVM.KeyframeValue != _prevKeyframeValue)
            {
                // Same compensation for level, done in pixel space with the parent's section
                // heights.
                double pixelValue = AudioLevelKeyframe.PixelOffsetFromAudioLevel(_draggingKeyframeVM.KeyframeValue, _parentKeyframe.BottomSectionHeight, _parentKeyframe.TopSectionHeight);
                _prevMousePosition.Y += pixelValue - AudioLevelKeyframe.PixelOffsetFromAudioLevel(_prevKeyframeValue, _parentKeyframe.BottomSectionHeight, _parentKeyframe.TopSectionHeight);
                _prevKeyframeValue = _draggingKeyframeVM.KeyframeValue;
            }

            Vector deltaMove = (TimelineVisual.GetRelativeMousePosition() - _prevMousePosition);

            // Set defaults to the current values
            double val = _draggingKeyframeVM.KeyframeValue;
            long time = _draggingKeyframeVM.KeyframeParametricTime;

            // Testing to see if we are still snapped
            if (!_isSnappedVertical || (ShouldSnapOffVertical && Math.Abs(_initialVerticalOffset - deltaMove.Y) > SnapOffDistance))
            {
                val = AudioLevelKeyframe.AudioLevelFromPixelOffset(_parentKeyframe.AudioLevelPixelOffset + deltaMove.Y, _parentKeyframe.BottomSectionHeight, _parentKeyframe.TopSectionHeight);
                _isSnappedVertical = false;
            }

            if (!_isSnappedHorizontal || (ShouldSnapOffHorizontal && Math.Abs(_initialHorizontalOffset - deltaMove.X) > SnapOffDistance))
            {
                time += TimelineVM.PixelsPerFrameProvider.PixelsToTimeUnits(deltaMove.X);
                _isSnappedHorizontal = false;
            }

            // A selection drag with a next keyframe only changes levels; time movement is ignored
            // on that path.
            if (_draggingTimelineSelection && _draggingKeyframeVM.HasNextKeyframe)
            {
                DoRangeDrag(val, true);
            }
            else
            {
                _draggingKeyframeVM.DoubleKeyframeDrag(time, val, _draggingTimelineSelection);
            }
        }

        private void AudioPointThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            if( _draggingKeyframeVM is null)
                return;

            bool keepDraggerControllerRunning = false;
            var dragParameters = AudioLevelKeyframeDragParameterManager.Instance.DragParameterDictionary;
            if (dragParameters.Count > 0)
            {
                keepDraggerControllerRunning = dragParameters.First().Value.KeepDraggerRunning;
            }
            AudioLevelKeyframeDragParameterManager.Instance.RemoveDragParameter(_id);
            
            _dragParameter = null;
            // A selection drag leaves IsDragging equal to the keep-running flag, so the keyframe
            // still appears dragged when the drag continues on another element.
            if (_draggingTimelineSelection)
            {
                _draggingKeyframeVM.EndDoubleKeyframeRangeDrag(keepDraggerControllerRunning);
                _draggingKeyframeVM.SetIsDragging(keepDraggerControllerRunning);
            }
            else
            {
                _draggingKeyframeVM.EndDrag();
            }

            if (_parentScrollViewer != null)
            {
                // A new delegate for the same method and target compares equal, so this removes
                // the handler added at drag start.
                _parentScrollViewer.RemoveHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ParentScrollChanged));
            }
        }

        /// <summary>
        /// Parametric times are offset by the media's global start and compared inclusively with
        /// the selection bounds.
        /// </summary>
        private List<AudioLevelKeyframeViewModel> GetKeyframesInSelection()
        {
            var keyframesInSelection = new List<AudioLevelKeyframeViewModel>();
            foreach (AudioLevelKeyframeViewModel keyframeVM in MediaVM.AudioLevelKeyframeList)
            {

                var absoluteKeyframeTime =
                    keyframeVM.KeyframeParametricTime + MediaVM.MediaTimeDetails.GlobalStartTime;
                if (absoluteKeyframeTime >= TimelineVM.PlayheadViewModel.SelectionStartTime &&
                    absoluteKeyframeTime <= TimelineVM.PlayheadViewModel.SelectionEndTime)
                {
                    keyframesInSelection.Add(keyframeVM);
                }
            }
            return keyframesInSelection;
        }

        /// <summary>
        /// Limits newValue so every affected keyframe, offset by its current difference from the
        /// dragged one, stays within 0 to 5. For example, dragged 3, other 1 (diff 2), newValue
        /// 1.5: 1.5 - 2 ≤ 0 gives newValue 2, which puts the other at 0. The limits accumulate
        /// across the loop, and the change from _lineDelta is then sent as delta.
        /// </summary>
        private void DoRangeDrag(double newValue, bool useSelection) 
        {
            List<AudioLevelKeyframeViewModel> keyframeVMs = new List<AudioLevelKeyframeViewModel>();
            if (useSelection)
            {
                keyframeVMs = GetKeyframesInSelection();
            }
            else
            {
                // Outside a selection, only the next keyframe limits the value.
                keyframeVMs.Add(_draggingKeyframeVM.NextKeyframe as AudioLevelKeyframeViewModel);
            }

            foreach (var keyframeVM in keyframeVMs)
            {
                double diff = _draggingKeyframeVM.KeyframeValue - keyframeVM.KeyframeValue;
                double maxNewValue = newValue - diff;

                if (newValue - diff <= 0.0)
                {
                    newValue = diff;
                }
                if (maxNewValue >= 5.0)
                {
                    newValue = 5.0 + diff;
                }
                newValue = Math.Min(Math.Max(0.0, newValue), 5.0);
            }
            
            // For example, _lineDelta 2 and newValue 2.5 send 0.5 and store 2.5.
            double delta = newValue - _lineDelta;
            _lineDelta = newValue;

            _draggingKeyframeVM.DoubleKeyframeRangeDrag(
                _draggingKeyframeVM.Id, 
                _draggingKeyframeVM.NextKeyframe.Id,
                delta,
                _draggingTimelineSelection
                );
        }

        /// <summary>
        /// Scrolling moves the content under a still mouse, so the reference X is shifted instead;
        /// a 30-pixel scroll makes the next deltaMove.X 30 larger.
        /// </summary>
        void ParentScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            _prevMousePosition.X -= e.HorizontalChange;
        }

#endregion

        /// <summary>
        /// State passed between movers through the shared manager while a drag moves from one thumb
        /// element to another.
        /// </summary>
        private class AudioLevelKeyframeDragParameter
        {
            public AudioLevelKeyframeViewModel KeyframeBeingDragged { get; set; }
            public bool KeepDraggerRunning { get; set; }
        }
        
        private class AudioLevelKeyframeDragParameterManager
        {
            /// <summary>
            /// One lazily created instance serves every mover; its dictionary is shared across all
            /// of them.
            /// </summary>
            private static AudioLevelKeyframeDragParameterManager _instance;

            public static AudioLevelKeyframeDragParameterManager Instance
            {
                get { return _instance ?? (_instance = new AudioLevelKeyframeDragParameterManager()); }
            }

            /// <summary>
            /// Replaces any existing entry for the same id, and stores a fresh parameter when null
            /// is passed.
            /// </summary>
            public void AddDragParameter(Guid id, AudioLevelKeyframeDragParameter param)
            {
                if (DragParameterDictionary.ContainsKey(id))
                {
                    DragParameterDictionary.Remove(id);
                }
                DragParameterDictionary.Add(id, param ?? new AudioLevelKeyframeDragParameter());
            }

            public void RemoveDragParameter(Guid id)
            {
                DragParameterDictionary.Remove(id);
            }

            /// <summary>
            /// Sets the flag on every entry currently registered.
            /// </summary>
            public void SetKeepDraggerControllerRunning()
            {
                foreach (var paramKVPair in DragParameterDictionary)
                {
                    paramKVPair.Value.KeepDraggerRunning = true;
                }
            }

            public Dictionary<Guid, AudioLevelKeyframeDragParameter> DragParameterDictionary { get; } = new Dictionary<Guid, AudioLevelKeyframeDragParameter>();
        }
    }
}
