/*
 * Describes one library asset or folder for the UI, with settable display, identity, date, size
 * and media fields; IsFolder tells folders from assets.
 */
using System;
using System.Windows.Media.Imaging;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// Holds Library Asset general properties for UI to display
    /// </summary>
    public interface ILibraryAssetBasicProperty
    {
        string Category { get; set; }
        string DisplayName { get; set; }
        string Path { get; set; }
        BitmapSource ThumbnailBitmap { get; set; }
        AssetType ItemType { get; set; }
        string AssetId { get; set; }
        string Creator { get; set; }
        DateTime CreatedDate { get; set; }
        DateTime LastUsedDate { get; set; }
        string ParentFolder { get; set; }
        bool IsFolder { get; set; }
        bool IsCompatible { get; set; }
        int Width { get; set; }
        int Height { get; set; }
        /// <summary>
        /// Size is an unsigned ulong and Duration a signed long; the interface does not state their
        /// units.
        /// </summary>
        ulong Size { get; set; }
        long Duration { get; set; }
        double EditRate { get; set; }

        bool NeedThumbnail();
    }
}
