using System.Windows;

namespace WPFCamtasia.AttachedBehaviors
{
    public partial class CaptionFileDropBehavior
    {
        /// <summary>
        /// Collects the dropped files whose extension the captions import supports; the drag is valid
        /// when at least one is found.
        /// </summary>
        private void OnDragEnter(object sender, DragEventArgs e)
        {
            _ValidCaptionFiles.Clear();
            if (e.Data.GetData(DataFormats.FileDrop) is string[] paths)
            {
                foreach (string path in paths)
                {
                    string fullPath = PathHelper?.GetLongPath(path) ?? path;
                    if (CaptionsVM.IsValidCaptionFileExtension(fullPath))
                        _ValidCaptionFiles.Add(fullPath);
                }
            }

            _IsValidCaptionDrag = _ValidCaptionFiles.Count > 0;
            CaptionsVM.IsDraggingValidFile = _IsValidCaptionDrag;
            if (_IsValidCaptionDrag)
                e.Handled = true;
        }
    }
}
