/*
 * Animates each child of a Panel from where it was drawn to its new slot whenever layout moves it.
 * On every LayoutUpdated the handler reads each child's position relative to the panel with the
 * child's own RenderTransform undone. It compares that position with the one stored on the child
 * during the previous pass. When the two differ, it gives the child a new TranslateTransform and
 * eases X and/or Y from the old offset back to zero, so the child appears to slide into place.
 * SizeChanged sets a flag that skips the animation for one pass unless ShouldAnimateOnPanelResize
 * is true. A child opts out by having ShouldAnimateObjectLocation set locally to false.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using WPFTimeline.Animations;

namespace WPFTimeline.AttachedBehaviors
{
	public class PanelAnimator : Behavior<Panel>
	{
		public static readonly DependencyProperty ShouldAnimateXProperty =
			DependencyProperty.Register("ShouldAnimateX", typeof(bool), typeof(PanelAnimator), new PropertyMetadata(true));

		public static readonly DependencyProperty ShouldAnimateYProperty =
			DependencyProperty.Register("ShouldAnimateY", typeof(bool), typeof(PanelAnimator), new PropertyMetadata(true));

		public static readonly DependencyProperty ShouldAnimateOnPanelResizeProperty =
			DependencyProperty.Register("ShouldAnimateOnPanelResize", typeof(bool), typeof(PanelAnimator), new PropertyMetadata(false));

		public static readonly DependencyProperty ShouldAnimateProperty =
			DependencyProperty.Register("ShouldAnimate", typeof(bool), typeof(PanelAnimator), new PropertyMetadata(true));


		/// <summary>
		/// Private attached property that holds each child's untransformed position from the last
		/// pass; while it is still unset, a child is placed without animating.
		/// </summary>
		private static readonly DependencyProperty SavedLocationProperty =
			DependencyProperty.RegisterAttached(NeverTranslateNS.NeverTranslateClass.NeverTranslate("SavedLocation"), typeof(Point), typeof(PanelAnimator));

		/// <summary>
		/// Attached per child and true by default; only a locally set false stops that child from
		/// animating.
		/// </summary>
		public static readonly DependencyProperty ShouldAnimateObjectLocationProperty =
			DependencyProperty.RegisterAttached(NeverTranslateNS.NeverTranslateClass.NeverTranslate("ShouldAnimateObjectLocation"), typeof(bool), typeof(PanelAnimator), new FrameworkPropertyMetadata(true));

		public bool ShouldAnimateX
		{
			get => (bool)GetValue(ShouldAnimateXProperty);
			set => SetValue(ShouldAnimateXProperty, value);
		}

		public bool ShouldAnimateY
		{
			get => (bool)GetValue(ShouldAnimateYProperty);
			set => SetValue(ShouldAnimateYProperty, value);
		}

		public bool ShouldAnimateOnPanelResize
		{
			get => (bool)GetValue(ShouldAnimateOnPanelResizeProperty);
			set => SetValue(ShouldAnimateOnPanelResizeProperty, value);
		}

		public bool ShouldAnimate
		{
			get => (bool)GetValue(ShouldAnimateProperty);
			set => SetValue(ShouldAnimateProperty, value);
		}

		public static bool GetShouldAnimateObjectLocation(DependencyObject d)
		{
			return (bool)d.GetValue(ShouldAnimateObjectLocationProperty);
		}

		public static void SetShouldAnimateObjectLocation(DependencyObject d, bool value)
		{
			d.SetValue(ShouldAnimateObjectLocationProperty, value);
		}

		/// <summary>
		/// Defaults to 0.3 s. The Duration property reads and writes it in seconds, so setting 0.5
		/// gives 500 ms.
		/// </summary>
		private Duration _duration = new Duration(TimeSpan.FromSeconds(0.3));

		public double Duration
		{
			get => _duration.TimeSpan.TotalSeconds;
			set => _duration = TimeSpan.FromSeconds(value);
		}

		/// <summary>
		/// The easing used for both axes of every slide.
		/// </summary>
		public PennerDoubleAnimation.Equations Equation { get; set; } = PennerDoubleAnimation.Equations.ExpoEaseOut;

		UIElementCollection Children => _attachedElement.Children;

		private Panel _attachedElement;

		/// <summary>
		/// Set by SizeChanged and cleared only after a LayoutUpdated pass has handled every child.
		/// </summary>
		private bool _panelResizing;

		protected override void OnAttached()
		{
			_attachedElement = AssociatedObject;
			_attachedElement.LayoutUpdated += AttachedElementLayoutUpdated;
			_attachedElement.SizeChanged += AttachedElementSizeChanged;
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();

			_attachedElement.LayoutUpdated -= AttachedElementLayoutUpdated;
		}

		/// <summary>
		/// Uses a 0.001 tolerance per axis, so tiny rounding differences between passes do not
		/// restart a slide.
		/// </summary>
		private static bool AreReallyClose(Point p1, Point p2)
		{
			static bool isCloseEnough(double v1, double v2)
			{
				return Math.Abs(v1 - v2) < 0.001;
			}

			return isCloseEnough(p1.X, p2.X) && isCloseEnough(p1.Y, p2.Y);
		}

		private void AttachedElementSizeChanged(object sender, SizeChangedEventArgs e)
		{
			// The flag is read by the LayoutUpdated pass that follows the resize.
			_panelResizing = true;
		}

		private void AttachedElementLayoutUpdated(object sender, EventArgs e)
		{
			foreach (UIElement element in _attachedElement.Children)
			{
				// Null check for design scenario.
				if (element == null || !element.TransformToAncestor(_attachedElement).TryTransform(new Point(0,0), out Point currentLocation))
				{
					// An early return ends the whole pass, leaving later children's saved
					// positions unchanged and _panelResizing still set for the next pass.
					return;
				}

				// Undoing the RenderTransform gives the layout slot rather than the drawn point.
				// Example: a child with slot X 50 that is mid-slide at translate -30 is drawn at
				// 20, and the inverse gives back 50, so the running animation is not mistaken for
				// movement.
				if (element.RenderTransform != null && element.RenderTransform.Inverse != null)
				{
					if (!element.RenderTransform.Inverse.TryTransform(currentLocation, out Point pt))
					{
						return;
					}
					currentLocation = pt;
				}

				// During a resize pass with ShouldAnimateOnPanelResize false, positions are still
				// saved below but nothing animates.
				bool isPanelResizing = _panelResizing && !ShouldAnimateOnPanelResize;

				if (ShouldAnimate && !isPanelResizing)
				{
					Point savedLocation = (Point)element.GetValue(SavedLocationProperty);
					bool shouldAnimate = true;

					// An unset local value means this is the first pass to see the child, so there
					// is no old position to slide from.
					if (element.ReadLocalValue(SavedLocationProperty) == DependencyProperty.UnsetValue)
					{
						shouldAnimate = false;
					}

					// The following check is for the panel which has attached behavior as for rest of the panels we do not set the value of ShouldAnimateObjectLocation
					if ((element.ReadLocalValue(ShouldAnimateObjectLocationProperty) != DependencyProperty.UnsetValue) && !(bool)element.ReadLocalValue(ShouldAnimateObjectLocationProperty))
					{
						shouldAnimate = false;
					}

					if (shouldAnimate)
					{
						Point oldLocation = savedLocation;

						// Applying the current transform to the saved slot gives the point where
						// the child is drawn right now, so an interrupted slide continues from its
						// on-screen spot.
						if (element.RenderTransform != null)
						{
							if (!element.RenderTransform.TryTransform(savedLocation, out oldLocation))
							{
								return;
							}
						}

						if (!AreReallyClose(oldLocation, currentLocation))
						{
							// Replaces any running transform, which is why the old drawn location
							// had to be computed first.
							element.RenderTransform = new TranslateTransform();

							if (ShouldAnimateX)
							{
								// Starts at old minus new and eases to 0. Example: old X 120 and
								// new X 80 start the translate at +40, so the child appears at 120
								// and settles at 80.
								element.RenderTransform.BeginAnimation(TranslateTransform.XProperty, MakeAnimation(oldLocation.X - currentLocation.X));
							}

							if (ShouldAnimateY)
							{
								element.RenderTransform.BeginAnimation(TranslateTransform.YProperty, MakeAnimation(oldLocation.Y - currentLocation.Y));
							}
						}
					}
				}

				// Saved on every pass, even without animation, so the next comparison uses the
				// latest slot.
				element.SetValue(SavedLocationProperty, currentLocation);
			}
			_panelResizing = false;
		}

		private PennerDoubleAnimation MakeAnimation(double start)
		{
			// Each animation runs from start to 0 over _duration with the chosen equation.
			return new PennerDoubleAnimation(Equation, start, 0, _duration);
		}
	}
}
