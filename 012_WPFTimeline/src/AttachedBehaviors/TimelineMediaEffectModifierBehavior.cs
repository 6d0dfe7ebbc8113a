/*
 * Lets a Thumb on an effect within a timeline media clip select that effect and trim or move it by
 * dragging. Selection on drag start goes through TimelineMediaEffectModifierBehaviorLogic, and a
 * right click selects the effect if it is not already selected. Dragging acts only when the
 * effect's CanTrimAndDrag is true. In that case the behavior starts modification on the enclosing
 * media view's view model and turns the mouse distance from the drag's starting point into time
 * offsets for ModifyEffect. Scrolling during the drag shifts that starting point.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Input;
using WPFTimeline.CustomControls;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.EffectViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.AttachedBehaviors
{
    public class TimelineMediaEffectModifierBehavior : Behavior<Thumb>
    {
        // DragPosition
        public static readonly DependencyProperty DragPositionProperty =
            DependencyProperty.Register("DragPosition", typeof(InteropDependencies.Timeline.DragPosition), typeof(TimelineMediaEffectModifierBehavior), 
            new PropertyMetadata(InteropDependencies.Timeline.DragPosition.Start));

        public InteropDependencies.Timeline.DragPosition DragPosition
        {
            get { return (InteropDependencies.Timeline.DragPosition)GetValue(DragPositionProperty); }
            set { SetValue(DragPositionProperty, value); }
        }

        /// <summary>
        /// Rebuilt with each EffectViewModel DataContext, so it always wraps the current _effectVM.
        /// </summary>
        private TimelineMediaEffectModifierBehaviorLogic _timelineMediaEffectModifierBehaviorLogic;
        private Thumb _attachedElement;
        private ScrollViewer _parentScrollViewer;

        private Visual _timelineVisual;    // TimelineVisual
        private Control _mediaVisual;       // TimelineMediaViewVisual
        /// <summary>
        /// Set only in DataContextChanged; it stays null until the DataContext is an
        /// EffectViewModel.
        /// </summary>
        private EffectViewModel _effectVM;
        private Point _prevMousePosition;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;

            _attachedElement.DragStarted += new DragStartedEventHandler(DragStarted);
            _attachedElement.DragCompleted += new DragCompletedEventHandler(DragCompleted);
            _attachedElement.DragDelta += new DragDeltaEventHandler(DragDelta);
            _attachedElement.MouseRightButtonDown += new MouseButtonEventHandler(MouseRightButtonDown);

            _attachedElement.DataContextChanged += new DependencyPropertyChangedEventHandler(DataContextChanged);
        }

        /// <summary>
        /// The logic object is rebuilt for each DataContext that is an EffectViewModel; any other
        /// DataContext, such as null or a disconnected container's placeholder, keeps the last one.
        /// </summary>
        private void DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (_attachedElement.DataContext is EffectViewModel)
            {
                _effectVM = _attachedElement.DataContext as EffectViewModel;
                _timelineMediaEffectModifierBehaviorLogic = new TimelineMediaEffectModifierBehaviorLogic(_effectVM);
            }
        }

        private Visual TimelineVisual
        {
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
            get
            {
                if (_mediaVisual == null)
                    _mediaVisual = _attachedElement.FindVisualAncestor<TimelineMediaViewBase>();

                // Reads the ancestor's DataContext on each access; it is null when that is not a
                // MediaViewModelBase.
                return _mediaVisual.DataContext as MediaViewModelBase;
            }
        }


        private void MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Leaving an already selected effect alone keeps a multiple selection intact when a
            // context menu opens on it.
            if (_effectVM.IsSelected)
                return;

            _effectVM.SetIsSelected(true, KeyboardUtil.IsMultipleSelectionKeyDown());
        }


        private void DragStarted(object sender, DragStartedEventArgs e)
        {
            // Selection runs before the CanTrimAndDrag check, so effects that cannot be trimmed
            // are still selected or deselected by a drag.
            _timelineMediaEffectModifierBehaviorLogic.HandleEffectSelection(KeyboardUtil.IsMultipleSelectionKeyDown(), KeyboardUtil.IsControlKeyDown());

            // Returning here skips the scroll handler, StartModifyingEffect and the baseline, and
            // DragDelta and DragCompleted check the same flag.
            if (!_effectVM.CanTrimAndDrag)
                return;

            _parentScrollViewer = AssociatedObject.FindVisualAncestor<ScrollViewer>();
            if (_parentScrollViewer != null)
                _parentScrollViewer.AddHandler(ScrollViewer.ScrollChangedEvent,
                    new ScrollChangedEventHandler(ParentScrollChanged), true);

            MediaVM.StartModifyingEffect(_effectVM.EffectId);

            _prevMousePosition = TimelineVisual.GetRelativeMousePosition();
        }

        private void DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (MediaVM == null || _effectVM == null)
                return;

            // Because the scroll handler is removed only after this check, a drag that never
            // started modification leaves nothing to remove.
            if (!_effectVM.CanTrimAndDrag)
                return;

            MediaVM.EndModifyingEffect(_effectVM.EffectId);

            if (_parentScrollViewer != null)
                _parentScrollViewer.RemoveHandler(ScrollViewer.ScrollChangedEvent,
                        new ScrollChangedEventHandler(ParentScrollChanged));

        }

        private void DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (MediaVM == null || _effectVM == null)
                return;

            if (!_effectVM.CanTrimAndDrag)
                return;

            var mousePos = TimelineVisual.GetRelativeMousePosition();
            // The reference is not updated between steps, so the offset covers the whole drag so
            // far: a start at X 100 and a mouse at 160 give 60 pixels' worth of time.
            var offsetTime = MediaVM.PixelsPerFrameProvider.PixelsToTimeUnits(mousePos.X - _prevMousePosition.X);

            // DragPosition tells the media view model which side of the effect the offset applies
            // to.
            MediaVM.ModifyEffect(_effectVM.EffectId, offsetTime, DragPosition);
        }
        private void ParentScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Shifts the reference by the scroll amount, for example from 200 to 160 for a
            // horizontal change of 40.
            _prevMousePosition.X -= e.HorizontalChange;
        }

    }
}
