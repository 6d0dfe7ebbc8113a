/*
 * Resizes a preview window to fit its media whenever the PreviewWindowManager in its DataContext
 * raises UpdatePreviewWindowSize. Closing the window or detaching the behavior removes that
 * handler. Each resize adds the heights of the named top and bottom bars and the border grid's top
 * margin to the media area. Audio-only media gets a fixed width and no media area. Video is scaled
 * within the size limits, keeping its aspect ratio where it can, and the window is then fitted to
 * the current monitor's working area.
 */
using System;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using WPFCommonFiles.Helpers;
using WPFCommonFiles.Preview;
using NeverTranslateNS;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class AutoSizeWindowToMediaBehavior : Behavior<Window>
    {
        /// <summary>
        /// Set only by the first DataContext change, and only when that context is a
        /// PreviewWindowManager; otherwise it stays null, which both unsubscribe paths check.
        /// </summary>
        private PreviewWindowManager _previewManager;
        const int MaxHeight = 700;
        const int MinHeight = 24;
        const int MaxWidth = 1000;
        const int MinVideoWidth = 270;
        const int MinAudioWidth = 370;

        protected override void OnAttached()
        {
            AssociatedObject.DataContextChanged += new DependencyPropertyChangedEventHandler(OnDataContextChanged);
            AssociatedObject.Closed += new EventHandler(OnPreviewWindowClosed);
        }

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

        protected void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (AssociatedObject.DataContext is PreviewWindowManager)
            {
                _previewManager = AssociatedObject.DataContext as PreviewWindowManager;
                _previewManager.UpdatePreviewWindowSize += UpdatePreviewWindowSize;
            }
            // Runs once: the handler removes itself whatever the new context is, so a manager
            // assigned later is never hooked.
            AssociatedObject.DataContextChanged -= new DependencyPropertyChangedEventHandler(OnDataContextChanged);
        }

        private void UpdatePreviewWindowSize(object sender, System.EventArgs e)
        {
            var topPreviewBar = AssociatedObject.FindName(NeverTranslateClass.NeverTranslate("topPreviewBar")) as FrameworkElement;
            var bottomPreviewBar = AssociatedObject.FindName(NeverTranslateClass.NeverTranslate("bottomPreviewBar")) as FrameworkElement;
            var borderGrid = AssociatedObject.FindName(NeverTranslateClass.NeverTranslate("BorderGrid")) as FrameworkElement;
            // FindName returns null for a missing name, so the window must define all three
            // elements for this sum.
            double previewControllsAndBorderHeight = topPreviewBar.ActualHeight + bottomPreviewBar.ActualHeight + borderGrid.Margin.Top;
            if (_previewManager.AudioOnly)
            {
                AssociatedObject.Height = previewControllsAndBorderHeight + 1;
                AssociatedObject.Width = MinAudioWidth;
            }
            else
            {
                double width = _previewManager.MediaPreviewFrame.Width;
                double height = _previewManager.MediaPreviewFrame.Height;
                double aspectRatio = width / height;
                // Example: a 1920x1080 frame has ratio 1.78, so width clamps to 1000 and height
                // becomes 562.5, which is under 700. The window is then 1000 wide and 562.5 plus
                // the bar height tall.
                if (width > MaxWidth)
                {
                    width = MaxWidth;
                    double tempHeight = width / aspectRatio;
                    height = tempHeight > MinHeight ? tempHeight : MinHeight;
                }
                // Example: an 800x1200 frame (ratio 0.67) passes the width check, then height
                // clamps to 700 and width becomes 466.7.
                if (height > MaxHeight)
                {
                    height = MaxHeight;
                    double tempWidth = height * aspectRatio;
                    width = tempWidth > MinVideoWidth ? tempWidth : MinVideoWidth;
                }
                // These floors ignore aspect ratio: a 200x100 frame becomes 270x100.
                width = width < MinVideoWidth ? MinVideoWidth : width;
                height = height < MinHeight ? MinHeight : height;
                AssociatedObject.Height = height + previewControllsAndBorderHeight;
                AssociatedObject.Width = width;
            }
            ScreenHelper.ResizeWindowToCurrentMonitorWorkingArea(AssociatedObject);
        }
    }
}
