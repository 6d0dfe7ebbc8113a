/*
 * Decides whether files dragged from the shell may be dropped on the window, and hands the
 * matching ones to an import target. DragEnter picks a drop format, keeps the files with that
 * format's extension and records whether the drag is valid. DragOver reports that stored verdict,
 * and DragLeave and Drop clear it. Every call marks its event handled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using WPFCommonFiles.Drags;
using WPFSharedFiles;

namespace WPFCamtasia.EditorWindow
{
    public class MainWindowDropFromExplorerBehaviorLogic
    {
        private readonly IDragState _dragState;
        private readonly IApplicationMainWindowWrapper _mainWindowWrapper;

        private bool _isValidDrag;
        private ExplorerDragDropFormat _dropFormat;
        private IEnumerable<string> _filesToImport;

        public MainWindowDropFromExplorerBehaviorLogic(IDragState dragState,
            IApplicationMainWindowWrapper mainWindowWrapper)
        {
            _dragState = dragState ?? throw new ArgumentNullException(nameof(dragState));
            _mainWindowWrapper = mainWindowWrapper ?? throw new ArgumentNullException(nameof(mainWindowWrapper));
        }

        public void DragEnter(DropFromExplorerEventData dropFromExplorerEventData)
        {
            _filesToImport = Enumerable.Empty<string>();
            dropFromExplorerEventData.Handled = true;

            // With no files the method returns before touching the drag state or the stored
            // format.
            if (!dropFromExplorerEventData.Files.Any())
            {
                dropFromExplorerEventData.DragDropAction = DragDropEffects.None;
                return;
            }

            // Set whenever files are present, even when no format turns out to match.
            _dragState.IsExplorerDragOverWindow = true;
            _dropFormat = GetDropFormat(dropFromExplorerEventData);

            if (_dropFormat != null)
            {
                // This is a deferred LINQ query: it is run again over the event's file list when
                // counted below and when ImportFiles enumerates it.
                _filesToImport = dropFromExplorerEventData.Files.
                    Where(file => _dropFormat.FileExtensionPattern == Path.GetExtension(file));

                // Example: three .mp4 files with AllowMultiple false give a count of 3, so the
                // drag is refused; a single matching file is always accepted.
                _isValidDrag = _dropFormat.AllowMultiple || _filesToImport.Count() == 1;
            }

            dropFromExplorerEventData.DragDropAction = _isValidDrag ? DragDropEffects.Copy : DragDropEffects.None;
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
            _mainWindowWrapper.Activate();
            dropFromExplorerEventData.Handled = true;
            // Imports the files filtered at enter; if no format matched, nothing is imported.
            _dropFormat?.DropTarget?.ImportFiles(_filesToImport);
            ResetCurrentDragInfo();
        }

        private void ResetCurrentDragInfo()
        {
            _dragState.IsExplorerDragOverWindow = false;
            _dropFormat = null;
            _isValidDrag = false;
        }

        private ExplorerDragDropFormat GetDropFormat(DropFromExplorerEventData dropFromExplorerEventData)
        {
            // Formats are tried in order, and the first whose extension equals any dragged file's
            // extension wins. Example: formats .mp4 then .trec, with files a.trec and b.mp4,
            // choose .mp4, so only b.mp4 is imported.
            return dropFromExplorerEventData.DropFormats
                .FirstOrDefault(format => dropFromExplorerEventData.Files.Any(file =>
                    format.FileExtensionPattern == Path.GetExtension(file)));
        }
    }
}
