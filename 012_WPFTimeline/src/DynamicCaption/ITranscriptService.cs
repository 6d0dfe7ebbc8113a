/*
 * Transcript access by media ID: fetch a transcript, test for words, get a generic display string,
 * query detailed display, add a word at a horizontal position.
 */
using InteropDependencies;
using WPFCommonFiles.DynamicCaption;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.DynamicCaption
{
    public interface ITranscriptService
    {
        Transcript GetTranscriptForMediaID(ObjectId mediaId);
        bool IsDetailedWordDisplayActive();
        bool HasTranscriptWithWords(ObjectId mediaId);
        string GenericWordDisplay(ObjectId mediaId);
        void AddWordToMedia(double horizontalPosition, IMediaViewModel mediaViewModel);
    }
}
