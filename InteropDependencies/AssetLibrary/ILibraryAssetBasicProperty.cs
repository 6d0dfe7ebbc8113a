/*
 * Declares the settable properties of a library asset, from its name and identity through media
 * size, timing and thumbnail, plus a query for whether it still needs a thumbnail.
 */
using System;
using System.Windows.Media.Imaging;

namespace InteropDependencies.AssetLibrary
{
    /// <summary>
    /// The basic properties of a library asset that the engine reads from and writes to its info file.
    /// </summary>
    public interface ILibraryAssetBasicProperty
    {
        string Category { get; set; }

        string DisplayName { get; set; }

        string Path { get; set; }

        /// <summary>
        /// Set independently of ThumbnailUri, so an asset may carry a loaded bitmap, an address, or
        /// both.
        /// </summary>
        BitmapSource ThumbnailBitmap { get; set; }

        Uri ThumbnailUri { get; set; }

        AssetType ItemType { get; set; }

        string AssetId { get; set; }

        string AssetHash { get; set; }

        string VersionId { get; set; }

        string Creator { get; set; }

        DateTime CreatedDate { get; set; }

        DateTime LastUsedDate { get; set; }

        string ParentFolder { get; set; }

        bool IsFolder { get; set; }

        bool IsCompatible { get; set; }

        int Width { get; set; }

        int Height { get; set; }

        /// <summary>
        /// Unsigned, so a size is never negative.
        /// </summary>
        ulong Size { get; set; }

        long Duration { get; set; }

        double EditRate { get; set; }

        bool NeedThumbnail();
    }
}
