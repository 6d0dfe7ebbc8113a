/*
 * Shows a delayed preview while the mouse rests on the control and loads a thumbnail image from a
 * media folder. Entering restarts a DispatcherTimer whose tick calls ShowPreviewVideo once.
 * Leaving or pressing a button stops the timer and calls CleanUpAndHidePreview, and a flag keeps a
 * press followed by a leave from cleaning up twice. The thumbnail path joins a folder, resolved
 * lazily from the hosting window's DataContext, with the ControlPreviewThumbnail property. It is
 * rebuilt on Loaded and whenever that property changes, and subclasses fill in the three empty
 * virtual hooks.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
namespace WPFCommonFiles.Controls
{
    public class HoverPreviewControlBase : PreviewThumbnailControlBase
    {
        private DispatcherTimer _PreviewTimer;
        /// <summary>
        /// Set by a mouse press so the following mouse leave skips a second cleanup; the leave
        /// handler clears it again.
        /// </summary>
        private bool _cleanupOccured;
        private BitmapImage _ThumbnailImage;
        private string _MediaFolder;
        public BitmapImage ThumbnailImage
        {
            get { return _ThumbnailImage; }
        }
        public string MediaFolder
        {
            get
            {
                // The lookup is retried on each read while the folder is empty, so a lookup that
                // fails before the control sits in a window can succeed later; once non-empty the
                // value is cached.
                if (String.IsNullOrEmpty(_MediaFolder))
                {
                    var window = this.FindVisualAncestor<Window>();
                    if (window != null)
                    {
                        // The as cast gives null when the DataContext is not an IGateAccessor, and
                        // the folder then stays empty.
                        IGateAccessor gateAccessor = window.DataContext as IGateAccessor;
                        if (gateAccessor != null)
                        {
                            _MediaFolder = gateAccessor.GetProgramInfoGate().GetSourceMediaLocation(PreviewSourceLocation);
                        }
                    }
                }
                return _MediaFolder;
            }
        }
        protected virtual string ControlPreviewThumbnailPath
        {
            get
            {
                if (!String.IsNullOrEmpty(MediaFolder)
                    && !String.IsNullOrEmpty(ControlPreviewThumbnail))
                {
                    // Plain concatenation adds no separator, so the folder must end with one, e.g.
                    // "C:\media\" + "a.png" gives "C:\media\a.png".
                    return MediaFolder + ControlPreviewThumbnail;
                }
                return String.Empty;
            }
        }
        protected override void OnControlPreviewThumbnailPropertyChanged()
        {
            UpdateControlPreviewThumbnailPath();
        }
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
        /// <summary>
        /// Stopping first makes the timer fire once per hover instead of repeating.
        /// </summary>
        private void OnPreviewTimerTick(object sender, EventArgs e)
        {
            _PreviewTimer.Stop();
            ShowPreviewVideo();
        }
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Retries the thumbnail load once the control is in the visual tree, where the window
            // and its DataContext can be found.
            UpdateControlPreviewThumbnailPath();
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
                _PreviewTimer.Stop();
                // Stop then Start restarts the full delay, so a quick re-entry does not reuse time
                // left from an earlier hover.
                _PreviewTimer.Start();
            }
        }
        protected void UpdateControlPreviewThumbnailPath()
        {
            if (!String.IsNullOrEmpty(ControlPreviewThumbnailPath))
            {
                // The combined path must form an absolute URI; the Uri constructor throws on a
                // relative one.
                var uri = new Uri(ControlPreviewThumbnailPath);
                var thumbnailImage = new BitmapImage();
                thumbnailImage.BeginInit();
                thumbnailImage.UriSource = uri;
                thumbnailImage.EndInit();
                _ThumbnailImage = thumbnailImage;
                SetThumbnailImage();
            }
        }
    }
}
