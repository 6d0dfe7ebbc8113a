using System;
using System.Collections.Generic;

namespace InteropDependencies.DynamicCaption
{
    /// <summary>
    /// Raised when words of a media's transcript were added or removed (a moved word is removed at
    /// its old time and added at its new one).
    /// </summary>
    public class DynamicCaptionWordsUpdatedEventArgs : EventArgs
    {
        public DynamicCaptionWordsUpdatedEventArgs(ObjectId mediaId, List<DynamicCaptionWord> addedDynamicCaptionWords,
            List<DynamicCaptionWord> removedDynamicCaptionWords)
        {
            MediaId = mediaId;
            AddedDynamicCaptionWords = addedDynamicCaptionWords ?? new List<DynamicCaptionWord>();
            RemovedDynamicCaptionWords = removedDynamicCaptionWords ?? new List<DynamicCaptionWord>();
        }

        public ObjectId MediaId { get; }

        public List<DynamicCaptionWord> AddedDynamicCaptionWords { get; }

        public List<DynamicCaptionWord> RemovedDynamicCaptionWords { get; }
    }
}
