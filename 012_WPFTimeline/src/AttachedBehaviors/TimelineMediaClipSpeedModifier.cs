/*
 * Lets a Thumb at the start or end of a media clip change the clip's speed by dragging. On drag
 * start, the behavior selects the Thumb's effect view model and starts speed modification on the
 * enclosing media view's view model. It also prepares snapping from the dragged edge's time and
 * records the mouse position and clip duration as a baseline. Each drag step turns the mouse
 * distance from that baseline into a time offset, lets snaplines override it while the edge is
 * visible, and passes it to ModifyClipSpeed. Scrolling and duration changes made by earlier steps
 * both move the baseline.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Input;
using WPFTimeline.CustomControls;
using WPFTimeline.ExtendFrame;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.EffectViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.AttachedBehaviors
{
    // TimelineMediaClipSpeedModifier
    public class TimelineMediaClipSpeedModifier : Behavior<Thumb>
    {
        // DragPosition
        public static readonly DependencyProperty DragPositionProperty =
            DependencyProperty.Register("DragPosition", typeof(InteropDependencies.Timeline.DragPosition), typeof(TimelineMediaClipSpeedModifier),
            new PropertyMetadata(InteropDependencies.Timeline.DragPosition.Start));
        public InteropDependencies.Timeline.DragPosition DragPosition
        {
            get { return (InteropDependencies.Timeline.DragPosition)GetValue(DragPositionProperty); }
            set { SetValue(DragPositionProperty, value); }
        }

        /// <summary>
        /// Captured in OnAttached and used instead of AssociatedObject for ancestor and DataContext
        /// lookups.
        /// </summary>
        private Thumb _attachedElement;
        private ScrollViewer _parentScrollViewer;

        private Visual _timelineVisual;    // TimelineVisual
        private Control _mediaVisual;       // TimelineMediaViewVisual
        /// <summary>
        /// Reference X in Timeline coordinates; DragDelta never sets it to the current mouse
        /// position, it only shifts it for scrolling and duration changes.
        /// </summary>
        private Point _prevMousePosition;
        /// <summary>
        /// Clip duration seen at the last step, used to detect how much ModifyClipSpeed changed the
        /// clip.
        /// </summary>
        private long _prevClipDuration;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;

            _attachedElement.DragStarted += new DragStartedEventHandler(DragStarted);
            _attachedElement.DragCompleted += new DragCompletedEventHandler(DragCompleted);
            _attachedElement.DragDelta += new DragDeltaEventHandler(DragDelta);
        }

        private Visual TimelineVisual
        {
            // Only a found ancestor is cached, so a null result is searched again on the next
            // access.
            get
            {
                if (_timelineVisual != null)
                    return _timelineVisual;

                _timelineVisual = _attachedElement.FindVisualAncestor<Timeline>();
                return _timelineVisual;
            }
        }

        private MediaViewModelBase MediaVM
        {
            // The view element is cached but its DataContext is read on each access, so a replaced
            // view model is picked up; the result is null when that DataContext isn't a
            // MediaViewModelBase.
            get
            {
                if (_mediaVisual == null)
                    _mediaVisual = _attachedElement.FindVisualAncestor<TimelineMediaViewBase>();

                return _mediaVisual.DataContext as MediaViewModelBase;
            }
        }

        private EffectViewModel EffectVM
        {
            get
            {
                return _attachedElement.DataContext as EffectViewModel;
            }
        }

        private void DragStarted(object sender, DragStartedEventArgs e)
        {
            _parentScrollViewer = AssociatedObject.FindVisualAncestor<ScrollViewer>();
            // Passing true as the last argument receives ScrollChanged even after another handler
            // has marked it handled.
            if (_parentScrollViewer != null)
                _parentScrollViewer.AddHandler(ScrollViewer.ScrollChangedEvent,
                    new ScrollChangedEventHandler(ParentScrollChanged), true);

            EffectVM.SetIsSelected(true, KeyboardUtil.IsMultipleSelectionKeyDown());

            MediaVM.StartModifyingClipSpeed();

            MediaVM.SnaplineManager.PrepareDragContext(new WPFCommonFiles.DataTypes.SnapDragContext()
            {
                DragContextType = DragPosition == InteropDependencies.Timeline.DragPosition.Start ? InteropDependencies.Timeline.SnapDragContextType.MediaStart
                    : InteropDependencies.Timeline.SnapDragContextType.MediaEnd,
                ObjectId = MediaVM.MediaId,
                TrackId = MediaVM.TrackId,
                InitialTime = MediaVM.MediaTimeDetails.GlobalStartTime + (DragPosition == InteropDependencies.Timeline.DragPosition.End ? MediaVM.MediaTimeDetails.Duration : 0)
            });

            _prevMousePosition = TimelineVisual.GetRelativeMousePosition();
            _prevClipDuration = MediaVM.MediaTimeDetails.Duration;
        }

        private void DragCompleted(object sender, DragCompletedEventArgs e)
        {
            MediaVM?.SnaplineManager?.FinishSnappedDragging();

            MediaVM?.EndModifyingClipSpeed();

            // A new delegate for the same instance method and target compares equal, so this
            // removes the handler added in DragStarted.
            if (_parentScrollViewer != null)
                _parentScrollViewer.RemoveHandler(ScrollViewer.ScrollChangedEvent,
                        new ScrollChangedEventHandler(ParentScrollChanged));

        }

        private void DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (MediaVM == null)
                return;

            // ModifyClipSpeed changed the duration, which moves the dragged edge; shifting the
            // reference by that change in pixels stops the next step from applying it again. For
            // Start, a change the provider converts to -30 pixels moves the reference from 100 to
            // 130.
            if (MediaVM.MediaTimeDetails.Duration != _prevClipDuration)
            {
                if (DragPosition == InteropDependencies.Timeline.DragPosition.Start)
                    _prevMousePosition.X -= MediaVM.PixelsPerFrameProvider.TimeUnitsToPixels(MediaVM.MediaTimeDetails.Duration - _prevClipDuration);
                else
                    _prevMousePosition.X += MediaVM.PixelsPerFrameProvider.TimeUnitsToPixels(MediaVM.MediaTimeDetails.Duration - _prevClipDuration);
                _prevClipDuration = MediaVM.MediaTimeDetails.Duration;
            }

            var relativeMousePos = TimelineVisual.GetRelativeMousePosition();
            // Total mouse distance from the reference, converted to time units.
            var offsetTime = MediaVM.PixelsPerFrameProvider.PixelsToTimeUnits(relativeMousePos.X - _prevMousePosition.X);

            // スナップ
            if (DragPosition == InteropDependencies.Timeline.DragPosition.Start
                ? MediaVM.MediaTimeDetails.VisibleStartTime >= 0
                : MediaVM.IsMediaEndInVisibleRange())
            {
                var pointTime = MediaVM.MediaTimeDetails.GlobalStartTime + (DragPosition == InteropDependencies.Timeline.DragPosition.End ? MediaVM.MediaTimeDetails.Duration : 0);
                var snap = MediaVM.SnaplineManager.GetDragSnapPointsAtTime(pointTime, relativeMousePos);
                if (snap != null)
                {
                    // A zero snap offset ends the step without calling ModifyClipSpeed; a nonzero
                    // one replaces the mouse-derived offset.
                    if (snap.Value.Offset == 0)
                        return;

                    offsetTime = snap.Value.Offset;
                }
            }
            else
                MediaVM.SnaplineManager.ClearSnaplines();

            if (DragPosition == InteropDependencies.Timeline.DragPosition.Start)
                MediaVM.ModifyClipSpeed(offsetTime, InteropDependencies.Timeline.DragPosition.Start);
            else
                MediaVM.ModifyClipSpeed(0 - offsetTime, InteropDependencies.Timeline.DragPosition.End);
        }
        private void ParentScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Shifts the reference by the scroll amount, for example from 200 to 160 for a
            // horizontal change of 40.
            _prevMousePosition.X -= e.HorizontalChange;
        }

    }

}
