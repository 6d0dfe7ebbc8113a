/*
 * A WPF element that draws a snapshot of either a window (given by handle) or a screen rectangle,
 * fitted inside its bounds over a background brush. One capture runs on Loaded. When live preview
 * is on, a lazily created DispatcherTimer recaptures on each tick. Capture and conversion run on
 * the thread pool, and the frozen result is stored for OnRender.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace WPFSharedFiles
{
	/// <summary>
	/// This control allows for easy data binding and provides live preview functionality.
	/// </summary>
	public class WindowPreview : FrameworkElement
	{
		/// <summary>
		/// Default live refresh period, used both by the timer and by the interval property's
		/// metadata.
		/// </summary>
		private static readonly TimeSpan _defaultPreviewInterval = TimeSpan.FromMilliseconds(1000);

		#region Dependency properties

		/// <summary>
		/// AffectsRender makes a new brush trigger a redraw.
		/// </summary>
		public static readonly DependencyProperty BackgroundProperty =
			DependencyProperty.Register(
				nameof(Background), typeof(Brush),
				typeof(WindowPreview),
				new FrameworkPropertyMetadata(Brushes.Transparent, FrameworkPropertyMetadataOptions.AffectsRender));

		public Brush Background
		{
			get => (Brush)GetValue(BackgroundProperty);
			set => SetValue(BackgroundProperty, value);
		}


		// Type can be: IntPtr or Rectangle.
		public static readonly DependencyProperty SourceProperty =
			DependencyProperty.Register(
				nameof(Source), typeof(object),
				typeof(WindowPreview));

		/// <summary>
		/// No change callback is registered, so a new Source is only drawn at the next timer tick
		/// or on the first Loaded.
		/// </summary>
		public object Source
		{
			get => GetValue(SourceProperty);
			set => SetValue(SourceProperty, value);
		}


		public static readonly DependencyProperty IsLivePreviewEnabledProperty =
			DependencyProperty.Register(
				nameof(IsLivePreviewEnabled), typeof(bool),
				typeof(WindowPreview),
				new PropertyMetadata(false, OnIsLivePreviewChanged));

		/// <summary>
		/// Enabling or disabling creates the timer if needed and then starts or stops it.
		/// </summary>
		private static void OnIsLivePreviewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (d is not WindowPreview windowPreview || e.NewValue is not bool isLivePreviewEnabled)
				return;

			if (isLivePreviewEnabled)
				windowPreview._previewTimer.Value.Start();
			else
				windowPreview._previewTimer.Value.Stop();
		}

		public bool IsLivePreviewEnabled
		{
			get => (bool)GetValue(IsLivePreviewEnabledProperty);
			set => SetValue(IsLivePreviewEnabledProperty, value);
		}

		public static readonly DependencyProperty LivePreviewUpdateIntervalProperty =
			DependencyProperty.Register(
				nameof(LivePreviewUpdateInterval), typeof(TimeSpan),
				typeof(WindowPreview),
				new PropertyMetadata(_defaultPreviewInterval, OnLivePreviewUpdateIntervalChanged));

		/// <summary>
		/// A running timer is stopped, updated and restarted, so the next tick counts from now at
		/// the new interval.
		/// </summary>
		private static void OnLivePreviewUpdateIntervalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (d is not WindowPreview windowPreview || e.NewValue is not TimeSpan newValue)
				return;

			var previewTimer = windowPreview._previewTimer.Value;

			if (previewTimer.IsEnabled)
			{
				previewTimer.Stop();
				previewTimer.Interval = newValue;
				previewTimer.Start();
			}
			else
			{
				previewTimer.Interval = newValue;
			}
		}

		public TimeSpan LivePreviewUpdateInterval
		{
			get => (TimeSpan)GetValue(LivePreviewUpdateIntervalProperty);
			set => SetValue(LivePreviewUpdateIntervalProperty, value);
		}

		#endregion Dependency properties


		/// <summary>
		/// Created on first use, so no timer exists until live preview or the interval is first
		/// changed.
		/// </summary>
		private readonly Lazy<DispatcherTimer> _previewTimer;
		/// <summary>
		/// Frozen image drawn by OnRender; null means only the background is drawn.
		/// </summary>
		private BitmapSource? _windowImage;

		public WindowPreview()
		{
			_previewTimer = new Lazy<DispatcherTimer>(() =>
			{
				var timer = new DispatcherTimer { Interval = _defaultPreviewInterval };
				// Each tick awaits a full capture; exceptions from this async lambda are raised on
				// the dispatcher.
				timer.Tick += async (_, _) => await UpdatePreviewAsync();
				return timer;
			});

			Loaded += OnLoaded;
		}

		/// <summary>
		/// Unsubscribes first, so the initial capture runs only for the first Loaded event.
		/// </summary>
		private async void OnLoaded(object sender, RoutedEventArgs e)
		{
			Loaded -= OnLoaded;
			await UpdatePreviewAsync();
		}


		/// <summary>
		/// Runs on a pool thread; Freeze makes the image usable from the UI thread that renders it.
		/// </summary>
		private static Task<BitmapSource?> GetPreviewAsync(nint windowHandle)
			=> Task.Run(() =>
			{
				using var windowBitmap = WindowCapture.CaptureWindow(windowHandle);
				if (windowBitmap is null)
					return null;

				var windowImage = ImageConversionHelper.GdiPlusBitmapToWpfBitmap(windowBitmap);
				windowImage.Freeze();

				return windowImage;
			});

		// Scaled to fit the control.
		private Task<BitmapSource?> GetPreviewAsync(System.Drawing.Rectangle rectangle)
		{
			// The size is read before Task.Run, because ActualWidth and the DPI query belong to
			// the UI thread.
			var size = GetDpiAwareControlSize();
			return Task.Run(() =>
			{
				using var screenshot = WindowCapture.CaptureScreen(rectangle);
				if (screenshot is null)
					return null;

				// A control not yet laid out has zero size, and then no image is produced.
				if (size.Width == 0 || size.Height == 0)
					return null;

				var newSize = screenshot.Size.ScaleToFit(size);
				using var scaledScreenshot = new System.Drawing.Bitmap(screenshot, newSize);

				var windowImage = ImageConversionHelper.GdiPlusBitmapToWpfBitmap(scaledScreenshot);
				windowImage.Freeze();

				return windowImage;
			});
		}

		private System.Drawing.Size GetDpiAwareControlSize()
		{
			var dpi = VisualTreeHelper.GetDpi(this);
			// Converts layout units to device pixels, e.g. 400 wide at DpiScaleX 1.5 gives 600;
			// checked throws OverflowException if the result exceeds int.
			var scaledWidth = checked((int)(ActualWidth * dpi.DpiScaleX));
			var scaledHeight = checked((int)(ActualHeight * dpi.DpiScaleY));

			return new System.Drawing.Size(scaledWidth, scaledHeight);
		}

		/// <summary>
		/// A Source of zero handle, empty rectangle or any other type keeps the old image and skips
		/// the redraw. A capture that returns null clears the image.
		/// </summary>
		private async Task UpdatePreviewAsync()
		{
			var somethingChanged = false;

			switch (Source)
			{
				case nint windowHandle when windowHandle != IntPtr.Zero:
					_windowImage = await GetPreviewAsync(windowHandle);
					somethingChanged = true;
					break;

				case System.Drawing.Rectangle rectangle when !rectangle.IsEmpty:
					_windowImage = await GetPreviewAsync(rectangle);
					somethingChanged = true;
					break;
			}

			if (somethingChanged)
				InvalidateVisual();
		}

		/// <summary>
		/// The background fills the whole control, and the image is drawn on top of it.
		/// </summary>
		protected override void OnRender(DrawingContext drawingContext)
		{
			var rect = new Rect(0, 0, ActualWidth, ActualHeight);
			drawingContext.DrawRectangle(Background, null, rect);

			if (_windowImage is not null)
			{
				var size = new Size(_windowImage.Width, _windowImage.Height);
				var controlSize = new Size(ActualWidth, ActualHeight);
				// Fits the image's size within the control's size to get the rectangle it is drawn
				// into.
				var controlRect = size.ScaleToFit(controlSize);
				drawingContext.DrawImage(_windowImage, controlRect);
			}
		}
	}
}
