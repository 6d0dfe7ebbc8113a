using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace WPFCommonFiles.CamtasiaHome
{
	/// <summary>
	/// Panel whose first child is the base item; the remaining children are stacked behind it when
	/// collapsed and fanned out to the right when expanded. Each child is placed by its animated
	/// CurrentPosition and CurrentSize.
	/// </summary>
	public class StackExpander : Panel
	{

		public static readonly DependencyProperty IsExpandedProperty = DependencyProperty.Register(
			"IsExpanded", typeof(bool), typeof(StackExpander), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsMeasure | FrameworkPropertyMetadataOptions.AffectsArrange, (d, e) =>
			{
				// Runs on every change of IsExpanded, including changes made by clicks when
				// ExpandOnClick is set.
				if (d is StackExpander expander && e.NewValue is bool isExpanded)
				{
					expander.OnIsExpandedChanged(isExpanded);
				}
			}));

		/// <summary>
		/// Gets or sets whether this panel is expanded or collapsed.
		/// </summary>
		/// <value>
		/// True to show all of the child element visibly, and false to collapse them into a single
		/// element.  The default is false.
		/// </value>
		public bool IsExpanded
		{
			get => ( bool )GetValue( IsExpandedProperty );
			set => SetValue( IsExpandedProperty, value );
		}

		public static readonly DependencyProperty ExpandCollapseDurationProperty = DependencyProperty.Register(
			"ExpandCollapseDuration", typeof(Duration), typeof(StackExpander), new PropertyMetadata(new Duration(TimeSpan.FromMilliseconds(300))));

		/// <summary>
		/// Gets or sets the duration of this expander's animations.
		/// </summary>
		/// <value>
		/// The duration of this expander's animations.  The default is 300 milliseconds.
		/// </value>
		public Duration ExpandCollapseDuration
		{
			get => ( Duration )GetValue( ExpandCollapseDurationProperty );
			set => SetValue( ExpandCollapseDurationProperty, value );
		}

		public static readonly DependencyProperty ExpandEasingFunctionProperty = DependencyProperty.Register(
			"ExpandEasingFunction", typeof(IEasingFunction), typeof(StackExpander), new PropertyMetadata(new BackEase { EasingMode = EasingMode.EaseOut, Amplitude = 0.5 }));

		/// <summary>
		/// Gets or sets the easing function to use when expanding this expander.
		/// </summary>
		/// <value>
		/// The easing function to use when expanding this expander.
		/// </value>
		public IEasingFunction ExpandEasingFunction
		{
			get => ( IEasingFunction )GetValue( ExpandEasingFunctionProperty );
			set => SetValue( ExpandEasingFunctionProperty, value );
		}

		public static readonly DependencyProperty CollapseEasingFunctionProperty = DependencyProperty.Register(
			"CollapseEasingFunction", typeof(IEasingFunction),
			typeof(StackExpander), new PropertyMetadata(new BackEase { EasingMode = EasingMode.EaseIn, Amplitude = 0.5 }));

		/// <summary>
		/// Gets or sets the easing function to use when collapsing this expander.
		/// </summary>
		/// <value>
		/// The easing function to use when collapsing this expander.
		/// </value>
		public IEasingFunction CollapseEasingFunction
		{
			get => (IEasingFunction)GetValue(CollapseEasingFunctionProperty);
			set => SetValue(CollapseEasingFunctionProperty, value);
		}

		public static readonly DependencyProperty ItemMarginProperty = DependencyProperty.Register(
			"ItemMargin", typeof(double), typeof(StackExpander), new PropertyMetadata(10.0));

		/// <summary>
		/// Gets or sets the distance between any two of this expander's children in their expanded states.
		/// </summary>
		/// <value>
		/// The distance between any two of this expander's children in their expanded states.  The default is 10.
		/// </value>
		public double ItemMargin
		{
			get => ( double )GetValue( ItemMarginProperty );
			set => SetValue( ItemMarginProperty, value );
		}

		public static readonly DependencyProperty ChildDistanceFromBaseReductionProperty = DependencyProperty.Register(
			"ChildDistanceFromBaseReduction", typeof(double), typeof(StackExpander), new PropertyMetadata(0.0));

		/// <summary>
		/// Gets or sets the amount to reduce the position of each child element from the base.
		/// </summary>
		/// <value>
		/// The amount to reduce the position of each child element from the base.  The default is 0.
		/// </value>
		public double ChildDistanceFromBaseReduction
		{
			get => ( double )GetValue( ChildDistanceFromBaseReductionProperty );
			set => SetValue( ChildDistanceFromBaseReductionProperty, value );
		}

		/// <summary>
		/// Animated per child; AffectsParentArrange makes each animation frame re-run
		/// ArrangeOverride.
		/// </summary>
		public static readonly DependencyProperty CurrentPositionProperty = DependencyProperty.RegisterAttached(
			"CurrentPosition", typeof(Point), typeof(StackExpander), new FrameworkPropertyMetadata(new Point(0, 0), FrameworkPropertyMetadataOptions.AffectsParentArrange));

		/// <summary>
		/// Gets the current position of the specified element in its parent.
		/// </summary>
		/// <param name="d">The element to get the position of.</param>
		/// <returns>The current position of the object.</returns>
		public static Point GetCurrentPosition(DependencyObject d) => ( Point )d.GetValue( CurrentPositionProperty );

		/// <summary>
		/// Sets the current position of the specified element in its parent.
		/// </summary>
		/// <param name="d">The element to set the position of.</param>
		/// <param name="value">The current position of the object.</param>
		public static void SetCurrentPosition(DependencyObject d, Point value) => d.SetValue( CurrentPositionProperty, value );

		public static readonly DependencyProperty CurrentSizeProperty = DependencyProperty.RegisterAttached(
			"CurrentSize", typeof(Size), typeof(StackExpander), new FrameworkPropertyMetadata(new Size(0, 0), FrameworkPropertyMetadataOptions.AffectsParentArrange));

		/// <summary>
		/// Gets the current size of the specified element in its parent when it is collapsed.
		/// </summary>
		/// <param name="d">The element to get the size of.</param>
		/// <returns>The current size of the object.</returns>
		public static Size GetCurrentSize(DependencyObject d) => ( Size )d.GetValue( CurrentSizeProperty );

		/// <summary>
		/// Sets the current size of the specified element in its parent when it is collapsed.
		/// </summary>
		/// <param name="d">The element to set the size of.</param>
		/// <param name="value">The current size of the object.</param>
		public static void SetCurrentSize(DependencyObject d, Size value) => d.SetValue( CurrentSizeProperty, value );

		public static readonly DependencyProperty ShouldHideChildrenOnCollapseProperty = DependencyProperty.Register(
			"ShouldHideChildrenOnCollapse", typeof(bool), typeof(StackExpander), new FrameworkPropertyMetadata(false));

		/// <summary>
		/// Gets or sets whether each child element should opacity while collapsed or expanding.
		/// </summary>
		/// <value>
		/// True if child elements other than the base should hide while this expander is collapsed or expanding, false otherwise.
		/// </value>
		public bool ShouldHideChildrenOnCollapse
		{
			get => ( bool )GetValue( ShouldHideChildrenOnCollapseProperty );
			set => SetValue( ShouldHideChildrenOnCollapseProperty, value );
		}

		public StackExpander()
		{
			// A non-null background makes the whole panel area hit-testable, so clicks on empty
			// space still reach the click handler.
			Background = Brushes.Transparent;
		}

		private PointAnimation AnimatePoint(Point to, Duration duration, IEasingFunction easingFunction)
		{
			return new PointAnimation(to, duration) { EasingFunction = easingFunction };
		}

		private SizeAnimation AnimateSize(Size to, Duration duration, IEasingFunction easingFunction)
		{
			return new SizeAnimation(to, duration) { EasingFunction = easingFunction };
		}

		private void Expand()
		{
			// Counts only visible children, so collapsed children leave no gap in the fanned-out
			// row.
			int count = 0;

			// Starts at 1 because the first child is the base and never moves.
			for (int i = 1; i < InternalChildren.Count; ++i)
			{
				var child = InternalChildren[i];

				if (child.Visibility != Visibility.Collapsed)
				{
					++count;

					child.IsEnabled = true;

					// Each item lands one slot further right; with Width 50, ItemMargin 10 and no
					// reduction, the second visible item goes to x = 120.
					var pointAnim = AnimatePoint(new Point(( ItemMargin + Width ) * count - ChildDistanceFromBaseReduction, 0), ExpandCollapseDuration, ExpandEasingFunction);
					child.BeginAnimation(CurrentPositionProperty, pointAnim);

					var sizeAnim = AnimateSize(new Size(Width, Height), ExpandCollapseDuration, ExpandEasingFunction);
					child.BeginAnimation(CurrentSizeProperty, sizeAnim);

					if (ShouldHideChildrenOnCollapse)
					{
						// Zero-length animation that snaps opacity to 1 after a fifth of the
						// duration (about 55 ms of 300 ms), so hidden items appear once they start
						// to move out.
						var opacityAnim = new DoubleAnimation(1, new Duration(TimeSpan.Zero))
						{
							BeginTime = TimeSpan.FromMilliseconds(ExpandCollapseDuration.TimeSpan.TotalMilliseconds / 5.5),
							EasingFunction = ExpandEasingFunction
						};

						child.BeginAnimation(OpacityProperty, opacityAnim);
					}
				}
			}
		}

		/// <summary>
		/// Every child after the base shrinks by a further 10 percent, so items further back look
		/// smaller behind the base.
		/// </summary>
		private void Collapse()
		{
			double scale = 1.0;

			for (int i = 1; i < InternalChildren.Count; ++i)
			{
				var child = InternalChildren[i];

				child.IsEnabled = false;

				var size = new Size(Width * scale, Height * scale);
				// With Width 50 and scale 0.8, the size is 40, the margin 10 and the position x =
				// 15.
				double margin = Width - size.Width;

				var position = new Point(margin + (margin / 2), 0);
				var pointAnim = AnimatePoint(position, ExpandCollapseDuration, CollapseEasingFunction);
				child.BeginAnimation(CurrentPositionProperty, pointAnim);

				var sizeAnim = AnimateSize(new Size(Width * scale, Height * scale), ExpandCollapseDuration, CollapseEasingFunction);
				child.BeginAnimation(CurrentSizeProperty, sizeAnim);

				if (ShouldHideChildrenOnCollapse)
				{
					// Opacity drops to 0 at 80 percent of the duration, just before the items
					// settle behind the base.
					var opacityAnim = new DoubleAnimation(0, new Duration(TimeSpan.Zero))
					{
						BeginTime = TimeSpan.FromMilliseconds(ExpandCollapseDuration.TimeSpan.TotalMilliseconds / 1.25),
						EasingFunction = CollapseEasingFunction
					};

					child.BeginAnimation(OpacityProperty, opacityAnim);
				}

				// After ten children the scale reaches zero and then goes negative.
				scale -= 0.1;
			}
		}

		protected virtual void OnIsExpandedChanged(bool isExpanded)
		{
			if (isExpanded)
				Expand();
			else
				Collapse();
		}

		private void SetChildProperty(Action<UIElement> actionToApply)
		{
			if (InternalChildren.Count > 1)
			{
				for (int i = 1; i < InternalChildren.Count; ++i)
				{
					actionToApply.Invoke(InternalChildren[i]);
				}
			}
		}

		/// <summary>
		/// Requires at least one child; the first child gets the panel size and the highest
		/// z-index, so it is drawn above the rest.
		/// </summary>
		protected override void OnInitialized(EventArgs e)
		{
			int zIndex = int.MaxValue;

			InternalChildren[0].SetValue(CurrentSizeProperty, new Size(Width, Height));
			InternalChildren[0].SetValue(ZIndexProperty, zIndex--);

			for (int i = 1; i < InternalChildren.Count; ++i)
			{
				var child = InternalChildren[i];

				// Each later child gets a lower z-index, so it is drawn behind the ones before it.
				child.SetValue(ZIndexProperty, zIndex--);

				// Hides all non-base children so they do not show before the first animation
				// begins.
				if (ShouldHideChildrenOnCollapse)
				{
					SetChildProperty(child =>
					{
						child.Opacity = 0;
					});
				}
			}

			// Applies the starting state, so the children begin in position without waiting for a
			// property change.
			OnIsExpandedChanged(IsExpanded);
		}

		public static readonly DependencyProperty ExpandOnClickProperty = DependencyProperty.Register(
		   "ExpandOnClick", typeof(bool), typeof(StackExpander), new FrameworkPropertyMetadata(false));

		public bool ExpandOnClick
		{
			get { return ( bool )GetValue(ExpandOnClickProperty); }
			set { SetValue(ExpandOnClickProperty, value); }
		}

		protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			if (!ExpandOnClick)
				return;

			var pos = e.GetPosition(this);
			// Only clicks inside the base item's Width by Height area toggle the panel, not clicks
			// on fanned-out items.
			if (pos.X >= 0 && pos.X < Width && pos.Y >= 0 && pos.Y < Height)
				IsExpanded = !IsExpanded;
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			Size desiredSize = new Size();

			foreach (UIElement child in InternalChildren)
			{
				child.Measure(availableSize);
				// The desired size comes from the last child only, not the largest one.
				desiredSize = child.DesiredSize;
			}

			return desiredSize;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			foreach (UIElement child in InternalChildren)
			{
				var position = GetCurrentPosition(child);
				var size = GetCurrentSize(child);

				// Children are placed from their animated attached values, not from their measured
				// sizes.
				child.Arrange(new Rect(position, size));
			}

			return finalSize;
		}
	}
}
