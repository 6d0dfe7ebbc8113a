/*
 * Covers the properties panel's selection logic. It tests how SelectedTabManager picks a tab from
 * the selection flags, a manual choice or an applied effect, and which property setter the
 * edit-all-animations mode selects. It also tests how TimelineSelectionState counts effects and
 * behaviors, and, through a real EditorEngine, that selecting a marker or quiz on the timeline
 * reaches the panel with its values. The tab tests share _selected, which the recording proxy's
 * getters read on every call.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Editor;
using InteropDependencies.Effects;
using UnitTests.Recorder;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.EditAllAnimations;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel;
using WPFPropertiesPanel.Annotations;
using WPFPropertiesPanel.SelectionLogic;
using Xunit;

namespace UnitTests.PropertiesPanel
{
    public class PropertiesPanelTests
    {
        // The selection as the engine last reported it: the name of each ITimelineSelectionState flag that is set.
        private readonly HashSet<string> _selected = new HashSet<string>();
        /// <summary>
        /// Holds every SelectedTabChanged raised by the manager, in order.
        /// </summary>
        private readonly List<SelectedTabChangedEventArgs> _changes = new List<SelectedTabChangedEventArgs>();

        private SelectedTabManager TabManager()
        {
            var (selection, selectionCalls) = CallRecorder.Create<ITimelineSelectionState>();
            foreach (var flag in new[] { "AudioMediaSelected", "VisualMediaSelected", "RevMediaSelected", "AnnotationSelected", "ShowCursorTab" })
            {
                // Each getter answers from _selected at the moment it is read, so a test can
                // change the selection after the manager is built.
                selectionCalls.Answers["get_" + flag] = _ => _selected.Contains(flag);
            }
            var manager = new SelectedTabManager(selection, CallRecorder.Create<ICalloutSelectionStateViewModel>().Proxy);
            // The event is recorded so tests can tell an automatic choice from a manual one.
            manager.SelectedTabChanged += (_, e) => _changes.Add(e);
            return manager;
        }

        [Fact]
        public void PanelShowsTheTabForTheSelectedMedia()
        {
            var manager = TabManager();
            _selected.Add("AudioMediaSelected");

            // Picks the tab from the selection and raises one SelectedTabChanged marked as not
            // manual.
            manager.SetSelectedTab();

            Assert.Equal((int)MediaTabType.AudioEffects, manager.SelectedTabIndex);
            var change = Assert.Single(_changes);
            Assert.False(change.ManuallySelectingTab);

            // The automatic choice is not remembered: a new selection gets its own tab.
            _selected.Clear();
            _selected.Add("VisualMediaSelected");
            manager.SetSelectedTab();
            Assert.Equal(MediaTabType.VisualEffects, manager.GetCurrentTab());
        }

        [Fact]
        public void UsersTabIsKeptOnlyWhileTheSelectionSupportsIt()
        {
            var manager = TabManager();
            _selected.Add("VisualMediaSelected");
            _selected.Add("AudioMediaSelected");

            // Setting the index directly counts as the user's choice, and the event says so.
            manager.SelectedTabIndex = (int)MediaTabType.AudioEffects;
            Assert.True(Assert.Single(_changes).ManuallySelectingTab);
            // The chosen audio tab survives a recompute while audio media is still selected.
            manager.SetSelectedTab();
            Assert.Equal(MediaTabType.AudioEffects, manager.GetCurrentTab());

            _selected.Remove("AudioMediaSelected");
            // Once audio is gone the choice no longer applies, and the visual tab is reported
            // without any SetSelectedTab call.
            Assert.Equal(MediaTabType.VisualEffects, manager.GetCurrentTab());

            // A multi-part recording outranks the other kinds when nothing is chosen.
            manager.ResetManuallySelectedTab();
            _selected.Add("RevMediaSelected");
            Assert.Equal(MediaTabType.Rev, manager.GetCurrentTab());
            _selected.Clear();
            // With nothing selected, the Default tab is reported.
            Assert.Equal(MediaTabType.Default, manager.GetCurrentTab());
        }

        [Fact]
        public void AppliedEffectChoosesItsTabByModelThenCategory()
        {
            var manager = TabManager();
            _selected.Add("VisualMediaSelected");
            _selected.Add("AudioMediaSelected");
            _selected.Add("ShowCursorTab");

            // The CursorPath model picks the cursor tab even though its category is visual.
            manager.SetManuallySelectedTabForEffect("categoryVisualEffects", "CursorPath");
            Assert.Equal(MediaTabType.CursorAndPath, manager.GetCurrentTab());

            manager.SetManuallySelectedTabForEffect("categoryAudioEffects", "Noise");
            Assert.Equal(MediaTabType.AudioEffects, manager.GetCurrentTab());

            // The caption category leads to the visual effects tab.
            manager.SetManuallySelectedTabForEffect("caption", "Caption");
            Assert.Equal(MediaTabType.VisualEffects, manager.GetCurrentTab());

            // An unknown category clears the choice, so the selection decides (visual before audio).
            manager.SetManuallySelectedTabForEffect("categoryTransitions", "Fade");
            Assert.Equal(MediaTabType.VisualEffects, manager.GetCurrentTab());
        }

        [Fact]
        public void ChangesAreWrittenWithTheSetterOfTheEditAllAnimationsMode()
        {
            // The proxy's getter reads this on each call, so flipping it switches the mode.
            var editAll = false;
            var (editAllAnimations, calls) = CallRecorder.Create<IEditAllAnimationsViewModel>();
            calls.Answers["get_EditAllAnimations"] = _ => editAll;
            var setters = new GetPropertySetterProvider(editAllAnimations);

            // With the mode off, every category and the revert use the regular setter.
            Assert.Equal(PropertySetter.RegularPropertySetter, setters.GetPropertySetter(PropertyCategory.Callout));
            Assert.Equal(PropertySetter.RegularPropertySetter, setters.GetRevertPropertySetter());

            editAll = true;
            // With the mode on, callouts need the text, arrow and shape cleanup, and other
            // categories the plain animation cleanup.
            Assert.Equal(PropertySetter.PropertySetterWithTextArrowShapeAnimationsCleanup, setters.GetPropertySetter(PropertyCategory.Callout));
            Assert.Equal(PropertySetter.PropertySetterWithAnimationsCleanup, setters.GetPropertySetter(PropertyCategory.Basic));
            Assert.Equal(PropertySetter.PropertySetterWithAnimationsCleanup, setters.GetRevertPropertySetter());
        }

        [Fact]
        public void SelectionStateCountsEffectsByModelNameAndBehaviorsHideTheEffectsPanel()
        {
            var state = new TimelineSelectionState();
            var args = new global::WPFCommonFiles.EffectSelectionArgs();
            // DropShadow is in both maps with different counts, while Glow is only on the media.
            args.EffectsSelected[new EffectDef("DropShadow", "categoryVisualEffects")] = 1;
            args.EffectsOnSelectedMedia[new EffectDef("DropShadow", "categoryVisualEffects")] = 2;
            args.EffectsOnSelectedMedia[new EffectDef("Glow", "categoryVisualEffects")] = 2;

            state.UpdateEffectSelectionProperties(args);

            // The selected count wins over the count on the media; the two are not added.
            Assert.Equal(1, state.NumEffectsWithName("DropShadow"));
            Assert.Equal(2, state.NumEffectsWithName("Glow"));
            // A name in neither map counts as zero.
            Assert.Equal(0, state.NumEffectsWithName("Border"));
            Assert.True(state.ShowEffectsPanel);
            Assert.False(state.NothingSelected);

            args.BehaviorsSelected[new EffectDef("fade", "categoryBehaviors")] = 1;
            // A selected behavior shows the behaviors panel and hides the effects panel, even
            // though the effect maps are unchanged.
            state.UpdateBehaviorSelectionProperties(args);

            Assert.Equal(1, state.NumBehaviorsWithName("fade"));
            Assert.True(state.ShowBehaviorsPanel);
            Assert.False(state.ShowEffectsPanel);
        }

        [Fact]
        public void AMarkerOrQuizSelectedOnTheTimelineIsShownSelectedWithItsValues()
        {
            // A random name under the temp folder gives each run its own engine path.
            var engine = new EditorEngine(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
            var panel = engine.PropertiesPanel;
            var updates = 0;
            var report = panel.Reported;
            // The hook counts UpdateUI reports and still passes each one to the earlier handler.
            panel.Reported = (name, e) => { updates += name == "UpdateUI" ? 1 : 0; report(name, e); };
            var added = new List<ParameterAddedToTimelineEventArgs>();
            var timelineReport = engine.TimelineGate.Reported;
            // Collects each parameter-added report so the test learns the ids and texts of the
            // marker and the quiz it adds.
            engine.TimelineGate.Reported = (name, e) => { if (e is ParameterAddedToTimelineEventArgs a) added.Add(a); timelineReport(name, e); };
            // The panel's view model reads the selection into this state on each UpdateUI (PropertiesPanelViewModel.UpdateUIHandler).
            var state = new TimelineSelectionState();

            engine.TimelineGate.AddMarkerToTimeline(30);
            // A press on the marker's flag (MarkerService.SelectMarker).
            engine.SelectionGate.SelectMarker(added[0].ParamId, true, false);

            // Selecting the marker must have made the engine ask the panel to update.
            Assert.NotEqual(0, updates);
            state.UpdateSelectionProperties(panel.GetSelectionArgs());
            Assert.True(state.MarkerSelected);
            // Exactly one marker is selected, with the id and text from its added report.
            var marker = Assert.Single(panel.GetMarkerSelectionArgs().MarkersSelected);
            Assert.Equal((added[0].ParamId, added[0].ParamText), (marker.MarkerId, marker.MarkerName));
            // Typed in the marker's name box (PropertiesPanelMarkerViewModel.MarkerName).
            panel.ChangeMarkerTextOnTimeline(marker.MarkerId, "Intro");
            // The rename is read back from the engine's marker selection.
            Assert.Equal("Intro", Assert.Single(panel.GetMarkerSelectionArgs().MarkersSelected).MarkerName);

            // The quiz is added after the marker, so its report is expected at index 1 of added.
            engine.TimelineGate.AddQuizToTimeline(60);
            // Reset so the check below counts only the updates caused by selecting the quiz.
            updates = 0;
            // A press on the quiz's flag (QuizManager.SelectQuiz, through the timeline gate).
            engine.TimelineGate.SelectQuiz(added[1].ParamId, true, false);

            Assert.NotEqual(0, updates);
            state.UpdateSelectionProperties(panel.GetSelectionArgs());
            Assert.True(state.AnyQuizSelected);
            // Selecting the quiz leaves no marker selected.
            Assert.False(state.MarkerSelected);
            state.UpdateQuizSelectionProperties(panel.GetQuizSelectionArgs());
            Assert.True(state.SingleQuizSelected);
            // The quiz name comes back as the text from the quiz's added report.
            Assert.Equal(added[1].ParamText, panel.GetQuizEventArgs().QuizName);
        }
    }
}
