/*
 * Auto-scrolls a ScrollViewer while something is dragged over it. Each drag-over update near the
 * top or bottom edge shifts the vertical offset, and the step grows the longer the pointer stays
 * near an edge. The only state kept between events is a counter of edge updates. It sets the step
 * size and is reset on a drop or when the pointer returns to the middle half of the viewport.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;
using WPFCommonControls.ExtensionMethods;

namespace WPFCamtasia.AttachedBehaviors
{
	class AssetScrollWhileDraggingBehavior : Behavior<ScrollViewer>
	{
		protected override void OnAttached()
		{
			_attachedScrollViewer = AssociatedObject;

			_attachedScrollViewer.PreviewDragOver += PreviewDragOver;
			_attachedScrollViewer.PreviewDrop += PreviewDrop;
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();

			_attachedScrollViewer.PreviewDragOver -= PreviewDragOver;
			_attachedScrollViewer.PreviewDrop -= PreviewDrop;
		}

		private void PreviewDrop(object sender, DragEventArgs e)
		{
			_dragUpdatesNearEdgeOfTimelineCount = 0;
		}

		private void PreviewDragOver(object sender, DragEventArgs e)
		{
			// Updates whose source lies inside a ScrollBar are ignored and leave the counter
			// unchanged.
			var originalSource = (FrameworkElement)e.OriginalSource;

			var originalSourceIsScrollBar = originalSource.FindVisualAncestor<ScrollBar>();
			if (originalSourceIsScrollBar != null)
				return;

			Point pos;
			try
			{
				// If the position cannot be read, this update is skipped.
				pos = _attachedScrollViewer.GetRelativeMousePosition();
			}
			catch (System.InvalidOperationException)
			{
				return;
			}

			var height = _attachedScrollViewer.ViewportHeight;

			//only try to autoscroll the bin when the mouse is in the middle half of the timeline
			//this works pretty well and is consistent with the timeline behavior
			if (pos.Y > height / 4 && pos.Y < height * 3 / 4)
			{
				_dragUpdatesNearEdgeOfTimelineCount = 0;
				return;
			}

			// This is the top 30-unit band. Between this band and the middle half neither branch
			// runs, so the counter is kept. The step is half the count (integer division), clamped
			// to 8–256: a count of 1 gives 0, raised to 8; 20 gives 10; 600 gives 300, capped at
			// 256.
			if (pos.Y < _scrollTolerance)
			{
				_dragUpdatesNearEdgeOfTimelineCount++;

				var acceleratedScrollDelta = System.Math.Max(_dragUpdatesNearEdgeOfTimelineCount / 2, Min_Accelerated_Scroll_Delta);
				acceleratedScrollDelta = System.Math.Min(acceleratedScrollDelta, Max_Accelerated_Scroll_Delta);

				_attachedScrollViewer.ScrollToVerticalOffset(_attachedScrollViewer.VerticalOffset - acceleratedScrollDelta);
			}
			else if (pos.Y > height - _scrollTolerance)
			{
				_dragUpdatesNearEdgeOfTimelineCount++;

				var acceleratedScrollDelta = System.Math.Max(_dragUpdatesNearEdgeOfTimelineCount / 2, Min_Accelerated_Scroll_Delta);
				acceleratedScrollDelta = System.Math.Min(acceleratedScrollDelta, Max_Accelerated_Scroll_Delta);

				_attachedScrollViewer.ScrollToVerticalOffset(_attachedScrollViewer.VerticalOffset + acceleratedScrollDelta);
			}
		}

		private ScrollViewer _attachedScrollViewer;

		private int _dragUpdatesNearEdgeOfTimelineCount;

		private readonly int _scrollTolerance = 30;
		private const double Min_Accelerated_Scroll_Delta = 8;
		private const double Max_Accelerated_Scroll_Delta = 256;
	}
}
