/*
 * Creates empty transcripts and word view models for TranscriptCache. Each word view model gets
 * the caption, analytics and project rate dependencies that were passed to this factory's
 * constructor.
 */
using System;
using InteropDependencies;
using InteropDependencies.Analytics;
using InteropDependencies.DynamicCaption;
using IDynamicCaptionGate = WPFCommonFiles.Interfaces.IDynamicCaptionGate;
using WPFCommonFiles.ProjectEditRate;

namespace WPFCommonFiles.DynamicCaption;

public class TranscriptFromMediaKeyframeFactory : ITranscriptFactory
{
    private readonly IDynamicCaptionGate _dynamicCaptionGate;
    private readonly IAnalyticsGate _analyticsGate;
    private readonly IProjectRatesProvider _projectRatesProvider;

    /// <summary>
    /// All three dependencies are required, and every word view model created later shares these
    /// same instances.
    /// </summary>
    public TranscriptFromMediaKeyframeFactory(IDynamicCaptionGate dynamicCaptionGate, IAnalyticsGate analyticsGate, IProjectRatesProvider projectRatesProvider)
    {
        _dynamicCaptionGate = dynamicCaptionGate ?? throw new ArgumentNullException(nameof(dynamicCaptionGate));
        _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
        _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
    }

    /// <summary>
    /// Returns a transcript with an empty word list; nothing is read from the media here.
    /// </summary>
    public Transcript CreateTranscript(ObjectId mediaId)
    {
        return new Transcript(mediaId);
    }

    /// <summary>
    /// Each call builds a new view model, so passing the same word twice yields two distinct
    /// objects.
    /// </summary>
    public DynamicCaptionWordViewModel CreateWordViewModel(ObjectId mediaId, DynamicCaptionWord word)
    {
        return new DynamicCaptionWordViewModel(mediaId, word, _dynamicCaptionGate, _analyticsGate, _projectRatesProvider);
    }
}
