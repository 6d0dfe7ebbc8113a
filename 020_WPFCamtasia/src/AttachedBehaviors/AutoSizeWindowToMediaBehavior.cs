/*
 * Sizes a preview window to the media it shows. When the window's first data context is a
 * PreviewWindowManager, the behavior subscribes to that manager's UpdatePreviewWindowSize event.
 * Each time the event fires, the window height becomes the media frame height plus the height of
 * the top bar, the bottom bar and the BorderGrid top margin. The width follows the frame, and both
 * are clamped to fixed limits, while audio-only media get a fixed width and no frame area. The
 * subscription is removed when the window closes or the behavior detaches.
 */
using System;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using WPFCamtasia.Preview;
using WPFCommonFiles.Helpers;
using NeverTranslateNS;
namespace WPFCamtasia.AttachedBehaviors
{
    public class AutoSizeWindowToMediaBehavior : Behavior<Window>
    {
        /// <summary>
        /// Set only from the first data context. It stays null if that context is not a
        /// PreviewWindowManager, and then no resizing ever happens.
        /// </summary>
        private PreviewWindowManager _previewManager;

        /// <summary>
        /// Limits for the media frame area in WPF units. The bar heights are added on top of these,
        /// so the window itself can be taller than MaxHeight.
        /// </summary>
        private const int MaxHeight = 700;
        private const int MinHeight = 24;
        private const int MaxWidth = 1000;
        private const int MinVideoWidth = 270;
        private const int MinAudioWidth = 370;

        #region Public Methods

        protected override void OnAttached()
        {
            AssociatedObject.DataContextChanged += OnDataContextChanged;
            AssociatedObject.Closed += OnPreviewWindowClosed;
        }

        /// <summary>
        /// Closing the window and detaching the behavior both drop the manager subscription. Both
        /// are null-guarded because _previewManager may never have been set.
        /// </summary>
        private void OnPreviewWindowClosed(object sender, EventArgs e)
        {
            if (_previewManager != null)
            {
                _previewManager.UpdatePreviewWindowSize -= UpdatePreviewWindowSize;
            }
        }

        protected override void OnDetaching()
        {
            if (_previewManager != null)
            {
                _previewManager.UpdatePreviewWindowSize -= UpdatePreviewWindowSize;
            }
        }

        /// <summary>
        /// Only the first data-context change is handled, because the handler removes itself at the
        /// end whatever the new context is. A context assigned later is never picked up.
        /// </summary>
        protected void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (AssociatedObject.DataContext is PreviewWindowManager)
            {
                _previewManager = AssociatedObject.DataContext as PreviewWindowManager;
                _previewManager.UpdatePreviewWindowSize += UpdatePreviewWindowSize;
            }
            AssociatedObject.DataContextChanged -= OnDataContextChanged;
        }

        #endregion

        #region Private Methods

        private void UpdatePreviewWindowSize(object sender, EventArgs e)
        {
            var topPreviewBar = AssociatedObject.FindName(NeverTranslateClass.NeverTranslate("topPreviewBar")) as FrameworkElement;
            var bottomPreviewBar = AssociatedObject.FindName(NeverTranslateClass.NeverTranslate("bottomPreviewBar")) as FrameworkElement;
            var borderGrid = AssociatedObject.FindName(NeverTranslateClass.NeverTranslate("BorderGrid")) as FrameworkElement;
            // Height of the window parts around the media frame, found by name; the frame height
            // is added to this in both branches.
            double previewHeight = topPreviewBar.ActualHeight + bottomPreviewBar.ActualHeight + borderGrid.Margin.Top;
            if (_previewManager.AudioOnly)
            {
                //There should be no extra space below playbar by default,so we need add 1px height for this.
                AssociatedObject.Height = previewHeight + 1;
                // Audio-only previews always get this fixed width, whatever the media reports.
                AssociatedObject.Width = MinAudioWidth;
            }
            else
            {
                double previewWidth = _previewManager.MediaPreviewFrame.Width;
                double previewHeightOnly = _previewManager.MediaPreviewFrame.Height;

                // Aspect ratio that keeps width and height proportional when either is clamped.
                // For a 1920x1080 frame it is about 1.78, so capping the width at 1000 gives a
                // height of 562.5.
                double ratio = previewWidth / previewHeightOnly;
                if (previewWidth > MaxWidth)
                {
                    previewWidth = MaxWidth;
                    double tempHeight = previewWidth / ratio;
                    previewHeightOnly = tempHeight > MinHeight ? tempHeight : MinHeight;
                }
                // Runs after the width cap, so a tall frame is scaled down by height. For example,
                // 800x1200 (ratio about 0.67) becomes 700 high and about 467 wide.
                if (previewHeightOnly > MaxHeight)
                {
                    previewHeightOnly = MaxHeight;
                    double tempWidth = previewHeightOnly * ratio;
                    previewWidth = tempWidth > MinVideoWidth ? tempWidth : MinVideoWidth;
                }

                //set minimun size
                previewWidth = previewWidth < MinVideoWidth ? MinVideoWidth : previewWidth;
                previewHeightOnly = previewHeightOnly < MinHeight ? MinHeight : previewHeightOnly;

                // Adding the bar heights keeps the bars fully visible on top of the clamped frame
                // area.
                AssociatedObject.Height = previewHeightOnly + previewHeight;
                AssociatedObject.Width = previewWidth;
            }
            // Runs in both branches, only after the new size has been assigned.
            ScreenHelper.ResizeWindowToCurrentMonitorWorkingArea(AssociatedObject);
        }

        #endregion
    }
}
