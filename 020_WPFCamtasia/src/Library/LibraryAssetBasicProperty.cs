using System;
using System.Windows.Media.Imaging;
using InteropDependencies.AssetLibrary;
namespace WPFCamtasia.Library
{
    /// <summary>
    /// Flat description of a library item; IsCompatible starts true and must be cleared explicitly.
    /// </summary>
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

        public LibraryAssetBasicProperty()
        {
            IsCompatible = true;
        }

        public int Width { get; set; }    // only used for TeamLibrary
        public int Height { get; set; }   // only used for TeamLibrary
        public ulong Size { get; set; }  // only used for TeamLibrary
        /// <summary>
        /// In edit-rate ticks, not milliseconds; see the team library helper conversion.
        /// </summary>
        public long Duration { get; set; }  // only used for TeamLibrary
        public double EditRate { get; set; } // only used for TeamLibrary
        public Uri ThumbnailUri { get; set; } // only used for TeamLibrary
        public bool NeedThumbnail()
        {
            // Every asset type except audio needs a thumbnail image.
            return ItemType != AssetType.Audio;
        }

        public string AssetHash { get; set; } // Hash of the asset
        /// <summary>
        /// Asset folders are keyed by VersionId when it is present and by hash alone when it is
        /// null.
        /// </summary>
        public string VersionId { get; set; } // VersionID, only used for backend asset. Note this could be null if the asset is not uploaded all the way to backend
    }
}
