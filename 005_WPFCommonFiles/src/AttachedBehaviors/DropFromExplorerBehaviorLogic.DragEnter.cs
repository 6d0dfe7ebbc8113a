using System.IO;
using System.Linq;
using System.Windows;
using WPFCommonFiles.Drags;

namespace WPFCommonFiles.AttachedBehaviors
{
	public partial class DropFromExplorerBehaviorLogic
	{
		/// <summary>
		/// Takes the dragged files (as long paths) and keeps the allowed formats that one of them
		/// matches. The drag is valid when a format matches, only one does unless several are
		/// allowed, and each matched format that takes one file gets exactly one.
		/// </summary>
		public void DragEnter(DropFromExplorerEventData dropFromExplorerEventData)
		{
			dropFromExplorerEventData.Handled = true;
			_filesToImport = dropFromExplorerEventData.Files.Select(file => _pathHelper.GetLongPath(file)).ToList();
			if (!_filesToImport.Any())
			{
				dropFromExplorerEventData.DragDropAction = DragDropEffects.None;
				return;
			}

			_dragState.IsExplorerDragOverWindow = true;
			_dropFormats = (dropFromExplorerEventData.DropFormats ?? Enumerable.Empty<ExplorerDragDropFormat>())
				.Where(format => _filesToImport.Any(file => IsOfFormat(file, format)))
				.ToList();

			_isValidDrag = _dropFormats.Any()
				&& (_allowMultipleDropFormats || _dropFormats.Count == 1)
				&& _dropFormats.All(format => format.AllowMultiple || _filesToImport.Count(file => IsOfFormat(file, format)) == 1);

			dropFromExplorerEventData.DragDropAction = _isValidDrag ? DragDropEffects.Copy : DragDropEffects.None;
		}

		private static bool IsOfFormat(string file, ExplorerDragDropFormat format)
		{
			return Path.GetExtension(file).ToLower() == format.FileExtensionPattern;
		}
	}
}
