using System;
using SharedManagedTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.ProjectEditRate;
using WPFTimeline.Playhead;

namespace WPFTimeline.ViewModel.CaptionViewModel;

/// <summary>
/// Caption edits and drags go to the engine's track gate. The selected caption is the top-most
/// caption under the playhead.
/// </summary>
public class CaptionManager : ICaptionManager
{
    private readonly ITrack _trackGate;
    private readonly ICaptionProvider _captionProvider;
    private readonly IPlayheadViewModel _playheadViewModel;
    private readonly IProjectRatesProvider _projectRatesProvider;

    public CaptionManager(ITrack trackGate, ICaptionProvider captionProvider, IPlayheadViewModel playheadViewModel, IProjectRatesProvider projectRatesProvider)
    {
        _trackGate = trackGate ?? throw new ArgumentNullException(nameof(trackGate));
        _captionProvider = captionProvider ?? throw new ArgumentNullException(nameof(captionProvider));
        _playheadViewModel = playheadViewModel ?? throw new ArgumentNullException(nameof(playheadViewModel));
        _projectRatesProvider = projectRatesProvider ?? throw new ArgumentNullException(nameof(projectRatesProvider));
    }

    public event EventHandler<SelectedCaptionChangedEventArgs> SelectedCaptionChanged;

    public CaptionViewModel SelectedCaption { get; private set; }

    public void UpdateCaptionSelection()
    {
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

    public void StartDrag() => _trackGate.StartCaptionKeyframeDrag();

    /// <summary>
    /// The frame counts from the start of the caption's media; the engine takes it as time.
    /// </summary>
    public void UpdateDrag(CaptionViewModel caption, long frame) =>
        _trackGate.CaptionKeyframeDrag(caption.ParentCaptionMedia.MediaId, caption.CaptionId, frame.FrameToTimeUnits(_projectRatesProvider.DurationPerFrame));

    public void EndDrag() => _trackGate.EndCaptionKeyframeDrag();

    public void Dispose()
    {
        SelectedCaptionChanged = null;
        SelectedCaption = null;
    }
}
