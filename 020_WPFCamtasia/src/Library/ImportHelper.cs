/*
 * Defines the event arguments for the two outcomes of a library import, aborted and successful.
 * Both carry the import's Guid and file name, set at construction.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
    public class LibraryImportAbortedEventArgs : EventArgs
    {
        /// <summary>
        /// Unlike the successful-import arguments, every property here has a setter, so the
        /// arguments can be changed after construction.
        /// </summary>
        public LibraryImportAbortedEventArgs(
            [NotNull] AssetViewModel destinationLibrary,
            in Guid importId, string fileName)
        {
            DestinationLibrary = destinationLibrary;
            ImportId = importId;
            FileName = fileName;
        }

        [NotNull] public AssetViewModel DestinationLibrary { get; set; }

        public Guid ImportId { get; set; }
        public string FileName { get; set; }
        /// <summary>
        /// The constructor does not set this, so it stays null unless it is assigned afterwards.
        /// </summary>
        [CanBeNull] public Exception Exception { get; set; }
    }

    public class LibraryImportSuccessfulEventArgs : EventArgs
    {
        public LibraryImportSuccessfulEventArgs(AssetViewModel rootAssetViewModel,
                                                IEnumerable<string> libzipAssets, bool isSilentImport, in Guid importId, string fileName)
        {
            this.RootAssetViewModel = rootAssetViewModel;
            this.LibzipAssets = libzipAssets;
            this.IsSilentImport = isSilentImport;
            this.ImportId = importId;
            this.FileName = fileName;
        }

        [NotNull] public AssetViewModel RootAssetViewModel { get; }
        /// <summary>
        /// The sequence passed in is stored by reference, so a lazy sequence is enumerated only
        /// when a handler reads it.
        /// </summary>
        [NotNull] public IEnumerable<string> LibzipAssets { get; }
        public bool IsSilentImport { get; }
        public Guid ImportId { get; }

        public string FileName { get; }
    }
}
