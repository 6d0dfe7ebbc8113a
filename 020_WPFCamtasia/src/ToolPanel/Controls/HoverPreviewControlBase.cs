/*
 * Base class for controls that show a preview after the pointer rests on them. MouseEnter restarts
 * a one-shot timer whose tick calls ShowPreviewVideo, and MouseLeave or a mouse press stops the
 * timer and calls CleanUpAndHidePreview. Subclasses override those two hooks and
 * SetThumbnailImage. On Loaded, and whenever the file name changes, the default thumbnail is
 * loaded from MediaFolder plus DefaultThumbnailFileName and passed to SetThumbnailImage.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ToolPanel;

namespace WPFCamtasia.ToolPanel.Controls
{
    public class HoverPreviewControlBase : PreviewThumbnailControlBase
    {
        private DispatcherTimer _PreviewTimer;

        /// <summary>
        /// Set by a mouse press, whose handler already ran cleanup, so the next MouseLeave skips a
        /// second cleanup. Every leave resets it.
        /// </summary>
        private bool _cleanupOccured;

        public BitmapImage DefaultThumbnail { get { return _defaultThumbnail; } }

        private BitmapImage _defaultThumbnail;
        private string _MediaFolder;

        public string MediaFolder
        {
            get
            {
                // The folder is cached after the first non-empty lookup. If the control has no
                // Window ancestor yet, or the window's DataContext is not an IGateAccessor, the
                // lookup is tried again on each access and null may be returned.
                if (string.IsNullOrEmpty(_MediaFolder))
                {
                    Window window = this.FindVisualAncestor<Window>();
                    if (window != null)
                    {
                        var gateAccessor = window.DataContext as IGateAccessor;
                        if (gateAccessor != null)
                        {
                            _MediaFolder = gateAccessor.GetProgramInfoGate().GetSourceMediaLocation(PreviewSourceLocation);
                        }
                    }
                }
                return _MediaFolder;
            }
        }

        protected virtual string DefaultThumbnailFilePath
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

        protected override void OnDefaultThumbnailFileNamePropertyChanged()
        {
            UpdateDefaultThumbnailFilePath();
        }

        /// <summary>
        /// The delay is how long the pointer must hover before the preview starts, for example 500
        /// ms in FilterHoverPreviewControl.
        /// </summary>
        public HoverPreviewControlBase(double previewDelayTimeInMilliseconds)
        {
            MouseEnter += OnMouseEnter;
            MouseLeave += OnMouseLeave;
            PreviewMouseDown += OnPreviewMouseDown;
            Loaded += OnLoaded;

            _PreviewTimer = new DispatcherTimer();
            _PreviewTimer.Interval = TimeSpan.FromMilliseconds(previewDelayTimeInMilliseconds);
            _PreviewTimer.Tick += OnPreviewTimerTick;
        }

        protected virtual void ShowPreviewVideo()
        {
        }

        protected virtual void CleanUpAndHidePreview()
        {
        }

        protected virtual void SetThumbnailImage()
        {
        }

        private void OnPreviewTimerTick(object sender, EventArgs e)
        {
            // Stopping the timer makes it fire only once per hover instead of every interval.
            _PreviewTimer.Stop();
            ShowPreviewVideo();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            UpdateDefaultThumbnailFilePath();
        }

        private void CleanUp()
        {
            if (_PreviewTimer != null)
            {
                _PreviewTimer.Stop();
            }
            CleanUpAndHidePreview();
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            // After a press, cleanup has already run, so this leave only clears the flag.
            if (!_cleanupOccured)
            {
                CleanUp();
            }
            _cleanupOccured = false;
        }

        private void OnPreviewMouseDown(object sender, MouseEventArgs e)
        {
            _cleanupOccured = true;
            CleanUp();
        }

        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            if (_PreviewTimer != null)
            {
                // Stopping and then starting restarts the countdown, so the delay is measured from
                // the latest entry.
                _PreviewTimer.Stop();
                _PreviewTimer.Start();
            }
        }

        protected void UpdateDefaultThumbnailFilePath()
        {
            // An empty path keeps the previous _defaultThumbnail and does not call
            // SetThumbnailImage.
            if (!string.IsNullOrEmpty(DefaultThumbnailFilePath))
            {
                // The image is loaded from the path set through UriSource between BeginInit and
                // EndInit, then handed to the subclass through SetThumbnailImage.
                var image = new BitmapImage();
                image.BeginInit();
                image.UriSource = new Uri(DefaultThumbnailFilePath);
                image.EndInit();
                _defaultThumbnail = image;
                SetThumbnailImage();
            }
        }
    }
}
