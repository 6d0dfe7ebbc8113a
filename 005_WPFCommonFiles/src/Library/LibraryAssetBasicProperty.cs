/*
 * Settable data holder implementing ILibraryAssetBasicProperty, carrying one library item's
 * metadata. The constructor defaults IsCompatible to true, and the other values keep their type
 * defaults until assigned.
 */
using System;
using System.Windows.Media.Imaging;
using InteropDependencies.AssetLibrary;

namespace WPFCommonFiles.Library;

public class LibraryAssetBasicProperty : ILibraryAssetBasicProperty
{
    public string DisplayName { get; set; }
    public string Path { get; set; }
    public string Category { get; set; }
    public BitmapSource ThumbnailBitmap { get; set; }
    public AssetType ItemType { get; set; }
    public string AssetId { get; set; }
    public string Creator { get; set; }
    public DateTime CreatedDate { get; set; }
    public DateTime LastUsedDate { get; set; }
    public string ParentFolder { get; set; }
    public bool IsFolder { get; set; }
    public bool IsCompatible { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
    public ulong Size { get; set; }
    public Int64 Duration { get; set; }
    public double EditRate { get; set; }
    public Uri ThumbnailUri { get; set; }
    public string AssetHash { get; set; }
    public string VersionId { get; set; }
    public LibraryAssetBasicProperty()
    {
        IsCompatible = true;
    }

    /// <summary>
    /// Every ItemType except Audio reports that a thumbnail is needed, including folders and
    /// unknown types.
    /// </summary>
    public bool NeedThumbnail()
    {
        return ItemType != AssetType.Audio;
    }
}
