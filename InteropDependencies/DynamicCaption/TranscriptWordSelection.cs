namespace InteropDependencies.DynamicCaption
{
    /// <summary>
    /// A transcript word whose selection changed, named by its media and its word handle.
    /// </summary>
    public class TranscriptWordSelection
    {
        public TranscriptWordSelection(ObjectId mediaId, ObjectId transcriptWordId)
        {
            MediaId = mediaId;
            TranscriptWordId = transcriptWordId;
        }

        public ObjectId MediaId { get; }

        public ObjectId TranscriptWordId { get; }
    }
}
