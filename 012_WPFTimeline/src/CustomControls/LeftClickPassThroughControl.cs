using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace WPFTimeline.CustomControls
{
    /// <summary>
    /// A plain UserControl with the ability to pass through jump UI actions through to the upstream timeline slider.
    /// </summary>
    public class LeftClickPassThroughControl : UserControl
    {
        /// <summary>
        /// The default accepts every point. Subclasses narrow it to the area that should capture
        /// input.
        /// </summary>
        protected Func<Point, bool> HitTestPredicate { get; set; } = point => true;

        public LeftClickPassThroughControl()
        {
            // A weak subscription to the global InputManager, so this static source does not keep
            // every instance alive.
            WeakEventManager<InputManager, NotifyInputEventArgs>.AddHandler(InputManager.Current, nameof(InputManager.PreNotifyInput), InputManagerPreNotifyInput);
        }

        private void InputManagerPreNotifyInput(object sender, NotifyInputEventArgs e)
        {
            if (e.StagingItem.Input is MouseEventArgs mouseEventArgs)
            {
                // Only preview mouse-down triggers the refresh. Moves and ups do not, which keeps
                // per-event work low.
                if (mouseEventArgs.RoutedEvent == PreviewMouseDownEvent)
                {
                    //On every mouse click, be sure to refresh our equality predicate. Yes this is actually required.
                    //Example: you can click/drag the playhead handle on this slider and even when your mouse
                    //goes over this control, the hit testing should pass through and move the playhead handle.
                    //There is a small edge case, where if the playhead handle and the slider are at the same point,
                    //they are hit testing incorrectly, and I can't figure out why. Just updating the visual each time
                    //fixes the hit testing.
                    InvalidateVisual();
                }
            }
        }

        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            Point pointHit = hitTestParameters.HitPoint;

            // A point counts as a hit only while the right button is pressed and the predicate
            // accepts it. At all other times this control is transparent to hit testing, so clicks
            // reach the elements below it.
            if (HitTestPredicate(pointHit) && Mouse.RightButton == MouseButtonState.Pressed)
            {
                return new PointHitTestResult(this, pointHit);
            }
            return null;
        }

    }
}
