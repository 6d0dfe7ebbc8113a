/*
 * Shows an effect hover preview in one of two modes. When ShouldGeneratePreview is true, it shows
 * a live render from an IPreviewManager; otherwise it shows a looping default video, just like the
 * animation preview. In generated mode the manager is set up with the base project and effect
 * file, and its frame event pushes each frame into PreviewThumbnail through the dispatcher. A 0.1
 * second timer calls Play again whenever the manager reports it is not running. Cleanup stops the
 * timer and the manager, then sets a final thumbnail; this sets _thumbnailSet so that frames still
 * queued are dropped. ShouldGeneratePreview picks both the show path and the cleanup path.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ObsaDex.Luma.CSRenderLib.EventArguments;
using ObsaDex.Luma.CSRenderLib.Interfaces;
using WPFSharedFiles;

namespace WPFCamtasia.ToolPanel.Controls
{
    public partial class EffectHoverPreviewControl
    {
        #region Properties

        /// <summary>
        /// When a new generated thumbnail is set, the change callback reapplies the displayed image
        /// at once, which also sets _thumbnailSet and blocks queued live frames.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = @"Need to detect whether the preview manager is actually running, we will revisit this after refactoring the underlying code.")]
        public static readonly DependencyProperty GeneratedThumbnailProperty =
            DependencyProperty.Register("GeneratedThumbnail", typeof(BitmapSource), typeof(EffectHoverPreviewControl), new PropertyMetadata(null, OnGeneratedThumbnailPropertyChanged));
        /// <summary>
        /// Chooses generated or default mode in both show and cleanup; it defaults to false, which
        /// means the default video.
        /// </summary>
        public static readonly DependencyProperty ShouldGeneratePreviewProperty =
           DependencyProperty.Register("ShouldGeneratePreview", typeof(bool), typeof(EffectHoverPreviewControl), new PropertyMetadata(false));
        public static readonly DependencyProperty BaseProjectPathProperty =
           DependencyProperty.Register("BaseProjectPath", typeof(string), typeof(EffectHoverPreviewControl), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty EffectFilePathProperty =
           DependencyProperty.Register("EffectFilePath", typeof(string), typeof(EffectHoverPreviewControl), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Has no default metadata, so it stays null until bound; generated mode then returns
        /// during setup without subscribing or playing.
        /// </summary>
        public static readonly DependencyProperty PreviewManagerProperty =
          DependencyProperty.Register("PreviewManager", typeof(IPreviewManager), typeof(EffectHoverPreviewControl));
        /// <summary>
        /// Only DynamicCaptions changes behavior, by selecting the dynamic caption initializer;
        /// every other value, including the default None, uses the effect initializer.
        /// </summary>
        public static readonly DependencyProperty ToolPanelCategoryProperty =
            DependencyProperty.Register("ToolPanelCategory", typeof(ToolPanelCategory), typeof(EffectHoverPreviewControl), new PropertyMetadata(ToolPanel.ToolPanelCategory.None));

        public BitmapSource GeneratedThumbnail
        {
            get => (BitmapSource)GetValue(GeneratedThumbnailProperty);
            set => SetValue(GeneratedThumbnailProperty, value);
        }
        private static void OnGeneratedThumbnailPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            EffectHoverPreviewControl control = (EffectHoverPreviewControl)sender;
            control.SetThumbnailImage();
        }

        public bool ShouldGeneratePreview
        {
            get => (bool)GetValue(ShouldGeneratePreviewProperty);
            set => SetValue(ShouldGeneratePreviewProperty, value);
        }
        public string? BaseProjectPath
        {
            get => (string?)GetValue(BaseProjectPathProperty);
            set => SetValue(BaseProjectPathProperty, value);
        }
        public string? EffectFilePath
        {
            get => (string?)GetValue(EffectFilePathProperty);
            set => SetValue(EffectFilePathProperty, value);
        }
        public IPreviewManager? PreviewManager
        {
            get => (IPreviewManager)GetValue(PreviewManagerProperty);
            set => SetValue(PreviewManagerProperty, value);
        }
        public ToolPanelCategory ToolPanelCategory
        {
            get => (ToolPanelCategory)GetValue(ToolPanelCategoryProperty);
            set => SetValue(ToolPanelCategoryProperty, value);
        }

        /// <summary>
        /// Built the same way as the thumbnail path: empty when the folder or the name is missing,
        /// otherwise MediaFolder followed directly by the file name.
        /// </summary>
        private string DefaultVideoFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(MediaFolder) || string.IsNullOrEmpty(DefaultVideoFileName))
                {
                    return string.Empty;
                }
                return MediaFolder + DefaultVideoFileName;
            }
        }

        protected override string DefaultThumbnailFilePath
        {
            get
            {
                if (string.IsNullOrEmpty(MediaFolder) || string.IsNullOrEmpty(DefaultThumbnailFileName))
                {
                    return string.Empty;
                }
                return MediaFolder + DefaultThumbnailFileName;
            }
        }

        #endregion

        #region Fields

        private MediaElement? _PreviewVideo;
        /// <summary>
        /// A DispatcherTimer, so it ticks on the UI thread; it runs only between a successful
        /// GeneratePreview and CleanupGeneratedPreview.
        /// </summary>
        private readonly DispatcherTimer _LoopVideoTimer = new DispatcherTimer();
        /// <summary>
        /// False while live frames may replace the displayed image; true once a final thumbnail has
        /// been applied, after which queued frame updates are ignored.
        /// </summary>
        private bool _thumbnailSet = false;

        #endregion

        #region Class life

        public EffectHoverPreviewControl() : base(500)
        {
            InitializeComponent();
            _LoopVideoTimer.Interval = TimeSpan.FromSeconds(0.1);
            _LoopVideoTimer.Tick += LoopVideoTimer_Tick;
        }

        /// <summary>
        /// Loops the live render by calling Play once the manager stops. With no manager, the
        /// comparison is null against false, which does not match, so nothing happens.
        /// </summary>
        private void LoopVideoTimer_Tick(object? sender, EventArgs e)
        {
            if (ShouldGeneratePreview && PreviewManager?.IsRunning() == false) //restart the file when it is stopped
            {
                PreviewManager?.Play();
            }
        }

        #endregion

        #region private and protected methods

        protected override void ShowPreviewVideo()
        {
            if (ShouldGeneratePreview)
            {
                GeneratePreview();
                return;
            }

            LoadDefaultPreview();
        }

        /// <summary>
        /// Follows the same steps as the animation preview: the element is played manually, and it
        /// is added to the container only when a video path exists.
        /// </summary>
        private void LoadDefaultPreview()
        {
            _PreviewVideo = new MediaElement
            {
                LoadedBehavior = MediaState.Manual,
                UnloadedBehavior = MediaState.Stop,
            };
            _PreviewVideo.MediaEnded += OnPreviewMediaEnded;

            if (!string.IsNullOrEmpty(DefaultVideoFilePath))
            {
                _PreviewVideo.Source = new Uri(DefaultVideoFilePath);
                PreviewVideoContainer.Child = _PreviewVideo;
            }
            _PreviewVideo.Play();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = @"Will fix in later rewrite")]
        private void GeneratePreview()
        {
            // Cleared so that frames from this run can update the image until cleanup applies the
            // final thumbnail again.
            _thumbnailSet = false;

            if (ToolPanelCategory == ToolPanelCategory.DynamicCaptions)
            {
                // Testing for != true covers both a false result and a null manager, so a failed
                // setup returns before subscribing, playing or starting the timer.
                if (PreviewManager?.InitServiceWithDynamicCaptionAndBaseProject(BaseProjectPath, EffectFilePath) != true)
                {
                    return;
                }
            }
            else
            {
                if (PreviewManager?.InitServiceWithEffectAndBaseProject(BaseProjectPath, EffectFilePath) != true)
                {
                    return;
                }
            }

            // The checks above guarantee the manager is not null here. The handler added here is
            // removed again in CleanupGeneratedPreview.
            PreviewManager.ReceivedVideoFrameMessage += ReceivedVideoFrameMessageHandler;

            PreviewManager.Play();

            // Starts only after setup has succeeded, so a preview that failed to set up never gets
            // the replay timer.
            _LoopVideoTimer.Start();
        }

        protected override void CleanUpAndHidePreview()
        {
            if (ShouldGeneratePreview)
            {
                CleanupGeneratedPreview();
                return;
            }

            CleanupDefaultPreview();
        }

        private void CleanupGeneratedPreview()
        {
            // Stopped first so that the tick cannot call Play again after the manager is stopped
            // below.
            _LoopVideoTimer.Stop();

            PreviewManager?.ReceivedVideoFrameMessage -= ReceivedVideoFrameMessageHandler;
            PreviewManager?.Stop();

            // Runs last so that _thumbnailSet is already true when any frame still queued on the
            // dispatcher runs; the generated or default thumbnail therefore stays.
            SetThumbnailImage();
        }

        private void CleanupDefaultPreview()
        {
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
            _thumbnailSet = true;

            // A generated thumbnail takes priority; DefaultThumbnail is used only when none has
            // been set.
            PreviewThumbnail.Source = GeneratedThumbnail ?? DefaultThumbnail;
        }

        /// <summary>
        /// Loops the default clip: Stop rewinds and Play resumes. It does nothing when no default
        /// video name is set.
        /// </summary>
        private void OnPreviewMediaEnded(object? sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(DefaultVideoFileName))
            {
                return;
            }

            if (_PreviewVideo != null)
            {
                _PreviewVideo.Stop();
                _PreviewVideo.Play();
            }
        }

        private void ReceivedVideoFrameMessageHandler(object? sender, ReceivedVideoFrameEventArgs e)
        {
            // Converts the frame on whatever thread raised the event; only the assignment to the
            // image is sent to the UI dispatcher.
            BitmapSource convertedBitmap = ImageConversionHelper.GdiPlusBitmapToWpfBitmap(e.VideoFrame);
            // before passing the bitmaps to the UI Thread we should freeze them to prevent a lot of weired errors
            convertedBitmap.Freeze();

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                // The flag is read when the queued action runs, not when it was queued, so a frame
                // that arrives just before cleanup is dropped if SetThumbnailImage ran in between.
                if (PreviewThumbnail != null && !_thumbnailSet)
                {
                    PreviewThumbnail.Source = convertedBitmap;
                }
            }));
        }
        #endregion
    }
}
