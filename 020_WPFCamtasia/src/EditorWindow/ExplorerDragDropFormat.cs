/*
 * Pairs a file extension to match against dropped files with the target that imports them, and
 * with whether several matching files may be dropped at once. The constructor rejects a null or
 * empty extension and a null target.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using WPFCamtasia.ViewModel;

namespace WPFCamtasia.EditorWindow
{
    [ExcludeFromCodeCoverage]
    public class ExplorerDragDropFormat
    {
        public ExplorerDragDropFormat(string fileExtensionPattern, IFileDropTarget dropTarget, bool allowMultiple)
        {
            if (string.IsNullOrEmpty(fileExtensionPattern))
            {
                throw new ArgumentNullException(nameof(fileExtensionPattern));
            }

            FileExtensionPattern = fileExtensionPattern;
            AllowMultiple = allowMultiple;
            DropTarget = dropTarget ?? throw new ArgumentNullException(nameof(dropTarget));
        }

        /// <summary>
        /// Compared with exact, case-sensitive string equality against Path.GetExtension, so it
        /// must include the leading dot, as in ".mp4".
        /// </summary>
        public string FileExtensionPattern { get; }

        public IFileDropTarget DropTarget { get; }

        public bool AllowMultiple { get; }
    }
}
