/*
 * Decides when a ghost word marker shows on a media item and when a click adds a transcript word.
 * It acts only while transcript editing is on. Position updates go to the ghost word view model
 * and word insertion goes to the transcript service, both as pixel offsets relative to the media.
 */
using System;
using WPFCommonFiles.EditingState;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.DynamicCaption;

public class GhostWordLogic : IGhostWordLogic, IMediaGhostParameterLogic
{
    private readonly IGhostWord _ghostWord;
    private readonly IEditingStateSignaller _editingStateSignaller;
    private readonly ITranscriptService _transcriptService;

    public GhostWordLogic(IGhostWord ghostWord, IEditingStateSignaller editingStateSignaller, ITranscriptService transcriptService)
    {
        _ghostWord = ghostWord ?? throw new ArgumentNullException(nameof(ghostWord));
        _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
        _transcriptService = transcriptService ?? throw new ArgumentNullException(nameof(transcriptService));
    }

    public void SetGhostParameterState(double horizontalPosition, IMediaViewModel mediaViewModel)
    {
        if (_editingStateSignaller.IsTranscriptEditing)
        {
            // Shows the ghost only for editable media that has a transcript, but the ghost frame
            // on the next line is updated either way.
            mediaViewModel.ShouldShowGhostWord = mediaViewModel.HasTranscript && !mediaViewModel.IsNotEditable;
            _ghostWord.SetGhostWordGlobalFrame(horizontalPosition, mediaViewModel);
        }
    }

    /// <summary>
    /// Hides the ghost whatever the editing state is, so leaving a media item clears it even
    /// outside transcript editing.
    /// </summary>
    public void ResetGhostParameterState(IMediaViewModel mediaViewModel)
    {
        mediaViewModel.ShouldShowGhostWord = false;
    }

    public void AddParameter(double horizontalPosition, IMediaViewModel mediaViewModel)
    {
        if (_editingStateSignaller.IsTranscriptEditing)
        {
            _transcriptService.AddWordToMedia(horizontalPosition, mediaViewModel);
        }
    }
}
