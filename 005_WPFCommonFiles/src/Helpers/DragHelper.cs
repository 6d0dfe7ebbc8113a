using System;
using Path = System.IO.Path;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;
using SharedManagedTypes.SupportedFileExtensions;
using WPFCommonFiles.SupportedFileExtensions;

namespace WPFCommonFiles.Helpers
{
	/// <summary>
	/// Helpers for drags that start in the editor.
	/// </summary>
	public static class DragHelper
	{
		private static readonly SupportedFileExtensionChecker _supportedFileExtensionChecker = new SupportedFileExtensionChecker();

		[DllImport("user32.dll")]
		[return: MarshalAs(UnmanagedType.Bool)]
		private static extern bool IsWindowEnabled(IntPtr hWnd);

		/// <summary>
		/// Whether a drag from the file explorer may be taken by target: it must be enabled, and
		/// its window must not be disabled by a modal dialog (the system still hands drags to
		/// windows that a dialog has disabled). The dragged data is checked by the callers.
		/// </summary>
		public static bool IsValidExplorerDrag(FrameworkElement target)
		{
			if (target == null || !target.IsEnabled)
			{
				return false;
			}

			var window = Window.GetWindow(target);
			if (window == null)
			{
				return true;
			}

			var handle = new WindowInteropHelper(window).Handle;
			return handle == IntPtr.Zero || IsWindowEnabled(handle);
		}

		/// <summary>
		/// Any importable media file: images, video and audio, and presentations when
		/// includePresentations is set (the media bin hands them to the import modules).
		/// </summary>
		public static bool IsValidMediaFileExtension(string fileName, bool includePresentations = false)
		{
			var extension = Path.GetExtension(fileName);
			return includePresentations
				? _supportedFileExtensionChecker.IsExtensionSupported(extension)
				: _supportedFileExtensionChecker.IsExtensionSupportedOnTimeline(extension);
		}

		/// <summary>
		/// An image or a video.
		/// </summary>
		public static bool IsValidVisualMediaFileExtension(string fileName)
		{
			return _supportedFileExtensionChecker.IsVideoOrImageExtensionSupported(Path.GetExtension(fileName));
		}

		public static bool IsValidImageFileExtension(string fileName)
		{
			return _supportedFileExtensionChecker.IsImageExtensionSupported(Path.GetExtension(fileName));
		}

		public static bool IsValidVideoFileExtension(string fileName)
		{
			return _supportedFileExtensionChecker.IsVideoExtensionSupported(Path.GetExtension(fileName));
		}

		public static bool IsValidAudioMediaFileExtension(string fileName)
		{
			return _supportedFileExtensionChecker.IsAudioExtensionSupported(Path.GetExtension(fileName));
		}

		/// <summary>
		/// A project file (.tscproj or the older .camproj), in any case.
		/// </summary>
		public static bool IsValidProjectFileExtension(string fileName)
		{
			var extension = Path.GetExtension(fileName);
			return string.Equals(extension, DefaultSupportedFileExtensions.TscProjExtension, StringComparison.OrdinalIgnoreCase)
				|| string.Equals(extension, DefaultSupportedFileExtensions.CamProjExtension, StringComparison.OrdinalIgnoreCase);
		}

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
