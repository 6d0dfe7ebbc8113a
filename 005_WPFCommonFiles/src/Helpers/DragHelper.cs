using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace WPFCommonFiles.Helpers
{
	/// <summary>
	/// Helpers for drags that start in the editor.
	/// </summary>
	public static class DragHelper
	{
		/// <summary>
		/// The floating copy of a dragged element: a borderless, see-through window of the
		/// element's size, owned by owner, whose content is a Grid painted with the element's
		/// current look, so callers can add more to the Grid (such as the count of dragged items).
		/// </summary>
		public static Window GetVisualCopyOfDragElement(this Window owner, FrameworkElement dragElement)
		{
			var copy = new Grid();
			copy.Children.Add(new Rectangle
			{
				Width = dragElement.ActualWidth,
				Height = dragElement.ActualHeight,
				Fill = new VisualBrush(dragElement)
			});

			return new Window
			{
				Owner = owner,
				WindowStyle = WindowStyle.None,
				AllowsTransparency = true,
				Background = Brushes.Transparent,
				ShowInTaskbar = false,
				ShowActivated = false,
				Topmost = true,
				SizeToContent = SizeToContent.WidthAndHeight,
				Content = copy
			};
		}
	}
}
