/*
 * Delays a window's close until Storyboard has played. The first Closing is cancelled, the handler
 * unhooks itself and the animation starts. When the animation completes, Close is called again and
 * goes through uninterrupted. Without a Storyboard, closing proceeds normally.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Animation;

using Microsoft.Xaml.Behaviors;

namespace WPFCamtasia.AttachedBehaviors
{
	public class CloseBehavior : Behavior<Window> 
	{
        public static readonly DependencyProperty StoryboardProperty = DependencyProperty.Register(
        "Storyboard", typeof(Storyboard), typeof(CloseBehavior), new PropertyMetadata(null));

        public Storyboard Storyboard
        {
            get { return (Storyboard)GetValue(StoryboardProperty); }
            set { SetValue(StoryboardProperty, value); }
        }

		protected override void OnAttached()
		{
			base.OnAttached();
			AssociatedObject.Closing += this.onWindowClosing;
		}

		private void onWindowClosing(Object sender, CancelEventArgs e)
		{
            if (Storyboard == null)
                return;

            e.Cancel = true;
            // Unhooked before the second Close, otherwise that Close would be cancelled again and
            // restart the animation.
            AssociatedObject.Closing -= onWindowClosing;
            Storyboard.Completed += (object o, EventArgs a) => AssociatedObject.Close();
            Storyboard.Begin(this.AssociatedObject);
		}
	}

}
