/*
 * A behavior on an effect's Thumb that turns drags into edits of that effect on the owning clip.
 * The effect comes from the Thumb's DataContext and the clip from the DataContext of the nearest
 * TimelineMediaViewBase ancestor; TrimPosition names the edge being moved. A drag selects the
 * effect; if the effect allows trimming and dragging, the behavior starts a modification, forwards
 * each delta as a frame count and ends the modification on completion. Scroll changes of the
 * enclosing ScrollViewer are tracked while this runs.
 */
using System;
using System.Runtime.CompilerServices;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.CustomControls;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.EffectViewModel;
using WPFTimeline.ViewModel.TrackViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.AttachedBehaviors
{
	public class TimelineMediaEffectModifier : Behavior<Thumb>
    {
        public static readonly DependencyProperty TrimPositionProperty = DependencyProperty.Register("TrimPosition", typeof(TrimPosition), typeof(TimelineMediaEffectModifier), new PropertyMetadata(TrimPosition.Start));

        private Thumb _attachedElement;
        private ScrollViewer _parentScrollViewer;

        private Visual _timelineVisual;
        private Control _mediaVisual;

        /// <summary>
        /// Recorded at drag start and never updated by DragDelta, so each delta passes the total
        /// frames moved since the drag began, shifted by any scrolling in between.
        /// </summary>
        private Point _prevMousePosition;
        private long _prevClipDuration;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _attachedElement.DragStarted += DragStarted;
            _attachedElement.DragCompleted += DragCompleted;
            _attachedElement.DragDelta += DragDelta;
            _attachedElement.MouseRightButtonDown += MouseRightButtonDown;
        }

        private Visual TimelineVisual
        {
            get
            {
                if (_timelineVisual != null) return _timelineVisual;
                _timelineVisual = _attachedElement.FindVisualAncestor<Timeline>();

                return _timelineVisual;
            }
        }

        private MediaViewModelBase MediaVM
        {
            get
            {
                // The ancestor lookup is cached, but its DataContext is read on every access, so a
                // changed data context on that view is picked up.
                if (_mediaVisual == null)
                    _mediaVisual = _attachedElement.FindVisualAncestor<TimelineMediaViewBase>();

                return _mediaVisual.DataContext as MediaViewModelBase;
            }
        }

        private EffectViewModel EffectVM => _attachedElement.DataContext as EffectViewModel;

        private void MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            // An already selected effect is left alone, so right-clicking inside an existing
            // multiple selection keeps that selection.
            if (EffectVM.IsSelected) return;
            EffectVM.SetIsSelected(true, Util.IsMultipleSelectionKeyDown());
        }

        private void DragStarted(object sender, DragStartedEventArgs e)
        {
            // Selection happens even when the effect cannot be trimmed; the early return below
            // only skips the modification.
            EffectVM.SetIsSelected(true, Util.IsMultipleSelectionKeyDown());

            if (!EffectVM.CanTrimAndDrag) return;
            _parentScrollViewer = AssociatedObject.FindVisualAncestor<ScrollViewer>();
            _parentScrollViewer?.AddHandler(ScrollViewer.ScrollChangedEvent,
                new ScrollChangedEventHandler(ParentScrollChanged), handledEventsToo: true);

            MediaVM.StartModifyingEffect(EffectVM.EffectId, TrimPosition);
            _prevMousePosition = TimelineVisual.GetRelativeMousePosition();
            _prevClipDuration = MediaVM.Duration;
        }

        private void DragCompleted(object sender, DragCompletedEventArgs e)
        {
            if (MediaVM == null || EffectVM == null) return;
            if (!EffectVM.CanTrimAndDrag) return;

            MediaVM.EndModifyingEffect(EffectVM.EffectId);
            _parentScrollViewer?.RemoveHandler(ScrollViewer.ScrollChangedEvent,
                new ScrollChangedEventHandler(ParentScrollChanged));
        }

        private void DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (MediaVM == null || EffectVM == null) return;
            if (!EffectVM.CanTrimAndDrag) return;

            var currentMousePosition = TimelineVisual.GetRelativeMousePosition();
            // E.g. 40 pixels right at 4 pixels per frame gives 10 frames; moving left gives a
            // negative count.
            var timeDifference = Convert.ToInt64((currentMousePosition.X - _prevMousePosition.X) / MediaVM.PixelsPerFrameProvider.PixelsPerFrame);

            MediaVM.ModifyEffect(EffectVM.EffectId, timeDifference, TrimPosition);
        }

        private void ParentScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            _prevMousePosition.X -= e.HorizontalChange;
        }

        public TrimPosition TrimPosition
        {
            get => (TrimPosition)GetValue(TrimPositionProperty);
            set => SetValue(TrimPositionProperty, value);
        }
    }
}
