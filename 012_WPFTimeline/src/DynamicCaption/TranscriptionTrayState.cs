/*
 * Display modes for the transcription tray, from none to minimized.
 */
namespace WPFTimeline.DynamicCaption
{
    public enum TranscriptionTrayState
    {
        NoTranscriptDisplay,
        DetailedWordDisplay,
        SummaryWordDisplay,
        MinimizedDisplay
    }
}
