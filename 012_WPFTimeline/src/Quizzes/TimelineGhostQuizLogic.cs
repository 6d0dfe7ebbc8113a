/*
 * Drives the ghost quiz preview and quiz creation from a horizontal position, acting only while
 * quiz editing is signalled. Showing the ghost also needs the position to be in range of the
 * active media host, while hiding it is unconditional.
 */
using System;
using WPFCommonFiles.EditingState;
using WPFTimeline.Parameters;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.Quizzes
{
    public class TimelineGhostQuizLogic : ITimelineGhostQuizLogic, ITimelineGhostParameterLogic
    {
        readonly IQuizManager _quizManager;
        readonly IEditingStateSignaller _editingStateSignaller;
        readonly ITimelineTabContainerViewModel _timelineTabContainerViewModel;
        readonly IGhostQuiz _ghostQuiz;

        public TimelineGhostQuizLogic(IQuizManager quizManager, IEditingStateSignaller editingStateSignaller, ITimelineTabContainerViewModel timelineTabContainerViewModel, IGhostQuiz ghostQuiz)
        {
            _quizManager = quizManager ?? throw new ArgumentNullException(nameof(quizManager));
            _editingStateSignaller = editingStateSignaller ?? throw new ArgumentNullException(nameof(editingStateSignaller));
            _timelineTabContainerViewModel = timelineTabContainerViewModel ?? throw new ArgumentNullException(nameof(timelineTabContainerViewModel));
            _ghostQuiz = ghostQuiz ?? throw new ArgumentNullException(nameof(ghostQuiz));
        }

        public void SetGhostParameterState(double horizontalPosition)
        {
            // If either check fails nothing changes, so a ghost that is already shown stays shown
            // until ResetGhostParameterState runs.
            if (_timelineTabContainerViewModel.ActiveMediaHost.IsInRange(horizontalPosition) && _editingStateSignaller.IsQuizEditing)
            {
                _ghostQuiz.ShouldShowGhostTimelineQuiz = true;
                // The flag is set first, and then the ghost's global frame is placed from the same
                // horizontal position.
                _ghostQuiz.SetGhostTimelineQuizGlobalFrame(horizontalPosition);
            }
        }

        public void ResetGhostParameterState()
        {
            _ghostQuiz.ShouldShowGhostTimelineQuiz = false;
        }

        public void AddParameter(double horizontalPosition)
        {
            if (_editingStateSignaller.IsQuizEditing)
            {
                // Unlike the ghost, adding does not check the media host range; the manager
                // receives the raw position.
                _quizManager.AddQuizToMixer(horizontalPosition);
            }
        }
    }
}
