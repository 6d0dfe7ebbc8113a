using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using NeverTranslateNS;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFCamtasia.UI;
using WPFElementsRes.Properties;
using Screen = System.Windows.Forms.Screen;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// Manages the state for the preview window.
    /// </summary>
    public class PreviewManager : ViewModelBase
    {
        #region Preview Manager

        /// <summary>
        /// Created only inside PreviewInstance, so ShowPreviewWindow and the frame handler need the
        /// instance to come from there; a manager built with new has no timer.
        /// </summary>
        private static DispatcherTimer _PreviewTimer;
        private static PreviewManager _PreviewInstance;

        // Store preview window position after close to reopen in same place in the session.
        private double _PreviewWindowTop;
        private double _PreviewWindowLeft;

        public IPreviewManager _EncoderLibPreviewManager;
        public IPreviewManager EncoderLibPreviewManager
        {
            get { return _EncoderLibPreviewManager; }
            set
            {
                // Assigning subscribes to frame messages; a null value throws here.
                _EncoderLibPreviewManager = value;
                _EncoderLibPreviewManager.ReceivedVideoFrameMessage += OnMediaPreviewServiceReceivedVideoFrameMessage;
            }
        }

        public static PreviewManager PreviewInstance
        {
            get
            {
                if (_PreviewInstance == null)
                {
                    _PreviewInstance = new PreviewManager();
                    _PreviewTimer = new DispatcherTimer();
                    // For one second after a preview starts, the frame handler drops every frame
                    // whose time is not zero, so only the first frame is shown while the window
                    // opens.
                    _PreviewTimer.Interval = TimeSpan.FromMilliseconds(1000);
                    _PreviewTimer.Tick += OnPreviewTimerTick;
                }
                return _PreviewInstance;
            }
        }

        /// <summary>
        /// time to open the preview window so that video frame render
        /// the video will show until the preview window opens, and then the frame is rendered
        /// might want to limit the ppi to prevent a giant window from blowing it up.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnPreviewTimerTick(object sender, EventArgs e)
        {
            // Stopping is the timer's only job; once it is disabled, all later frames are
            // accepted.
            _PreviewTimer.Stop();
        }

        private Window _PreviewWindow;

        /// <summary>
        /// when setting media preview service we need to update from the model once.
        /// This flag is used to check that when setting the media preview service (via a binding).
        /// </summary>
        private bool _UpdateFromModel;

        /// <summary>
        /// Set window size after a change in source and we get 1st image
        /// </summary>
        private bool _ShouldSetWindowSize;

        public static bool IsValidImageExtension(string fileName)
        {
            // The whole name is lowercased first, so ".PNG" and ".Jpg" match too. A null name
            // throws; a name without an extension returns false.
            string fileExtension = Path.GetExtension(fileName.ToLower());

            if (string.IsNullOrEmpty(fileExtension))
            {
                return false;
            }

            return fileExtension.Equals(".png".NeverTranslate()) || fileExtension.Equals(".jpg".NeverTranslate()) ||
                fileExtension.Equals(".jpeg".NeverTranslate()) || fileExtension.Equals(".bmp".NeverTranslate());
        }

        public void ShowPreviewWindow(string mediaPath, bool audioOnly = false, bool init = true)
        {
            _mediaPath = mediaPath;
            this.AudioOnly = audioOnly;

            if (init)
            {
                // Started before the service begins decoding, which opens the one-second span in
                // which only the time-zero frame is shown.
                _PreviewTimer.Start();
                // Resets the engine, stops playback and puts the position at zero without issuing
                // a seek.
                InitMediaPreviewService();
                // Initialize EncoderLib PreviewManager with MediaPath
                EncoderLibPreviewManager.InitServiceWithMediaOrProjectName(mediaPath, false, audioOnly);

                // In 100-nanosecond units, so a 2-second clip gives 20,000,000.
                MediaPreviewLength = EncoderLibPreviewManager.GetTimelineDuration();

                // Still images get no play/pause, and Play below is skipped for them.
                CanPlayPause = !IsValidImageExtension(mediaPath);
                MediaPreviewTitle = string.Format(Resources.IDS_Recording_Title_Previewing, Path.GetFileNameWithoutExtension(mediaPath));


                // if we have an existing Preview Window(same source), we need to close it. 
                if (_PreviewWindow != null)
                {
                    // The Closed handler stores the position and clears _PreviewWindow, so the
                    // check below builds a fresh window.
                    _PreviewWindow.Close();
                }
            }

            if (_PreviewWindow == null)
            {
                _PreviewWindow = new PreviewWindow { DataContext = this };

                // Only the very first window is centred; later ones reopen where the previous one
                // closed.
                if (_FirstTimePreviewing)
                {
                    CenterPreviewWindow();
                }
                else
                {
                    _PreviewWindow.Top = _PreviewWindowTop;
                    _PreviewWindow.Left = _PreviewWindowLeft;
                }
                _PreviewWindow.Closed += PreviewWindowOnClosed;
            }

            if (CanPlayPause)
            {
                // Also runs on the return from full screen (init false), which resumes playback in
                // the small window.
                EncoderLibPreviewManager.Play();

                IsMediaPreviewPlaying = true;
            }

            // Show existing PreviewWindow
            if (_PreviewWindow != null)
            {
                _PreviewWindow.Show();

                // initial load, this gets set in the event handler when we get first image.
                if (init)
                {
                    // The size is applied when the first frame arrives, because the frame size is
                    // not known yet.
                    _ShouldSetWindowSize = true;
                }
                else
                {
                    // clear the flag so we can get new dimensions without a new window
                    // How do you update window size from playing a different file?
                    // this call allows us do do just that.
                    if (UpdatePreviewWindowSize != null)
                    {
                        // Cleared before raising, so the frame handler does not resize the window
                        // a second time.
                        _ShouldSetWindowSize = false;
                        UpdatePreviewWindowSize(this, EventArgs.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// If any of the PreviewWindow is open, this method will close it. Usually it's the Fullscreen window if it's open.
        /// </summary>
        /// <remarks>
        /// For now, The only application use case for this method is when opening Lightbox properties.
        /// But other preview properties' implementation can take advantage of closing the fullscreen preview window.
        /// </remarks>
        public void ClosePreviewWindow()
        {
            if (_FullPreviewWindow != null)
            {
                if (EncoderLibPreviewManager.IsRunning())
                {
                    // Stopped before closing so the engine is not left running once no window
                    // shows it.
                    EncoderLibPreviewManager.Stop();
                }
                // close and animate out the preview
                _FullPreviewWindow.Close();
                _FullPreviewWindow = null;
            }
            if (_PreviewWindow != null)
            {
                // Runs after _FullPreviewWindow is cleared, so PreviewWindowOnClosed also stops
                // playback.
                _PreviewWindow.Close();
            }
        }

        /// <summary>
        /// AudioOnly - true:only the timer bar is displayed in the preview window
        /// </summary>
        private bool _AudioOnly;
        public bool AudioOnly
        {
            get { return _AudioOnly; }
            set
            {
                SetProperty(ref _AudioOnly, value);
            }
        }

        /// <summary>
        /// Media Preview Frame Layout 
        /// </summary>
        private Stretch _MediaPreviewFrameStretch = Stretch.Uniform;
        public Stretch MediaPreviewFrameStretch
        {
            get { return _MediaPreviewFrameStretch; }
            set
            {
                SetProperty(ref _MediaPreviewFrameStretch, value);
            }
        }

        private string _MediaPreviewTitle;
        public string MediaPreviewTitle
        {
            get { return _MediaPreviewTitle; }
            set { SetProperty(ref _MediaPreviewTitle, value); }
        }

        private long _MediaPreviewLength;
        // In hundrednanosecond time.
        public long MediaPreviewLength
        {
            get { return _MediaPreviewLength; }
            set { SetProperty(ref _MediaPreviewLength, value); }
        }

        private long _MediaPreviewTime;
        //In hundrednanosecond time.
        public long MediaPreviewTime
        {
            get { return _MediaPreviewTime; }
            set
            {
                // Equal values return early, so no seek or notification is repeated.
                if (_MediaPreviewTime == value)
                {
                    return;
                }
                _MediaPreviewTime = value;

                // only the view model should update the media time)
                if (!_UpdateFromModel)
                {
                    // A change that does not come from the model is a user seek: jump there and
                    // show the preview as paused.
                    EncoderLibPreviewManager.SeekToTime(_MediaPreviewTime);
                    IsMediaPreviewPlaying = false;
                }
                // End of media preview no longer playing
                else if (_MediaPreviewTime >= EncoderLibPreviewManager.GetTimelineDuration())
                {
                    // Model updates at or past the timeline end mark playback finished; with a
                    // duration of 50,000,000 a frame at 50,000,000 clears the playing state.
                    IsMediaPreviewPlaying = false;
                }
                OnPropertyChanged();
            }
        }

        private bool _IsMediaPreviewPlaying;
        public bool IsMediaPreviewPlaying
        {
            get
            {
                return _IsMediaPreviewPlaying;
            }
            set
            {
                SetProperty(ref _IsMediaPreviewPlaying, value);
            }
        }

        public bool IsPreviewing
        {
            get
            {
                // True while either the small or the full-screen window is open.
                return _PreviewWindow != null || _FullPreviewWindow != null;
            }
        }

        public void MinimizePreview()
        {
            if (_PreviewWindow != null)
            {
                _PreviewWindow.WindowState = WindowState.Minimized;
            }
            if (_FullPreviewWindow != null)
            {
                _FullPreviewWindow.WindowState = WindowState.Minimized;
            }

             // Minimizing pauses rather than stops, so the engine is not reset.
             if (EncoderLibPreviewManager.IsRunning())
            {
                EncoderLibPreviewManager.Pause();
                _IsMediaPreviewPlaying = false;
            }
        }

        private ImageSource _MediaPreviewFrame;
        public ImageSource MediaPreviewFrame
        {
            get { return _MediaPreviewFrame; }
            set { SetProperty(ref _MediaPreviewFrame, value); }
        }

        private bool _CanPlayPause;
        public bool CanPlayPause
        {
            get { return _CanPlayPause; }
            set { SetProperty(ref _CanPlayPause, value); }
        }

        private ICommand _PreviewPlayPauseCommand;
        public ICommand PreviewPlayPauseCommand
        {
            get
            {
                // Always executable; PlayPausePreview itself ignores the call when there is no
                // service or the media is a still image.
                return _PreviewPlayPauseCommand ?? (_PreviewPlayPauseCommand = new RelayCommand(PlayPausePreview, () => true));
            }
        }
        private void PlayPausePreview()
        {
            if (EncoderLibPreviewManager == null)
            {
                return;
            }

            if (!CanPlayPause)
            {
                return;
            }

            // Toggles on the engine's own running state, not on IsMediaPreviewPlaying.
            if (EncoderLibPreviewManager.IsRunning())
            {
                EncoderLibPreviewManager.Pause();
                IsMediaPreviewPlaying = false;
                return;
            }

            EncoderLibPreviewManager.Play();
            IsMediaPreviewPlaying = true;
        }

        private void InitMediaPreviewService()
        {
            if (EncoderLibPreviewManager == null)
            {
                return;
            }

            // Created and then stopped, so every new preview starts from a stopped engine.
            EncoderLibPreviewManager.CreatePreviewManager();
            EncoderLibPreviewManager.Stop();
            IsMediaPreviewPlaying = false;

            MediaPreviewFrame = null;

            // With the flag set, the setter only records zero and does not seek.
            _UpdateFromModel = true;
            MediaPreviewTime = 0;
            _UpdateFromModel = false;
        }

        private void OnMediaPreviewServiceReceivedVideoFrameMessage(object sender, VideoFrameEventArgs e)
        {
            // Ignore frames while displaying the 1st frame for timer to allow preview to open first
            if (_PreviewTimer.IsEnabled && e.Time != 0)
            {
                // While the startup timer runs, only the frame at time zero gets through.
                return;
            }

            // WPF is limited to only the UI thread updating (O.D. objects have thread affinity)
            // so we marshal the updating to the UI dispatcher...
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                #region frame
                // Convert the bitmap from GDI Plus to WPF and assign to a dependency property. Since its a dependency
                // property we have to update the model after the bitmap.  This prevents also setting MediaPreviewTime
                // from changing the current frame. We are also using dirty region invalidation to only update when 
                // needed.
                MediaPreviewFrame = ImageConversionHelper.GdiPlusBitmapToWpfBitmap(e.VideoFrame);
                // The flag makes the setter treat this as a model update, so it does not seek back
                // to the frame just shown; it must be cleared again before the next user change.
                _UpdateFromModel = true;
                MediaPreviewTime = e.Time;
                _UpdateFromModel = false;
                #endregion

                // We do this after the models is set...
                // adjust window w/h
                if (_ShouldSetWindowSize && _PreviewWindow != null)
                {
                    // we need to update the window size again, after we invalidate the visual (Image) and get a new 
                    // image size. UpdatePreviewWindowSize is fired for the purpose of being handled by the View.
                    if (UpdatePreviewWindowSize != null)
                    {
                        // Cleared first so resizing, the stretch choice and centring happen once
                        // per new source; if no view handler is attached yet, the flag stays set
                        // and the next frame retries.
                        _ShouldSetWindowSize = false;
                        UpdatePreviewWindowSize(this, EventArgs.Empty);

                        // Must run after the view has resized the window, because it compares
                        // against the window's new height.
                        DecideImageStretch();

                        // Center the window via position
                        if (_FirstTimePreviewing)
                        {
                            // Centred here as well because the window has only now taken its final
                            // size.
                            CenterPreviewWindow();
                            _FirstTimePreviewing = false;
                        }
                        _PreviewWindow.Activate();
                    }
                }
            }));
        }

        private bool _FirstTimePreviewing = true;

        /// <summary>
        /// If the media height is less than PreviewWindow height, we set the stretch to None
        /// Otherwise we need the preview image stretched to fit.
        /// </summary>
        private void DecideImageStretch()
        {
            // A 480-high frame in a 720-high window is shown unscaled; a 1080-high frame is scaled
            // to fit, keeping its aspect ratio. Needs both the frame and the window to be
            // non-null.
            if (MediaPreviewFrame.Height < _PreviewWindow.Height)
            {
                MediaPreviewFrameStretch = Stretch.None;
            }
            else
            {
                MediaPreviewFrameStretch = Stretch.Uniform;
            }
        }

        #region PreviewWindow
        public event EventHandler<EventArgs> UpdatePreviewWindowSize;

        private void PreviewWindowOnClosed(object sender, EventArgs e)
        {
            // When full screen is taking over, _FullPreviewWindow is already set, so the small
            // window closes without stopping playback.
            if (_FullPreviewWindow == null)
            {
                if (EncoderLibPreviewManager.IsRunning())
                {
                    EncoderLibPreviewManager.Stop();
                    IsMediaPreviewPlaying = false;
                }
            }
            // remember last position
            _PreviewWindowLeft = _PreviewWindow.Left;
            _PreviewWindowTop = _PreviewWindow.Top;

            // Detaching and clearing the field lets the next ShowPreviewWindow build a new window
            // at the stored place.
            _PreviewWindow.Closed -= PreviewWindowOnClosed;
            _PreviewWindow = null;
        }

        private void CenterPreviewWindow()
        {
            // set preview window left and top where it's entire size appears visible.
            var mainWindowHandle = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            // Centres in the working area of the screen holding the main window; a working area at
            // Left 0 and 1920 wide with an 800-wide window gives Left 560.
            _PreviewWindow.Left = Screen.FromHandle(mainWindowHandle).WorkingArea.Left + (Screen.FromHandle(mainWindowHandle).WorkingArea.Width - _PreviewWindow.Width) / 2;
            _PreviewWindow.Top = Screen.FromHandle(mainWindowHandle).WorkingArea.Top + (Screen.FromHandle(mainWindowHandle).WorkingArea.Height - _PreviewWindow.Height) / 2;
        }
        #endregion

        #region FullPreviewWindow

        private ICommand _ShowFullPreviewCommand;
        public ICommand ShowFullPreviewCommand
        {
            get
            {
                return _ShowFullPreviewCommand ?? (_ShowFullPreviewCommand = new RelayCommand(ShowFullPreview, () => true));
            }
        }

        private void ShowFullPreview()
        {
            // Read before the small window closes, because its Closed handler clears
            // _PreviewWindow; a small preview window must be open here.
            var top = _PreviewWindow.Top;
            var left = _PreviewWindow.Left;

            if (_FullPreviewWindow == null)
            {
                _FullPreviewWindow = new FullPreviewWindow { DataContext = this };
                // Attached once per window; the Closed handler detaches Loaded as well.
                _FullPreviewWindow.Closed += FullPreviewWindow_Closed;
            }

            // close normal PreviewWindow
            if (_PreviewWindow != null)
            {
                // _FullPreviewWindow is already set at this point, so closing this window does not
                // stop playback.
                _PreviewWindow.Close();
            }

            _FullPreviewWindow.Activate();
            _FullPreviewWindow.Top = top;
            _FullPreviewWindow.Left = left;

            // Top and Left are set before maximizing, so the full window maximizes on the screen
            // where the small window was.
            _FullPreviewWindow.Loaded += FullPreviewWindow_Loaded;
            _FullPreviewWindow.Show();
        }

        private void FullPreviewWindow_Loaded(object sender, RoutedEventArgs e)
        {
            _FullPreviewWindow.WindowState = WindowState.Maximized;
        }

        private void FullPreviewWindow_Closed(object sender, EventArgs e)
        {
            _FullPreviewWindow.Loaded -= FullPreviewWindow_Loaded;
            _FullPreviewWindow = null;
        }

        private Window _FullPreviewWindow;
        private ICommand _CloseFullPreviewWindow;
        /// <summary>
        /// Kept so that returning from full screen can reopen the same media.
        /// </summary>
        private string _mediaPath;

        public ICommand CloseFullPreviewWindow
        {
            get
            {
                return _CloseFullPreviewWindow ?? (_CloseFullPreviewWindow = new RelayCommand(CloseFullPreview, () => true));
            }
        }

        private void CloseFullPreview()
        {
            // Reopening the small window first, while _FullPreviewWindow is still set, resumes
            // playback there; init false skips resetting the service and reloading the media.
            ShowPreviewWindow(_mediaPath, this.AudioOnly, false);
            _FullPreviewWindow.Close();
            _FullPreviewWindow = null;
        }
        #endregion
        #endregion
    }
}
