/*
 * Holds the state of a drop from Explorer: the requested effect, a handled flag, the accepted drop
 * formats and the dropped file paths. Each path's extension is lowercased.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace WPFCommonFiles.Drags
{

	public class DropFromExplorerEventData
	{
		public DragDropEffects DragDropAction { get; set; }
		public bool Handled { get; set; }

		public IEnumerable<string> Files { get; }

		public IEnumerable<ExplorerDragDropFormat> DropFormats { get; }

		public DropFromExplorerEventData(DragDropEffects dragDropEffects, bool handled, IDataObject dataObject, IEnumerable<ExplorerDragDropFormat> dropFormats)
		{
			DragDropAction = dragDropEffects;
			Handled = handled;
			// GetDragContent is an iterator, so the data object is read only when Files is
			// enumerated, and it is read again on each enumeration.
			Files = GetDragContent(dataObject);
			DropFormats = dropFormats;
		}


		private IEnumerable<string> GetDragContent(IDataObject dataObject)
		{
			// Yields nothing when the data holds no file-drop string array or when the array is
			// empty.
			if (!(dataObject.GetData(DataFormats.FileDrop) is string[] fileNames) || fileNames.Length == 0)
			{
				yield break;
			}

			foreach (var fileName in fileNames)
			{
				var extension = Path.GetExtension(fileName);
				// Only the extension changes case. For example, C:\Dir\Clip.WAV becomes
				// C:\Dir\Clip.wav, and a name with no extension passes through unchanged.
				yield return string.IsNullOrEmpty(extension) ? fileName : Path.ChangeExtension(fileName, extension.ToLower());
			}

		}
	}
}
