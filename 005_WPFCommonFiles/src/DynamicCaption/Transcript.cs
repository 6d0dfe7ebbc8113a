/*
 * Holds the observable list of word view models for one media ID; TranscriptCache adds, updates,
 * removes and sorts these words.
 */
using System.Collections.ObjectModel;
using InteropDependencies;

namespace WPFCommonFiles.DynamicCaption;

public class Transcript
{
    public ObjectId ID { get; }
    public ObservableCollection<DynamicCaptionWordViewModel> Words { get; }

    public Transcript(ObjectId id)
    {
        ID = id;
        Words = new ObservableCollection<DynamicCaptionWordViewModel>();
    }
}
