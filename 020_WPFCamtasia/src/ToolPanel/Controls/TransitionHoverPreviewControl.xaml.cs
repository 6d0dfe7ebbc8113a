/*
 * Shows a looping preview of a transition, fed by the shared HoverOverPreviewManager.
 * ShowPreviewVideo maps ControlName to the transition's internal name, subscribes to rendered
 * frames, and starts playback and a restart timer. CleanUpAndHidePreview undoes those steps in
 * reverse order, pausing playback and restoring the default thumbnail. _thumbnailSet links the two
 * paths: it is cleared on show and set when the thumbnail goes back.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using WPFCamtasia.Helpers;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.Helpers;

namespace WPFCamtasia.ToolPanel.Controls
{
    public partial class TransitionHoverPreviewControl : HoverPreviewControlBase
    {
        public TransitionHoverPreviewControl() : base(500)
        {
            InitializeComponent();

            // Every 100 ms the tick restarts playback if the manager has stopped, which keeps the
            // preview looping while it is shown.
            _LoopVideoTimer.Interval = TimeSpan.FromSeconds(0.1);
            _LoopVideoTimer.Tick += LoopVideoTimer_Tick;
        }

        private void LoopVideoTimer_Tick(object sender, EventArgs e)
        {
            if (!HoverOverPreviewManager.Instance.IsRunning())
                HoverOverPreviewManager.Instance.Play();
        }

        protected override void ShowPreviewVideo()
        {
            _thumbnailSet = false;

            // If the manager does not accept the transition name, the method stops before
            // subscribing or starting the timer.
            var transitionInternalName = TransitionTypeHelper.InternalNameFromDisplayName(ControlName);
            if (!HoverOverPreviewManager.Instance.ChangeTransitionNameOnTransitionService(transitionInternalName))
                return;

            HoverOverPreviewManager.Instance.Subscribe(ReceivedVideoFrameMessageHandler);
            HoverOverPreviewManager.Instance.Play();
            _LoopVideoTimer.Start();
        }

        protected override void CleanUpAndHidePreview()
        {
            _LoopVideoTimer.Stop();
            HoverOverPreviewManager.Instance.Unsubscribe(ReceivedVideoFrameMessageHandler);
            HoverOverPreviewManager.Instance.Pause(); 
            SetThumbnailImage();
        }

        protected override void SetThumbnailImage()
        {
            if (PreviewCanvas != null)
            {
                _thumbnailSet = true;
                PreviewCanvas.Source = DefaultThumbnail;
            }
        }

        private void ReceivedVideoFrameMessageHandler(object sender, WPFCSRenderLib.Interfaces.ReceivedVideoFrameEventArgs e)
        {
            // The canvas is set on the application dispatcher; frames that run after the thumbnail
            // is restored see _thumbnailSet and are dropped, so they cannot cover it.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (PreviewCanvas != null && !_thumbnailSet)
                    PreviewCanvas.Source = ImageConversionHelper.GdiPlusBitmapToWpfBitmap(e.VideoFrame);
            }));
        }

        protected override void OnControlNamePropertyChanged()
        {
            UpdateDefaultThumbnailFilePath();
        }

        protected override string DefaultThumbnailFilePath
        {
            get
            {
                // Builds a pack URI into this assembly's Resources/Transitions folder plus the
                // image name mapped from the display name; an empty ControlName gives an empty
                // path.
                if (!string.IsNullOrEmpty(ControlName))
                {
                    const string sourceImagesPath = "pack://application:,,,/WPFCamtasia;component/Resources/Transitions/";
                    var defaultThumbnailFilePath = NeverTranslateNS.NeverTranslateClass.NeverTranslate(sourceImagesPath) + TransitionTypeHelper.ThumbImageNameFromDisplayName(ControlName);
                    return defaultThumbnailFilePath;
                }
                return string.Empty;
            }
        }

        private DispatcherTimer _LoopVideoTimer = new DispatcherTimer();
        private bool _thumbnailSet;
    }
}
