/*
 * Draws the selection border as four dashed lines, one per side, plus an optional copy of the
 * screen image clipped to the selection. When Rectangle changes, RectangleChanged either animates
 * AnimatedRectangle toward the new value over 0.15 s or sets it directly. Each AnimatedRectangle
 * change redraws the four sides and moves the image clip. A second storyboard animates
 * AnimatedOffset in a loop, and each offset change rebuilds the pens with a shifted dash offset
 * and redraws, which makes the dashes march. Both the Loaded and Unloaded handlers are needed for
 * that loop to start and stop.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;
using ObsaDex.Win32;

namespace Selection.UI
{
	/// <summary>
	/// Represents the adorner that draws the border around a selection.
	/// </summary>
	internal class RectangleSelection : FrameworkElement
	{
		/// <summary>
		/// Runs the RectAnimation of AnimatedRectangle. The flag records whether Begin has run, so
		/// Stop is only called on a storyboard that was started.
		/// </summary>
		private readonly Storyboard _storyboardRect;
		private bool _storyboardRectBegun;

		/// <summary>
		/// Loops AnimatedOffset. Its flag stays false when software rendering or battery power
		/// keeps the loop from starting, and RectangleChanged then skips pause and resume.
		/// </summary>
		private readonly Storyboard _storyboardAnts;
		private bool _storyboardAntsBegun;

		/// <summary>
		/// This is the pen thickness. HalfBorderSize is 1 by integer division and is used to push
		/// the lines just outside the selection.
		/// </summary>
		private const int BorderSize = 2;
		private const int HalfBorderSize = (BorderSize / 2);

		private readonly VisualCollection _children;
		private readonly DrawingVisualEx _selectionLeft;
		private readonly DrawingVisualEx _selectionTop;
		private readonly DrawingVisualEx _selectionRight;
		private readonly DrawingVisualEx _selectionBottom;
		/// <summary>
		/// Stays null until the first draw that has an Image while hardware rendering is on. It is
		/// removed again on unload.
		/// </summary>
		private DrawingVisualEx? _selectionImage;

		/// <summary>
		/// Both pens are frozen and rebuilt, not changed in place. The reverse pen runs its dash
		/// offset the opposite way.
		/// </summary>
		private Pen? _penDashed;
		private Pen? _penDashedReverse;

		public static readonly DependencyProperty ImageProperty =
			DependencyProperty.Register("Image", typeof(BitmapSource), typeof(RectangleSelection), new PropertyMetadata(null));

		public static readonly DependencyProperty AnimateChangesProperty =
			DependencyProperty.Register("AnimateChanges", typeof(bool), typeof(RectangleSelection), new PropertyMetadata(true));

		public static readonly DependencyProperty RectangleProperty =
			DependencyProperty.Register("Rectangle", typeof(Rect), typeof(RectangleSelection), new FrameworkPropertyMetadata(Rect.Empty, FrameworkPropertyMetadataOptions.AffectsRender, RectangleChanged));

		public static readonly DependencyProperty PrimaryColorProperty =
			DependencyProperty.Register("PrimaryColor", typeof(Color), typeof(RectangleSelection), new FrameworkPropertyMetadata(Color.FromArgb(255, 155, 232, 68), FrameworkPropertyMetadataOptions.AffectsRender, OnUpdateProps));

		/// <summary>
		/// This is the rectangle that is actually drawn. It trails Rectangle while the animation
		/// runs.
		/// </summary>
		public static readonly DependencyProperty AnimatedRectangleProperty =
			DependencyProperty.Register("AnimatedRectangle", typeof(Rect), typeof(RectangleSelection), new FrameworkPropertyMetadata(Rect.Empty, FrameworkPropertyMetadataOptions.AffectsRender, AnimatedRectangleChanged));

		public static readonly DependencyProperty AnimatedOffsetProperty =
			DependencyProperty.Register("AnimatedOffset", typeof(double), typeof(RectangleSelection), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender, AnimatedOffsetChanged));

		/// <summary>
		/// Initializes a new instance of the <see cref="RectangleSelection"/> class.
		/// </summary>
		public RectangleSelection()
		{
			_children = new VisualCollection(this);
			// The element stays hidden until RectangleChanged gets its first non-empty rectangle.
			// It is not hit-testable, so mouse input passes through to what lies below.
			Visibility = Visibility.Hidden;
			IsHitTestVisible = false;
			SnapsToDevicePixels = true;
			UseLayoutRounding = true;

			_storyboardRect = new Storyboard();

			_storyboardAnts = new Storyboard();
			Timeline.SetDesiredFrameRate(_storyboardAnts, 45);

			_selectionLeft = new DrawingVisualEx();
			_selectionTop = new DrawingVisualEx();
			_selectionRight = new DrawingVisualEx();
			_selectionBottom = new DrawingVisualEx();

			_children.Add(_selectionLeft);
			_children.Add(_selectionTop);
			_children.Add(_selectionRight);
			_children.Add(_selectionBottom);

			// Must use Loaded/Unloaded instead of Initialized/Dispose because we're working with a DP animation and those require PresentationSource to be available (i.e. Loaded/Unloaded)
			Loaded += RectangleSelection_Loaded;
			Unloaded += RectangleSelection_Unloaded;
		}

		void RectangleSelection_Unloaded(object sender, RoutedEventArgs e)
		{
			// The snapshot visual is dropped here, so after a reload it is rebuilt from the
			// current Image on the next draw.
			_selectionImage?.Clear();
			if (_selectionImage != null)
				_children.Remove(_selectionImage);
			_selectionImage = null;

			_storyboardAnts.Stop();
			_storyboardAnts.Remove();
		}

		void RectangleSelection_Loaded(object sender, RoutedEventArgs e)
		{
			CreateMarchingAntsStoryboard();
		}

		private void CreateMarchingAntsStoryboard()
		{
			// On software rendering or battery power the offset is pinned at 0, so the dashes stay
			// still and the ants storyboard never begins.
			if (SoftwareRenderingDetectionBehavior.GetIsSoftwareRendering(this)
				|| PowerDetectionBehavior.GetIsOnBattery(this))
			{
				// Just make sure this is always baked into a specific state
				AnimatedOffset = 0;
			}
			else
			{
				// In Verbose, animation is 8 PPS
				var duration = TimeSpan.FromSeconds(1);
				// Going from 0 to 8 covers one full dash-plus-gap cycle of the [4, 4] pattern, so
				// the jump from 8 back to 0 on each repeat does not show.
				var marchingAntsAnimation = new DoubleAnimation(0,
					8,
					new Duration(duration),
					FillBehavior.HoldEnd
					) {
					RepeatBehavior = RepeatBehavior.Forever
				};
				Storyboard.SetTarget(marchingAntsAnimation, this);
				Storyboard.SetTargetProperty(marchingAntsAnimation, new PropertyPath(AnimatedOffsetProperty));

				// A storyboard frozen on an earlier Loaded already holds the animation. It is
				// begun again instead of getting a second copy.
				if (!_storyboardAnts.IsFrozen)
				{
					_storyboardAnts.Children.Add(marchingAntsAnimation);
					_storyboardAnts.Freeze();
				}
				_storyboardAnts.Begin();
				_storyboardAntsBegun = true;
			}
		}

		protected override int VisualChildrenCount
		{
			get { return _children.Count; }
		}

		protected override Visual GetVisualChild(int index)
		{
			if (index < 0 || index >= _children.Count)
				throw new ArgumentOutOfRangeException();

			return _children[index];
		}

		public BitmapSource Image
		{
			get { return (BitmapSource)GetValue(ImageProperty); }
			set { SetValue(ImageProperty, value); }
		}

		public bool AnimateChanges
		{
			get { return (bool)GetValue(AnimateChangesProperty); }
			set { SetValue(AnimateChangesProperty, value); }
		}

		public Rect Rectangle
		{
			get { return (Rect)GetValue(RectangleProperty); }
			set { SetValue(RectangleProperty, value); }
		}

		public Color PrimaryColor
		{
			get { return (Color)GetValue(PrimaryColorProperty); }
			set { SetValue(PrimaryColorProperty, value); }
		}

		public Rect AnimatedRectangle
		{
			get { return (Rect)GetValue(AnimatedRectangleProperty); }
			set { SetValue(AnimatedRectangleProperty, value); }
		}

		public double AnimatedOffset
		{
			get { return (double)GetValue(AnimatedOffsetProperty); }
			set { SetValue(AnimatedOffsetProperty, value); }
		}

		private static void OnUpdateProps(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((RectangleSelection)d).EnsurePens(forceRecreate: true);
		}

		public static void RectangleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			((RectangleSelection)sender).RectangleChanged((Rect)args.OldValue, (Rect)args.NewValue);
		}

		public static void AnimatedRectangleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var selection = (RectangleSelection)sender;

			if (args.OldValue == args.NewValue) return;

			selection.AnimatedRectangleChanged((Rect)args.OldValue, (Rect)args.NewValue);
		}

		public static void AnimatedOffsetChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			((RectangleSelection)sender).AnimatedOffsetChanged((double)args.OldValue, (double)args.NewValue);
		}

		private void AnimatedOffsetChanged(double oldValue, double newValue)
		{
			EnsurePens(true);
			// The same rectangle is passed as old and new, so only the lines are redrawn with the
			// new pens. The clip is left alone unless it is still null.
			AnimatedRectangleChanged(AnimatedRectangle, AnimatedRectangle);
		}

		private void EnsurePens(bool forceRecreate)
		{
			// Only the offset and colour callbacks force a rebuild. A plain redraw reuses the
			// existing pens.
			if (_penDashed != null && _penDashedReverse != null && !forceRecreate) return;

			_penDashed = new Pen(new SolidColorBrush(PrimaryColor), BorderSize)
			{
				DashCap = PenLineCap.Flat,
				EndLineCap = PenLineCap.Flat,
				StartLineCap = PenLineCap.Flat,
				DashStyle = new DashStyle([4, 4], AnimatedOffset)
			};
			_penDashed.Freeze();

			// The offset is 8 minus AnimatedOffset. The top and right sides use this pen while the
			// bottom and left use the other one, so the dashes on opposite sides shift in opposite
			// directions along their drawing direction.
			_penDashedReverse = new Pen(new SolidColorBrush(PrimaryColor), BorderSize)
			{
				DashCap = PenLineCap.Flat,
				EndLineCap = PenLineCap.Flat,
				StartLineCap = PenLineCap.Flat,
				DashStyle = new DashStyle([4, 4], (8 - AnimatedOffset))
			};
			_penDashedReverse.Freeze();
		}

		private void AnimatedRectangleChanged(Rect oldRect, Rect newRect)
		{
			// Nothing is drawn until there is both a rectangle and an image. The previous drawing
			// stays on screen.
			if (newRect.IsEmpty) return;
			if (Image == null) return;

			EnsurePens(forceRecreate: false);

			var borderRect = newRect;
			// For example, newRect (100,100,200,50) becomes (99,99,202,52). The 2-unit top line
			// centred on y=99 then covers 98 to 100, just outside the selection, so the clipped
			// image never covers the border.
			borderRect.Inflate(HalfBorderSize, HalfBorderSize);

			// Drawing guidelines prevent lines that fall on a single pixel edge from being drawn anti-aliased on 2 pixels
			GuidelineSet gs = new();
			gs.GuidelinesX.Add(borderRect.Left);
			gs.GuidelinesX.Add(borderRect.Right);
			gs.GuidelinesY.Add(borderRect.Top);
			gs.GuidelinesY.Add(borderRect.Bottom);
			var dc = _selectionTop.RenderOpen();
			dc.PushGuidelineSet(gs);
			dc.DrawLine(_penDashedReverse, new Point(borderRect.Left, borderRect.Top), new Point(borderRect.Right, borderRect.Top));
			dc.Close();

			dc = _selectionBottom.RenderOpen();
			dc.PushGuidelineSet(gs);
			dc.DrawLine(_penDashed, new Point(borderRect.Left, borderRect.Bottom), new Point(borderRect.Right, borderRect.Bottom));
			dc.Close();

			dc = _selectionLeft.RenderOpen();
			dc.PushGuidelineSet(gs);
			// The left line is extended by HalfBorderSize at both ends so it fills the corners
			// where it meets the top and bottom lines.
			dc.DrawLine(_penDashed, new Point(borderRect.Left, borderRect.Top - HalfBorderSize), new Point(borderRect.Left, borderRect.Bottom + HalfBorderSize));
			dc.Close();

			dc = _selectionRight.RenderOpen();
			dc.PushGuidelineSet(gs);
			dc.DrawLine(_penDashedReverse, new Point(borderRect.Right, borderRect.Top - HalfBorderSize), new Point(borderRect.Right, borderRect.Bottom - HalfBorderSize));
			dc.Close();

			// The full Image is drawn once into this visual and then reused. Later redraws only
			// move its clip.
			if (_selectionImage == null && !SoftwareRenderingDetectionBehavior.GetIsSoftwareRendering(this))
			{
				_selectionImage = new DrawingVisualEx();
				using (var drawingContext = _selectionImage.RenderOpen())
				{
					// The transform is cloned so that Freeze affects only this copy and not the
					// shared ScaleUI instance.
					var transform = ScaleUI.PixelToPointTransform.Clone();
					transform.Freeze();
					drawingContext.PushTransform(transform);
					// The image is sized to the virtual screen converted to pixels, then mapped
					// back through the pixel-to-point transform, so it lines up with the screen.
					drawingContext.DrawImage(Image, new Rect(0, 0,
						ScaleUI.ConvertPointToPixelX(VirtualScreen.Width),
						ScaleUI.ConvertPointToPixelY(VirtualScreen.Height)));
					drawingContext.Pop();
				}

				_children.Add(_selectionImage);
			}

			// The clip is reassigned only when the rectangle moved or when it was never set, which
			// avoids allocating a new geometry on every offset tick.
			if (_selectionImage != null && (newRect != oldRect || _selectionImage.Clip == null))
			{
				_selectionImage.Clip = new RectangleGeometry(newRect);
			}
		}

		private void RectangleChanged(Rect oldRect, Rect newRect)
		{
			if (newRect.IsEmpty)
				return;

			// Don't show animations when they will likely cause stuttering and take away CPU from recording.
			bool shouldAnimate = !SoftwareRenderingDetectionBehavior.GetIsSoftwareRendering(this) &&
			                     !PowerDetectionBehavior.GetIsOnBattery(this) &&
			                     AnimateChanges;
			
			// A rectangle that appears for the first time is shown at once, not grown from an
			// empty rectangle.
			if (oldRect.IsEmpty)
				shouldAnimate = false;

			Visibility = Visibility.Visible;

			if (shouldAnimate)
			{
				var duration = TimeSpan.FromSeconds(0.15);

				_storyboardRect.Children.Clear();

				// The animation has only a To value, so it starts from the current
				// AnimatedRectangle, including a value still mid-animation.
				var animatedRectangleAnimation = new RectAnimation(newRect, new Duration(duration), FillBehavior.HoldEnd);
				Storyboard.SetTarget(animatedRectangleAnimation, this);
				Storyboard.SetTargetProperty(animatedRectangleAnimation, new PropertyPath(AnimatedRectangleProperty));
				_storyboardRect.Children.Add(animatedRectangleAnimation);

				_storyboardRect.Begin();
				_storyboardRectBegun = true;
			}
			else
			{
				// The held end value of an earlier animation would override the direct assignment
				// below, so that animation is stopped first.
				if (_storyboardRectBegun)
					_storyboardRect.Stop();

				AnimatedRectangle = newRect;
				// This call is needed because the property callback does not fire when
				// AnimatedRectangle already equals newRect, and that happens after an animation
				// has ended on that same value.
				AnimatedRectangleChanged(oldRect, newRect);
			}

			//very few machine/resolution/scaling configurations have resources powerful enough to support the ant animations. setting it pause the animation if the recording region is very long
			bool pauseAnimation = (newRect.Width > ScaleUI.ConvertPixelToPointX(1920)) && (newRect.Height > ScaleUI.ConvertPixelToPointY(1200));
			// The ants are paused only when both the width and the height exceed the converted
			// 1920 by 1200 limits. They resume as soon as either one drops back under its limit.
			if (_storyboardAntsBegun)
			{
				if (pauseAnimation)
					_storyboardAnts.Pause();
				else
					_storyboardAnts.Resume();
			}
		}
	}
}
