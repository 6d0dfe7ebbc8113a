/*
 * Drives the right-click manipulator view model with a recording proxy of the cursor-click gate.
 * It checks which commands are enabled by the engine's edit info and which gate calls they make.
 */
using System.Linq;
using InteropDependencies.CursorClick;
using UnitTests.Recorder;
using WPFPropertiesPanel.CursorClick;
using WPFPropertiesPanel.DynamicProperties;
using Xunit;

namespace UnitTests.PropertiesPanel
{
    public class CursorClickManipulatorTests
    {
        [Fact]
        public void ManipulatorStepsToAndEditsTheClicksOfItsButton()
        {
            // The proxy records every call by name and arguments, and Answers supplies the return
            // value for a named call.
            var (gate, calls) = CallRecorder.Create<ICursorClickGate>();
            var info = new CursorClickEditInfo { CanAddOrRemoveClicks = true, HasPreviousClickTime = true };
            calls.Answers["GetCursorClickEditInfo"] = _ => info;
            var right = (CursorClickManipulatorViewModel)new PreBuiltPropertyDataContextFactory(gate).CreateCursorRightClickManipulator();

            // Nothing is enabled before the engine has been asked.
            Assert.False(right.PreviousCursorClickCommand.CanExecute(null));
            // Edit info with a previous click but no next one enables only the previous-click
            // command.
            right.UpdateProperties();
            Assert.True(right.PreviousCursorClickCommand.CanExecute(null));
            Assert.False(right.NextCursorClickCommand.CanExecute(null));

            // Three commands run here, but only two gate calls follow, according to the expected
            // list below.
            right.NextCursorClickCommand.Execute(null);
            right.PreviousCursorClickCommand.Execute(null);
            right.CursorClickKeyframeAddRemoveCommand.Execute(null);
            // With the playhead over a click, the same add/remove command removes the keyframe
            // instead of adding one.
            info.IsPlayheadOverClick = true;
            right.UpdateProperties();
            right.CursorClickKeyframeAddRemoveCommand.Execute(null);

            Assert.Equal(new[] { "GetCursorClickEditInfo", "MovePlayheadToNextClick", "AddKeyframe", "GetCursorClickEditInfo", "RemoveKeyframe" },
                calls.Calls.Select(c => c.Name));
            Assert.Equal(new object[] { false }, calls.Calls[0].Args);
            Assert.Equal(new object[] { true, false }, calls.Calls[1].Args);
            Assert.Equal(new object[] { false }, calls.Calls[2].Args);
        }
    }
}
