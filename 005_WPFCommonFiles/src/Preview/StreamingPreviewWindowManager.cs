/*
 * Serves as the view model for a streaming preview window, opening and closing it through a window
 * owner and relaying playback between an IMediaPreviewManager and bound properties.
 * ShowStreamingPreviewWindow stores the media, replaces any open window and binds this object as
 * its DataContext. It then starts playback, publishes PreviewWindowOpenedEvent and raises
 * UpdatePreviewWindowSize. The window calls InitServiceWithURI, GetPreviewCanvas, ResizePreview
 * and DestroyPreview. Play-state and play-time events from the media manager pass through the
 * dispatcher before they update IsPlaying and PreviewFrame.
 */
using System;
using System.Windows;
using InteropDependencies.AssetLibrary;
using InteropDependencies.Playhead;
using InteropDependencies.Preview;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using WPFCommonFiles.Events;
using WPFCommonFiles.WindowWrappers;
using WPFSharedFiles;
using WPFSharedFiles.Services;

namespace WPFCommonFiles.Preview;

public class StreamingPreviewWindowManager : BindableBase, IStreamingPreviewWindowManager
{
	private readonly IWindowOwner _streamingPreviewWindowOwner;
	private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
	private readonly IDispatcherService _dispatcherService;
	private readonly IEventAggregator _eventAggregator;
	private System.Windows.Window? StreamingPreviewWindow => _streamingPreviewWindowOwner.Window;
	IMediaPreviewManager MediaPreviewManager { get; }
	public Uri? MediaUri { get; set; }
	public AssetType AssetType { get; set; }
	public bool AudioOnly => AssetType == AssetType.Audio;
	public bool ImageOnly => AssetType == AssetType.Image;
	public bool ShowCanvas => !AudioOnly;
	public bool ShowPlaybackControls => !ImageOnly;
	public string PreviewTitle { get; set; } = String.Empty;
	/// <summary>
	/// Read from the media manager on each access; the window uses these to derive its size and
	/// aspect ratio.
	/// </summary>
	public double PreviewFrameWidth => MediaPreviewManager.Width();
	public double PreviewFrameHeight => MediaPreviewManager.Height();
	private double _frameRate;
	public double FrameRate
	{
		get => _frameRate;
		set => SetProperty(ref _frameRate, value);
	}

	public event EventHandler<EventArgs>? UpdatePreviewWindowSize;

	public StreamingPreviewWindowManager(GetStreamingPreviewWindowOwner streamingPreviewWindowOwnerFunction, IApplicationMainWindowWrapper applicationMainWindowWrapper, IMediaPreviewManager mediaPreviewManager, IDispatcherService dispatcherService, IEventAggregator eventAggregator)
	{
		// The factory is invoked once here, while the window itself is read from the owner on
		// every access, so IsPreviewing reflects the owner's current window.
		_streamingPreviewWindowOwner = (streamingPreviewWindowOwnerFunction ?? throw new ArgumentNullException(nameof(streamingPreviewWindowOwnerFunction))).Invoke();
		_applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
		MediaPreviewManager = mediaPreviewManager ?? throw new ArgumentNullException(nameof(mediaPreviewManager));
		_dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
		_eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

		PreviewPlayPauseCommand = new DelegateCommand(TogglePlayPause);
		
		MediaPreviewManager.PlayStateChanged += OnPlayStateChanged;
		MediaPreviewManager.PlayTimeChanged += OnPlayTimeChanged;
	}
	
	private void OnPlayTimeChanged(object? sender, PlayTimeChangedEventArgs e)
	{
		var frame = e.Time;
		_dispatcherService.BeginInvoke(new Action(() =>
		{
			// The flag makes the PreviewFrame setter skip pausing and seeking, so time updates
			// from playback are not sent back as seeks.
			_updateFromModel = true;
			PreviewFrame = frame; 
			_updateFromModel = false;
		}));
	}

	private void OnPlayStateChanged(object? sender, PlayStateChangedEventArgs e)
	{
		var state = e.IsPlaying;
		_dispatcherService.BeginInvoke(new Action(() => { IsPlaying = state; }));
	}
	
	public bool IsPreviewing => StreamingPreviewWindow != null;

	public void ShowStreamingPreviewWindow(Uri mediaUri, string previewTitle, AssetType assetType)
	{
		MediaUri = mediaUri;
		PreviewTitle = previewTitle;
		AssetType = assetType;

		if (StreamingPreviewWindow != null)
		{
			CloseStreamingPreviewWindow();
		}

		// Rechecked after closing: a new window is created only if the owner no longer holds one.
		if (StreamingPreviewWindow == null)
		{
			_streamingPreviewWindowOwner.CreateWindow();
			// Binding this object as DataContext lets the window's load handler call
			// InitServiceWithURI with the stored MediaUri.
			StreamingPreviewWindow!.DataContext = this;
			StreamingPreviewWindow!.Owner = _applicationMainWindowWrapper.Window;
			StreamingPreviewWindow!.WindowState = WindowState.Normal;

			StreamingPreviewWindow!.Closed += OnClosed;
			_streamingPreviewWindowOwner.ShowWindow();
		}

		FrameRate = MediaPreviewManager.FrameRate();

		MediaPreviewManager.Play();
		_eventAggregator.GetEvent<PreviewWindowOpenedEvent>().Publish();

		// Raised last, so subscribed windows size themselves for the new AssetType and frame size.
		UpdatePreviewWindowSize?.Invoke(this, EventArgs.Empty);
	}

	public void CleanUp()
	{
		if (StreamingPreviewWindow != null)
		{
			CloseStreamingPreviewWindow();
		}
	}

	private void OnClosed(object? sender, EventArgs e)
	{
		StreamingPreviewWindow!.Closed -= OnClosed;
		CloseStreamingPreviewWindow();
	}

	private void CloseStreamingPreviewWindow()
	{
		// IsPlaying is cleared before closing so bound controls show a paused state.
		IsPlaying = false;
		StreamingPreviewWindow!.Close();
		_streamingPreviewWindowOwner.DismissWindow(true);
	}

	public void MinimizePreview()
	{
		if (StreamingPreviewWindow != null)
		{
			StreamingPreviewWindow.WindowState = WindowState.Minimized;
		}

		// Minimizing also pauses playback if it is running.
		if (MediaPreviewManager.IsPlaying())
		{
			MediaPreviewManager.Pause();
		}
	}

	public void InitServiceWithURI(nint hwndHost, int width, int height)
	{
		IsPlaying = false;
		MediaPreviewManager.InitPreviewWithUri(hwndHost, width, height, MediaUri!.ToString());
		DurationInFrames = MediaPreviewManager.Duration();
		// Resetting to 0 goes through the setter with the model flag off, so if the frame was not
		// already 0 it seeks the media to frame 0.
		PreviewFrame = 0;
	}

	public nint GetPreviewCanvas()
	{
		return MediaPreviewManager.GetPreviewCanvas();
	}
	
	public void ResizePreview(int width, int height)
	{
		MediaPreviewManager.ResizePreviewWnd(width, height);
	}

	public void DestroyPreview()
	{
		MediaPreviewManager.DestroyPreviewWnd();
	}

	public DelegateCommand PreviewPlayPauseCommand { get; }
	private void TogglePlayPause()
	{
		if (MediaPreviewManager.IsPlaying())
		{
			MediaPreviewManager.Pause();
		}
		else
		{
			MediaPreviewManager.Play();
		}
	}

	private bool _isPlaying;
	public bool IsPlaying
	{
		get => _isPlaying;
		set => SetProperty(ref _isPlaying, value);
	}

	private long _durationInFrames;
	public long DurationInFrames
	{
		get => _durationInFrames;
		private set => SetProperty(ref _durationInFrames, value);
	}

	private long _previewFrame;
	/// <summary>
	/// Set and cleared around the PreviewFrame assignment in the dispatched time-update callback;
	/// volatile keeps reads of it current.
	/// </summary>
	private volatile bool _updateFromModel;
	public long PreviewFrame
	{
		get => _previewFrame;
		set
		{
			// A value only takes effect when it changes. Past the end, for example frame 301 with
			// DurationInFrames 300, playback pauses and no seek is made. Model-driven updates stop
			// after that check. A user change pauses playback if it is playing and then seeks.
			if (SetProperty(ref _previewFrame, value))
			{
				if (_previewFrame > DurationInFrames)
				{
					MediaPreviewManager.Pause();
					return;
				}

				if (_updateFromModel)
				{
					return;
				}

				if (IsPlaying)
				{
					MediaPreviewManager.Pause();
				}

				MediaPreviewManager.Seek(_previewFrame);
			}
		}
	}
}
