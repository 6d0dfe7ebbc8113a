/*
 * Drives the preview of a recording or media file in two WPF windows, a normal preview window and
 * a maximized full preview window, both bound to this view model. ShowPreviewWindow resets and
 * loads IPreviewManager, then opens the normal window. Frames arrive through
 * ReceivedVideoFrameMessage, are posted to the UI dispatcher and update MediaPreviewFrame and
 * MediaPreviewTime. The _UpdateFromModel flag keeps time changes that come from frames apart from
 * user seeks. Switching between the two windows keeps playback running, closing the window that is
 * still open stops it, and the normal window's position is remembered between openings.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using WPFCamtasia.UI;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFCSRenderLib.Interfaces;
using PR = WPFCommonFiles.Helpers.ImageConversionHelper;
using UF = NeverTranslateNS.NeverTranslateClass;

namespace WPFCamtasia.ViewModel
{
    
    /// <summary>
    /// Handles all logic and window creation and logic for the various ways to preview a Recording or Additional Media.
    /// </summary>
    public class PreviewWindowManager : ViewModelBase, IPreviewWindowManager
    {
        
        private readonly IPreviewManager _PreviewManager;
        /// <summary>
        /// Cleared after the first frame that resizes the window. Until then each new normal window
        /// is centered instead of being placed at the saved position.
        /// </summary>
        private bool _FirstTimePreviewing = true;
        /// <summary>
        /// One-shot 1000 ms window started by each initializing ShowPreviewWindow. While it runs,
        /// frames with a nonzero time are dropped.
        /// </summary>
        private DispatcherTimer _PreviewTimer;
        
        private Window _PreviewWindow;
        /// <summary>
        /// Saved in PreviewWindowOnClosed and applied to each normal window opened after the first
        /// preview.
        /// </summary>
        private double _PreviewWindowTop;
        private double _PreviewWindowLeft;
        
        /// <summary>
        /// True only while this class itself sets MediaPreviewTime, so that setter does not seek
        /// the service as it would for a user change.
        /// </summary>
        private bool _UpdateFromModel;
        /// <summary>
        /// Set by an initializing ShowPreviewWindow so that the next frame raises
        /// UpdatePreviewWindowSize once.
        /// </summary>
        private bool _ShouldSetWindowSize;

        /// <summary>
        /// Raised once the first frame of a new preview arrives, or right away when the normal
        /// window is reopened without initializing. It is raised only when it has a subscriber.
        /// </summary>
        public event EventHandler<EventArgs> UpdatePreviewWindowSize;

        public PreviewWindowManager(IPreviewManager previewManager)
        {
            _PreviewManager = previewManager;
            _PreviewManager.ReceivedVideoFrameMessage += OnMediaPreviewServiceReceivedVideoFrameMessage;
            // The tick handler stops the timer, so it fires once per Start.
            _PreviewTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(1000) };
            _PreviewTimer.Tick += OnPreviewTimerTick;
        }

        private void OnPreviewTimerTick(object sender, EventArgs e)
        {
            _PreviewTimer.Stop();
        }

        private bool IsValidImageExtension(string fileName)
        {
            // Lowercasing first makes "Shot.PNG" match. A name with no extension gives an empty
            // string and returns false. The result sets CanPlayPause, so image files are shown
            // without play/pause.
            var ext = Path.GetExtension(fileName.ToLower());

            if (string.IsNullOrEmpty(ext))
            {
                return false;
            }

            return ext.Equals(UF.NeverTranslate(".png")) ||
                ext.Equals(UF.NeverTranslate(".jpg")) ||
                ext.Equals(UF.NeverTranslate(".jpeg")) ||
                ext.Equals(UF.NeverTranslate(".bmp"));
        }

        

        #region Close Preview Window

        /// <summary>
        /// True while either the normal or the full preview window is open, because each field is
        /// nulled when its window closes.
        /// </summary>
        public bool IsPreviewing => _PreviewWindow != null || _FullPreviewWindow != null;

        #endregion
        
        #region Preview

        private double GetPreviewEditRate(double frameRate)
        {
            // Any rate of 60 or more becomes 60 and every lower rate becomes 30: 120 gives 60,
            // 59.94 gives 30 and 25 gives 30.
            var calcFrameRate = frameRate >= _maxEditRate ? _maxEditRate : _minEditRate;
            return calcFrameRate;
        }
        
        private string _mediaPath;
        private string _previewTitle;
        private const double _maxEditRate = 60.0d;
        private const double _minEditRate = 30.0d;
        
        /// <summary>
        /// With init false, as when returning from full preview, the service is not reset and
        /// frameRate is not read. Only the window is reopened, and playback goes on.
        /// </summary>
        public void ShowPreviewWindow(string mediaPath, string previewTitle, double frameRate, bool audioOnly = false, bool init = true)
        {
            _mediaPath = mediaPath;
            _previewTitle = previewTitle;
            AudioOnly = audioOnly;

            if (init)
            {
                // Started before the service is reset so that stale frames with a nonzero time are
                // ignored for the next second.
                _PreviewTimer.Start();
                InitMediaPreviewService();

                frameRate = GetPreviewEditRate(frameRate);
                _PreviewManager.InitServiceWithMediaOrProjectName(mediaPath, frameRate, audioOnly);
                
                MediaPreviewLength = _PreviewManager.GetTimelineDuration();
                PreviewEditRate = _PreviewManager.GetEditRate();
                CanPlayPause = !IsValidImageExtension(mediaPath);
                MediaPreviewTitle = string.Format(WPFElementsRes.Properties.Resources.IDS_Recording_Title_Previewing, previewTitle);

                // Closing the old window runs PreviewWindowOnClosed, which saves its position and
                // nulls the field, so a new window is built below.
                if (_PreviewWindow != null)
                {
                    _PreviewWindow.Close();
                }
            }
            
            if (_PreviewWindow == null)
            {
                _PreviewWindow = new PreviewWindow { DataContext = this };
                
                // The first preview is centered here and again after its first frame resizes it.
                // Later previews reuse the saved position.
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


            // Image files never start playback here.
            if (CanPlayPause)
            {
                _PreviewManager.Play();
                IsMediaPreviewPlaying = true;
            }

            if (_PreviewWindow == null)
                return;
            
            _PreviewWindow.Show();

            /* Only set the window size the first time you get a VideoFrame message. Past that, it shouldn't resize
             * the window.
             */
            if (init == true)
            {
                // The resize is left to the frame handler, which raises the event after
                // MediaPreviewFrame holds the new frame.
                _ShouldSetWindowSize = true;
            }
            else
            {
                if (UpdatePreviewWindowSize != null)
                {
                    // Cleared first so that a later frame does not raise the event a second time.
                    _ShouldSetWindowSize = false;
                    UpdatePreviewWindowSize(this, EventArgs.Empty);
                }
            }
        }

        public void ClosePreviewWindow()
        {
            // Handle _FullPreviewWindow first, since we want that window covered.
            if (_FullPreviewWindow != null)
            {
                // Playback is stopped before the close. FullPreviewWindow_Closed then nulls the
                // field as well. Closing the normal window below finds no full window and stops
                // playback if it is still running.
                if (_PreviewManager.IsRunning())
                {
                    _PreviewManager.Stop();
                }
                _FullPreviewWindow.Close();
                _FullPreviewWindow = null;
            }
            _PreviewWindow?.Close();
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

            if (_PreviewManager.IsRunning())
            {
                _PreviewManager.Pause();
                // Only the backing field changes here, so no PropertyChanged is raised for
                // IsMediaPreviewPlaying.
                _IsMediaPreviewPlaying = false;
            }
        }

        private bool _AudioOnly;
        public bool AudioOnly
        {
            get => _AudioOnly;
            set => SetProperty(ref _AudioOnly, value, nameof(AudioOnly));
        }

        private Stretch _MediaPreviewFrameStretch = Stretch.Uniform;
        public Stretch MediaPreviewFrameStretch
        {
            get => _MediaPreviewFrameStretch;
            set => SetProperty(ref _MediaPreviewFrameStretch, value, nameof(MediaPreviewFrameStretch));
        }

        private string _MediaPreviewTitle;
        public string MediaPreviewTitle
        {
            get => _MediaPreviewTitle;
            set => SetProperty(ref _MediaPreviewTitle, value, nameof(MediaPreviewTitle));
        }

        private long _MediaPreviewLength;
        public long MediaPreviewLength
        {
            get => _MediaPreviewLength;
            set => SetProperty(ref _MediaPreviewLength, value, nameof(MediaPreviewLength));
        }

        private double _previewEditRate;
        public double PreviewEditRate
        {
            get => _previewEditRate;
            set => SetProperty(ref _previewEditRate, value, nameof(PreviewEditRate));
        }

        private long _MediaPreviewTime;
        public long MediaPreviewTime
        {
            get => _MediaPreviewTime;
            set
            {
                // Equal values return early, so a repeated time neither seeks nor notifies.
                if (_MediaPreviewTime == value)
                {
                    return;
                }

                _MediaPreviewTime = value;

                // A change that does not come from frames is a user seek: the service jumps to
                // that time and the playing flag drops. When the change comes from frames,
                // reaching the timeline duration ends playback; for example, a duration of 5000
                // and a frame time of 5000 clear the flag.
                if (!_UpdateFromModel)
                {
                    _PreviewManager.SeekToTime(_MediaPreviewTime);
                    IsMediaPreviewPlaying = false;
                }
                else if (_MediaPreviewTime >= _PreviewManager.GetTimelineDuration())
                {
                    IsMediaPreviewPlaying = false;
                }

                OnPropertyChanged(nameof(MediaPreviewTime));
            }
        }

        private bool _IsMediaPreviewPlaying;
        public bool IsMediaPreviewPlaying
        {
            get => _IsMediaPreviewPlaying;
            set => SetProperty(ref _IsMediaPreviewPlaying, value, nameof(IsMediaPreviewPlaying));
        }
    

        private ImageSource _MediaPreviewFrame;
        public ImageSource MediaPreviewFrame
        {
            get => _MediaPreviewFrame;
            set => SetProperty(ref _MediaPreviewFrame, value, nameof(MediaPreviewFrame));
        }

        private bool _CanPlayPause;
        public bool CanPlayPause
        {
            get => _CanPlayPause;
            set => SetProperty(ref _CanPlayPause, value, nameof(CanPlayPause));
        }

        private ICommand _PreviewPlayPauseCommand;
        /// <summary>
        /// Built once on first read and cached. It can always execute, and PlayPausePreview makes
        /// its own checks.
        /// </summary>
        public ICommand PreviewPlayPauseCommand =>
            _PreviewPlayPauseCommand ?? (_PreviewPlayPauseCommand = new RelayCommand(PlayPausePreview, () => true));


        private void PlayPausePreview()
        {
            if (_PreviewManager == null)
            {
                return;
            }
            
            if (CanPlayPause == false)
            {
                return;
            }

            // The service's running state, not IsMediaPreviewPlaying, decides whether this call
            // pauses or plays.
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
            if (_PreviewManager == null)
            {
                return;
            }

            _PreviewManager.Stop();
            IsMediaPreviewPlaying = false;
            MediaPreviewFrame = null;
            // Resetting the time with _UpdateFromModel set moves the position back to 0 without a
            // SeekToTime call.
            _UpdateFromModel = true;
            MediaPreviewTime = 0;
            _UpdateFromModel = false;            
        }

        // this is where all the work goes on to create the bitmap for the preview
        private void OnMediaPreviewServiceReceivedVideoFrameMessage(object sender, ReceivedVideoFrameEventArgs e)
        {
            // Frames at time 0 always pass, so the first frame of a fresh preview is shown even
            // while the timer runs.
            if (_PreviewTimer.IsEnabled && e.Time != 0)
            {
                // Ignore initial frames outputted from before the preview window is shown on FullScreen mode.
                return;
            }

            // The work is posted to the application dispatcher so that the bound properties and
            // the window change on the UI thread. BeginInvoke does not wait for it.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // the bitmap of the current frame
                MediaPreviewFrame = PR.GdiPlusBitmapToWpfBitmap(e.VideoFrame);

                _UpdateFromModel = true;
                MediaPreviewTime = e.Time;
                _UpdateFromModel = false;
                
                // Runs at most once per initializing ShowPreviewWindow, because the flag is
                // cleared first.
                if (_ShouldSetWindowSize && _PreviewWindow != null && UpdatePreviewWindowSize != null)
                {
                    _ShouldSetWindowSize = false;
                    UpdatePreviewWindowSize(this, EventArgs.Empty);
                    // Called after the event so that any size set by its handlers is used in the
                    // comparison.
                    DecideImageStretch();
                    
                    if (_FirstTimePreviewing)
                    {
                        // Centered again now that the window has its new size, and never again for
                        // this manager.
                        CenterPreviewWindow();
                        _FirstTimePreviewing = false;
                    }

                    _PreviewWindow.Activate();
                }
            }));
        }

        /* Pick whether to have the image fill the whole window, or not. If the preview window is smaller than the
         * image's height, then instruct the Image WPF object to fill the preview window. Otherwise, just shrink
         * the image instead, until it hits its original size than it shouldn't grow anymore. 
         * 
         * The problem is that even if it's just a bit smaller, the picture will get stretched out which will make it
         * unreadable. Instead, be picky, and even if it's just a little smaller it'll just shrink.
         */
        private void DecideImageStretch()
        {
            // A frame 720 high in an 800-high window gives None. A frame 1080 high in the same
            // window gives Uniform.
            if (MediaPreviewFrame.Height < _PreviewWindow.Height)
            {
                MediaPreviewFrameStretch = Stretch.None;
            }
            else
            {
                MediaPreviewFrameStretch = Stretch.Uniform;
            }
        }

        private void PreviewWindowOnClosed(object sender, EventArgs e)
        {
            // When the full window is open, this close is a switch to full preview, so playback
            // keeps running.
            if (_FullPreviewWindow==null && _PreviewManager.IsRunning())
            {
                _PreviewManager.Stop();
                IsMediaPreviewPlaying = false;
            }
            // The position is saved for the next normal window, which uses it once the first
            // preview is done.
            _PreviewWindowLeft = _PreviewWindow.Left;
            _PreviewWindowTop = _PreviewWindow.Top;
            _PreviewWindow.Closed -= PreviewWindowOnClosed;
            _PreviewWindow = null;
        }
        
        private void CenterPreviewWindow()
        {
            // Center on the working area of the screen that holds the main window.
            var screen = Screen.FromHandle(new WindowInteropHelper(System.Windows.Application.Current.MainWindow).Handle);

            // A working area at left 0 and width 1920, with a window 800 wide, gives Left 560. Top
            // is found the same way.
            _PreviewWindow.Left = screen.WorkingArea.Left + (screen.WorkingArea.Width - _PreviewWindow.Width) / 2;
            _PreviewWindow.Top = screen.WorkingArea.Top + (screen.WorkingArea.Height - _PreviewWindow.Height) / 2;
        }
        
        private ICommand _ShowFullPreviewCommand;
        public ICommand ShowFullPreviewCommand =>
            _ShowFullPreviewCommand ?? (_ShowFullPreviewCommand = new RelayCommand(ShowFullPreview, () => true));


        private Window _FullPreviewWindow;

        private void ShowFullPreview()
        {
            // Read before the close, because PreviewWindowOnClosed nulls _PreviewWindow.
            var top = _PreviewWindow.Top;
            var left = _PreviewWindow.Left;
            if (_FullPreviewWindow == null)
            {
                _FullPreviewWindow = new FullPreviewWindow { DataContext = this };
                _FullPreviewWindow.Closed += FullPreviewWindow_Closed;
            }

            // The normal window's close handler sees the full window already set and leaves
            // playback running.
            _PreviewWindow?.Close();
            _FullPreviewWindow.Activate();

            // Placed where the normal window was, so the maximize in FullPreviewWindow_Loaded
            // happens on that screen.
            _FullPreviewWindow.Top = top;
            _FullPreviewWindow.Left = left;

            // Subscribed on each call and removed in FullPreviewWindow_Closed.
            _FullPreviewWindow.Loaded += FullPreviewWindow_Loaded;
            _FullPreviewWindow.Show();
        }

        private void FullPreviewWindow_Loaded(object sender, RoutedEventArgs e)
        {
            _FullPreviewWindow.WindowState = WindowState.Maximized;
        }
    
        private void FullPreviewWindow_Closed(object sender, EventArgs e)
        {
            // The handler is detached and the field nulled so that the next ShowFullPreview builds
            // a new window.
            _FullPreviewWindow.Loaded -= FullPreviewWindow_Loaded;
            _FullPreviewWindow = null;
            // Playback is left running only when the normal window has been reopened.
            if (_PreviewWindow == null && _PreviewManager.IsRunning())
            {
                _PreviewManager.Stop();
                IsMediaPreviewPlaying = false;
            }
        }
        
        private ICommand _CloseFullPreviewWindow;
        public ICommand CloseFullPreviewWindow =>
            _CloseFullPreviewWindow ?? (_CloseFullPreviewWindow = new RelayCommand(CloseFullPreview, () => true));


        private void CloseFullPreview()
        {
            // The normal window is reopened first, without initializing. When the full window then
            // closes, FullPreviewWindow_Closed finds it open and does not stop playback.
            ShowPreviewWindow(_mediaPath, _previewTitle, _minEditRate, AudioOnly, false);
            _FullPreviewWindow.Close();
            _FullPreviewWindow = null;
           
        }
        #endregion
    }
}
