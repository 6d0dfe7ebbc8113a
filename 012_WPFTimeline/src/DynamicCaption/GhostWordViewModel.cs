/*
 * Holds the timeline frame of the ghost word and exposes it as a pixel offset at the current zoom.
 * A media-relative pixel position is converted to frames and added to the media's global start
 * frame. The pixel offset is re-announced whenever that frame or the pixels-per-frame value
 * changes, so bound views move with zoom.
 */
using System;
using WPFCommonFiles.EditingState;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.ViewModel;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.DynamicCaption;

public class GhostWordViewModel : ViewModelBase, IGhostWord
{
    private readonly IEditingStateSignaller _editingStateSignaller;
    private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
    private readonly IMediaTimeCalculationService _mediaTimeCalculationService;

    public GhostWordViewModel(IEditingStateSignaller editingStateSignaller, IPixelsPerFrameProvider pixelsPerFrameProvider,
        IMediaTimeCalculationService mediaTimeCalculationService)
    {
        _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
        _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));
        _mediaTimeCalculationService = mediaTimeCalculationService ?? throw new ArgumentNullException(nameof(mediaTimeCalculationService));
        _pixelsPerFrameProvider.PixelsPerFrameChanged += PixelsPerFrameChanged;
    }

    private void PixelsPerFrameChanged(object? sender, EventArgs e)
    {
        OnPropertyChanged(nameof(GhostWordGlobalHorizontalPixelOffset));
    }

    private long _ghostWordGlobalFrame;

    public event EventHandler? GhostWordGlobalFrameChanged;

    public long GhostWordGlobalFrame
    {
        get => _ghostWordGlobalFrame;
        set
        {
            // The offset change is raised only when the frame actually differs, but
            // GhostWordGlobalFrameChanged fires on every assignment, including one that repeats
            // the same value.
            if (SetProperty(ref _ghostWordGlobalFrame, value))
            {
                OnPropertyChanged(nameof(GhostWordGlobalHorizontalPixelOffset));
            }
            GhostWordGlobalFrameChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public double GhostWordGlobalHorizontalPixelOffset => _pixelsPerFrameProvider.FramesToPixels(GhostWordGlobalFrame);

    public void SetGhostWordGlobalFrame(double relativePixelOffset, IMediaViewModel mediaVM)
    {
        long relativeFrame = _pixelsPerFrameProvider.PixelsToFrames(relativePixelOffset);
        // For example, a media starting at global frame 300 and an offset worth 20 frames gives
        // frame 320. The checked block makes a long overflow throw OverflowException instead of
        // wrapping.
        GhostWordGlobalFrame = checked(_mediaTimeCalculationService.GlobalStartFrameOfMedia(mediaVM, false) + relativeFrame);
    }
}
