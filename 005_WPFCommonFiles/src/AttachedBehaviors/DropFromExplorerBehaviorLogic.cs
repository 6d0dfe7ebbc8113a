/*
 * Holds the state of one drag from Explorer and answers the drag events passed in by
 * DropFromExplorerBehavior. DragOver reports Copy or None from the valid-drag flag, and DragLeave
 * and Drop mark the event handled and reset the shared drag state. Drop also gives each configured
 * format's drop target the files whose extension matches that format.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using WPFCommonFiles.Drags;
using WPFSharedFiles.Paths;

namespace WPFCommonFiles.AttachedBehaviors
{
	public partial class DropFromExplorerBehaviorLogic
	{
		private readonly IDragState _dragState;
		private readonly IPathHelper _pathHelper;
		private readonly bool _allowMultipleDropFormats;

		#region Drag state
		private bool _isValidDrag;
		private List<ExplorerDragDropFormat> _dropFormats;
		private IEnumerable<string> _filesToImport;
		#endregion

		public DropFromExplorerBehaviorLogic(IDragState dragState, IPathHelper pathHelper, bool allowMultipleDropFormats)
		{
			_dragState = dragState ?? throw new ArgumentNullException("dragState");
			_pathHelper = pathHelper ?? throw new ArgumentNullException("pathHelper");
			_allowMultipleDropFormats = allowMultipleDropFormats;
		}

		public void DragOver(DropFromExplorerEventData dropFromExplorerEventData)
		{
			dropFromExplorerEventData.Handled = true;
			dropFromExplorerEventData.DragDropAction = _isValidDrag ? DragDropEffects.Copy : DragDropEffects.None;
		}

		public void DragLeave(DropFromExplorerEventData dropFromExplorerEventData)
		{
			dropFromExplorerEventData.Handled = true;
			ResetCurrentDragInfo();
		}

		public void Drop(DropFromExplorerEventData dropFromExplorerEventData)
		{
			dropFromExplorerEventData.Handled = true;
			
			// _dropFormats and _filesToImport must be assigned before Drop, because both are
			// enumerated here. The lower-cased extension, dot included, must equal
			// FileExtensionPattern exactly: "C:\clips\Intro.MP4" gives ".mp4", which matches only
			// the pattern ".mp4".
			foreach(ExplorerDragDropFormat dropFormat in _dropFormats)
			{
				dropFormat.DropTarget?.ImportFiles(_filesToImport.Where((file) => Path.GetExtension(file).ToLower() == dropFormat.FileExtensionPattern));
			}

			ResetCurrentDragInfo();
		}

		private void ResetCurrentDragInfo()
		{
			// Clearing IsExplorerDragOverWindow on the shared IDragState tells other holders of it
			// that the drag has ended.
			_dragState.IsExplorerDragOverWindow = false;
			_dropFormats = null;
			_isValidDrag = false;
		}
	}
}
