// Stand-in for the native engine's timeline and track gates' selects of quizzes and transitions: a quiz
// (on the timeline or on media) and a transition selected on the timeline go to the engine's
// selection, which reports them and shows them in the properties panel.
using System.Collections.Generic;
using InteropDependencies;

namespace Editor
{
    public partial class TimelineGate
    {
        public void SelectQuiz(ObjectId quizId, bool isSelected, bool multiple) => _selection.SelectQuiz(default, quizId, isSelected, multiple);

        public void SelectQuiz(ObjectId mediaId, ObjectId quizId, bool isSelected, bool multiple) => _selection.SelectQuiz(mediaId, quizId, isSelected, multiple);

        public void ClearQuizSelection() => _selection.ClearQuizSelection();
    }

    public partial class TrackGate
    {
        /// <summary>
        /// The id is the transition's, as the timeline's transition reports it.
        /// </summary>
        public void SetIsTransitionSelected(ObjectId mediaId, bool selected, bool multiple) => _selection.SetIsTransitionSelected(mediaId, selected, multiple);

        public void SetAreMultipleTransitionsSelected(List<ObjectId> transitionIds, bool selected) => _selection.SetAreMultipleTransitionsSelected(transitionIds, selected);
    }
}
