/*
 * Turns the track gate's caption reports into CaptionViewModel objects stored by the caption
 * provider, and picks the selected caption again after each add, remove, move or playhead change.
 * Editing and drag calls send a caption's media id and caption id back to the gate. Handlers are
 * attached in the constructor and detached in Dispose, which also drops the SelectedCaptionChanged
 * subscribers and clears the selection.
 */
using System;
using System.Linq;
using SharedManagedTypes;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Interfaces;
using WPFTimeline.Playhead;

namespace WPFTimeline.ViewModel.CaptionViewModel;

/// <summary>
/// Caption edits and drags go to the engine's track gate, whose caption reports are kept by the
/// caption provider on the media they name. The selected caption is the top-most caption under the
/// playhead, taken again on each caption report and playhead move.
/// </summary>
public class CaptionManager : ICaptionManager
{
    private readonly ITrack _trackGate;
    private readonly ICaptionProvider _captionProvider;
    private readonly IPlayheadViewModel _playheadViewModel;
    private readonly IProjectRatesProvider _projectRatesProvider;
    private readonly IMediaProvider _mediaProvider;
    private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;

    /// <summary>
    /// Every dependency is required; a null argument throws ArgumentNullException before any
    /// handler is attached.
    /// </summary>
    public CaptionManager(ITrack trackGate, ICaptionProvider captionProvider, IPlayheadViewModel playheadViewModel, IProjectRatesProvider projectRatesProvider,
                          IMediaProvider mediaProvider, IPixelsPerFrameProvider pixelsPerFrameProvider)
    {
        _trackGate = trackGate ?? throw new ArgumentNullException(nameof(trackGate));
        _captionProvider = captionProvider ?? throw new ArgumentNullException(nameof(captionProvider));
        _playheadViewModel = playheadViewModel ?? throw new ArgumentNullException(nameof(playheadViewModel));
        _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
        _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
        _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));

        _trackGate.CaptionAdded += CaptionAddedHandler;
        _trackGate.CaptionsAdded += CaptionsAddedHandler;
        _trackGate.CaptionsRemoved += CaptionsRemovedHandler;
        _trackGate.CaptionKeyframeMoved += CaptionKeyframeMovedHandler;
        _trackGate.CaptionKeyframeChanged += CaptionKeyframeChangedHandler;
        _playheadViewModel.PlayHeadChanged += PlayHeadChangedHandler;
    }

    /// <summary>
    /// A caption the engine reports on a media the timeline does not hold as a clip is left out.
    /// </summary>
    private CaptionViewModel NewCaption(CaptionAddedEventArgs args) =>
        _mediaProvider.MediaFromId(args.MediaId) is MediaViewModel.MediaViewModel media
            ? new CaptionViewModel(_pixelsPerFrameProvider, this, _projectRatesProvider) { CaptionId = args.KeyframeId, ParentCaptionMedia = media, StartTime = args.Time, Text = args.Text }
            : null;

    /// <summary>
    /// Returns null when the provider holds no caption with this id on that media; the handlers use
    /// this to skip reports they cannot match.
    /// </summary>
    private CaptionViewModel ReportedCaption(ObjectId mediaId, ObjectId captionId) =>
        _captionProvider.CaptionList(mediaId).FirstOrDefault(caption => caption.CaptionId == captionId);

    private void CaptionAddedHandler(object sender, CaptionAddedEventArgs args)
    {
        // A null from NewCaption, meaning media not held as a clip, adds nothing, but the
        // selection is still checked again.
        if (NewCaption(args) is { } caption)
            _captionProvider.AddCaption(caption);
        UpdateCaptionSelection();
    }

    private void CaptionsAddedHandler(object sender, CaptionsAddedEventArgs args)
    {
        // Reports on media not held as clips become null and are filtered out, so the provider
        // gets one batch of valid captions.
        _captionProvider.AddCaptions(args.Data.Select(NewCaption).Where(caption => caption != null).ToList());
        UpdateCaptionSelection();
    }

    private void CaptionsRemovedHandler(object sender, CaptionsRemovedEventArgs args)
    {
        // The loop walks the report's data, not the provider's list, so removing from the provider
        // does not disturb the enumeration. Captions the provider does not hold are skipped.
        foreach (var removed in args.Data.Where(removed => ReportedCaption(removed.MediaId, removed.KeyframeId) != null))
            _captionProvider.RemoveCaption(removed.MediaId, removed.KeyframeId);
        UpdateCaptionSelection();
    }

    private void CaptionKeyframeMovedHandler(object sender, CaptionKeyframeMovedEventArgs args)
    {
        if (ReportedCaption(args.MediaId, args.KeyframeId) is { } caption)
            caption.StartTime = args.Time;
        UpdateCaptionSelection();
    }

    private void CaptionKeyframeChangedHandler(object sender, CaptionKeyframeChangedEventArgs args)
    {
        if (ReportedCaption(args.MediaId, args.KeyframeId) is { } caption)
            caption.Text = args.Text;
    }

    private void PlayHeadChangedHandler(object sender, PlayHeadEventArgs args) => UpdateCaptionSelection();

    public event EventHandler<SelectedCaptionChangedEventArgs> SelectedCaptionChanged;

    public CaptionViewModel SelectedCaption { get; private set; }

    public void UpdateCaptionSelection()
    {
        // Can be null when no caption is under the playhead. The comparison is by reference, so
        // the event fires only when a different caption, or none, is picked.
        var caption = _captionProvider.TopMostCaptionAtTime(_playheadViewModel.CurrentTime);
        if (caption == SelectedCaption)
            return;
        SelectedCaption = caption;
        SelectedCaptionChanged?.Invoke(this, new SelectedCaptionChangedEventArgs { SelectedCaption = caption });
    }

    public bool IsCaptionVisible(CaptionViewModel captionViewModel) =>
        _trackGate.IsCaptionVisible(captionViewModel.ParentCaptionMedia.MediaId, captionViewModel.CaptionId);

    public void SplitCaption(CaptionViewModel captionViewModel) =>
        _trackGate.SplitCaption(captionViewModel.ParentCaptionMedia.MediaId, captionViewModel.CaptionId);

    public bool CanMergeCaptionWithPrevious(CaptionViewModel captionViewModel) =>
        _trackGate.CanMergeCaptionWithPrevious(captionViewModel.ParentCaptionMedia.MediaId, captionViewModel.CaptionId);

    public void MergeCaptionWithPrevious(CaptionViewModel captionViewModel) =>
        _trackGate.MergeCaptionWithPrevious(captionViewModel.ParentCaptionMedia.MediaId, captionViewModel.CaptionId);

    public void DeleteCaptionText(CaptionViewModel captionViewModel) =>
        _trackGate.DeleteCaptionText(captionViewModel.ParentCaptionMedia.MediaId, captionViewModel.CaptionId);

    /// <summary>
    /// A drag is StartDrag, then any number of UpdateDrag calls, then EndDrag; the gate tracks the
    /// drag in between.
    /// </summary>
    public void StartDrag() => _trackGate.StartCaptionKeyframeDrag();

    /// <summary>
    /// The frame counts from the start of the caption's media; the engine takes it as time.
    /// </summary>
    public void UpdateDrag(CaptionViewModel caption, long frame) =>
        _trackGate.CaptionKeyframeDrag(caption.ParentCaptionMedia.MediaId, caption.CaptionId, frame.FrameToTimeUnits(_projectRatesProvider.DurationPerFrame));

    public void EndDrag() => _trackGate.EndCaptionKeyframeDrag();

    public void Dispose()
    {
        _trackGate.CaptionAdded -= CaptionAddedHandler;
        _trackGate.CaptionsAdded -= CaptionsAddedHandler;
        _trackGate.CaptionsRemoved -= CaptionsRemovedHandler;
        _trackGate.CaptionKeyframeMoved -= CaptionKeyframeMovedHandler;
        _trackGate.CaptionKeyframeChanged -= CaptionKeyframeChangedHandler;
        _playheadViewModel.PlayHeadChanged -= PlayHeadChangedHandler;
        // Setting the event to null drops every subscriber at once.
        SelectedCaptionChanged = null;
        SelectedCaption = null;
    }
}
