/*
 * Classifies each Thumb drag as horizontal or vertical from its first movement. It exposes the
 * result through two bindable flags that stay set until the drag completes.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace WPFTimeline.AttachedBehaviors
{
    internal class ThumbDragCompass : Behavior<Thumb>
    {
        public bool IsHorizontalDrag
        {
            get => (bool)GetValue(IsHorizontalDragProperty);
            set => SetValue(IsHorizontalDragProperty, value);
        }

        public bool IsVerticalDrag
        {
            get => (bool)GetValue(IsVerticalDragProperty);
            set => SetValue(IsVerticalDragProperty, value);
        }

        public static readonly DependencyProperty IsHorizontalDragProperty =
        DependencyProperty.Register(
            nameof(IsHorizontalDrag), typeof(bool), typeof(ThumbDragCompass)
            , new PropertyMetadata(false));
        public static readonly DependencyProperty IsVerticalDragProperty =
            DependencyProperty.Register(
                nameof(IsVerticalDrag), typeof(bool), typeof(ThumbDragCompass)
                , new PropertyMetadata(false));

        private Thumb _attachedElement;
        /// <summary>
        /// True until the first DragDelta of a drag is handled; DragCompleted re-arms it for the
        /// next drag.
        /// </summary>
        private bool _isFirstDelta = true;
        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _attachedElement.DragDelta += AttachedElementDragDelta;
            _attachedElement.DragCompleted += AttachedElementDragCompleted;
        }

        private void AttachedElementDragDelta(object sender, DragDeltaEventArgs e)
        {
            if (!_isFirstDelta)
            {
                return;
            }
            _isFirstDelta = false;
            // Whichever axis moved more on the first delta wins. Ties, including a zero first
            // delta, count as vertical, e.g. changes (3, -5) give vertical.
            if (Math.Abs(e.HorizontalChange) > Math.Abs(e.VerticalChange))
            {
                IsHorizontalDrag = true;
            }
            else
            {
                IsVerticalDrag = true;
            }
        }

        private void AttachedElementDragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Clearing both flags and the first-delta marker lets the next drag be classified
            // afresh.
            _isFirstDelta = true;
            IsHorizontalDrag = false;
            IsVerticalDrag = false;
        }
    }
}
