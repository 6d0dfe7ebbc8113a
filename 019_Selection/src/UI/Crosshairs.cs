/*
 * Draws a selection crosshair as a lightweight element with four drawing-visual children: a dashed
 * line across the full width at the pointer's row, one down the full height at its column, and two
 * short thick-thin-thick segments crossing at the pointer. Setting Point moves the children by
 * offset only. EnsureVisualObjects rebuilds the visuals when none exist yet, when the DPI scale at
 * the point changes, or when PrimaryColor changes. Screen only sets a clip rectangle. The element
 * ignores mouse input, and nothing is shown until Point receives a finite value.
 */
using System;
using System.Windows;
using System.Windows.Media;
using MonitorAware.Models;
using Scale = MonitorAware.MonitorAware.Models.Scale;

namespace Selection.UI;

public class Crosshairs
	: FrameworkElement
{
	static Crosshairs()
	{
		// Point defaults to positive infinity, which UpdatePoint treats as unset, so no visuals
		// are built or shown until a real position arrives.
		PointProperty = DependencyProperty.Register("Point", typeof(Point), typeof(Crosshairs),
			new FrameworkPropertyMetadata(new Point(double.PositiveInfinity, double.PositiveInfinity), FrameworkPropertyMetadataOptions.AffectsRender, OnUpdatePoint));
		// The default Screen is unbounded, and the callback runs only on a change, so no clip
		// exists until Screen is first set.
		ScreenProperty = DependencyProperty.Register("Screen", typeof(Rect), typeof(Crosshairs),
			new FrameworkPropertyMetadata(new Rect(0.0, 0.0, double.PositiveInfinity, double.PositiveInfinity), FrameworkPropertyMetadataOptions.None, OnUpdateScreen));
		PrimaryColorProperty = DependencyProperty.Register("PrimaryColor", typeof(Color), typeof(Crosshairs),
			new FrameworkPropertyMetadata(Color.FromArgb(255, 155, 232, 68), FrameworkPropertyMetadataOptions.AffectsRender, OnUpdateProps));
		DefaultStyleKeyProperty.OverrideMetadata(typeof(Crosshairs), new FrameworkPropertyMetadata(typeof(Crosshairs)));
	}

	private readonly VisualCollection _children;
	/// <summary>
	/// Per-monitor scale applied to every size below; it is replaced whenever a DPI lookup at Point
	/// yields a value.
	/// </summary>
	private Scale _scale = new();

	public Crosshairs()
	{
		_children = new VisualCollection(this);

		// make sure we're not a target for mouse events. Without this, our visual child would
		// absorb all mouse input
		IsHitTestVisible = false;

		// Ensures that crosshairs are nice and crisp, since we only use horizontal and
		// vertical lines.
		SnapsToDevicePixels = true;
		UseLayoutRounding = true;
	}

	protected override int VisualChildrenCount => _children.Count;

	/// <summary>
	/// Bounds-checked lookup that, together with VisualChildrenCount, lets WPF render the visuals
	/// held in _children.
	/// </summary>
	protected override Visual GetVisualChild(int index)
	{
		if (index < 0 || index >= _children.Count) throw new ArgumentOutOfRangeException();

		return _children[index];
	}

	public Point Point
	{
		get => (Point)GetValue(PointProperty);
		set => SetValue(PointProperty, value);
	}

	public Rect Screen
	{
		get => (Rect)GetValue(ScreenProperty);
		set => SetValue(ScreenProperty, value);
	}

	public Color PrimaryColor
	{
		get => (Color)GetValue(PrimaryColorProperty);
		set => SetValue(PrimaryColorProperty, value);
	}

	private static void OnUpdatePoint(DependencyObject d, DependencyPropertyChangedEventArgs e) { ((Crosshairs)d).UpdatePoint(); }

	private static void OnUpdateScreen(DependencyObject d, DependencyPropertyChangedEventArgs e) { ((Crosshairs)d).UpdateScreen(); }

	private static void OnUpdateProps(DependencyObject d, DependencyPropertyChangedEventArgs e) { ((Crosshairs)d).EnsureVisualObjects(true); }

	/// <summary>
	/// At scale 1 the thick segment is 50 units and the thin one 30; at scale 1.5 they become 75
	/// and 45. The pen widths below use only the X scale.
	/// </summary>
	private double ThinVerticalSize => Constant_ThinVerticalSize * _scale.Y;

	private double ThinHorizontalSize => Constant_ThinHorizontalSize * _scale.X;

	private double ThickVerticalSize => Constant_ThickVerticalSize * _scale.Y;

	private double ThickHorizontalSize => Constant_ThickHorizontalSize * _scale.X;

	private double ThinPenSize => Constant_ThinPenSize * _scale.X;

	private double ThickPenSize => Constant_ThickPenSize * _scale.X;

	/// <summary>
	/// With forceRecreate the visuals are always rebuilt; without it they are rebuilt only on the
	/// first call or when the scale at Point changed.
	/// </summary>
	public void EnsureVisualObjects(bool forceRecreate)
	{
		var scaleChanged = false;

		var dpi = DpiChecker.GetDpiFromElementPoint(this, Point);
		// When no DPI is found the previous scale is kept and scaleChanged stays false.
		if (dpi != null)
		{
			var oldScale = _scale;
			var newScale = DpiChecker.GetScaleFromMonitorDpi((Dpi)dpi);

			scaleChanged = oldScale != newScale;
			_scale = newScale;
		}

		if (_children.Count > 0 && !forceRecreate && !scaleChanged) return;

		_children.Clear();

		// WPF dash lengths are multiples of the pen thickness, so this is 8 widths on and 8 off;
		// it is drawn over the solid grey pen, so the gaps show grey.
		_penDashed = new Pen(new SolidColorBrush(PrimaryColor), ThinPenSize) { DashStyle = new DashStyle(new[] { 8.0, 8.0 }, 0) };
		// Frozen pens can no longer be modified, so the drawings can share them without change
		// tracking.
		_penDashed.Freeze();

		var grey = Color.FromArgb(255, 128, 128, 128);
		_penGrey = new Pen(new SolidColorBrush(grey), ThinPenSize);
		_penGrey.Freeze();

		_penCenter = new Pen(new SolidColorBrush(PrimaryColor), ThinPenSize);
		_penCenter.Freeze();
		_penCenter3 = new Pen(new SolidColorBrush(PrimaryColor), ThickPenSize);
		_penCenter3.Freeze();

		// Dashed lines start at the origin and are later moved only by offset, so they need
		// rebuilding only when the pens or the scale change.
		_children.Add(_horizontalDashed = CreateDashedLine(new Point(0, 0), new Point(ObsaDex.Win32.VirtualScreen.Width, 0)));
		_children.Add(_verticalDashed = CreateDashedLine(new Point(0, 0), new Point(0, ObsaDex.Win32.VirtualScreen.Height)));

		_children.Add(_horizontalCrosshair = CreateHorizontalCrosshairLine());
		_children.Add(_verticalCrosshair = CreateVerticalCrosshairLine());

		// New visuals start hidden; UpdatePoint reveals them once a finite Point is set.
		_horizontalDashed.Opacity = 0;
		_verticalDashed.Opacity = 0;
		_horizontalCrosshair.Opacity = 0;
		_verticalCrosshair.Opacity = 0;
	}

	// create a single dashed line between two points
	private DrawingVisual CreateDashedLine(Point pt1, Point pt2)
	{
		var visual = new DrawingVisualEx { EdgeMode = EdgeMode.Unspecified };

		var dc = visual.RenderOpen();

		dc.DrawLine(_penGrey, pt1, pt2);
		dc.DrawLine(_penDashed, pt1, pt2);

		dc.Close();

		return visual;
	}

	// create a single vertical line (Use -offsets.X & -offsets.Y to adjust for ThickVerticalSize, ThinVerticalSize, ThickHorizontalSize & ThinHorizontalSize)
	private DrawingVisual CreateVerticalCrosshairLine()
	{
		var visual = new DrawingVisualEx { EdgeMode = EdgeMode.Unspecified };

		var dc = visual.RenderOpen();

		// At scale 1 this draws thick from 0 to 50, thin from 50 to 110 and thick from 110 to 160.
		// The thin middle is twice ThinVerticalSize, so the offset in UpdatePoint centres it on
		// Point.
		dc.DrawLine(_penCenter3, new Point(0, 0), new Point(0, ThickVerticalSize));
		dc.DrawLine(_penCenter, new Point(0, ThickVerticalSize), new Point(0, ThickVerticalSize + ThinVerticalSize * 2));
		dc.DrawLine(_penCenter3, new Point(0, ThickVerticalSize + ThinVerticalSize * 2), new Point(0, ThickVerticalSize + ThinVerticalSize * 2 + ThickVerticalSize));

		dc.Close();

		return visual;
	}

	// create a single horizontal crosshair line (Use -offsets.X & -offsets.Y to adjust for ThickHorizontalSize, ThinHorizontalSize, ThickVerticalSize & ThinVerticalSize)
	private DrawingVisual CreateHorizontalCrosshairLine()
	{
		var visual = new DrawingVisualEx { EdgeMode = EdgeMode.Unspecified };

		var dc = visual.RenderOpen();

		dc.DrawLine(_penCenter3, new Point(0, 0), new Point(ThickHorizontalSize, 0));
		dc.DrawLine(_penCenter, new Point(ThickHorizontalSize, 0), new Point(ThickHorizontalSize + ThinHorizontalSize * 2, 0));
		dc.DrawLine(_penCenter3, new Point(ThickHorizontalSize + ThinHorizontalSize * 2, 0), new Point(ThickHorizontalSize + ThinHorizontalSize * 2 + ThickHorizontalSize, 0));

		dc.Close();

		return visual;
	}

	/// <summary>
	/// Insets the clip by one unit at the top and left and shrinks width and height by one, clamped
	/// at zero; Screen (0,0,1920,1080) gives a clip of (1,1,1919,1079).
	/// </summary>
	private void UpdateScreen() { Clip = new RectangleGeometry(new Rect(Screen.Left + 1, Screen.Top + 1, Math.Max(Screen.Width - 1, 0), Math.Max(Screen.Height - 1, 0))); }

	private void UpdatePoint()
	{
		// Infinity in either coordinate is the default, meaning no position, so nothing is built
		// or moved.
		if (double.IsPositiveInfinity(Point.X) || double.IsPositiveInfinity(Point.Y)) return;

		EnsureVisualObjects(false);

		// Under software rendering the full-length dashed lines stay hidden and only the short
		// crosshair appears.
		if (!SoftwareRenderingDetectionBehavior.GetIsSoftwareRendering(this))
		{
			// Opacity is assigned only when it differs, so repeated moves do not rewrite an
			// unchanged property.
			if (_horizontalDashed.Opacity != 1) _horizontalDashed.Opacity = 1;
			if (_verticalDashed.Opacity != 1) _verticalDashed.Opacity = 1;
		}

		if (_horizontalCrosshair.Opacity != 1) _horizontalCrosshair.Opacity = 1;
		if (_verticalCrosshair.Opacity != 1) _verticalCrosshair.Opacity = 1;

		// Shifting back by the thick plus thin size centres the thin middle on Point: at scale 1
		// the offset is X − 80, so the thin part spans X − 30 to X + 30.
		_horizontalCrosshair.Offset = new Vector(Point.X - (ThickHorizontalSize + ThinHorizontalSize), Point.Y);
		_verticalCrosshair.Offset = new Vector(Point.X, Point.Y - (ThickVerticalSize + ThinVerticalSize));

		_horizontalDashed.Offset = new Vector(0, Point.Y);
		_verticalDashed.Offset = new Vector(Point.X, 0);
	}

	#region Fields
	public static readonly DependencyProperty PointProperty;

	public static readonly DependencyProperty ScreenProperty;

	public static readonly DependencyProperty PrimaryColorProperty;

	private DrawingVisual _horizontalDashed;
	private DrawingVisual _verticalDashed;

	private DrawingVisual _horizontalCrosshair;
	private DrawingVisual _verticalCrosshair;

	private Pen _penDashed;
	private Pen _penGrey;

	private Pen _penCenter;
	private Pen _penCenter3;

	private const int Constant_ThinVerticalSize = 30;
	private const int Constant_ThinHorizontalSize = 30;

	private const int Constant_ThickVerticalSize = 50;
	private const int Constant_ThickHorizontalSize = 50;

	private const int Constant_ThinPenSize = 1;
	private const int Constant_ThickPenSize = 3;
	#endregion
}
