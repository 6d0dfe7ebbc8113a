/*
 * Scrolls a viewer vertically while something is dragged near its top or bottom edge, and speeds
 * up the longer the pointer stays there. A drop, or moving out of the outer quarters, resets the
 * speed.
 */
using System;
using System.Windows;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Drags
{
	public class ScrollWhileDraggingLogic
	{
		private const double MinScrollSpeed = 8;
		private const double MaxScrollSpeed = 256;
		private const int ScrollTolerance = 30;

		private readonly IScrollViewer _scrollViewer;

		private int _scrollCount;

		public ScrollWhileDraggingLogic(IScrollViewer scrollViewer)
		{
			_scrollViewer = scrollViewer ?? throw new ArgumentNullException(nameof(scrollViewer));
		}

		public void HandleDragOver()
		{
			Point position;
			try
			{
				position = _scrollViewer.GetRelativeMousePosition();
			}
			catch (InvalidOperationException)
			{
				return;
			}

			var viewportHeight = _scrollViewer.ViewportHeight;

			// Leaving the outer quarters resets the speed. Scrolling happens only within 30 px of
			// an edge, so between 30 px and a quarter of the height nothing scrolls and nothing
			// resets.
			if (!MouseIsNearEdgeOfViewport(position.Y))
			{
				_scrollCount = 0;
				return;
			}

			//Scroll up if the mouse is within ScrollTolerance pixels from the top of the container
			if (position.Y < ScrollTolerance)
			{
				var speed = GetScrollSpeed();
				_scrollViewer.ScrollToVerticalOffset(_scrollViewer.VerticalOffset - speed);
			}

			else if (position.Y > viewportHeight - ScrollTolerance)
			{
				var speed = GetScrollSpeed();
				_scrollViewer.ScrollToVerticalOffset(_scrollViewer.VerticalOffset + speed);
			}
		}

		public void HandleDrop()
		{
			_scrollCount = 0;
		}

		private bool MouseIsNearEdgeOfViewport(double verticalMousePosition) => verticalMousePosition < _scrollViewer.ViewportHeight * 0.25 || verticalMousePosition > _scrollViewer.ViewportHeight * 0.75;

		private double GetScrollSpeed()
		{
			_scrollCount++;

			// Uses integer division. Counts 1 to 17 give the minimum of 8, count 20 gives 10, and
			// counts from 512 on are capped at 256.
			return Math.Min(Math.Max(_scrollCount / 2, MinScrollSpeed), MaxScrollSpeed);
		}
	}
}
