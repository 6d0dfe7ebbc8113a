/*
 * Drives the ghost marker and ghost quiz logic with recorded interfaces whose answers come from
 * three fields. Each test can then switch marker editing, quiz editing, and whether the active
 * media host reports the frame in range. The constructor wires the editing signaller and the tab
 * container, whose ActiveMediaHost returns a recorded host answering IsInRange from _inRange. Each
 * test steps the fields and checks which ghost and manager calls were made.
 */
using IEditingStateSignaller = WPFCommonFiles.EditingState.IEditingStateSignaller;
using WPFTimeline.Interfaces;
using WPFTimeline.Markers;
using WPFTimeline.Quizzes;
using WPFTimeline.ViewModel.TimelineViewModel;
using Xunit;

namespace UnitTests.Timeline
{
    /// <summary>
    /// Markers and quizzes placed with the mouse on the timeline: the ghost preview and the click
    /// count only in their editing mode. (The engine gate ITimeline takes WPF's Size and the marker
    /// repository WPF's ICollectionView, so those sides are not run here.)
    /// </summary>
    public class MarkerTests
    {
        private readonly Recorder<IEditingStateSignaller> _editing;
        private readonly Recorder<ITimelineTabContainerViewModel> _tabs;
        /// <summary>
        /// The recorded answers read these fields on every call, so changing them mid-test changes
        /// what the logic sees next.
        /// </summary>
        private bool _markerEditing, _quizEditing, _inRange;

        public MarkerTests()
        {
            (_, _editing) = Recorder<IEditingStateSignaller>.Create();
            // Property reads are answered under their get_ accessor names.
            _editing.Answer("get_IsMarkerEditing", _ => _markerEditing).Answer("get_IsQuizEditing", _ => _quizEditing);
            var (host, hostRecorder) = Recorder<IMediaHost>.Create();
            hostRecorder.Answer("IsInRange", _ => _inRange);
            (_, _tabs) = Recorder<ITimelineTabContainerViewModel>.Create();
            _tabs.Answer("get_ActiveMediaHost", _ => host);
        }

        private IEditingStateSignaller Editing => (IEditingStateSignaller)(object)_editing;
        private ITimelineTabContainerViewModel Tabs => (ITimelineTabContainerViewModel)(object)_tabs;

        [Fact]
        public void GhostMarkerShowsInTheActiveHostAndAClickAddsAMarkerOnlyWhileMarkerEditing()
        {
            var (ghost, ghostMarker) = Recorder<IGhostMarker>.Create();
            var (manager, markers) = Recorder<IMarkerManager>.Create();
            var logic = new TimelineGhostMarkerLogic(ghost, Editing, Tabs, manager);

            _inRange = true;
            // Neither editing mode is on, so hovering and clicking must reach neither the ghost
            // nor the manager.
            logic.SetGhostParameterState(206);
            logic.AddParameter(206);
            Assert.Empty(ghostMarker.Calls);
            Assert.Empty(markers.Calls);

            _markerEditing = true;
            logic.SetGhostParameterState(206);
            Assert.Equal(new object[] { true }, ghostMarker.ArgsOf("set_ShouldShowGhostTimelineMarker"));
            Assert.Equal(206.0, ghostMarker.ArgsOf(nameof(IGhostMarker.SetGhostTimelineMarkerGlobalFrame))[0]);

            // Out of the host the ghost stays where it was, but a click still adds the marker.
            _inRange = false;
            logic.SetGhostParameterState(400);
            logic.AddParameter(400);
            // There is still only the call for 206: frame 400 was out of range, so the ghost was
            // not moved.
            Assert.Single(ghostMarker.Calls, c => c.Name == nameof(IGhostMarker.SetGhostTimelineMarkerGlobalFrame));
            // Frames reach the managers and the ghost as doubles.
            Assert.Equal(400.0, markers.ArgsOf(nameof(IMarkerManager.AddMarkerToMixer))[0]);

            logic.ResetGhostParameterState();
            // Reset hides the ghost, so its latest flag call passes false.
            Assert.Equal(new object[] { false }, ghostMarker.Calls.FindLast(c => c.Name == "set_ShouldShowGhostTimelineMarker").Args);
        }

        [Fact]
        public void GhostQuizShowsInTheActiveHostAndAClickAddsAQuizOnlyWhileQuizEditing()
        {
            var (ghost, ghostQuiz) = Recorder<IGhostQuiz>.Create();
            var (manager, quizzes) = Recorder<IQuizManager>.Create();
            var logic = new TimelineGhostQuizLogic(manager, Editing, Tabs, ghost);

            _inRange = true;
            logic.SetGhostParameterState(206);
            logic.AddParameter(206);
            Assert.Empty(ghostQuiz.Calls);
            Assert.Empty(quizzes.Calls);

            _quizEditing = true;
            _inRange = false;
            // With quiz editing on but the frame out of range, the ghost quiz gets no call at all.
            logic.SetGhostParameterState(206);
            Assert.Empty(ghostQuiz.Calls);

            _inRange = true;
            logic.SetGhostParameterState(206);
            logic.AddParameter(206);
            Assert.Equal(new object[] { true }, ghostQuiz.ArgsOf("set_ShouldShowGhostTimelineQuiz"));
            Assert.Equal(206.0, ghostQuiz.ArgsOf(nameof(IGhostQuiz.SetGhostTimelineQuizGlobalFrame))[0]);
            // Once editing is on and the frame is in range, a click adds the quiz at the hovered
            // frame.
            Assert.Equal(206.0, quizzes.ArgsOf(nameof(IQuizManager.AddQuizToMixer))[0]);
        }
    }
}
