/*
 * Event data naming the media and the cursor image entries that were added and removed.
 */
using System;
using System.Collections.Generic;

namespace InteropDependencies.CursorImage
{
    /// <summary>
    /// Raised when cursor image keyframes were added to or removed from a media.
    /// </summary>
    public class CursorImagesEventArgs : EventArgs
    {
        public CursorImagesEventArgs(ObjectId mediaId, List<CursorImageInformation> addedCursorImageInformation, List<CursorImageInformation> removedCursorImageInformation)
        {
            // Both lists are stored by reference, not copied, so handlers see any later change the
            // raiser makes to them, and a null list stays null.
            MediaId = mediaId;
            AddedCursorImageInformation = addedCursorImageInformation;
            RemovedCursorImageInformation = removedCursorImageInformation;
        }

        public ObjectId MediaId { get; }

        public List<CursorImageInformation> AddedCursorImageInformation { get; }

        public List<CursorImageInformation> RemovedCursorImageInformation { get; }
    }
}
