/*
 * Creates a Transcript for a media ObjectId, and a view model for one of that media's caption
 * words.
 */
using InteropDependencies;

namespace WPFCommonFiles.DynamicCaption
{
    public interface ITranscriptFactory
    {
        Transcript CreateTranscript(ObjectId mediaId);
        DynamicCaptionWordViewModel CreateWordViewModel(ObjectId mediaId, InteropDependencies.DynamicCaption.DynamicCaptionWord word);
    }
}
