using System;
using InteropDependencies;

namespace WPFCommonFiles.DynamicCaption
{
    /// <summary>
    /// Keeps one transcript per media ID, creating it on first request.
    /// </summary>
    public interface ITranscriptCache
    {
        Transcript GetOrCreateTranscriptForMediaID(ObjectId mediaId);

        /// <summary>
        /// Clears cached transcripts.
        /// </summary>
        void Reset();

        /// <summary>
        /// The event arguments passed by this method contain the ObjectID whose transcript has been updated
        /// </summary>
        event EventHandler<TranscriptChangedEventArgs> TranscriptChanged;
    }
}
