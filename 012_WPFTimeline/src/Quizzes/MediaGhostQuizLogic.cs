/*
 * Drives the ghost quiz preview and quiz placement over a media, acting only while quiz editing is
 * signalled. Setting state shows the ghost on both the shared ghost quiz and the media when the
 * media is editable, then positions it. Resetting hides the ghost in both places.
 */
using System;
using WPFCommonFiles.EditingState;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.ViewModelBase;

namespace WPFTimeline.Quizzes
{
    public class MediaGhostQuizLogic : IMediaGhostQuizLogic, IMediaGhostParameterLogic
    {
        private readonly IQuizManager _quizManager;

        private readonly IEditingStateSignaller _editingStateSignaller;

        private readonly IGhostQuiz _ghostQuiz;

        public MediaGhostQuizLogic(IQuizManager quizManager, IEditingStateSignaller editingStateSignaller, IGhostQuiz ghostQuiz)
        {
            _quizManager = quizManager ?? throw new ArgumentNullException(nameof(quizManager));
            _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
            _ghostQuiz = ghostQuiz ?? throw new ArgumentNullException(nameof(ghostQuiz));
        }

        public void SetGhostParameterState(double horizontalPosition, IMediaViewModel mediaViewModel)
        {
            if (!_editingStateSignaller.IsQuizEditing) return;
            // A non-editable media hides the ghost instead, but its position is still updated
            // below.
            bool result = !mediaViewModel.IsNotEditable;
            _ghostQuiz.ShouldShowGhostMediaQuiz = result;
            mediaViewModel.ShouldShowGhostQuiz = result;
            _ghostQuiz.SetGhostMediaQuizGlobalFrame(horizontalPosition, mediaViewModel);
        }

        public void ResetGhostParameterState(IMediaViewModel mediaViewModel)
        {
            // This runs regardless of IsQuizEditing, so a ghost shown before editing ended can
            // still be hidden.
            _ghostQuiz.ShouldShowGhostMediaQuiz = false;
            mediaViewModel.ShouldShowGhostQuiz = false;
        }

        public void AddParameter(double horizontalPosition, IMediaViewModel mediaViewModel)
        {
            if (!_editingStateSignaller.IsQuizEditing) return;
            // Only the quiz-editing mode gates the add, and the raw horizontal position is handed
            // to the quiz manager.
            _quizManager.AddQuizToMedia(horizontalPosition, mediaViewModel);
        }
    }
}
