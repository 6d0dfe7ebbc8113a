/*
 * Shows a media preview in either a normal window or a maximized full-screen window, and both
 * windows use this object as their data context. ShowPreviewWindow loads a file into the preview
 * service. The service raises frame events, which are marshalled to the UI thread, copied into
 * MediaPreviewFrame and used to advance MediaPreviewTime. Each window is reached through an owner
 * whose Window is null while that window is closed. Each Closed handler stops playback only when
 * the other window is not open, so a switch opens the new window before closing the old one.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using InteropDependencies.Media;
using IFileInfoProviderGate = WPFCommonFiles.Interfaces.IFileInfoProviderGate;
using Prism.Events;
using SharedManagedTypes.SupportedFileExtensions;
using ObsaDex.Luma.CSRenderLib.EventArguments;
using ObsaDex.Luma.CSRenderLib.Interfaces;
using WPFCommonFiles.Events;
using WPFCommonFiles.WindowPlacement;
using WPFCommonFiles.WindowWrappers;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using WPFSharedFiles;
using WPFSharedFiles.Wrappers;

namespace WPFCommonFiles.Preview
{
    public class PreviewWindowManager : ViewModelBase, IPreviewWindowManager
    {
        #region members

        private readonly IPreviewManager _PreviewManager;
        private readonly ISupportedFileExtensionChecker _SupportedFileExtensionChecker;
        private readonly IFileInfoProviderGate _fileInfoProviderGate;
        private readonly IWindowOwner _previewWindowOwner;
        private readonly IWindowOwner _fullScreenPeviewWindowOwner;
        private readonly IApplicationMainWindowWrapper _applicationMainWindowWrapper;
        private readonly IWindowPlacementRestorer _windowPlacementRestorer;
        private readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Started for each new file and stopped by its own first tick one second later; while it
        /// runs, frames with a nonzero time are dropped.
        /// </summary>
        private DispatcherTimer _PreviewTimer;
        /// <summary>
        /// True only while the frame handler writes MediaPreviewTime, telling the setter the change
        /// is playback progress and must not trigger a seek.
        /// </summary>
        private bool _UpdateFromModel;
        /// <summary>
        /// Kept with the title so CloseFullPreview can reopen the normal window for the same media
        /// without reloading it.
        /// </summary>
        private string _mediaPath;
        private string _previewTitle;
        #endregion

        #region constructor

        public PreviewWindowManager(
            IPreviewManager previewManager,
            ISupportedFileExtensionChecker supportedFileExtensionChecker,
            IFileInfoProviderGate fileInfoProviderGate,
            GetPreviewWindowOwner previewWindowOwnerFunction,
            GetFullScreenPreviewWindowOwner fullScreenPreviewWindowOwnerFunction,
            IApplicationMainWindowWrapper applicationMainWindowWrapper,
            IWindowPlacementRestorer windowPlacementRestorer,
            IEventAggregator eventAggregator)
        {
            // The preview manager is also cast to IFrameGrabberManager here and throughout the
            // class, so it must implement both interfaces or the casts throw.
            _PreviewManager = previewManager ?? throw new ArgumentNullException("previewManager");
            _SupportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new ArgumentNullException("supportedFileExtensionChecker");
            _fileInfoProviderGate = fileInfoProviderGate ?? throw new ArgumentNullException("fileInfoProviderGate");
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException("eventAggregator");

            if (previewWindowOwnerFunction == null)
            {
                throw new ArgumentNullException("previewWindowOwnerFunction");
            }

            // Each owner function is called once here, and the returned owner is kept for the life
            // of this object.
            _previewWindowOwner = previewWindowOwnerFunction();

            if (fullScreenPreviewWindowOwnerFunction == null)
            {
                throw new ArgumentNullException("fullScreenPreviewWindowOwnerFunction");
            }

            _fullScreenPeviewWindowOwner = fullScreenPreviewWindowOwnerFunction();

            _applicationMainWindowWrapper = applicationMainWindowWrapper ?? throw new ArgumentNullException("applicationMainWindowWrapper");
            _windowPlacementRestorer = windowPlacementRestorer ?? throw new ArgumentNullException("windowPlacementRestorer");

            ((IFrameGrabberManager)_PreviewManager).ReceivedVideoFrameMessage += OnMediaPreviewServiceReceivedVideoFrameMessage;

            _PreviewTimer = new DispatcherTimer();
            _PreviewTimer.Interval = TimeSpan.FromMilliseconds(1000);
            _PreviewTimer.Tick += OnPreviewTimerTick;
        }

        /// <summary>
        /// Stopping on the first tick makes the timer a one-shot, one-second span after each new
        /// file is loaded.
        /// </summary>
        private void OnPreviewTimerTick(object sender, EventArgs e)
        {
            _PreviewTimer.Stop();
        }

        #endregion

        #region methods

        private bool IsValidImageExtension(string fileName)
        {
            // Lowercases before extracting, so "Clip.PNG" yields ".png" including the dot; a null
            // name throws here.
            var extension = Path.GetExtension(fileName.ToLower());
            return _SupportedFileExtensionChecker.IsImageExtensionSupported(extension);
        }

        #endregion

        #region properties

        /// <summary>
        /// Each owner's Window is null once dismissed, so this is true while either window is open.
        /// </summary>
        public bool IsPreviewing => PreviewWindow != null || FullPreviewWindow != null;

        private Window PreviewWindow => _previewWindowOwner.Window;

        #endregion properties

        #region preview window

        public event EventHandler<EventArgs> UpdatePreviewWindowSize;

        /// <summary>
        /// With init true, any open window is closed, the service is reset and the file is loaded.
        /// With init false, the loaded media is kept and only the normal window is reopened. It is
        /// then resized through UpdatePreviewWindowSize, since no first frame will come to trigger
        /// that.
        /// </summary>
        public void ShowPreviewWindow(string mediaPath, string previewTitle, bool audioOnly = false, bool init = true)
        {
            _mediaPath = mediaPath;
            _previewTitle = previewTitle;
            AudioOnly = audioOnly;

            if (init)
            {
                ClosePreviewWindow();

                InitForNewMediaFile(mediaPath, previewTitle);
                _eventAggregator.GetEvent<PreviewWindowOpenedEvent>().Publish();
            }

            // Handlers are attached only to a freshly created window; PreviewWindowOnClosed
            // dismisses the owner, so a new window is created on the next show.
            if (PreviewWindow == null)
            {
                _previewWindowOwner.CreateWindow();

                PreviewWindow.DataContext = this;
                PreviewWindow.Owner = _applicationMainWindowWrapper.Window;

                PreviewWindow.SourceInitialized += PreviewWindowOnSourceInitialized;
                PreviewWindow.Closing += PreviewWindowOnClosing;
                PreviewWindow.Closed += PreviewWindowOnClosed;
            }

            // Checked again because the owner's Window stays null if the factory returns null.
            if (PreviewWindow != null)
            {
                _previewWindowOwner.ShowWindow();

                if (!init && UpdatePreviewWindowSize != null)
                {
                    UpdatePreviewWindowSize(this, EventArgs.Empty);
                }
            }
        }

        private const double TICKS_PER_SECOND = 705600000;

        private void InitForNewMediaFile(string mediaPath, string previewTitle)
        {
            _PreviewTimer.Start();

            InitMediaPreviewService();

            // The same constant converts both ways. A 2.5 second file gives MediaPreviewLength 2.5
            // × 705600000 = 1764000000, and MediaPreviewTime is divided by PreviewFrameRate to get
            // seconds back for seeking.
            PreviewFrameRate = (int)TICKS_PER_SECOND;

            // Play and pause apply to animated GIFs and to any file that is not a supported still
            // image; a still image is loaded but never started.
            CanPlayPause = _fileInfoProviderGate.IsAnimatedGIF(mediaPath) || !IsValidImageExtension(mediaPath);

            // If the service cannot open the file, the length, title and playing state stay as
            // reset above.
            if (!((IFrameGrabberManager)_PreviewManager).InitServiceWithFileName(mediaPath, TICKS_PER_SECOND, -1))
            {
                return;
            }

            MediaPreviewLength = (long)(((IFrameGrabberManager)_PreviewManager).GetDurationInSeconds() * TICKS_PER_SECOND);

            MediaPreviewTitle = string.Format(Resources.IDS_Recording_Title_Previewing, previewTitle);

            if (CanPlayPause)
            {
                _PreviewManager.Play();
                IsMediaPreviewPlaying = true;
            }
        }

        public void ClosePreviewWindow()
        {
            if (FullPreviewWindow != null)
            {
                // Stopping before closing keeps the service from posting frames to a window that
                // is going away; the full-screen Closed handler stops it only once it is gone.
                if (_PreviewManager.IsRunning())
                {
                    ((IFrameGrabberManager)_PreviewManager).Stop();
                }

                FullPreviewWindow.Close();
                _fullScreenPeviewWindowOwner.DismissWindow(true);
            }

            // Closing raises Closing, which saves the placement, and Closed, which stops playback
            // because the full window is already dismissed, then dismisses this owner.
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

            // Only a running service is paused, so minimizing a paused or still preview leaves
            // IsMediaPreviewPlaying as it was.
            if (_PreviewManager.IsRunning())
            {
                _PreviewManager.Pause();
                IsMediaPreviewPlaying = false;
            }
        }

        private bool _AudioOnly;
        public bool AudioOnly
        {
            get { return _AudioOnly; }
            set
            {
                SetProperty(ref _AudioOnly, value, "AudioOnly");
            }
        }

        #endregion

        #region media preview methods

        private Stretch _MediaPreviewFrameStretch = Stretch.Uniform;
        public Stretch MediaPreviewFrameStretch
        {
            get { return _MediaPreviewFrameStretch; }
            set
            {
                SetProperty(ref _MediaPreviewFrameStretch, value, "MediaPreviewFrameStretch");
            }
        }

        private string _MediaPreviewTitle;
        public string MediaPreviewTitle
        {
            get { return _MediaPreviewTitle; }
            set
            {
                SetProperty(ref _MediaPreviewTitle, value, "MediaPreviewTitle");
            }
        }

        private long _MediaPreviewLength;
        public long MediaPreviewLength
        {
            get { return _MediaPreviewLength; }
            set
            {
                SetProperty(ref _MediaPreviewLength, value, "MediaPreviewLength");
            }
        }

        private int _previewFrameRate;
        public int PreviewFrameRate
        {
            get { return _previewFrameRate; }
            set
            {
                SetProperty(ref _previewFrameRate, value, "PreviewFrameRate");
            }
        }

        private long _MediaPreviewTime;
        public long MediaPreviewTime
        {
            get { return _MediaPreviewTime; }
            set
            {
                // Equal values return early, so neither a seek nor a change notification happens.
                if (_MediaPreviewTime == value)
                {
                    return;
                }

                _MediaPreviewTime = value;
                // A change not made by the frame handler seeks the service and marks playback
                // stopped; for example, 352800000 with PreviewFrameRate 705600000 seeks to 0.5
                // seconds. A change from the frame handler only clears IsMediaPreviewPlaying once
                // the time reaches MediaPreviewLength.
                if (!_UpdateFromModel)
                {
                    ((IFrameGrabberManager)_PreviewManager).SeekToTime((double)_MediaPreviewTime / PreviewFrameRate);
                    IsMediaPreviewPlaying = false;
                }
                else
                {
                    if (_MediaPreviewTime >= MediaPreviewLength)
                    {
                        IsMediaPreviewPlaying = false;
                    }
                }

                OnPropertyChanged("MediaPreviewTime");
            }
        }

        private bool _IsMediaPreviewPlaying;
        public bool IsMediaPreviewPlaying
        {
            get { return _IsMediaPreviewPlaying; }
            set
            {
                SetProperty(ref _IsMediaPreviewPlaying, value, "IsMediaPreviewPlaying");
            }
        }

        private WriteableBitmap _MediaPreviewFrame;
        public WriteableBitmap MediaPreviewFrame
        {
            get { return _MediaPreviewFrame; }
            set
            {
                SetProperty(ref _MediaPreviewFrame, value, "MediaPreviewFrame");
            }
        }

        private bool _CanPlayPause;
        public bool CanPlayPause
        {
            get { return _CanPlayPause; }
            set
            {
                SetProperty(ref _CanPlayPause, value, "CanPlayPause");
            }
        }

        private ICommand _PreviewPlayPauseCommand;
        public ICommand PreviewPlayPauseCommand
        {
            get
            {
                // Always enabled; PlayPausePreview itself ignores the command while CanPlayPause
                // is false.
                return _PreviewPlayPauseCommand ??
                       (_PreviewPlayPauseCommand = new RelayCommand(
                           PlayPausePreview,
                           () => true));
            }
        }

        private void PlayPausePreview()
        {
            if (!CanPlayPause)
            {
                return;
            }

            // Toggles on the service's own running state rather than on IsMediaPreviewPlaying.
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
            ((IFrameGrabberManager)_PreviewManager).Stop();
            IsMediaPreviewPlaying = false;
            MediaPreviewFrame = null;
            // Writes the field directly, so resetting to zero issues no seek through the setter.
            _MediaPreviewTime = 0;
        }

        private void OnMediaPreviewServiceReceivedVideoFrameMessage(object sender, ReceivedVideoFrameEventArgs e)
        {
            // During the one-second timer after loading, only a frame at time 0 gets through.
            if (_PreviewTimer.IsEnabled && e.Time != 0) { return; }

            // BeginInvoke queues the update on the application's UI dispatcher, where the bound
            // properties and the WriteableBitmap are changed.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                var oldFrame = MediaPreviewFrame;
                // Writes the field by reference and bypasses the setter, so the change
                // notification is raised explicitly at the end.
                ImageConversionHelper.GdiPlusBitmapToWpfBitmap(ref _MediaPreviewFrame, e.VideoFrame);
                // The flag brackets the setter call so it treats the new time as playback
                // progress, not a seek request.
                _UpdateFromModel = true;
                MediaPreviewTime = e.Time;
                _UpdateFromModel = false;

                // Comparing the previous bitmap's size lets the window be resized on the first
                // frame and whenever the frame dimensions change.
                var didFrameResize = oldFrame != null &&
                                    (oldFrame.Height != MediaPreviewFrame.Height ||
                                     !(oldFrame.Width == MediaPreviewFrame.Width));

                if ((oldFrame == null || didFrameResize) && PreviewWindow != null && UpdatePreviewWindowSize != null)
                {
                    UpdatePreviewWindowSize(this, EventArgs.Empty);
                    DecideImageStretch();
                    PreviewWindow.Activate();
                }

                OnPropertyChanged("MediaPreviewFrame");
            }));
        }

        private void DecideImageStretch()
        {
            // For example, a 480-pixel-tall frame in a 600-high window is shown at native size,
            // while a 1080-tall frame in the same window is scaled uniformly to fit.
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
            // Restores the placement that PreviewWindowOnClosing saved, once the window has its
            // native handle.
            _windowPlacementRestorer.RestoreWindowPlacement((IWindow)PreviewWindow, RestorableWindowType.MediaPreview);
        }

        private void PreviewWindowOnClosing(object sender, CancelEventArgs e)
        {
            // Unsubscribes itself so the placement is saved only once per window.
            PreviewWindow.Closing -= PreviewWindowOnClosing;

            _windowPlacementRestorer.SaveWindowPlacement((IWindow)PreviewWindow, RestorableWindowType.MediaPreview);
        }

        private void PreviewWindowOnClosed(object sender, EventArgs e)
        {
            // When the full-screen window is open, this close is part of a switch to it, so
            // playback keeps running.
            if (FullPreviewWindow == null)
            {
                ((IFrameGrabberManager)_PreviewManager).Stop();
                IsMediaPreviewPlaying = false;
            }

            PreviewWindow.Closed -= PreviewWindowOnClosed;

            // Clears the owner's Window, which makes PreviewWindow null for later checks and
            // forces a new window on the next show.
            _previewWindowOwner.DismissWindow(true);
        }

        #endregion

        #region full screen preview methods

        private ICommand _ShowFullPreviewCommand;
        public ICommand ShowFullPreviewCommand
        {
            get
            {
                return _ShowFullPreviewCommand ??
                       (_ShowFullPreviewCommand = new RelayCommand(
                           ShowFullPreview,
                           () => true));
            }
        }

        private Window FullPreviewWindow => _fullScreenPeviewWindowOwner.Window;

        private void ShowFullPreview()
        {
            // Reads the normal window's position before any null check, so the normal window must
            // be open when this runs.
            var top = PreviewWindow.Top;
            var left = PreviewWindow.Left;

            if (FullPreviewWindow == null)
            {
                _fullScreenPeviewWindowOwner.CreateWindow();

                FullPreviewWindow.DataContext = this;
                FullPreviewWindow.Owner = _applicationMainWindowWrapper.Window;

                FullPreviewWindow.PreviewKeyDown += FullPreviewWindow_PreviewKeyDown;
                FullPreviewWindow.Loaded += FullPreviewWindow_Loaded;
                FullPreviewWindow.Closed += FullPreviewWindow_Closed;
            }

            // The full window already exists when the normal one closes, so PreviewWindowOnClosed
            // sees it and leaves playback running.
            if (PreviewWindow != null)
            {
                PreviewWindow.Close();
            }

            FullPreviewWindow.Activate();

            // Places the full window where the normal window was; Loaded then maximizes it.
            FullPreviewWindow.Top = top;
            FullPreviewWindow.Left = left;

            _fullScreenPeviewWindowOwner.ShowWindow();
        }

        private void FullPreviewWindow_Loaded(object sender, RoutedEventArgs e)
        {
            FullPreviewWindow.WindowState = WindowState.Maximized;
        }

        private void FullPreviewWindow_Closed(object sender, EventArgs e)
        {
            // Detaching all three handlers lets the next full window the owner creates start with
            // a fresh set.
            FullPreviewWindow.PreviewKeyDown -= FullPreviewWindow_PreviewKeyDown;
            FullPreviewWindow.Loaded -= FullPreviewWindow_Loaded;
            FullPreviewWindow.Closed -= FullPreviewWindow_Closed;

            // Playback is left running only when the normal window has been reopened.
            if (PreviewWindow == null)
            {
                ((IFrameGrabberManager)_PreviewManager).Stop();
                IsMediaPreviewPlaying = false;
            }

            _fullScreenPeviewWindowOwner.DismissWindow(true);
        }

        private ICommand _CloseFullPreviewWindow;

        public ICommand CloseFullPreviewWindow
        {
            get
            {
                return _CloseFullPreviewWindow ??
                       (_CloseFullPreviewWindow = new RelayCommand(
                           CloseFullPreview,
                           () => true));
            }
        }

        private void CloseFullPreview()
        {
            // Reopening the normal window before closing this one makes FullPreviewWindow_Closed
            // see it and keep playback running; init false keeps the loaded media.
            ShowPreviewWindow(_mediaPath, _previewTitle, AudioOnly, false);
            FullPreviewWindow.Close();
            _fullScreenPeviewWindowOwner.DismissWindow(true);
        }

        private void FullPreviewWindow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Alt+F4 arrives as Key.System with SystemKey F4. Handling it here sends the close
            // through CloseFullPreview so the normal window comes back, and marking it handled
            // keeps the key from being processed further.
            if (e.Key == Key.System && e.SystemKey == Key.F4)
            {
                CloseFullPreview();
                e.Handled = true;
            }
        }


        #endregion full screen preview methods
    }
}
