/*
 * Hosts a native preview surface inside a WPF window and keeps its size in step with the media
 * frame and the window. On load it creates a Win32WndHost and has the view model, taken from
 * DataContext, initialise the media service with the host handle. It then stores the canvas handle
 * the service returns, and the resize paths act only once that handle is set. Sizes come from
 * GetPreviewWidthAndHeight, which clamps the frame to 700–1400 while keeping its aspect ratio,
 * plus the height of the overlay bars. Closing unhooks the handlers and destroys the preview.
 */
using System;
using System.Windows;
using NeverTranslateNS;
using WPFSharedFiles;
using WPFSharedFiles.Wrappers;
using Point = System.Windows.Point;

namespace WPFCommonFiles.Preview;

/// <summary>
/// Interaction logic for StreamingPreviewWindow.xaml
/// </summary>
public partial class StreamingPreviewWindow : Window, IWindow
{
	/// <summary>
	/// Null when DataContext is not the manager interface; the handlers below dereference it with
	/// the null-forgiving operator, so they require that DataContext.
	/// </summary>
	private IStreamingPreviewWindowManager? StreamingPreviewWindowManagerVM => DataContext as IStreamingPreviewWindowManager;

	private nint _hwndCanvas = IntPtr.Zero;
	private Win32WndHost? _canvasHostObject;

	private readonly double _minLength = 700;
	private readonly double _maxLength = 1400;
	private double _aspectRatio = 1;

	private bool _settingInitialSizes;

	public StreamingPreviewWindow()
	{
		InitializeComponent();
		Loaded += OnLoaded;
		Closed += OnClosed;
	}

	public nint GetHwnd()
	{
		var hwndExport = new System.Windows.Interop.WindowInteropHelper(this);
		return hwndExport.Handle;
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposing)
		{
			_canvasHostObject?.Dispose();
		}
	}
	
	private void OnLoaded(object sender, RoutedEventArgs e)
	{
		if (PreviewVideoContainer == null) return;

		var (initialWidth, initialHeight) = GetPreviewWidthAndHeight();
		
		_canvasHostObject = new Win32WndHost(initialWidth, initialHeight);
		SizeChanged += OnWindowSizeChanged;
		DpiChanged += OnWindowDpiChanged;
		// The manager raises this when new media is shown, so the window re-clamps its size for
		// that media.
		StreamingPreviewWindowManagerVM!.UpdatePreviewWindowSize += InitializeSizes;

		PreviewVideoContainer.Child = _canvasHostObject;

		// Avoids fractional cropping
		StreamingPreviewWindowManagerVM!.InitServiceWithURI(_canvasHostObject.hwndHost, (int)Math.Ceiling(initialWidth), (int)Math.Ceiling(initialHeight));

		// The canvas handle is only available after InitServiceWithURI; until it is non-zero,
		// SetInitialPreviewSize and ResizePreview do nothing.
		_hwndCanvas = StreamingPreviewWindowManagerVM.GetPreviewCanvas();
		_canvasHostObject.HwndControl = _hwndCanvas;
	}

	private void OnClosed(object? sender, EventArgs e)
	{
		Loaded -= OnLoaded;
		Closed -= OnClosed;
		SizeChanged -= OnWindowSizeChanged;
		DpiChanged -= OnWindowDpiChanged;
		StreamingPreviewWindowManagerVM!.UpdatePreviewWindowSize -= InitializeSizes;
		StreamingPreviewWindowManagerVM!.DestroyPreview();
	}
	
	private void InitializeSizes(object? sender, EventArgs e)
	{
		// While the flag is set, the size and DPI handlers return early, so setting the window
		// size in ResizeWindow does not start the window-based resize partway through this
		// sequence.
		_settingInitialSizes = true;
		SetInitialPreviewSize();
		ResizeWindow();
		_settingInitialSizes = false;
	}
	
	private void OnWindowDpiChanged(object sender, DpiChangedEventArgs e)
	{
		if (_settingInitialSizes) return;
		ResizePreview();
	}
	
	private void OnWindowSizeChanged(object sender, SizeChangedEventArgs e)
	{
		if (_settingInitialSizes) return;
		ResizePreview();
	}
	
	private void SetInitialPreviewSize()
	{
		if (PreviewVideoContainer == null) return;

		if (PreviewVideoContainer.IsLoaded && _hwndCanvas != IntPtr.Zero)
		{
			var (width, height) = GetPreviewWidthAndHeight();
			
			// Avoids fractional cropping
			var widthCeiling = (int)Math.Ceiling(width);
			var heightCeiling = (int)Math.Ceiling(height);
			
			// Example: a 640x360 frame clamps to 700x393.75, which becomes 700x394 here.
			_canvasHostObject!.Width = widthCeiling;
			_canvasHostObject.Height = heightCeiling;
			
			StreamingPreviewWindowManagerVM!.ResizePreview(widthCeiling, heightCeiling);
		}
	}
	
	private void ResizePreview()
	{
		if (PreviewVideoContainer == null) return;

		if (PreviewVideoContainer.IsLoaded && _hwndCanvas != IntPtr.Zero)
		{
			var windowExtraHeight = GetWindowExtraHeight();
			var windowWidth = streamingPreviewWindow.Width;
			var windowHeight = streamingPreviewWindow.Height - windowExtraHeight;

			// When maximized, the preview is fitted inside the window by aspect ratio. For
			// example, with ratio 1.7778 and a 1920x1200 area, height becomes min(1200, 1080) =
			// 1080 and width stays 1920. _aspectRatio is refreshed by the call below.
			if (streamingPreviewWindow.WindowState == WindowState.Maximized)
			{
				var (previewWidth, previewHeight) = GetPreviewWidthAndHeight();
				var isPortrait = false;
				if (previewHeight > previewWidth)
				{
					isPortrait = true;
				}

				if (isPortrait)
				{
					windowWidth = Math.Min(windowWidth, windowHeight * _aspectRatio);
				}
				else
				{
					windowHeight = Math.Min(windowHeight, windowWidth / _aspectRatio);
				}
			}

			_canvasHostObject!.Width = windowWidth;
			_canvasHostObject.Height = windowHeight;

			// Casting truncates, so fractional sizes round down here, unlike the ceiling used for
			// initial sizes.
			StreamingPreviewWindowManagerVM!.ResizePreview((int)windowWidth, (int)windowHeight);
		}
	}
	
	private void ResizeWindow()
	{
		var (width, height) = GetPreviewWidthAndHeight();
		var windowExtraHeight = GetWindowExtraHeight();

		var newWidth = StreamingPreviewWindowManagerVM!.AudioOnly ? _minLength : width; // If width is small, makes the active bar not show correctly.
		var newHeight = height + windowExtraHeight;

		streamingPreviewWindow.Width = newWidth;
		streamingPreviewWindow.Height = newHeight;
	}
	
	// Adds extra height for the PreviewWindow overlay controls.
	private double GetWindowExtraHeight()
	{
		var topBarHeight = topPreviewBar.ActualHeight;
		var bottomBarHeight = bottomPreviewBar.ActualHeight;
		var windowBorderThickness = new Thickness(0);

		// Maximized windows also add the top and bottom of a border thickness read from
		// application resources.
		if (streamingPreviewWindow.WindowState == WindowState.Maximized)
		{
			windowBorderThickness = (Thickness)Application.Current.Resources[NeverTranslateClass.NeverTranslate("WindowMaximizedBorderThickness")];
		}
		return topBarHeight + bottomBarHeight + windowBorderThickness.Top + windowBorderThickness.Bottom;
	}
	
	private Tuple<double, double> GetPreviewWidthAndHeight()
	{
		// Audio-only media returns 0x0 without touching _aspectRatio, so ResizeWindow sizes the
		// window from the bars alone and the fixed minimum width.
		if (StreamingPreviewWindowManagerVM!.AudioOnly)
		{
			return Tuple.Create(0.0, 0.0);
		}

		var currentWidth = StreamingPreviewWindowManagerVM.PreviewFrameWidth;
		var currentHeight = StreamingPreviewWindowManagerVM.PreviewFrameHeight;
		// A zero height falls back to a 16:9 ratio instead of dividing by zero; the stored ratio
		// is also used later by ResizePreview.
		_aspectRatio = currentHeight == 0 ? 1.777777777 : currentWidth / currentHeight;

		var isPortrait = false;
		if (currentHeight > currentWidth)
		{
			isPortrait = true;
		}

		// Example: a 1920x1080 frame skips this step, and the max step then sets width 1400 and
		// height 1400/1.7778 = 787.5. A 1080x1920 portrait frame becomes height 1400, width 787.5.
		// Only the longer side is pinned, so the shorter side can stay below 700.
		if (currentWidth < _minLength || currentHeight < _minLength)
		{
			if (isPortrait)
			{
				currentHeight = _minLength;
				currentWidth = currentHeight * _aspectRatio;
			}
			else
			{
				currentWidth = _minLength;
				currentHeight = currentWidth / _aspectRatio;
			}
		}

		if (currentWidth > _maxLength || currentHeight > _maxLength)
		{
			if (isPortrait)
			{
				currentHeight = _maxLength;
				currentWidth = currentHeight * _aspectRatio;
			}
			else
			{
				currentWidth = _maxLength;
				currentHeight = currentWidth / _aspectRatio;
			}
		}

		return Tuple.Create(currentWidth, currentHeight);
	}
}
