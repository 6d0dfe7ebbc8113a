/*
 * Draws a round pixel magnifier that follows a point over a captured screen bitmap, along with a
 * dark underlay, a pixel grid, a crosshair, the rounded size of a selection rectangle and optional
 * help text. Changing Point, AnchorPoint, SelectionRectangle, Screen, PrimaryColor or Help runs
 * UpdatePoint. UpdatePoint does nothing until Image, a non-empty SelectionRectangle, a finite
 * Screen size and a finite Point are all set. It then asks a MagnifierPositioner where each part
 * goes and moves six child visuals there. Parts that depend only on scale, orientation or text are
 * redrawn only when those differ from cached values, while the cropped image is redrawn on every
 * call. Separately, a 50 ms timer started on Loaded and stopped on Unloaded fades the control out
 * while the point moves fast and back in when it settles, but only when AutoFade is on and neither
 * software rendering nor battery power is reported.
 */
using MonitorAware;
using MonitorAware.Models;
using MonitorAware.MonitorAware.Models;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Globalization;
using ObsaDex.Win32;

namespace Selection.UI
{
    /// <summary>
    /// Everything this element shows is drawn into the child visuals held in _children, which WPF
    /// reaches through VisualChildrenCount and GetVisualChild.
    /// </summary>
    public class Magnifier : FrameworkElement
    {
        /// <summary>
        /// The order of the Add calls in the constructor sets the z-order, so the underlay is at
        /// the bottom and the help text is on top.
        /// </summary>
        private readonly VisualCollection _children;

        /// <summary>
        /// Saves the value of the 
        /// <see cref="SelectionRectangle" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty SelectionRectangleProperty =
            DependencyProperty.Register("SelectionRectangle", typeof(Rect), typeof(Magnifier),
                new FrameworkPropertyMetadata(Rect.Empty,
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    OnUpdatePoint));

        /// <summary>
        /// Saves the value of the 
        /// <see cref="Screen" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ScreenProperty =
            DependencyProperty.Register("Screen", typeof(Rect), typeof(Magnifier),
                new FrameworkPropertyMetadata(new Rect(0, 0, Double.PositiveInfinity, Double.PositiveInfinity),
                    FrameworkPropertyMetadataOptions.None,
                    OnUpdatePoint));

        /// <summary>
        /// Saves the value of the 
        /// <see cref="AutoFade" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty AutoFadeProperty =
            DependencyProperty.Register("AutoFade", typeof(bool), typeof(Magnifier),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        /// <summary>
        /// Saves the value of the 
        /// <see cref="Image" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.Register("Image", typeof(BitmapSource), typeof(Magnifier), new PropertyMetadata(null));

        /// <summary>
        /// Saves the value of the 
        /// <see cref="PrimaryColor" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty PrimaryColorProperty =
            DependencyProperty.Register("PrimaryColor", typeof(Color), typeof(Magnifier),
                new FrameworkPropertyMetadata(Color.FromArgb(0xff, 0x9b, 0xe8, 0x44), // Selection green
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    OnUpdatePoint));

        /// <summary>
        /// Saves the value of the 
        /// <see cref="Point" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty PointProperty =
            DependencyProperty.Register("Point", typeof(Point), typeof(Magnifier),
                new FrameworkPropertyMetadata(new Point(Double.PositiveInfinity, Double.PositiveInfinity),
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    OnUpdatePoint));

        /// <summary>
        /// Saves the value of the 
        /// <see cref="AnchorPoint" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty AnchorPointProperty =
            DependencyProperty.Register("AnchorPoint", typeof(Point), typeof(Magnifier),
                new FrameworkPropertyMetadata(new Point(Double.PositiveInfinity, Double.PositiveInfinity),
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    OnUpdatePoint));

        /// <summary>
        /// Saves the value of the 
        /// <see cref="Help" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty HelpProperty =
            DependencyProperty.Register("Help", typeof(bool), typeof(Magnifier),
                new FrameworkPropertyMetadata(false,
                    FrameworkPropertyMetadataOptions.AffectsRender,
                    OnUpdatePoint));

        /// <summary>
        /// Records the direction of the fade storyboard last begun: true for fade in, false for
        /// fade out. It is null when no fade has begun or the last one was stopped, so the
        /// storyboard only needs stopping when this is non-null.
        /// </summary>
        private bool? _fadingIn;
        private Storyboard _storyboardFade;
        private readonly MagnifierPositioner _magnifierPositioner = new();
        private readonly DispatcherTimer _fadeSpeedTimer = new();
        /// <summary>
        /// Holds the Point seen on the previous timer tick; positive infinity marks that no tick
        /// has recorded one yet.
        /// </summary>
        private Point _lastPoint = new(Double.PositiveInfinity, Double.PositiveInfinity);
        /// <summary>
        /// Not readonly because Magnifier_Unloaded sets it to null.
        /// </summary>
        private DrawingVisualEx _magnifierImage;
        private readonly DrawingVisualEx _magnifierUnderlay;
        private readonly DrawingVisualEx _magnifierOverlay;
        private readonly DrawingVisualEx _magnifierMiniCrosshairs;
        private readonly DrawingVisualEx _dimensionsText;
        private readonly DrawingVisualEx _helpText;
        private readonly Typeface _typefaceArial;
        /// <summary>
        /// These cache the last scale, orientation and texts, and UpdatePoint compares against them
        /// to skip rebuilding drawings that would come out the same.
        /// </summary>
        private Scale _oldScale;
        private MagnifierOrientation? _oldOrientation;
        private string _oldDimensionsText = String.Empty;
        private string _oldHelpText = String.Empty;


        public Magnifier()
        {
            _children = new VisualCollection(this);
            // Mouse input passes through the magnifier to whatever lies beneath it.
            IsHitTestVisible = false;
            _magnifierUnderlay = new DrawingVisualEx {EdgeMode = EdgeMode.Unspecified};
            // Nearest-neighbor scaling keeps each enlarged source pixel a sharp square instead of
            // blending it with its neighbors.
            _magnifierImage = new DrawingVisualEx {BitmapScalingMode = BitmapScalingMode.NearestNeighbor, EdgeMode = EdgeMode.Unspecified};
            _magnifierOverlay = new DrawingVisualEx {EdgeMode = EdgeMode.Unspecified};
            _magnifierMiniCrosshairs = new DrawingVisualEx {EdgeMode = EdgeMode.Unspecified};
            _dimensionsText = new DrawingVisualEx {EdgeMode = EdgeMode.Unspecified, TextRenderingMode = TextRenderingMode.ClearType};
            _helpText = new DrawingVisualEx {EdgeMode = EdgeMode.Unspecified, TextRenderingMode = TextRenderingMode.ClearType};
            _typefaceArial = new Typeface(new FontFamily("Arial"), FontStyles.Normal, FontWeights.Regular, FontStretches.Normal);
            _children.Add(_magnifierUnderlay);
            _children.Add(_magnifierImage);
            _children.Add(_magnifierOverlay);
            _children.Add(_magnifierMiniCrosshairs);
            _children.Add(_dimensionsText);
            _children.Add(_helpText);
            Loaded += Magnifier_Loaded;
            Unloaded += Magnifier_Unloaded;
        }

        private void Magnifier_Loaded(object sender, RoutedEventArgs e)
        {
            // A 50 ms interval samples the point's movement twenty times a second.
            _fadeSpeedTimer.Interval = TimeSpan.FromMilliseconds(50);
            _fadeSpeedTimer.Tick += _fadeSpeedTimer_Tick;
            _fadeSpeedTimer.Start();
        }

        private void Magnifier_Unloaded(object sender, RoutedEventArgs e)
        {
            if (_magnifierImage != null)
            {
                _magnifierImage.Clear();
                // Removing every child detaches the visuals from this element, and setting Image
                // to null releases this element's hold on the captured bitmap.
                _children.RemoveRange(0, _children.Count);
                _magnifierImage = null;
                Image = null;
            }
            // Loaded subscribes the handler again each time, so unsubscribing here keeps a reload
            // from attaching a second Tick handler.
            _fadeSpeedTimer.Tick -= _fadeSpeedTimer_Tick;
            _fadeSpeedTimer.Stop();
        }

        private void _fadeSpeedTimer_Tick(object sender, EventArgs e)
        {
            if (!IsInitialized)
            {
                return;
            }
            if (AutoFade && !SoftwareRenderingDetectionBehavior.GetIsSoftwareRendering(this) &&
                !PowerDetectionBehavior.GetIsOnBattery(this))
            {
                // On the first tick, _lastPoint takes the current point, so the measured distance
                // is zero and the magnifier fades in.
                if (Double.IsPositiveInfinity(_lastPoint.X))
                {
                    _lastPoint = Point;
                }

                // The straight-line distance moved since the last tick decides the direction. For
                // example, going from (100,100) to (103,104) is 5 units, under 10, so the
                // magnifier fades in; jumping 30 units within one tick makes it fade out.
                if (Math.Sqrt(Math.Pow(Point.X - _lastPoint.X, 2) + Math.Pow(Point.Y - _lastPoint.Y, 2)) < 10)
                {
                    StartFadeAnimation(true);
                }
                else
                {
                    StartFadeAnimation(false);
                }
                _lastPoint = Point;
            }
            else
            {
                // Stopping the storyboard removes its animated opacity, and opacity is then forced
                // to 1 so the magnifier is fully visible whenever fading is off.
                if (_fadingIn != null)
                {
                    _storyboardFade.Stop(this);
                    _fadingIn = null;
                }
                if (Opacity != 1)
                {
                    Opacity = 1;
                }
            }
        }

        private void StartFadeAnimation(bool fadeIn)
        {
            // If a fade in the same direction is already running, the method returns. Restarting
            // it on every 50 ms tick would keep pushing back the fade-in's 0.25 s BeginTime, so
            // the fade-in would never start.
            if (_fadingIn != null && _fadingIn == fadeIn)
            {
                return;
            }

            // One storyboard is created once and reused: the running animation is stopped and its
            // children cleared before the new one is added.
            if (_storyboardFade == null)
            {
                _storyboardFade = new Storyboard();
            }
            else
            {
                _storyboardFade.Stop(this);
                _storyboardFade.Children.Clear();
            }
            Timeline animation;
            if (fadeIn)
            {
                // With no From value, the fade-in starts from whatever the current opacity is. The
                // 0.25 s BeginTime means the magnifier reappears only after the point has stayed
                // within 10 units per tick for that long.
                animation = new DoubleAnimation
                {
                    To = 1.0, 
                    Duration = new Duration(TimeSpan.FromSeconds(0.25)), 
                    BeginTime = TimeSpan.FromSeconds(0.25)
                };
            }
            else
            {
                // The fade-out starts at once, so fast movement hides the magnifier without delay.
                animation = new DoubleAnimation
                {
                    To = 0.0, 
                    Duration = new Duration(TimeSpan.FromSeconds(0.25))
                };
            }

            Storyboard.SetTarget(animation, this);
            Storyboard.SetTargetProperty(animation, new PropertyPath(OpacityProperty));
            _storyboardFade.Children.Add(animation);
            _fadingIn = fadeIn;
            // Limiting the fade to 30 frames per second keeps a simple opacity change from
            // rendering at the full frame rate.
            Timeline.SetDesiredFrameRate(_storyboardFade, 30);
            // Passing true makes the storyboard controllable, which the later Stop(this) calls
            // need in order to act on it.
            _storyboardFade.Begin(this, true);
        }

        protected override int VisualChildrenCount => _children.Count;

        protected override Visual GetVisualChild(int index)
        {
            if (index < 0 || index >= _children.Count)
            {
                // Indexes outside the children collection are rejected, as the visual tree
                // contract expects.
                throw new ArgumentOutOfRangeException();
            }
            return _children[index];
        }

        public bool AutoFade
        {
            get => (bool)GetValue(AutoFadeProperty);
            set => SetValue(AutoFadeProperty, value);
        }

        public Point AnchorPoint
        {
            get => (Point)GetValue(AnchorPointProperty);
            set => SetValue(AnchorPointProperty, value);
        }

        public BitmapSource Image
        {
            get => (BitmapSource)GetValue(ImageProperty);
            set => SetValue(ImageProperty, value);
        }

        public Point Point
        {
            get => (Point)GetValue(PointProperty);
            set => SetValue(PointProperty, value);
        }

        public Color PrimaryColor
        {
            get => (Color)GetValue(PrimaryColorProperty);
            set => SetValue(PrimaryColorProperty, value);
        }

        public Rect Screen
        {
            get => (Rect)GetValue(ScreenProperty);
            set => SetValue(ScreenProperty, value);
        }

        public Rect SelectionRectangle
        {
            get => (Rect)GetValue(SelectionRectangleProperty);
            set => SetValue(SelectionRectangleProperty, value);
        }

        public bool Help
        {
            get => (bool)GetValue(HelpProperty);
            set => SetValue(HelpProperty, value);
        }

        /// <summary>
        /// This is the shared change callback for every property that affects placement or drawing.
        /// AutoFade and Image are not registered with it, so setting Image alone does not redraw
        /// until one of the other properties changes.
        /// </summary>
        private static void OnUpdatePoint(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((Magnifier)d).UpdatePoint();
        }

        private void UpdatePoint()
        {
            // Screen and Point default to positive infinity, so nothing is drawn until the caller
            // has set them along with Image and a non-empty selection. AnchorPoint is not checked
            // here and is passed to the positioner as is.
            if (Image == null || SelectionRectangle.IsEmpty || Double.IsPositiveInfinity(Screen.Width) || Double.IsPositiveInfinity(Screen.Height) || Double.IsPositiveInfinity(Point.X) || Double.IsPositiveInfinity(Point.Y))
            {
                return;
            }

            // The monitor DPI under Point sets the scale; when no DPI is found, the
            // default-constructed Scale is used.
            Dpi? dpi = DpiChecker.GetDpiFromElementPoint(this, Point);

            var scale = new Scale();
            if (dpi != null)
            {
                scale = DpiChecker.GetScaleFromMonitorDpi((Dpi)dpi);
            }

            bool scaleChanged = _oldScale != scale;
            _oldScale = scale;

            const double magnifierSize = 100; // Magnifier size from edge to edge in DIPs
            const int pixelScale = 10; // Magnifier scaling in DIPs

            // At a scale of 1.5, the magnifier becomes 150 x 150 and pixelSize becomes 15 x 15.
            var magnifierRect = new Size(magnifierSize * scale.X, magnifierSize * scale.Y); // Magnifier DIP width at scale factor
            var pixelSize = new Size(pixelScale * scale.X, pixelScale * scale.Y); // Magnifier pixel size at scale factor

            DrawingContext dc = null;

            var helpText = Help ? CommonManagedRes.Selection.MagnifierHelpText : String.Empty;
            var formattedHelpText = new FormattedText(helpText, CultureInfo.CurrentCulture, FlowDirection.LeftToRight,
                _typefaceArial, 14 * scale.Y, Brushes.White, VisualTreeHelper.GetDpi(this).PixelsPerDip);
            // The help box pads the text by 10 units of width and 5 units of height at scale 1.
            // For example, text 200 wide and 16 high gives a 210 x 21 box with the text drawn at
            // (5, 2.5), centered.
            var helpTextRect = Help ? new Size(formattedHelpText.Width + 10 * scale.X, formattedHelpText.Height + 5 * scale.Y) : new Size(0, 0);
            var helpTextOuterRect = Help ? pixelSize : new Size(0, 0);
            // The help visual is rebuilt only when the scale or the text changes. An empty help
            // text opens and closes the drawing with nothing in it, which clears the old box.
            if (scaleChanged || _oldHelpText != helpText)
            {
                _oldHelpText = helpText;
                dc = _helpText.RenderOpen();
                if (helpText != String.Empty)
                {
                    var helpBrush = new SolidColorBrush(Color.FromArgb(0xc0, 0x00, 0x00, 0x00));
                    var helpCorner = new CornerRadius(5 * scale.X);
                    dc.DrawRoundedRectangle(helpBrush, null, new Rect(0, 0, helpTextRect.Width, helpTextRect.Height), helpCorner);
                    dc.DrawText(formattedHelpText, new Point((helpTextRect.Width - formattedHelpText.Width) / 2, (helpTextRect.Height - formattedHelpText.Height) / 2));
                }
                dc.Close();
            }

            // Math.Round rounds halves to even, so a 120.4 x 80.5 selection reads "120 x 80".
            string measurementString = Math.Round(SelectionRectangle.Width) + " x " + Math.Round(SelectionRectangle.Height);
            var formattedDimensionsText = new FormattedText(measurementString, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, _typefaceArial, 11 * scale.Y, Brushes.White, VisualTreeHelper.GetDpi(this).PixelsPerDip);

            // The dimensions visual is redrawn only when the rounded string or the scale changes.
            if ((_oldDimensionsText != measurementString) || scaleChanged)
            {
                dc = _dimensionsText.RenderOpen();
                dc.DrawText(formattedDimensionsText, new Point(0, 0));
                dc.Close();

                _oldDimensionsText = measurementString;
            }

            // The measured size is passed to the positioner on every call, even when the text
            // itself was not redrawn.
            var dimensionsRect = new Size(formattedDimensionsText.Width, formattedDimensionsText.Height);

            double dimensionHeightExtra = 25 * scale.Y;
            MagnifierOrientation orientation;
            Rect magnifierOuterRect;
            Rect magnifierInnerRect;
            Rect helpTextPosition;
            Rect dimensionsTextPosition;
            // The positioner receives all the part sizes and the Screen bounds, and returns the
            // orientation and the rectangles that every offset below is taken from.
            _magnifierPositioner.GetMagnifierPosition(Point, AnchorPoint, magnifierRect, pixelSize, helpTextRect, helpTextOuterRect, dimensionsRect, dimensionHeightExtra, Screen, out orientation, out magnifierOuterRect, out magnifierInnerRect, out helpTextPosition, out dimensionsTextPosition);

            // The offsets are set on every call because positions follow Point even when the
            // content is unchanged.
            _helpText.Offset = new Vector(helpTextPosition.X, helpTextPosition.Y);
            _dimensionsText.Offset = new Vector(dimensionsTextPosition.X, dimensionsTextPosition.Y);

            // The magnifier shows 20 x 20 source pixels, so at scale 1 each one becomes 100 / 20 =
            // 5 units wide.
            double miniMagnifierWidth = 20; // pixels per row/column
            double miniMagnifierHeight = 20;// pixels per row/column
            double miniMagnifierPixelWidth = magnifierRect.Width / miniMagnifierWidth; // Width of one magnified pixel
            double miniMagnifierPixelHeight = magnifierRect.Height / miniMagnifierHeight; // Height of one magnified pixel

            // The first call counts as a change because no orientation has been stored yet.
            bool orientationChanged = !_oldOrientation.HasValue || _oldOrientation != orientation;
            _oldOrientation = orientation;

            if (scaleChanged || orientationChanged)
            {
                dc = _magnifierUnderlay.RenderOpen();
                var underlayBrush = new SolidColorBrush(Color.FromArgb(0xc0, 0x00, 0x00, 0x00));
                var underlayPen = new Pen(new SolidColorBrush(Color.FromArgb(0xff, 0x00, 0x00, 0x00)), 1);

                // The corners away from the tail are rounded: the bottom ones when the orientation
                // is TopDown, otherwise the top ones.
                var underlayCorners = orientation == MagnifierOrientation.TopDown
                    ? new CornerRadius(0, 0, 10 * scale.X, 10 * scale.Y)
                    : new CornerRadius(10 * scale.X, 10 * scale.Y, 0, 0);

                // The tail ellipse is the size of the inner rectangle, centered on the top edge
                // for TopDown or on the bottom edge otherwise. Excluding it from the clip cuts a
                // round notch out of the underlay; an inner height of 100 gives an ellipse
                // spanning y from -50 to 50 at the top.
                var tailPosition = orientation == MagnifierOrientation.TopDown
                    ? new Rect(0, -magnifierInnerRect.Height / 2, magnifierInnerRect.Width, magnifierInnerRect.Height)
                    : new Rect(0, magnifierOuterRect.Height - magnifierInnerRect.Height / 2, magnifierInnerRect.Width, magnifierInnerRect.Height);

                var rectToClipThruTailToClip = new Rect(0, 0, magnifierOuterRect.Width, magnifierOuterRect.Height);
                var combinedGeometry = new CombinedGeometry(GeometryCombineMode.Exclude,
                    new RectangleGeometry(rectToClipThruTailToClip), new EllipseGeometry(tailPosition));
                
                dc.PushClip(combinedGeometry);

                dc.DrawRoundedRectangle(underlayBrush, underlayPen, new Rect(0, 0, magnifierOuterRect.Width, magnifierOuterRect.Height), underlayCorners);
                dc.Close();
            }

            _magnifierUnderlay.Offset = new Vector(magnifierOuterRect.Left, magnifierOuterRect.Top);

            double scaleFactor = 1d;
            // When the transform is a ScaleTransform, each source pixel is enlarged to one
            // magnified pixel in device terms. For example, ScaleX 1.5 with a 150-wide magnifier
            // gives 1.5 * 150 / 20 = 11.25; otherwise the factor stays 1.
            if (ObsaDex.Win32.ScaleUI.PointToPixelTransform is ScaleTransform st)
            {
                scaleFactor = st.ScaleX * magnifierRect.Width / miniMagnifierWidth;
            }

            dc = _magnifierImage.RenderOpen();
            Point pixel = Point.ConvertPointsToPixels();
            // Rounding to a whole pixel keeps the crop grid aligned with the bitmap.
            pixel = new Point(Math.Round(pixel.X), Math.Round(pixel.Y)); // Protects against the middle magnifier pixel not being centered properly
            // The crop starts 10 pixels up and left of the point, clamped at zero; a point at x =
            // 5 gives croppedLeft 0.
            int croppedLeft = (int)Math.Max(0, pixel.X - miniMagnifierWidth / 2);
            int croppedTop = (int)Math.Max(0, pixel.Y - miniMagnifierHeight / 2);
            // Near the right or bottom edge, the crop is shortened. With a 1920-pixel-wide image
            // and x = 1915, croppedLeft is 1905 and croppedWidth is 15.
            int croppedWidth = (int)Math.Min(Image.PixelWidth - croppedLeft, miniMagnifierWidth);
            int croppedHeight = (int)Math.Min(Image.PixelHeight - croppedTop, miniMagnifierHeight);
            // When the crop is clamped at the left or top, the image is shifted by the missing
            // amount. A point at x = 5 gives xOffset 5, which keeps the point at the center.
            double xOffset = -Math.Min(pixel.X - miniMagnifierWidth / 2, 0);
            double yOffset = -Math.Min(pixel.Y - miniMagnifierHeight / 2, 0);

            var croppedBitmap = new CroppedBitmap(Image, new Int32Rect(croppedLeft, croppedTop, croppedWidth, croppedHeight));
            // Freezing makes the cropped bitmap immutable before it goes into the drawing.
            croppedBitmap.Freeze();
            // Clipping to an ellipse the size of the magnifier gives the image its round shape.
            dc.PushClip(new EllipseGeometry(new Rect(0, 0, magnifierRect.Width, magnifierRect.Height)));
            var imagePixelsTg = new TransformGroup();
            // The pixel-size scale is applied first, and the result then goes through
            // PixelToPointTransform.
            imagePixelsTg.Children.Add(new ScaleTransform(scaleFactor, scaleFactor));
            imagePixelsTg.Children.Add(ObsaDex.Win32.ScaleUI.PixelToPointTransform);
            dc.PushTransform(imagePixelsTg);

            dc.DrawImage(croppedBitmap, new Rect(xOffset, yOffset, croppedBitmap.Width, croppedBitmap.Height));

            // These two pops undo the transform and the clip, in the reverse of the order they
            // were pushed.
            dc.Pop();
            dc.Pop();
            dc.Close();

            _magnifierImage.Offset = new Vector(magnifierInnerRect.Left, magnifierInnerRect.Top);

            // The border, grid and crosshairs depend only on scale, so they are rebuilt only when
            // the scale changes.
            if (scaleChanged)
            {
                dc = _magnifierOverlay.RenderOpen();
                const int borderThickness = 2;
                double antialiasRectLineX = borderThickness * scale.X;
                // Half the border thickness is the inset for the mask: at scale 1 the border is 2
                // wide and the mask shrinks by 1 on each side.
                double antialiasRectLineY = antialiasRectLineX / 2;
                var gridPen = new Pen(new SolidColorBrush(Color.FromRgb(0xd9, 0xd9, 0xd9)), antialiasRectLineX); // Gray value of 0xd9
                dc.DrawEllipse(null, gridPen, new Point(magnifierRect.Width / 2, magnifierRect.Height / 2), magnifierRect.Width / 2, magnifierRect.Height / 2);
                // The mask is inset by half the border thickness so the grid stays inside the border
                var magnifierMaskRect = new Rect(0, 0, magnifierInnerRect.Width, magnifierInnerRect.Height);
                magnifierMaskRect.Inflate(-antialiasRectLineY, -antialiasRectLineY);
                var magnifierMask = new EllipseGeometry(magnifierMaskRect);

                // Clip the grid to the magnifier
                dc.PushClip(magnifierMask);

                // Grid lines are one unit times the vertical scale wide and mostly transparent, so
                // the pixels stay readable beneath them.
                var gridLinePen = new Pen(new SolidColorBrush(Color.FromArgb(0x40, 0x82, 0x82, 0x82)), scale.Y);

                double x = 0;

                // A line is drawn at each magnified-pixel boundary; at scale 1, x runs 0, 5, ...,
                // 95, which gives 20 lines.
                while (x < magnifierRect.Width)
                {
                    dc.DrawLine(gridLinePen, new Point(x, 0), new Point(x, magnifierRect.Height));
                    x += miniMagnifierPixelWidth;
                }

                double y = 0;

                while (y < magnifierRect.Height)
                {
                    dc.DrawLine(gridLinePen, new Point(0, y), new Point(magnifierRect.Width, y));
                    y += miniMagnifierPixelHeight;
                }

                dc.Pop();
                dc.Close();

                // The crosshairs run through the magnifier's center in PrimaryColor and use the
                // same mask as the grid.
                dc = _magnifierMiniCrosshairs.RenderOpen();
                var crosshairPen = 
                    new Pen(new SolidColorBrush(PrimaryColor), scale.Y);

                dc.PushClip(magnifierMask);
                dc.DrawLine(crosshairPen, new Point(magnifierRect.Width / 2, 0), new Point(magnifierRect.Width / 2, magnifierRect.Height));
                dc.DrawLine(crosshairPen, new Point(0, magnifierRect.Height / 2), new Point(magnifierRect.Width, magnifierRect.Height / 2));
                dc.Pop();
                dc.Close();
            }

            // The overlay and crosshairs move with the image on every call, so they stay aligned
            // with it.
            _magnifierOverlay.Offset = new Vector(magnifierInnerRect.Left, magnifierInnerRect.Top);
            _magnifierMiniCrosshairs.Offset = new Vector(magnifierInnerRect.Left, magnifierInnerRect.Top);
        }
    }
}
