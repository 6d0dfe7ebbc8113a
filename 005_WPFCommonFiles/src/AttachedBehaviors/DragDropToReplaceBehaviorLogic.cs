/*
 * Holds the state and rules of a replace-by-drop apart from WPF events: whether exactly one file
 * may be dropped, which file it is, which effect to report and when to run the replace command.
 * CanDropFile refuses anything but a single file, then any extension listed in
 * UnsupportedFileExtensions, then asks the extension checker according to SupportedFileCategory.
 * Tool drags are decoded by the serializer: library drags give media paths directly, and
 * asset-panel drags are expanded into source files through AssetMediaRetriever. OnDrop and
 * GetDragDropEffects rely on the validity that OnDragEnter stored.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using InteropDependencies.AssetLibrary;
using InteropDependencies.Media;
using NeverTranslateNS;
using SharedManagedTypes.SupportedFileExtensions;
using WPFCommonFiles.Drags;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class DragDropToReplaceBehaviorLogic
    {
        private readonly IDragDataSerializer _dragDataSerializer;
        private readonly ISupportedFileExtensionChecker _supportedFileExtensionChecker;
        private readonly ICommand _replaceCommand;

        public SupportedFileCategories SupportedFileCategory { get; set; }
        public IAssetMediaRetriever AssetMediaRetriever { get; set; }
        public IEnumerable<string> UnsupportedFileExtensions { get; set; } = Enumerable.Empty<string>();

        /// <summary>
        /// Holds the result of the last OnDragEnter and decides both the reported effect and
        /// whether OnDrop acts.
        /// </summary>
        private bool _isValidFile;
        /// <summary>
        /// OnDragLeave clears this path but leaves _isValidFile unchanged.
        /// </summary>
        private string _fileToReplaceWith = string.Empty;

        public DragDropToReplaceBehaviorLogic(IDragDataSerializer dragDataSerializer,
            ISupportedFileExtensionChecker supportedFileExtensionChecker, ICommand replaceCommand)
        {
            _dragDataSerializer = dragDataSerializer ?? throw new ArgumentNullException(nameof(dragDataSerializer));
            _supportedFileExtensionChecker =
                supportedFileExtensionChecker ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));
            _replaceCommand = replaceCommand ?? throw new ArgumentNullException(nameof(replaceCommand));
        }

        public void OnDragEnter(params string[] files)
        {
            _isValidFile = CanDropFile(files);
            if (_isValidFile)
            {
                // There is exactly one file here, because CanDropFile accepts only arrays of
                // length one.
                _fileToReplaceWith = files.First();
            }
        }

        public void OnDrop()
        {
            if (!_isValidFile)
            {
                return;
            }

            // The command parameter is the path string of the single accepted file.
            _replaceCommand.Execute(_fileToReplaceWith);
        }

        public void OnDragLeave()
        {
            _fileToReplaceWith = string.Empty;
        }

        public DragDropEffects GetDragDropEffects()
        {
            return _isValidFile ? DragDropEffects.Copy : DragDropEffects.None;
        }

        public bool CanDropFile(params string[] filesToDrop)
        {
            // A null or empty array, or one with several files, is refused; an asset that expands
            // to two source files is refused for the same reason.
            if (filesToDrop is null || filesToDrop.Length != 1)
            {
                return false;
            }

            var fileExtension = Path.GetExtension(filesToDrop.First());
            // For example, "photo.JPG" gives ".JPG", then "*.JPG", then "*.jpg", and that string
            // is looked up in the list with the default case-sensitive comparison. The checker
            // below still receives ".JPG".
            if (UnsupportedFileExtensions.Contains(("*" + fileExtension).NeverTranslate().ToLower()))
            {
                return false;
            }

            // Any category not listed here refuses the drop.
            return SupportedFileCategory switch
            {
                SupportedFileCategories.ImageVideo => _supportedFileExtensionChecker.IsExtensionSupported(fileExtension),
                SupportedFileCategories.VideoImage => _supportedFileExtensionChecker.IsVideoOrImageExtensionSupported(fileExtension),
                SupportedFileCategories.Image => _supportedFileExtensionChecker.IsImageExtensionSupported(fileExtension),
                SupportedFileCategories.Video => _supportedFileExtensionChecker.IsVideoExtensionSupported(fileExtension),
                SupportedFileCategories.Audio => _supportedFileExtensionChecker.IsAudioExtensionSupported(fileExtension),
                _ => false,
            };
        }

        public bool IsValidDragFromTools(string? dragData)
        {
            if (string.IsNullOrEmpty(dragData))
            {
                return false;
            }

            var draggingDataInfo = _dragDataSerializer.Deserialize(dragData!);
            // Only drags from the library or the asset panel count as valid.
            return draggingDataInfo.DragSource is DragSource.Library or DragSource.AssetPanel;
        }

        public string[] GetFilesDraggedFromToolsToDrop(string? dragData)
        {
            if (string.IsNullOrEmpty(dragData))
            {
                return Array.Empty<string>();
            }

            var draggingDataInfo = _dragDataSerializer.Deserialize(dragData);

            // This local function uses the decoded drag info and is called only for asset-panel
            // drags.
            string[] AssetMediaFiles()
            {
                if (AssetMediaRetriever is null)
                {
                    return Array.Empty<string>();
                }

                var files = new List<string>();
                // Each asset may give several source paths, and they are all concatenated in asset
                // order.
                foreach (var (path, _) in draggingDataInfo.AssetPathAndType)
                {
                    files.AddRange(AssetMediaRetriever.GetSourceFilePathsForAsset(path));
                }

                return files.ToArray();
            }

            // Library drags take each media path as it is; any other source gives no files.
            return draggingDataInfo.DragSource switch
            {
                DragSource.Library => draggingDataInfo.MediaPathAndType.Select(pathAndType => pathAndType.MediaPath).ToArray(),
                DragSource.AssetPanel => AssetMediaFiles(),
                _ => Array.Empty<string>(),
            };
        }
    }
}
