/*
 * Turns the start and end of dragging a Slider's thumb into bindable commands, each with its own
 * parameter. Thumb.DragStarted and Thumb.DragCompleted are routed events raised by the thumb
 * inside the slider's template, so the handlers are added to the slider itself with AddHandler and
 * the thumb is never looked up directly. A null command leaves its event ignored. The parameters
 * are read when each event fires, so bindings on them give their current value at that moment.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using Slider = System.Windows.Controls.Slider;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class DragCommandSliderBehavior : Behavior<Slider>
    {
        #region DragStarted

        /// <summary>
        /// Holds the command run when the user starts dragging the thumb.
        /// </summary>
        public static readonly DependencyProperty DragStartedCommandProperty =
            DependencyProperty.Register("DragStartedCommand", typeof(ICommand),
                typeof(DragCommandSliderBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty DragStartedCommandParameterProperty =
            DependencyProperty.Register("DragStartedCommandParameter", typeof(object),
                typeof(DragCommandSliderBehavior), new PropertyMetadata(null));

        #endregion //DragStarted

        #region DragCompleted

        /// <summary>
        /// Holds the command run when the thumb is released at the end of a drag.
        /// </summary>
        public static readonly DependencyProperty DragCompletedCommandProperty =
            DependencyProperty.Register("DragCompletedCommand", typeof(ICommand),
                typeof (DragCommandSliderBehavior), new PropertyMetadata(null));

        public static readonly DependencyProperty DragCompletedCommandParameterProperty =
            DependencyProperty.Register("DragCompletedCommandParameter", typeof(object),
                typeof(DragCommandSliderBehavior), new PropertyMetadata(null));

        #endregion //DragCompleted

        protected override void OnAttached()
        {
            base.OnAttached();

            // The events bubble up from the thumb, so a handler added on the slider receives them
            // from whichever thumb its template contains.
            AssociatedObject.AddHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(ThumbDragStarted));
            AssociatedObject.AddHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(ThumbDragCompleted));
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            // A new delegate can be used for removal because delegate equality compares the target
            // and the method.
            AssociatedObject.RemoveHandler(Thumb.DragStartedEvent, new DragStartedEventHandler(ThumbDragStarted));
            AssociatedObject.RemoveHandler(Thumb.DragCompletedEvent, new DragCompletedEventHandler(ThumbDragCompleted));
        }

        public ICommand DragStartedCommand
        {
            get { return (ICommand)GetValue(DragStartedCommandProperty); }
            set { SetValue(DragStartedCommandProperty, value); }
        }

        public object DragStartedCommandParameter
        {
            get { return GetValue(DragStartedCommandParameterProperty); }
            set { SetValue(DragStartedCommandParameterProperty, value); }
        }

        public ICommand DragCompletedCommand
        {
            get { return (ICommand) GetValue(DragCompletedCommandProperty); }
            set { SetValue(DragCompletedCommandProperty, value);}
        }

        public object DragCompletedCommandParameter
        {
            get { return GetValue(DragCompletedCommandParameterProperty); }
            set { SetValue(DragCompletedCommandParameterProperty, value); }
        }

        /// <summary>
        /// If DragStartedCommand is null, nothing runs.
        /// </summary>
        private void ThumbDragStarted(object sender, DragStartedEventArgs e)
        {
            DragStartedCommand?.Execute(DragStartedCommandParameter);
        }

        private void ThumbDragCompleted(object sender, DragCompletedEventArgs e)
        {
            // If DragCompletedCommand is null, nothing runs.
            DragCompletedCommand?.Execute(DragCompletedCommandParameter);
        }
    }
}
