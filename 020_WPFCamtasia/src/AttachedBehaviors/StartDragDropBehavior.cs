using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Xaml.Behaviors;
using ObsaDex.Win32;
using WPFCamtasia.UI;
using WPFCamtasia.ViewModel;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Helpers;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Extends the Behavior class to call MouseDragDrop for almost any UI controls and elements where
    /// drag drop is used.
    /// </summary>
    /// <typeparam name="T">A FrameworkElement type.</typeparam>
    internal abstract class StartDragDropBehavior<T> : Behavior<T>
        where T : FrameworkElement
    {
        /// <summary>
        /// The dependency property that is used to capture the state of what is being dragged.
        /// </summary>
        public static readonly DependencyProperty DragStateProperty = DependencyProperty.Register(
            "DragState",
            typeof(IDragState),
            typeof(StartDragDropBehavior<T>),
            new PropertyMetadata(null));

        public static readonly DependencyProperty DragDataSerializerProperty = DependencyProperty.Register(
            "DragDataSerializer",
            typeof(IDragDataSerializer),
            typeof(StartDragDropBehavior<T>),
            new PropertyMetadata(null));

        /// <summary>
        /// The extended window style that lets mouse input pass through the ghost window.
        /// </summary>
        private const int WsExTransparent = 0x20;

        /// <summary>
        /// Stores the drag ghost item.
        /// </summary>
        private Window _ghostDragItem;

        /// <summary>
        /// Stores the drag ghost item timer.
        /// </summary>
        private DispatcherTimer _ghostPositionTimer;

        /// <summary>
        /// Stores the starting point of the drag drop.
        /// </summary>
        private Point _dragStartPoint;

        /// <summary>
        /// Handles the start of a drag drop operation. Must be overriden by derived classes.
        /// </summary>
        protected internal abstract void MouseDragDrop();

        public T AttachedElement { get; private set; }

        /// <summary>
        /// Gets or sets a value indicating whether the mouse is down.
        /// </summary>
        /// <value><c>true</c> if the mouse is down; otherwise, <c>false</c>.</value>
        public bool IsMouseDown { get; protected internal set; }

        /// <summary>
        /// Gets the view model.
        /// </summary>
        /// <value>Returns an instance for the MainWindowViewModel.</value>
        protected virtual IMainWindowViewModel MainWindowVM => _MainWindowVM ??= _viewModelFactory();

        /// <summary>
        /// Stores the main window view model.
        /// </summary>
        private IMainWindowViewModel _MainWindowVM;

        /// <summary>
        /// Initializes a new instance of the <see cref="StartDragDropBehavior{T}"/> class.
        /// </summary>
        protected StartDragDropBehavior() => _viewModelFactory = ResolveMainWindowViewModel;

        /// <summary>
        /// Sets the view model factory.
        /// </summary>
        /// <param name="viewModelFactory">The view model factory.</param>
        internal void SetViewModelFactory(Func<IMainWindowViewModel> viewModelFactory) =>
            _viewModelFactory = viewModelFactory;

        /// <summary>
        /// Stores the view model factory.
        /// </summary>
        private Func<IMainWindowViewModel> _viewModelFactory;

        /// <summary>
        /// Resolves the main window view model.
        /// </summary>
        /// <returns>Returns a default instance of the MainWindowViewModel.</returns>
        private IMainWindowViewModel ResolveMainWindowViewModel()
        {
            // The view model is taken from the element's own DataContext first, then from the
            // MainWindow ancestor. FindVisualAncestor is not checked for null.
            var viewModel = AttachedElement.DataContext as IMainWindowViewModel;
            if (viewModel == null)
            {
                _mainWindow = AttachedElement.FindVisualAncestor<MainWindow>();
                viewModel = _mainWindow.DataContext as IMainWindowViewModel;
            }
            return viewModel;
        }
        
        private IMainWindow _mainWindow;

        /// <summary>
        /// Method that attaches the behavior to the UIElement.
        /// </summary>
        protected override void OnAttached()
        {
            AttachedElement = AssociatedObject;
            // Preview events are used so the press and move are seen even when a child handles
            // them.
            AttachedElement.PreviewMouseLeftButtonDown += OnAttachedElementPreviewMouseLeftButtonDown;
            AttachedElement.PreviewMouseLeftButtonUp += OnAttachedElementPreviewMouseLeftButtonUp;
            AttachedElement.MouseLeave += OnAttachedElementMouseLeave;
            AttachedElement.PreviewMouseMove += OnAttachedElementPreviewMouseMove;
            DragDrop.AddGiveFeedbackHandler(AttachedElement, FeedbackHandler);
        }

        /// <summary>
        /// Handles the mouse leave event for the attached element.
        /// </summary>
        private void OnAttachedElementMouseLeave(object sender, MouseEventArgs e)
        {
            // Leaving the element with the button still down starts the drag at once, because move
            // events stop once the pointer is outside.
            if (IsMouseDown)
            {
                IsMouseDown = false;
                MouseDragDrop();
            }
        }

        /// <summary>
        /// The current state of the timeline.
        /// </summary>
        public IDragState DragState
        {
            get => (IDragState) GetValue(DragStateProperty);
            set => SetValue(DragStateProperty, value);
        }

        /// <summary>
        /// Tracks a mouse down event.
        /// </summary>
        private void OnAttachedElementPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Positions are taken relative to the main window so they can be compared with later
            // move positions in the same space.
            _dragStartPoint = e.GetPosition(Application.Current.MainWindow);
            IsMouseDown = true;
        }

        /// <summary>
        /// Tracks a mouse up.
        /// </summary>
        private void OnAttachedElementPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e) => IsMouseDown = false;

        /// <summary>
        /// Checks the certain conditions such as whether the main mouse button is pressed,
        /// and the threshold whether the drag needs to occur to determine if the mouse drag drop
        /// needs to be performed.
        /// </summary>
        private void OnAttachedElementPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (IsMouseDown)
            {
                var currentPosition = e.GetPosition(Application.Current.MainWindow);

                // The drag starts only when the move exceeds the system drag threshold on either
                // axis. IsMouseDown is cleared first so that later moves do not start it again.
                if (Math.Abs(currentPosition.X - _dragStartPoint.X) >
                    SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(currentPosition.Y - _dragStartPoint.Y) >
                    SystemParameters.MinimumVerticalDragDistance)
                {
                    IsMouseDown = false;
                    MouseDragDrop();
                }
            }
        }

        /// <summary>
        /// Updates the ghost position that appears when the mouse is dragged.
        /// </summary>
        private void UpdateGhostPosition()
        {
            // A zero DPI means the ghost has no presentation source yet. Returning early keeps the
            // division below from giving infinity.
            var dpi = _ghostDragItem.GetDpiOfVisual();
            //This check is to catch zero error when dpi calculation may not occurr.
            if (dpi.PixelsPerInchX == 0)
            {
                return;
            }

            var position = MouseUtils.GetMousePosition();
            // Screen pixels are divided by the DPI scale to get device-independent units, and the
            // ghost is centred on the cursor. For example, at 150% a mouse X of 900 gives 600, and
            // a 200-wide element gives Left = 500.
            _ghostDragItem.Left = (position.X / dpi.DpiScaleX) - (AttachedElement.ActualWidth / 2);
            _ghostDragItem.Top = (position.Y / dpi.DpiScaleY) - (AttachedElement.ActualHeight / 2);
        }

        /// <summary>
        /// Starts the drag drop for item from MediaBin.
        /// </summary>
        protected virtual DragDropEffects StartDragDrop(string dragDataObject)
        {
            // The ghost is copied from _mainWindow, which is set only when
            // ResolveMainWindowViewModel had to walk up to the MainWindow. If the attached
            // element's DataContext was already the view model, or a factory from
            // SetViewModelFactory was used, _mainWindow is still null here.
            _ghostDragItem = (_mainWindow as Window).GetVisualCopyOfDragElement(AttachedElement);

            // The count badge is added only for a media drag with more than one selected item. A
            // single item needs no count.
            if (DragState.IsMediaDragging && MainWindowVM.MediaBinVM.SelectedItems.Count > 1)
            {
                AddDragCountElement(_ghostDragItem.Content as Grid, MainWindowVM.MediaBinVM.SelectedItems.Count);
            }

            // SourceInitialized fires once the window handle exists, during Show. The handler has
            // to be attached before Show or the transparent style is never applied.
            _ghostDragItem.SourceInitialized += GhostSourceInitialized;
            // The ghost is placed once before Show so it does not appear at its default position
            // for a frame before the first timer tick.
            UpdateGhostPosition();
            _ghostDragItem.Show();
            // The timer is set to 10 ms, so the ghost is moved up to about 100 times a second.
            // DoDragDrop pumps the dispatcher, so the ticks still run during the drag.
            _ghostPositionTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(10) };
            _ghostPositionTimer.Tick += GhostPositionTimerTick;
            _ghostPositionTimer.Start();

            MainWindowVM.DelayedWaveformTracker.IsDelayWaveformLoading = true;
            // Waveform loading is held off only while DoDragDrop runs its modal loop. The flag is
            // cleared right after it returns, but not if it throws, so a failing drag leaves
            // loading delayed.
            var result = DragDrop.DoDragDrop(AttachedElement, dragDataObject, DragDropEffects.Copy);
            MainWindowVM.DelayedWaveformTracker.IsDelayWaveformLoading = false;

            // Teardown undoes the setup in reverse and closes the ghost. The FeedbackHandler check
            // on IsLoaded then skips any late feedback for the closed window.
            _ghostPositionTimer.Tick -= GhostPositionTimerTick;
            _ghostPositionTimer.Stop();
            _ghostDragItem.SourceInitialized -= GhostSourceInitialized;
            _ghostDragItem.Close();

            return result;
        }

        /// <summary>
        /// Adds a drag count to the drag image.
        /// This indicates how many items are being dragged.
        /// </summary>
        /// <param name="parentElement">Where the DragCount should be added to.</param>
        /// <param name="numberOfItems">The number of items being dragged.</param>
        private static void AddDragCountElement(Grid parentElement, int numberOfItems)
        {
            // The ghost's Content may not be a Grid, in which case the badge is skipped.
            if (parentElement == null) return;
            var dragCount = new UI.DragCount() { Count = $"{numberOfItems}" };
            parentElement.Children.Add(dragCount);
        }

        /// <summary>
        /// Handle the tick for the sprite position timer when dragging the sprite.
        /// </summary>
        private void GhostPositionTimerTick(object sender, EventArgs e)
        {
            UpdateGhostPosition();
        }

        /// <summary>
        /// This code prevents the ghost sprite image that's draggable from stealing focus from the
        /// timeline window.
        /// </summary>
        private void GhostSourceInitialized(object sender, EventArgs e)
        {
            var helper = new System.Windows.Interop.WindowInteropHelper(_ghostDragItem);
            var hwnd = helper.Handle;

            var extendedStyle = User32.GetWindowLong(hwnd, WindowLongIndex.GWL_EXSTYLE);
            // The existing extended style is ORed with WS_EX_TRANSPARENT rather than replaced, so
            // the other flags are kept and mouse input passes through the ghost to the drop
            // targets under it.
            User32.SetWindowLong(hwnd, WindowLongIndex.GWL_EXSTYLE, extendedStyle | WsExTransparent);
        }

        /// <summary>
        /// Applies cursor in dragging states.
        /// </summary>
        protected virtual void FeedbackHandler(object sender, GiveFeedbackEventArgs e)
        {
            if (_ghostDragItem == null || !_ghostDragItem.IsLoaded) return;

            // A Copy effect means the cursor is over a target that accepts the drop. The ghost is
            // hidden and the system copy cursor is shown. Otherwise the ghost comes back with the
            // SizeAll cursor.
            if (e.Effects == DragDropEffects.Copy)
            {
                _ghostDragItem.Hide();
                _ghostPositionTimer.Stop();
                e.UseDefaultCursors = true;
            }
            else
            {
                // The ghost is shown again only when it is hidden, so Show and Start are not
                // repeated on every feedback event.
                if (!_ghostDragItem.IsVisible)
                {
                    _ghostDragItem.Show();
                    _ghostPositionTimer.Start();
                }
                e.UseDefaultCursors = false;
                Mouse.SetCursor(Cursors.SizeAll);
            }
            e.Handled = true;
        }

        /// <summary>
        /// Optional drag data serializer for drag operations.
        /// </summary>
        public IDragDataSerializer DragDataSerializer
        {
            get => (IDragDataSerializer) GetValue(DragDataSerializerProperty);
            set => SetValue(DragDataSerializerProperty, value);
        }
    }
}
