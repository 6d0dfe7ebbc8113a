/*
 * Shows a scrubbable frame preview over a Grid that represents a video clip or collection.
 * Hovering for one second starts the preview through the bound command and frame grabber, and each
 * later horizontal move seeks to the matching share of the video's length while a vertical line
 * marks the pointer. Frames that arrive are converted and shown in the Image found inside the
 * grid. Leaving the grid or pressing the left button stops the preview and restores the thumbnail.
 * Releasing the button restarts it at once, and _timerFired is the shared flag that gates every
 * seek.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using WPFCommonControls.ExtensionMethods;
using DataTypes = WPFCommonFiles.DataTypes;

namespace WPFCamtasia.MediaBin
{
    public class ScrubToGrabFrameMediaBehavior : Behavior<Grid>, IDisposable
    {
        /// <summary>
        /// Smallest change in the width fraction that triggers a new seek: from 0.50, a move to
        /// 0.515 differs by 0.015 and is ignored, while 0.53 differs by 0.03 and seeks.
        /// </summary>
        private const double _arbitraryPercentageDiff = 0.02;

        private System.Windows.Controls.Image _imageControl = null;
        private Line _positionLine = null;

        /// <summary>
        /// Last fraction (0 to 1) sent to SeekToTime, compared against in mouseOver and reset to 0
        /// by StopPreview.
        /// </summary>
        private double _previewPercentage = 0;
        /// <summary>
        /// Duration in seconds, read each time the preview starts and multiplied by the fraction to
        /// get the seek time.
        /// </summary>
        private double _videoLength = 0;
        private Timer _timer;
        /// <summary>
        /// Set when the hover delay elapses or the left button is released; mouseOver does nothing
        /// while it is false.
        /// </summary>
        private bool _timerFired = false;

        public ScrubToGrabFrameMediaBehavior()
        {
            // One-second hover delay; with AutoReset false, Elapsed fires once per Start.
            _timer = new Timer(1000);
            _timer.Elapsed += OnTimedEvent;
            _timer.AutoReset = false;
        }

        protected override void OnAttached()
        {
            _imageControl = AssociatedObject.FindChildInVisualTree<System.Windows.Controls.Image>(child => child is System.Windows.Controls.Image);
            _positionLine = AssociatedObject.FindChildInVisualTree<Line>(child => child is Line);

            // Without both an Image and a Line child the behavior never subscribes to Loaded, so
            // it stays inert.
            if (_imageControl == null || _positionLine == null)
            {
                return;
            }
            AssociatedObject.Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            switch (ItemType)
            {
                case DataTypes.BinItemTypes.VideoClip:
                case DataTypes.BinItemTypes.Collection:
                    // Removing before adding keeps exactly one subscription per handler when
                    // Loaded is raised more than once.
                    AssociatedObject.MouseEnter -= OnMouseEnter;
                    AssociatedObject.MouseLeave -= OnMouseLeave;
                    AssociatedObject.MouseMove -= OnMouseMove;
                    AssociatedObject.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
                    AssociatedObject.PreviewMouseLeftButtonUp -= OnPreviewMouseLeftButtonUp;
                    AssociatedObject.MouseEnter += OnMouseEnter;
                    AssociatedObject.MouseLeave += OnMouseLeave;
                    AssociatedObject.MouseMove += OnMouseMove;
                    AssociatedObject.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
                    AssociatedObject.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
                    break;
            }
        }

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, so the preview start and UI
        /// access are posted to the dispatcher.
        /// </summary>
        private void OnTimedEvent(object sender, ElapsedEventArgs e)
        {
            _timerFired = true;
            _timer.Stop();

            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                StartPreview();
                // Seeks straight to where the pointer rests now instead of waiting for the next
                // mouse move.
                mouseOver(Mouse.GetPosition(AssociatedObject).X);
            }));
        }

        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            _timer.Start();
        }

        private void StartPreview()
        {
            StartPreviewCommand.Execute(null);
            _videoLength = FrameGrabberManager.GetDurationInSeconds();
            // Removing first prevents a double subscription when StartPreview runs again after a
            // button release.
            FrameGrabberManager.ReceivedVideoFrameMessage -= ReceivedVideoFrameMessageHandler;
            FrameGrabberManager.ReceivedVideoFrameMessage += ReceivedVideoFrameMessageHandler;
            _positionLine.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Frames may arrive off the UI thread, so the update is posted; the visibility check drops
        /// frames that land after StopPreview hid the line, keeping the restored thumbnail.
        /// </summary>
        void ReceivedVideoFrameMessageHandler(object sender, ObsaDex.Luma.CSRenderLib.EventArguments.ReceivedVideoFrameEventArgs e)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (_positionLine.Visibility == Visibility.Visible)
                {
                    _imageControl.Source = WPFSharedFiles.ImageConversionHelper.GdiPlusBitmapToWpfBitmap(e.VideoFrame);
                }
            }));
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            StopPreview();
        }

        /// <summary>
        /// The handler is detached before the grabber stops so no further frames are shown;
        /// clearing the flag and fraction means the next hover must wait the full delay again.
        /// </summary>
        private void StopPreview()
        {
            FrameGrabberManager.ReceivedVideoFrameMessage -= ReceivedVideoFrameMessageHandler;
            FrameGrabberManager.Stop();
            _imageControl.Source = Thumbnail;
            _positionLine.Visibility = Visibility.Hidden;
            _timer.Stop();
            _timerFired = false;
            _previewPercentage = 0;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            mouseOver(e.GetPosition(AssociatedObject).X);
        }

        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            StopPreview();
        }

        private void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Setting the flag directly lets scrubbing resume on release without the one-second
            // delay.
            _timerFired = true;
            StartPreview();
        }

        private void mouseOver(double x)
        {
            if (!_timerFired)
            {
                return;
            }
            _positionLine.X1 = _positionLine.X2 = x;
            // Example: width 200 and x 50 gives 0.25, and with a 40-second video the seek goes to
            // 10 seconds; x outside the grid clamps to 0 or 1.
            double seekPercentage = (x / AssociatedObject.ActualWidth).Clamp(0, 1);
            if (Math.Abs(seekPercentage - _previewPercentage) > _arbitraryPercentageDiff)
            {
                _previewPercentage = seekPercentage;
                FrameGrabberManager.SeekToTime(_previewPercentage * _videoLength);
            }
        }

        #region Dependency Properties

        /// <summary>
        /// Dependency properties so the item type, grabber, start command and thumbnail can be
        /// bound from XAML.
        /// </summary>
        public static readonly DependencyProperty ItemTypeProperty =
            DependencyProperty.Register(nameof(ItemType), typeof(DataTypes.BinItemTypes), typeof(ScrubToGrabFrameMediaBehavior));

        public static readonly DependencyProperty FrameGrabberManagerProperty =
            DependencyProperty.Register(nameof(FrameGrabberManager), typeof(ObsaDex.Luma.CSRenderLib.Interfaces.IFrameGrabberManager), typeof(ScrubToGrabFrameMediaBehavior));

        public static readonly DependencyProperty StartPreviewCommandProperty =
            DependencyProperty.Register(nameof(StartPreviewCommand), typeof(ICommand), typeof(ScrubToGrabFrameMediaBehavior));

        public static readonly DependencyProperty ThumbnailProperty =
            DependencyProperty.Register(nameof(Thumbnail), typeof(BitmapSource), typeof(ScrubToGrabFrameMediaBehavior));

        #endregion

        #region Dependency Property Wrappers

        public DataTypes.BinItemTypes ItemType
        {
            get { return (DataTypes.BinItemTypes)GetValue(ItemTypeProperty); }
            set { SetValue(ItemTypeProperty, value); }
        }

        public ObsaDex.Luma.CSRenderLib.Interfaces.IFrameGrabberManager FrameGrabberManager
        {
            get { return (ObsaDex.Luma.CSRenderLib.Interfaces.IFrameGrabberManager)GetValue(FrameGrabberManagerProperty); }
            set { SetValue(FrameGrabberManagerProperty, value); }
        }

        public ICommand StartPreviewCommand
        {
            get { return (ICommand)GetValue(StartPreviewCommandProperty); }
            set { SetValue(StartPreviewCommandProperty, value); }
        }

        public BitmapSource Thumbnail
        {
            get { return (BitmapSource)GetValue(ThumbnailProperty); }
            set { SetValue(ThumbnailProperty, value); }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Only the timer is released here; it is unhooked first so no Elapsed callback runs after
        /// disposal.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Elapsed -= OnTimedEvent;
                _timer.Dispose();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
