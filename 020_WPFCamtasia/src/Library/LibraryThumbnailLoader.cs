using System;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using InteropDependencies.AssetLibrary;
using NeverTranslateNS;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Loads asset thumbnails and asks the asset library gate to regenerate a missing one.
    /// </summary>
    public class LibraryThumbnailLoader : ILibraryThumbnailLoader
    {
        private const string ThumbExtension = ".thumb.png";

        private readonly IAssetLibraryGate _assetLibraryGate;
        private readonly ILibraryStorage _libraryStorage;

        public LibraryThumbnailLoader(IAssetLibraryGate assetLibraryGate, ILibraryStorage libraryStorage)
        {
            _assetLibraryGate = assetLibraryGate ?? throw new ArgumentNullException(nameof(assetLibraryGate));
            _libraryStorage = libraryStorage ?? throw new ArgumentNullException(nameof(libraryStorage));
        }

        /// <summary>
        /// Always returns a BitmapImage, which stays empty when no thumbnail exists or it fails to
        /// load.
        /// </summary>
        public BitmapImage LoadThumbnail(string folderPath)
        {
            // BitmapImage will raise an exception if you try to consume a 0-byte PNG file
            var thumbnailPath = GetThumbnailPath(folderPath);
            var returnImage = new BitmapImage();
            if (thumbnailPath != null)
            {
                try
                {
                    using (var stream = File.OpenRead(thumbnailPath))
                    {
                        returnImage.BeginInit();
                        // OnLoad reads the whole image during EndInit, so the stream can be closed
                        // as the using block ends.
                        returnImage.CacheOption = BitmapCacheOption.OnLoad;
                        returnImage.StreamSource = stream;
                        returnImage.EndInit();
                    }
                }
                catch 
                {
                    // Thumbnail couldn't be loaded, so lets just delete it.
                    // The thumbnail may have been corrupt or there may have been something preventing us from loading the image.
                    // Either way, deleting the thumbnail will cause us to regenerate it next time we open this asset.
                    _libraryStorage.DeleteFile(thumbnailPath);
                }
            }

            return returnImage;
        }

        private string GetThumbnailPath(string folderPath)
        {
            try
            {
                var thumbnailPaths = GetThumbnailFiles(folderPath).ToArray();
                // When several thumbnail files exist, the first one listed is used.
                return thumbnailPaths.Any() ? thumbnailPaths.First() : null;
            }
            catch
            {
                return null;
            }
        }

        public bool HasThumbnailFile(string folderPath)
        {
            try
            {
                return GetThumbnailFiles(folderPath).Any();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Matches the ".thumb.png" suffix in any letter case.
        /// </summary>
        private System.Collections.Generic.IEnumerable<string> GetThumbnailFiles(string folderPath)
        {
            return _libraryStorage.GetFiles(folderPath,
                f => f.FullName.EndsWith(ThumbExtension, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Does nothing when a thumbnail already exists or the folder has no project file.
        /// </summary>
        public void RecoverThumbnail(string folderPath)
        {
            if (!HasThumbnailFile(folderPath))
            {
                var assetPath = _libraryStorage.AssetProjectFile(folderPath);
                if (assetPath != null)
                {
                    // Should never happen since all library assets should be the product of copying another
                    // asset. See AssetLibraryImporter.
                    SaveThumbImageForAsset(assetPath);
                }
            }
        }

        private void SaveThumbImageForAsset(string assetPath)
        {
            // Guards the gate call against an empty path.
            if (string.IsNullOrEmpty(assetPath))
            {
                return;
            }

            _assetLibraryGate.SaveThumbImageForAsset(assetPath);
        }
    }
}
