using System.Linq;
using System.Windows;
using WPFCommonFiles.Helpers;

namespace WPFCamtasia.MediaBin
{
	internal partial class MediaBinDropFromExplorerBehavior
	{
		/// <summary>
		/// Keeps the dropped files, by their long paths, that the importer can take; the drag is
		/// valid when there is one and it comes from outside the editor.
		/// </summary>
		private void OnDragEnter(object sender, DragEventArgs args)
		{
			if (args.Data.GetData(DataFormats.FileDrop) is not string[] allFiles)
			{
				return;
			}

			_ValidMediaFiles = allFiles.Select(PathHelper.GetLongPath).Where(CanImportFile).ToList();
			_IsValidDragToMediaBin = _ValidMediaFiles.Count > 0 && DragHelper.IsValidExplorerDrag(AssociatedObject);

			if (_IsValidDragToMediaBin)
			{
				args.Effects = DragDropEffects.Copy;
				args.Handled = true;
			}
		}
	}
}
