using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using InteropDependencies.Media;
using WPFCommonFiles.Interfaces;
using SharedManagedTypes.SupportedFileExtensions;
using WPFCommonFiles.WindowPlacement;
using WPFCommonFiles.WindowWrappers;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using ObsaDex.Luma.CSRenderLib.EventArguments;
using ObsaDex.Luma.CSRenderLib.Interfaces;
using WPFCommonFiles.Preview;
using WPFElementsRes;
using WPFSharedFiles;
using WPFSharedFiles.Wrappers;

namespace WPFCamtasia.Preview;

public class PreviewWindowManager : ViewModelBase, IPreviewWindowManager
{
    private readonly IPreviewManager _PreviewManager;
    private readonly ISupportedFileExtensionChecker _SupportedFileExtensionChecker;
    private readonly IFileInfoProviderGate _fileInfoProviderGate;
    private readonly IWindowOwner _previewWindowOwner;
    private readonly IWindowOwner _fullScreenPeviewWindowOwner;
    private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
    private readonly IWindowPlacementRestorer _windowPlacementRestorer;
    private DispatcherTimer _PreviewTimer;
    private bool _UpdateFromModel;
    private string _mediaPath;
    private string _previewTitle;
    private bool _AudioOnly;
    private string _MediaPreviewTitle;
    private System.Windows.Media.Stretch _MediaPreviewFrameStretch = System.Windows.Media.Stretch.Uniform;
    private long _MediaPreviewLength;
    private int _previewFrameRate;
    private long _MediaPreviewTime;
    private bool _IsMediaPreviewPlaying;
    private WriteableBitmap _MediaPreviewFrame;
    private bool _CanPlayPause;
    private ICommand _PreviewPlayPauseCommand;
    private ICommand _ShowFullPreviewCommand;
    private ICommand _CloseFullPreviewWindow;

    public event EventHandler<EventArgs> UpdatePreviewWindowSize;

    private Window PreviewWindow => _previewWindowOwner.Window;

    public PreviewWindowManager(
        IPreviewManager previewManager, ISupportedFileExtensionChecker supportedFileExtensionChecker,
        IFileInfoProviderGate fileInfoProviderGate,
        GetPreviewWindowOwner previewWindowOwnerFunction, 
        GetFullScreenPreviewWindowOwner fullScreenPreviewWindowOwnerFunction,
        IApplicationMainWindowWrapper applicationMainWindowWrapper, 
        IWindowPlacementRestorer windowPlacementRestorer)
    {
        _PreviewManager = previewManager ?? throw new ArgumentNullException(nameof(previewManager));
        _SupportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));
        _fileInfoProviderGate = fileInfoProviderGate ?? throw new ArgumentNullException(nameof(fileInfoProviderGate));
        _previewWindowOwner =
            (previewWindowOwnerFunction ?? throw new ArgumentNullException(nameof(previewWindowOwnerFunction)))();
        _fullScreenPeviewWindowOwner =
            (fullScreenPreviewWindowOwnerFunction ?? throw new ArgumentNullException(nameof(fullScreenPreviewWindowOwnerFunction)))();
        _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException(nameof(applicationMainWindowWrapper));
        _windowPlacementRestorer = windowPlacementRestorer ?? throw new ArgumentNullException(nameof(windowPlacementRestorer));

        _PreviewManager.ReceivedVideoFrameMessage += OnMediaPreviewServiceReceivedVideoFrameMessage;
        _PreviewTimer = new DispatcherTimer();
        _PreviewTimer.Interval = TimeSpan.FromMilliseconds(1000);
        _PreviewTimer.Tick += OnPreviewTimerTick;
    }

    private void OnPreviewTimerTick(object sender, EventArgs e)
    {
        _PreviewTimer.Stop();
    }

    private bool IsValidImageExtension(string fileName)
    {
        var extension = Path.GetExtension(fileName.ToLower());
        return _SupportedFileExtensionChecker.IsImageExtensionSupported(extension);
    }

    public bool IsPreviewing => PreviewWindow != null || FullPreviewWindow != null;

    public void ShowPreviewWindow(string mediaPath, string previewTitle, bool audioOnly = false, bool init = true)
    {
        _mediaPath = mediaPath;
        _previewTitle = previewTitle;
        AudioOnly = audioOnly;

        if (init)
        {
            ClosePreviewWindow();
            InitForNewMediaFile(mediaPath, previewTitle);
        }

        if (PreviewWindow == null)
        {
            _previewWindowOwner.CreateWindow();
            PreviewWindow.DataContext = this;
            PreviewWindow.Owner = _applicationMainWindowWrapper.Window;
            PreviewWindow.SourceInitialized += PreviewWindowOnSourceInitialized;
            PreviewWindow.Closing += PreviewWindowOnClosing;
            PreviewWindow.Closed += PreviewWindowOnClosed;
        }

        if (PreviewWindow != null)
        {
            _previewWindowOwner.ShowWindow();
            PreviewWindow.Owner = null;

            if (!init && UpdatePreviewWindowSize != null)
            {
                UpdatePreviewWindowSize(this, EventArgs.Empty);
            }
        }
    }

    private void InitForNewMediaFile(string mediaPath, string previewTitle)
    {
        _PreviewTimer.Start();
        InitMediaPreviewService();
        double frameRate = 705600000;
        PreviewFrameRate = (int)frameRate;
        CanPlayPause = _fileInfoProviderGate.IsAnimatedGIF(mediaPath) || !IsValidImageExtension(mediaPath);
        if (!_PreviewManager.InitServiceWithFileName(mediaPath, frameRate, -1))
        {
            return;
        }
        MediaPreviewLength = (long)(_PreviewManager.GetDurationInSeconds() * frameRate);

        MediaPreviewTitle = string.Format(WPFElementsRes.Properties.Resources.IDS_Recording_Title_Previewing, previewTitle);

        if (CanPlayPause)
        {
            _PreviewManager.Play();
            IsMediaPreviewPlaying = true;
        }
    }

    public void ClosePreviewWindow()
    {
        // the closed event handler for the preview window is pretty gnarly.  Best just to let it do its thing, which
        // will also cover the case where the user hit the x on the window itself.  I'm sorry.  This was unfortunately
        // how the code was last time I worked with it.
        if (FullPreviewWindow != null)
        {
            if (_PreviewManager.IsRunning())
            {
                _PreviewManager.Stop();
            }
            FullPreviewWindow.Close();
            _fullScreenPeviewWindowOwner.DismissWindow(true);
        }

        if (PreviewWindow != null)
        {
            PreviewWindow.Close();
        }
    }

    public void MinimizePreview()
    {
        if (PreviewWindow != null)
        {
            PreviewWindow.WindowState = WindowState.Minimized;
        }

        if (FullPreviewWindow != null)
        {
            FullPreviewWindow.WindowState = WindowState.Minimized;
        }

        if (_PreviewManager.IsRunning())
        {
            _PreviewManager.Pause();
            IsMediaPreviewPlaying = false;
        }
    }

    public bool AudioOnly
    {
        get => _AudioOnly;
        set => SetProperty(ref _AudioOnly, value, nameof(AudioOnly));
    }

    public System.Windows.Media.Stretch MediaPreviewFrameStretch
    {
        get => _MediaPreviewFrameStretch;
        set => SetProperty(ref _MediaPreviewFrameStretch, value, nameof(MediaPreviewFrameStretch));
    }

    public string MediaPreviewTitle
    {
        get => _MediaPreviewTitle;
        set => SetProperty(ref _MediaPreviewTitle, value, nameof(MediaPreviewTitle));
    }

    public long MediaPreviewLength
    {
        get => _MediaPreviewLength;
        set => SetProperty(ref _MediaPreviewLength, value, nameof(MediaPreviewLength));
    }

    public int PreviewFrameRate
    {
        get => _previewFrameRate;
        set => SetProperty(ref _previewFrameRate, value, nameof(PreviewFrameRate));
    }
        
    public long MediaPreviewTime
    {
        get => _MediaPreviewTime;
        set
        {
            if (_MediaPreviewTime == value)
            {
                return;
            }

            _MediaPreviewTime = value;
            if (!_UpdateFromModel)
            {
                _PreviewManager.SeekToTime(_MediaPreviewTime / (double)PreviewFrameRate);
                IsMediaPreviewPlaying = false;
            }
            else
            {
                if (_MediaPreviewTime >= MediaPreviewLength)
                {
                    IsMediaPreviewPlaying = false;
                }
            }
            OnPropertyChanged(nameof(MediaPreviewTime));
        }
    }

    public bool IsMediaPreviewPlaying
    {
        get => _IsMediaPreviewPlaying;
        set => SetProperty(ref _IsMediaPreviewPlaying, value, nameof(IsMediaPreviewPlaying));
    }

    public WriteableBitmap MediaPreviewFrame
    {
        get => _MediaPreviewFrame;
        set => SetProperty(ref _MediaPreviewFrame, value, nameof(MediaPreviewFrame));
    }

    public bool CanPlayPause
    {
        get => _CanPlayPause;
        set => SetProperty(ref _CanPlayPause, value, nameof(CanPlayPause));
    }

    public ICommand PreviewPlayPauseCommand =>
        _PreviewPlayPauseCommand ??= new RelayCommand(PlayPausePreview, () => true );

    private void PlayPausePreview()
    {
        if (!CanPlayPause)
        {
            return;
        }
        if (_PreviewManager.IsRunning())
        {
            _PreviewManager.Pause();
            IsMediaPreviewPlaying = false;
        }
        else
        {
            _PreviewManager.Play();
            IsMediaPreviewPlaying = true;
        }
    }

    private void InitMediaPreviewService()
    {
        _PreviewManager.Stop();
        IsMediaPreviewPlaying = false;
        MediaPreviewFrame = null;
        _MediaPreviewTime = 0;
    }

    private void OnMediaPreviewServiceReceivedVideoFrameMessage(object sender, ReceivedVideoFrameEventArgs e)
    {
        if (_PreviewTimer.IsEnabled && e.Time != 0)
        {
            return;
        }
        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
        {
            var oldMediaPreviewFrame = MediaPreviewFrame;
                
            MediaPreviewFrame = e.VideoFrame == null ? null : new WriteableBitmap(ImageConversionHelper.GdiPlusBitmapToWpfBitmap(e.VideoFrame));

            _UpdateFromModel = true;
            MediaPreviewTime = e.Time;
            _UpdateFromModel = false;

            var videoFrameSizeChanged = oldMediaPreviewFrame != null &&
                                           (oldMediaPreviewFrame.Height != MediaPreviewFrame.Height ||
                                            oldMediaPreviewFrame.Width != MediaPreviewFrame.Width);
                
            if (oldMediaPreviewFrame == null || videoFrameSizeChanged)
            {
                if (PreviewWindow != null && UpdatePreviewWindowSize != null)
                {
                    UpdatePreviewWindowSize(this, EventArgs.Empty);

                    DecideImageStretch();

                    PreviewWindow.Activate();
                }
            }
            OnPropertyChanged(nameof(MediaPreviewFrame));
        }));
    }

    private void DecideImageStretch()
    {
        if (MediaPreviewFrame.Height < PreviewWindow.Height)
        {
            MediaPreviewFrameStretch = Stretch.None;
        }
        else
        {
            MediaPreviewFrameStretch = Stretch.Uniform;
        }
    }

    private void PreviewWindowOnSourceInitialized(object sender, EventArgs e)
    {
        _windowPlacementRestorer.RestoreWindowPlacement((IWindow)PreviewWindow, RestorableWindowType.MediaPreview);
    }

    private void PreviewWindowOnClosing(object sender, CancelEventArgs e)
    {
        PreviewWindow.Closing -= PreviewWindowOnClosing;
        _windowPlacementRestorer.SaveWindowPlacement((IWindow)PreviewWindow, RestorableWindowType.MediaPreview);
    }

    private void PreviewWindowOnClosed(object sender, EventArgs e)
    {
        if (FullPreviewWindow == null)
        {
            _PreviewManager.Stop();
            IsMediaPreviewPlaying = false;
        }
        PreviewWindow.Closed -= PreviewWindowOnClosed;
        _previewWindowOwner.DismissWindow(true);
    }

    public ICommand ShowFullPreviewCommand => _ShowFullPreviewCommand ??= new RelayCommand(ShowFullPreview, () => true );

    private Window FullPreviewWindow => _fullScreenPeviewWindowOwner.Window;

    private void ShowFullPreview()
    {
        var previewWindowTop = PreviewWindow.Top;
        var previewWindowLeft = PreviewWindow.Left;

        if (FullPreviewWindow == null)
        {
            _fullScreenPeviewWindowOwner.CreateWindow();
            FullPreviewWindow.DataContext = this;
            FullPreviewWindow.Owner = _applicationMainWindowWrapper.Window;
            FullPreviewWindow.PreviewKeyDown += FullPreviewWindow_PreviewKeyDown;
            FullPreviewWindow.Loaded += FullPreviewWindow_Loaded;
            FullPreviewWindow.Closed += FullPreviewWindow_Closed;
        }
        if (PreviewWindow != null)
        {
            PreviewWindow.Close();
        }
#if !CAMTASIA_MAC
        FullPreviewWindow.Activate();
#endif
            
        FullPreviewWindow.Top = previewWindowTop;
        FullPreviewWindow.Left = previewWindowLeft;
            
        _fullScreenPeviewWindowOwner.ShowWindow();
    }

    private void FullPreviewWindow_Loaded(object sender, RoutedEventArgs e)
    {
        FullPreviewWindow.WindowState = WindowState.Maximized;
    }

    private void FullPreviewWindow_Closed(object sender, EventArgs e)
    {
        FullPreviewWindow.PreviewKeyDown -= FullPreviewWindow_PreviewKeyDown;
        FullPreviewWindow.Loaded -= FullPreviewWindow_Loaded;
        FullPreviewWindow.Closed -= FullPreviewWindow_Closed;
        // Playback is left running only when the normal window has been reopened.
        if (PreviewWindow == null)
        {
            _PreviewManager.Stop();
            IsMediaPreviewPlaying = false;
        }
        _fullScreenPeviewWindowOwner.DismissWindow(true);
    }

    public ICommand CloseFullPreviewWindow =>
        _CloseFullPreviewWindow ??= new RelayCommand(CloseFullPreview,
            () => true );
        
    private void CloseFullPreview()
    {
        ShowPreviewWindow(_mediaPath, _previewTitle, AudioOnly, false);

        FullPreviewWindow.Close();
        _fullScreenPeviewWindowOwner.DismissWindow(true);
    }
        
    private void FullPreviewWindow_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
#if !CAMTASIA_MAC
        if (e.Key == Key.System && e.SystemKey == Key.F4)
        {
            CloseFullPreview();
            e.Handled = true;
        }
#endif
    }
}
