/*
 * Adds auto-scrolling to a ScrollViewer during drag and drop. Drag-over events go to a
 * ScrollWhileDraggingLogic that wraps the viewer, and a drop resets its speed ramp.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Wrappers;

namespace WPFCommonFiles.Drags
{
	public class ScrollWhileDraggingBehavior : Behavior<ScrollViewer>
	{
		private ScrollWhileDraggingLogic _scrollWhileDraggingLogic;

		protected override void OnAttached()
		{
			// A new logic object is created on each attach, so its scroll count starts at zero for
			// each viewer.
			_scrollWhileDraggingLogic = new ScrollWhileDraggingLogic(new ScrollViewerWrapper(AssociatedObject));

			AssociatedObject.PreviewDragOver += ScrollViewer_PreviewDragOver;
			AssociatedObject.PreviewDrop += ScrollViewer_PreviewDrop;
		}

		protected override void OnDetaching()
		{
			base.OnDetaching();
			AssociatedObject.PreviewDragOver -= ScrollViewer_PreviewDragOver;
			AssociatedObject.PreviewDrop -= ScrollViewer_PreviewDrop;
		}

		private void ScrollViewer_PreviewDragOver(object sender, DragEventArgs e)
		{
			// Skips auto-scrolling when the element under the pointer sits inside a ScrollBar, so
			// dragging over the bar itself does not move the content.
			var scrollBarClicked = ((FrameworkElement)e.OriginalSource).FindVisualAncestor<ScrollBar>() != null;

			if (!scrollBarClicked)
			{
				_scrollWhileDraggingLogic.HandleDragOver();
			}
		}

		private void ScrollViewer_PreviewDrop(object sender, DragEventArgs e)
		{
			_scrollWhileDraggingLogic.HandleDrop();
		}
	}
}
