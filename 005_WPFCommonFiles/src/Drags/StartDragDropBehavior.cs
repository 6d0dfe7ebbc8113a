/*
 * Starts a drag from an element once the left button is held and the pointer either moves past the
 * system drag distance or leaves the element. MouseDragDrop, supplied by subclasses, builds the
 * payload and calls StartDragDrop. That method shows a click-through ghost copy of the element
 * that follows the pointer on a 10 ms timer, publishes started and completed events around the
 * blocking DoDragDrop call, and tears down the timers and the ghost in finally. While the target
 * accepts a copy, the ghost is hidden; otherwise it reappears after a 75 ms debounce.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using Microsoft.Xaml.Behaviors;
using Prism.Events;
using ObsaDex.Win32;
using User32 = ObsaDex.Win32.User32;
using WPFCommonFiles.Helpers;

namespace WPFCommonFiles.Drags
{
	public abstract class StartDragDropBehavior : Behavior<FrameworkElement>
	{
		/// <summary>
		/// Exists only while StartDragDrop runs and is null before and after, which FeedbackHandler
		/// and the debounce tick rely on.
		/// </summary>
		private Window _ghostDragItem;
		private DispatcherTimer _ghostPositionTimer;
		private DispatcherTimer _ghostShowDebounceTimer;
		/// <summary>
		/// Press position relative to the main window, compared with move positions in the same
		/// space.
		/// </summary>
		private Point _dragStartPoint;

		public static readonly DependencyProperty DragStateProperty = DependencyProperty.Register(
			nameof(DragState),
			typeof(IDragState),
			typeof(StartDragDropBehavior),
			new PropertyMetadata(null));

		public IDragState DragState
		{
			get => (IDragState) GetValue(DragStateProperty);
			set => SetValue(DragStateProperty, value);
		}

		public static readonly DependencyProperty DragDataSerializerProperty = DependencyProperty.Register(
			nameof(DragDataSerializer),
			typeof(IDragDataSerializer),
			typeof(StartDragDropBehavior),
			new PropertyMetadata(null));

		public IDragDataSerializer DragDataSerializer
		{
			get => (IDragDataSerializer) GetValue(DragDataSerializerProperty);
			set => SetValue(DragDataSerializerProperty, value);
		}

		public static readonly DependencyProperty EventAggregatorProperty = DependencyProperty.Register(
			nameof(EventAggregator),
			typeof(IEventAggregator),
			typeof(StartDragDropBehavior),
			new PropertyMetadata(null));

		public IEventAggregator EventAggregator
		{
			get => (IEventAggregator) GetValue(EventAggregatorProperty);
			set => SetValue(EventAggregatorProperty, value);
		}

		public bool IsMouseDown { get; protected set; }

		public bool HasDoubleClicked { get; protected set; }

		protected override void OnAttached()
		{
			AssociatedObject.PreviewMouseLeftButtonDown += OnAttachedElementPreviewMouseLeftButtonDown;
			AssociatedObject.PreviewMouseLeftButtonUp += OnAttachedElementPreviewMouseLeftButtonUp;
			AssociatedObject.MouseLeave += OnAttachedElementMouseLeave;
			AssociatedObject.PreviewMouseMove += OnAttachedElementPreviewMouseMove;
		}

		private void OnAttachedElementMouseLeave(object sender, MouseEventArgs e)
		{
			if (!IsMouseDown)
			{
				return;
			}

			IsMouseDown = false;
			// Leaving the element after a double click clears the flag and starts no drag.
			if (HasDoubleClicked)
			{
				HasDoubleClicked = false;
				return;
			}

			MouseDragDrop();
		}

		private void OnAttachedElementPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			// Measured against Application.Current.MainWindow, like the positions in the move
			// handler.
			_dragStartPoint = e.GetPosition(Application.Current.MainWindow);
			IsMouseDown = true;
			// The flag stays set until the button is released or the pointer leaves the element.
			if (e.ClickCount > 1)
			{
				HasDoubleClicked = true;
			}
		}

		private void OnAttachedElementPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			IsMouseDown = false;
			HasDoubleClicked = false;
		}

		private void OnAttachedElementPreviewMouseMove(object sender, MouseEventArgs e)
		{
			if (IsMouseDown)
			{
				var point = e.GetPosition(Application.Current.MainWindow);

				// The drag starts when either axis exceeds its system minimum. For example, with a
				// minimum of 4, a move of 5 px right and 0 px down is enough. Unlike the leave
				// handler, this path ignores HasDoubleClicked.
				if (Math.Abs(point.X - _dragStartPoint.X) > SystemParameters.MinimumHorizontalDragDistance ||
					Math.Abs(point.Y - _dragStartPoint.Y) > SystemParameters.MinimumVerticalDragDistance)
				{
					// Cleared before the drag so later move or leave events do not start a second
					// one.
					IsMouseDown = false;
					MouseDragDrop();
				}
			}
		}

		protected abstract void MouseDragDrop();

		private void UpdateGhostPosition()
		{
			// Divides the pointer position by the ghost's DPI scale and centres the ghost on it.
			// For example, at scale 1.5, x=300 with a 100-wide element gives Left = 300/1.5 - 50 =
			// 150.
			var dpiScale = _ghostDragItem.GetDpiOfVisual();
			if (dpiScale.PixelsPerInchX == 0)
			{
				return;
			} // Avoid NaNs when monitor is still initializing

			var mousePosition = MouseUtils.GetMousePosition();
			_ghostDragItem.Left = mousePosition.X / dpiScale.DpiScaleX - AssociatedObject.ActualWidth / 2;
			_ghostDragItem.Top = mousePosition.Y / dpiScale.DpiScaleY - AssociatedObject.ActualHeight / 2;
		}

		/// <summary>
		/// EventAggregator must be set before this runs. The returned effect is None if the drag
		/// throws.
		/// </summary>
		protected virtual DragDropEffects StartDragDrop(string dragDataObject, int dragItemsCount)
		{
			_ghostDragItem = DragHelper.GetVisualCopyOfDragElement(Application.Current.MainWindow, AssociatedObject);

			if (dragItemsCount > 1)
			{
				// The count badge is added only if the ghost's content is a Grid.
				AddDragCountElement(_ghostDragItem.Content as Grid, dragItemsCount);
			}

			// Hooked before Show so it runs when the window handle is created.
			_ghostDragItem.SourceInitialized += GhostSourceInitialized;
			// Positioned before showing so the ghost appears at the pointer.
			UpdateGhostPosition();
			_ghostDragItem.Show();
			_ghostPositionTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(10) };
			_ghostPositionTimer.Tick += GhostPositionTimerTick;
			// Created stopped; FeedbackHandler starts it when the ghost must reappear.
			_ghostShowDebounceTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(75) };
			_ghostShowDebounceTimer.Tick += OnGhostShowDebounceTimerTick;
			_ghostPositionTimer.Start();
			EventAggregator.GetEvent<ToolDragDropStartedEvent>().Publish();
			DragDropEffects effect = DragDropEffects.None;
			DragDrop.AddGiveFeedbackHandler(AssociatedObject, FeedbackHandler);
			try
			{
				// Blocks until the drop finishes or is cancelled, offering only Copy.
				effect = DragDrop.DoDragDrop(AssociatedObject,
					dragDataObject,
					DragDropEffects.Copy);
			}
			catch (Exception)
			{
			}
			finally
			{
				// Cleanup runs even after an exception, so the completed event follows every
				// started event published above, and the ghost never outlives the drag.
				DragDrop.RemoveGiveFeedbackHandler(AssociatedObject, FeedbackHandler);
				EventAggregator.GetEvent<ToolDragDropCompletedEvent>().Publish();
				_ghostPositionTimer.Tick -= GhostPositionTimerTick;
				_ghostPositionTimer.Stop();
				_ghostPositionTimer = null;
				_ghostShowDebounceTimer.Tick -= OnGhostShowDebounceTimerTick;
				_ghostShowDebounceTimer.Stop();
				_ghostShowDebounceTimer = null;
				_ghostDragItem.SourceInitialized -= GhostSourceInitialized;
				_ghostDragItem.Close();
				_ghostDragItem = null;
			}

			return effect;
		}

		private static void AddDragCountElement(Grid parentElement, int numberOfItems)
		{
			if (parentElement == null)
			{
				return;
			}

			var dragCount = new DragCount
			{
				Count = numberOfItems.ToString()
			};
			parentElement.Children.Add(dragCount);
		}


		private void GhostPositionTimerTick(object sender, EventArgs e)
		{
			UpdateGhostPosition();
		}
		private void GhostSourceInitialized(object sender, EventArgs e)
		{
			var hWnd = new WindowInteropHelper(_ghostDragItem).Handle;
			// WS_EX_TRANSPARENT lets mouse input pass through the ghost to the windows beneath, so
			// drop targets stay reachable.
			var extendedStyle = User32.GetWindowLong(hWnd, WindowLongIndex.GWL_EXSTYLE);
			User32.SetWindowLong(hWnd, WindowLongIndex.GWL_EXSTYLE, extendedStyle | WindowStylesEX.WS_EX_TRANSPARENT);
		}
		protected virtual void FeedbackHandler(object sender, GiveFeedbackEventArgs e)
		{
			// Feedback arriving before the ghost loads or after teardown is swallowed without
			// cursor changes.
			if (_ghostDragItem == null || !_ghostDragItem.IsLoaded)
			{
				e.Handled = true;
				return;
			}
			// A target accepting the copy hides the ghost and shows the system copy cursor.
			if (e.Effects == DragDropEffects.Copy)
			{
				_ghostShowDebounceTimer.Stop();
				_ghostDragItem.Hide();
				_ghostPositionTimer.Stop();
				e.UseDefaultCursors = true;
			}
			else
			{
				var dragItemVisible = _ghostDragItem.IsVisible;
				// Starts the debounce only if it is not already running, so repeated feedback does
				// not restart the 75 ms wait.
				if (!dragItemVisible && !_ghostShowDebounceTimer.IsEnabled)
				{
					_ghostShowDebounceTimer.Start();
				}

				e.UseDefaultCursors = false;
				// SizeAll shows while the ghost is visible, and Arrow shows while waiting for it
				// to reappear.
				Mouse.SetCursor(dragItemVisible ? Cursors.SizeAll : Cursors.Arrow);
			}

			e.Handled = true;
		}

		private void OnGhostShowDebounceTimerTick(object sender, EventArgs e)
		{
			_ghostShowDebounceTimer.Stop();
			// Stop() may not immediately prevent the event 
			if (_ghostDragItem != null && !_ghostDragItem.IsVisible)
			{
				UpdateGhostPosition();
				_ghostDragItem.Show();
				Mouse.SetCursor(Cursors.SizeAll);
				// Null-conditional because the finally block of StartDragDrop sets the timer to
				// null.
				_ghostPositionTimer?.Start();
			}
		}
	}
}
