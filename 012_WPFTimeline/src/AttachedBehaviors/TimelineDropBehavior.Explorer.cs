using System.Linq;
using System.Windows;

namespace WPFTimeline.AttachedBehaviors
{
	public partial class TimelineDropBehavior
	{
		/// <summary>
		/// Keeps the dragged files that can be imported; the drag is valid for the timeline when
		/// at least one can, and only then is the event handled.
		/// </summary>
		protected void Explorer_DragEnter(DragEventArgs e)
		{
			_ValidMediaFilesFromExplorer.Clear();
			if (e.Data.GetData(DataFormats.FileDrop) is string[] files)
			{
				_ValidMediaFilesFromExplorer.AddRange(files.Where(IsImportableFile));
			}
			_IsValidExplorerDragToTimeline = _ValidMediaFilesFromExplorer.Count > 0;
			TimelineVM.IsExplorerDragOverTimeline = _IsValidExplorerDragToTimeline;
			if (_IsValidExplorerDragToTimeline)
			{
				e.Handled = true;
			}
		}
	}
}
