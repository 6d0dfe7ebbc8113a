/*
 * Shows a hover preview for a filter: after the pointer has rested for 500 ms, it either plays a
 * default video from the media folder or, when ShouldGeneratePreview is true, has PreviewManager
 * render the effect over a base project and shows each incoming frame in the thumbnail image. The
 * base class decides when ShowPreviewVideo and CleanUpAndHidePreview run, and both choose their
 * branch by ShouldGeneratePreview. If that flag changes while a preview is showing, cleanup takes
 * the other branch. _thumbnailSet controls frame updates: GeneratePreview clears it, and
 * SetThumbnailImage sets it so that frames arriving late no longer overwrite the restored
 * thumbnail.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ObsaDex.Luma.CSRenderLib.Interfaces;
using ObsaDex.Luma.CSRenderLib.EventArguments;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Interfaces;
using WPFSharedFiles;

namespace WPFCamtasia.ToolPanel.Controls
{
    public partial class FilterHoverPreviewControl : HoverPreviewControlBase
    {
        #region Public Dependency Properties

        /// <summary>
        /// Each change calls SetThumbnailImage, so setting a new value replaces the shown thumbnail
        /// at once. A null value falls back to DefaultThumbnail.
        /// </summary>
        public static readonly DependencyProperty GeneratedThumbnailProperty =
            DependencyProperty.Register("GeneratedThumbnail", typeof(BitmapSource), typeof(FilterHoverPreviewControl),
                                        new UIPropertyMetadata(null, OnGeneratedThumbnailPropertyChanged));

        public static readonly DependencyProperty ShouldGeneratePreviewProperty =
            DependencyProperty.Register("ShouldGeneratePreview", typeof(bool), typeof(FilterHoverPreviewControl),
                                        new UIPropertyMetadata(false));

        public static readonly DependencyProperty BaseProjectPathProperty =
            DependencyProperty.Register("BaseProjectPath", typeof(string), typeof(FilterHoverPreviewControl),
                                        new UIPropertyMetadata(string.Empty));

        public static readonly DependencyProperty EffectFilePathProperty =
            DependencyProperty.Register("EffectFilePath", typeof(string), typeof(FilterHoverPreviewControl),
                                        new UIPropertyMetadata(string.Empty));

        /// <summary>
        /// There is no default metadata, so this starts as null. The generated-preview path calls
        /// it directly, so it needs a value whenever ShouldGeneratePreview is true.
        /// </summary>
        public static readonly DependencyProperty PreviewManagerProperty =
            DependencyProperty.Register("PreviewManager", typeof(IPreviewManager), typeof(FilterHoverPreviewControl));

        public BitmapSource GeneratedThumbnail
        {
            get { return (BitmapSource)GetValue(GeneratedThumbnailProperty); }
            set { SetValue(GeneratedThumbnailProperty, value); }
        }

        private static void OnGeneratedThumbnailPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var filterHoverPreviewControl = (FilterHoverPreviewControl)sender;
            filterHoverPreviewControl.SetThumbnailImage();
        }

        #endregion

        public bool ShouldGeneratePreview
        {
            get { return (bool)GetValue(ShouldGeneratePreviewProperty); }
            set { SetValue(ShouldGeneratePreviewProperty, value); }
        }

        public string BaseProjectPath
        {
            get { return (string)GetValue(BaseProjectPathProperty); }
            set { SetValue(BaseProjectPathProperty, value); }
        }

        public string EffectFilePath
        {
            get { return (string)GetValue(EffectFilePathProperty); }
            set { SetValue(EffectFilePathProperty, value); }
        }

        public IPreviewManager PreviewManager
        {
            get { return (IPreviewManager)GetValue(PreviewManagerProperty); }
            set { SetValue(PreviewManagerProperty, value); }
        }

        private MediaElement _PreviewVideo;
        private DispatcherTimer _LoopVideoTimer = new DispatcherTimer();
        /// <summary>
        /// False while a generated preview is running. Only then are frames from PreviewManager
        /// written into PreviewThumbnail.
        /// </summary>
        private bool _thumbnailSet = false;

        /// <summary>
        /// The two parts are joined without a separator, so MediaFolder must end with one: "Media\"
        /// plus "clip.wmv" gives "Media\clip.wmv". The result is empty if either part is empty.
        /// </summary>
        private string DefaultVideoFilePath
        {
            get
            {
                if (!string.IsNullOrEmpty(MediaFolder) && !string.IsNullOrEmpty(DefaultVideoFileName))
                {
                    return MediaFolder + DefaultVideoFileName;
                }
                return string.Empty;
            }
        }

        protected override string DefaultThumbnailFilePath
        {
            get
            {
                if (!string.IsNullOrEmpty(MediaFolder) && !string.IsNullOrEmpty(DefaultThumbnailFileName))
                {
                    return MediaFolder + DefaultThumbnailFileName;
                }
                return string.Empty;
            }
        }

        #region Lifecycle / Construction

        public FilterHoverPreviewControl()
            : base(500)
        {
            InitializeComponent();
            // Checks ten times a second whether the generated preview has stopped.
            _LoopVideoTimer.Interval = TimeSpan.FromSeconds(.1);
            _LoopVideoTimer.Tick += LoopVideoTimer_Tick;
        }

        #endregion

        private void LoopVideoTimer_Tick(object sender, EventArgs e)
        {
            // Calls Play again once the manager reports that it is not running, which makes the
            // generated preview loop until cleanup stops this timer.
            if (ShouldGeneratePreview && !PreviewManager.IsRunning())
            {
                PreviewManager.Play();
            }
        }

        protected override void ShowPreviewVideo()
        {
            if (ShouldGeneratePreview)
                GeneratePreview();
            else
                LoadDefaultPreview();
        }

        private void LoadDefaultPreview()
        {
            // Each hover creates a new element, which CleanupDefaultPreview stops, closes and
            // releases. Manual lets Play be called from code.
            _PreviewVideo = new MediaElement
            {
                LoadedBehavior = MediaState.Manual,
                UnloadedBehavior = MediaState.Stop
            };
            _PreviewVideo.MediaEnded += OnPreviewMediaEnded;
            // When there is no default video path, the element gets no Source and is not put into
            // the container, but Play is still called.
            if (!string.IsNullOrEmpty(DefaultVideoFilePath))
            {
                _PreviewVideo.Source = new Uri(DefaultVideoFilePath);
                PreviewVideoContainer.Child = _PreviewVideo;
            }
            _PreviewVideo.Play();
        }

        private void GeneratePreview()
        {
            _thumbnailSet = false;
            // If initialisation fails, no frame handler is attached and the loop timer is not
            // started. On leave, CleanupGeneratedPreview still runs all of its steps.
            if (!PreviewManager.InitServiceWithEffectAndBaseProject(BaseProjectPath, EffectFilePath)) return;
            // The handler is subscribed before Play, so frames produced once playback starts reach
            // it. It is removed again in CleanupGeneratedPreview.
            PreviewManager.ReceivedVideoFrameMessage += ReceivedVideoFrameMessageHandler;

            PreviewManager.Play();
            _LoopVideoTimer.Start();
        }

        protected override void CleanUpAndHidePreview()
        {
            if (ShouldGeneratePreview) CleanupGeneratedPreview();
            else CleanupDefaultPreview();
        }

        private void CleanupGeneratedPreview()
        {
            // The timer is stopped first so that a tick cannot call Play again after the Stop
            // below.
            _LoopVideoTimer.Stop();
            PreviewManager.ReceivedVideoFrameMessage -= ReceivedVideoFrameMessageHandler;
            PreviewManager.Stop();
            // This sets _thumbnailSet, so frame updates still queued on the dispatcher are ignored
            // and the static thumbnail stays in place.
            SetThumbnailImage();
        }

        private void CleanupDefaultPreview()
        {
            // Clearing the container first takes the video out of view. The element is then
            // stopped, closed and dropped.
            PreviewVideoContainer.Child = null;
            if (_PreviewVideo != null)
            {
                _PreviewVideo.MediaEnded -= OnPreviewMediaEnded;
                _PreviewVideo.Stop();
                _PreviewVideo.Close();
                _PreviewVideo = null;
            }
        }

        protected override void SetThumbnailImage()
        {
            // Stays true until the next GeneratePreview, so no frame replaces the image in
            // between.
            _thumbnailSet = true;

            // If no thumbnail was generated,
            // revert back to the Default.
            PreviewThumbnail.Source = GeneratedThumbnail ?? DefaultThumbnail;
        }

        private void OnPreviewMediaEnded(object sender, RoutedEventArgs e)
        {
            // The video loops only when a default video file name is set. Stop followed by Play
            // rewinds it to the start.
            if (string.IsNullOrEmpty(DefaultVideoFileName))
                return;
            if (_PreviewVideo != null)
            {
                _PreviewVideo.Stop();
                _PreviewVideo.Play();
            }
        }

        private void ReceivedVideoFrameMessageHandler(object sender, ReceivedVideoFrameEventArgs e)
        {
            // The update is queued on the UI dispatcher, so _thumbnailSet is checked when the
            // queued action runs, not when the frame arrived.
            Application.Current.Dispatcher.BeginInvoke(new Action(delegate
            {
                if (PreviewThumbnail != null && !_thumbnailSet)
                    PreviewThumbnail.Source = ImageConversionHelper.GdiPlusBitmapToWpfBitmap(e.VideoFrame);
            }), null);
        }
    }
}
