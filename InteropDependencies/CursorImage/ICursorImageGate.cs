using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;

namespace InteropDependencies.CursorImage
{
    /// <summary>
    /// The engine's cursor image operations: the cursor packs and their bitmaps, the image shown by
    /// the selected cursor media at the playhead, its keyframes and the hotspots of custom cursors.
    /// </summary>
    public interface ICursorImageGate
    {
        /// <summary>
        /// The bitmap of the image stored at <paramref name="imagePath"/> in the given cursor file;
        /// null when it cannot be read.
        /// </summary>
        BitmapSource GetCursorImage(string cursorFilename, string imagePath);

        CursorImageReplacementType GetCursorImageReplacementType();

        /// <summary>
        /// The id of the blank cursor that every pack shares.
        /// </summary>
        (string fileName, string displayName) GlobalBlankCursorID();

        /// <summary>
        /// The id of the cursor image shown at the playhead for the selected media.
        /// </summary>
        (string fileName, string displayName) GetCursorImageId();

        IEnumerable<string> GetCursorPackNames();

        /// <summary>
        /// The bitmaps of one pack, keyed by cursor name.
        /// </summary>
        IDictionary<string, BitmapSource> GetCursorBitmapsDictionary(string cursorPackName);

        /// <summary>
        /// Imports an image file into a pack. Empty ids and a null bitmap mean the import failed.
        /// </summary>
        (string packageId, string cursorId, BitmapSource bitmap) AddCustomCursorToCursorPack(string cursorPackName, string filePath);

        bool RemoveCustomCursor(string packageId, string cursorName);

        void ChangeCursorImage(string packageId, string cursorName);

        bool CanChangeCursorImage();

        Point GetCursorHotspot(string packageId, string cursorName);

        void AdjustCursorHotspot(string packageId, string cursorName, Point hotspot, bool persistToDisk);

        bool CanMovePlayheadToNextImage(bool forward);

        void MovePlayheadToNextImage(bool forward);

        bool IsPlayheadOverKeyframe();

        bool CanAddOrRemoveKeyframe();

        void AddKeyframe();

        void RemoveKeyframe();

        void SetCursorTabShowing(bool isShowing);
    }
}
