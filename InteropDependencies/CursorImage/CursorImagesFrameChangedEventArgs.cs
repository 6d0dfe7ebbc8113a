using System;
using System.Collections.Generic;

namespace InteropDependencies.CursorImage
{
    /// <summary>
    /// Raised when the times of cursor image keyframes of a media changed.
    /// </summary>
    public class CursorImagesFrameChangedEventArgs : EventArgs
    {
        public CursorImagesFrameChangedEventArgs(ObjectId mediaId, List<CursorImageInformation> imageInformation)
        {
            MediaId = mediaId;
            ImageInformation = imageInformation;
        }

        public ObjectId MediaId { get; }

        public List<CursorImageInformation> ImageInformation { get; }
    }
}
