/*
 * Carries the state of an Explorer drag onto the editor window: the requested effect, a handled
 * flag that receivers can set, the offered drop formats, and the dropped file paths with each
 * extension lowercased.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;

namespace WPFCamtasia.EditorWindow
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
			Files = GetDragContent(dataObject);
			DropFormats = dropFormats;
		}

		/// <summary>
		/// Returns the contents of a drag.  Currently only handles file drops.
		/// </summary>
		private IEnumerable<string> GetDragContent(IDataObject dataObject)
		{
			// Runs lazily when Files is enumerated, not in the constructor, and a non-file drop or
			// an empty list yields nothing. Example: "D:\Clip.MP4" becomes "D:\Clip.mp4", while
			// "D:\README" passes through unchanged.
			if (!(dataObject.GetData(DataFormats.FileDrop) is string[] files) || files.Length == 0)
			{
				yield break;
			}

			foreach (var file in files)
			{
				var extension = Path.GetExtension(file);
				yield return string.IsNullOrEmpty(extension) ? file : Path.ChangeExtension(file, extension.ToLowerInvariant());
			}
		}
	}
}
