using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media.Imaging;
using InteropDependencies.CursorImage;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.TimelineUI;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.CustomCursor
{
    /// <summary>
    /// Manages the retrieval of cursor image images, including a cache.
    /// </summary>
    public class CursorImageRetriever : ICursorImageRetriever
    {
        private readonly ICursorImageGate _cursorImageGate;
        /// <summary>
        /// The cache is keyed on the cursor filename and image path pair, and is never trimmed.
        /// </summary>
        private readonly IDictionary<(string CursorFilename, string ImagePath), BitmapSource> _mapImageFilenamePathToImage = new Dictionary<(string CursorFilename, string ImagePath), BitmapSource>();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="cursorImageGate">The gate to create cursor images from a cursor filename and image path.</param>
        public CursorImageRetriever(ICursorImageGate cursorImageGate)
        {
            _cursorImageGate = cursorImageGate ?? throw new ArgumentNullException(nameof(cursorImageGate));
        }

        /// <summary>
        /// Get the image for the given cursor image filename/image path combination.
        /// </summary>
        /// <param name="cursorFilenameImagePath">The cursor filename and image path tuple.</param>
        /// <returns>The actual cursor image, if able to extract it from the cursor.</returns>
        public BitmapSource GetImage((string CursorFilename, string ImagePath) cursorFilenameImagePath)
        {
            // A key that is present returns its stored value, even if that value is null, without
            // asking the gate again.
            if (_mapImageFilenamePathToImage.ContainsKey(cursorFilenameImagePath))
            {
                return _mapImageFilenamePathToImage[cursorFilenameImagePath];
            }

            BitmapSource result = _cursorImageGate.GetCursorImage(cursorFilenameImagePath.CursorFilename, cursorFilenameImagePath.ImagePath);
            // Null results are not cached, so a failed lookup is tried again on the next call.
            if (result != null)
            {
                _mapImageFilenamePathToImage.Add(cursorFilenameImagePath, result);
            }

            return result;
        }

        /// <summary>
        /// Remove the image for the given cursor filename and image path.
        /// This clears the cached image if the combination is in the cache.
        /// </summary>
        /// <param name="cursorFilenameImagePath"></param>
        public void RemoveImageFromCache((string CursorFilename, string ImagePath) cursorFilenameImagePath)
        {
            if (_mapImageFilenamePathToImage.ContainsKey(cursorFilenameImagePath))
            {
                // The key is removed, so later GetImage calls for this pair ask the gate again.
                _mapImageFilenamePathToImage.Remove(cursorFilenameImagePath);
            }
        }
    }
}
