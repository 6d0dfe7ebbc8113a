/*
 * Lets the user scrub through a video bin item by hovering over a Grid. The behavior finds an
 * Image and a Line inside the grid. While the mouse is over the grid, it seeks PreviewManager to a
 * time proportional to the mouse X position, moves the line to that X, and shows the frames the
 * manager sends back. Mouse enter and button release start the preview and subscribe to frames,
 * while mouse leave and button press stop it and restore Thumbnail. Handlers are wired only on
 * Loaded, and only for Video, ScreenRecording and Camera items.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.DataTypes;
using WPFCSRenderLib.Interfaces;
using WPFSharedFiles;

namespace WPFCamtasia.MediaBin
{
    public class ScrubToPreviewMediaBehavior : Behavior<Grid>
    {
        #region private fields

        private Image _imageControl;
        private Line _positionLine;

        /// <summary>
        /// Minimum gap between seeks: mouse moves within 30 ms of the last seek are ignored, so
        /// there are at most about 33 seeks per second.
        /// </summary>
        private static readonly TimeSpan _frameTimeInterval = TimeSpan.FromMilliseconds(30);

        private DateTime _lastFrameTime;
        /// <summary>
        /// Timeline duration read when the preview starts; OnMouseMove scales it by the 0 to 1
        /// mouse fraction to get the value passed to SeekToTime.
        /// </summary>
        private long _videoLength;

        #endregion

        #region Overrides of Behavior<Grid>

        protected override void OnAttached()
        {
            _imageControl = AssociatedObject.FindChildInVisualTree<Image>(child => child is Image);
            _positionLine = AssociatedObject.FindChildInVisualTree<Line>(child => child is Line);

            // If either child is missing, Loaded is never subscribed, so no mouse handler is ever
            // attached and the grid behaves as plain content.
            if (_imageControl is null || _positionLine is null)
            {
                return;
            }

            AssociatedObject.Loaded += OnLoaded;
        }

        #endregion

        #region private methods

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (ItemType != BinItemTypes.Video &&
                ItemType != BinItemTypes.ScreenRecording &&
                ItemType != BinItemTypes.Camera)
            {
                return;
            }

            // Removing each handler before adding it keeps exactly one subscription even if Loaded
            // fires more than once for the same grid.
            AssociatedObject.MouseEnter -= OnMouseEnter;
            AssociatedObject.MouseLeave -= OnMouseLeave;
            AssociatedObject.MouseMove -= OnMouseMove;
            AssociatedObject.PreviewMouseDown -= OnPreviewMouseDown;
            AssociatedObject.PreviewMouseUp -= OnPreviewMouseUp;
            AssociatedObject.MouseEnter += OnMouseEnter;
            AssociatedObject.MouseLeave += OnMouseLeave;
            AssociatedObject.MouseMove += OnMouseMove;
            AssociatedObject.PreviewMouseDown += OnPreviewMouseDown;
            AssociatedObject.PreviewMouseUp += OnPreviewMouseUp;
        }

        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            StartPreview();
        }

        private void StartPreview()
        {
            StartPreviewCommand.Execute(null);
            // The duration is re-read on every start, so scrubbing uses the manager's timeline as
            // it is after StartPreviewCommand has run.
            _videoLength = PreviewManager.GetTimelineDuration();

            // Same remove-then-add pattern, so repeated enter and release events never stack
            // duplicate frame handlers.
            PreviewManager.ReceivedVideoFrameMessage -= ReceivedVideoFrameMessageHandler;
            PreviewManager.ReceivedVideoFrameMessage += ReceivedVideoFrameMessageHandler;

            _positionLine.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Frames may be raised off the UI thread, so the image update is posted to the dispatcher;
        /// the visibility check drops frames that arrive after StopPreview has collapsed the line.
        /// </summary>
        private void ReceivedVideoFrameMessageHandler(object sender, WPFCSRenderLib.EventArguments.ReceivedVideoFrameEventArgs e)
        {
            //Call on UI thread so that the mouse move update can be processed asynchronously
            Application.Current.Dispatcher.BeginInvoke(
                new Action(() =>
                {
                    if (_positionLine.Visibility == Visibility.Visible)
                    {
                        _imageControl.Source = e.VideoFrame.GdiPlusBitmapToWpfBitmap();
                    }
                }));
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            StopPreview();
        }

        private void StopPreview()
        {
            // Unsubscribing before Stop and restoring Thumbnail last means the thumbnail stays
            // shown; any frame already queued is discarded by the visibility check.
            PreviewManager.ReceivedVideoFrameMessage -= ReceivedVideoFrameMessageHandler;

            PreviewManager.Stop();

            _imageControl.Source = Thumbnail;
            _positionLine.Visibility = Visibility.Collapsed;
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Throttle: a move sooner than _frameTimeInterval after the last seek does nothing,
            // not even moving the line.
            if ((DateTime.Now - _lastFrameTime) < _frameTimeInterval)
            {
                return;
            }

            var mousePoint = e.GetPosition(AssociatedObject);

            _positionLine.X1 = mousePoint.X;
            _positionLine.X2 = mousePoint.X;

            /*
             * Clamping from the left by 0: In rare cases mouse X-coordinate was negative.
             * Clamping from the right by 1 i.e. 100%: Videos longer than 8 sec. failed. 
             * That was the case, with mouse X-coordinate beyond right side. With using clamping the video now can be browsed till the end.
             */
            var videoTimeIndex = (mousePoint.X / AssociatedObject.ActualWidth).Clamp(0.0, 1.0);

            // Example: mouse X 150 on a grid 600 wide gives 0.25, and with _videoLength 8000 the
            // target is 2000; X 700 clamps to 1.0, giving 8000. The cast truncates any fraction.
            PreviewManager.SeekToTime((long)(videoTimeIndex * _videoLength));
            // Stamped only after a real seek, so skipped moves do not extend the throttle window.
            _lastFrameTime = DateTime.Now;
        }

        /// <summary>
        /// Pressing a button ends the preview and shows the thumbnail again; the matching release
        /// restarts it.
        /// </summary>
        private void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            StopPreview();
        }

        private void OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            StartPreview();
        }

        #endregion

        #region public properties

        /// <summary>
        /// Read only in OnLoaded, so changing it after load neither adds nor removes the mouse
        /// handlers.
        /// </summary>
        public BinItemTypes ItemType
        {
            get => (BinItemTypes)GetValue(ItemTypeProperty);
            set => SetValue(ItemTypeProperty, value);
        }

        public static readonly DependencyProperty ItemTypeProperty =
            DependencyProperty.Register("ItemType",
                                        typeof(BinItemTypes),
                                        typeof(ScrubToPreviewMediaBehavior));

        /// <summary>
        /// Used without a null check in StartPreview, StopPreview and OnMouseMove, so it must be
        /// set before the mouse first enters the grid.
        /// </summary>
        public IPreviewManager PreviewManager
        {
            get => (IPreviewManager)GetValue(PreviewManagerProperty);
            set => SetValue(PreviewManagerProperty, value);
        }

        public static readonly DependencyProperty PreviewManagerProperty =
            DependencyProperty.Register("PreviewManager",
                                        typeof(IPreviewManager),
                                        typeof(ScrubToPreviewMediaBehavior));

        /// <summary>
        /// Executed with a null parameter at every preview start, before the duration is read.
        /// </summary>
        public ICommand StartPreviewCommand
        {
            get => (ICommand)GetValue(StartPreviewCommandProperty);
            set => SetValue(StartPreviewCommandProperty, value);
        }

        public static readonly DependencyProperty StartPreviewCommandProperty =
            DependencyProperty.Register("StartPreviewCommand",
                                        typeof(ICommand),
                                        typeof(ScrubToPreviewMediaBehavior));


        /// <summary>
        /// Shown in the Image whenever the preview stops.
        /// </summary>
        public BitmapSource Thumbnail
        {
            get => (BitmapSource)GetValue(ThumbnailProperty);
            set => SetValue(ThumbnailProperty, value);
        }

        public static readonly DependencyProperty ThumbnailProperty =
            DependencyProperty.Register("Thumbnail",
                                        typeof(BitmapSource),
                                        typeof(ScrubToPreviewMediaBehavior));

        #endregion
    }
}
