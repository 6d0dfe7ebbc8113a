/*
 * Checks the placeholder-media properties view model against recording proxies of the placeholder
 * gate and the timeline selection state. UpdateUI reads the engine's state through the gate,
 * copies the name and note when a placeholder is selected, and writes the selected flag to the
 * selection state. Setting Note sends the new note back to the gate.
 */
using System.Linq;
using UnitTests.Recorder;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.PlaceholderMedia;
using WPFPropertiesPanel.PlaceholderMedia;
using Xunit;

namespace UnitTests.PropertiesPanel
{
    public class PlaceholderMediaPropertiesTests
    {
        /// <summary>
        /// Holds what the gate returns on the next GetPlaceholderMediaPropertiesArgs call, and
        /// tests change it before each UpdateUI.
        /// </summary>
        private PlaceholderMediaPropertiesEventArgs _engineState;
        private readonly CallRecorder _gateCalls;
        private readonly CallRecorder _selectionCalls;
        private readonly PlaceholderMediaPropertiesViewModel _viewModel;

        public PlaceholderMediaPropertiesTests()
        {
            var (gate, gateCalls) = CallRecorder.Create<IPlaceholderMedia>();
            // The answer reads the field at call time, so later assignments in a test take effect.
            gateCalls.Answers["GetPlaceholderMediaPropertiesArgs"] = _ => _engineState;
            var (selection, selectionCalls) = CallRecorder.Create<ITimelineSelectionState>();
            _gateCalls = gateCalls;
            _selectionCalls = selectionCalls;
            _viewModel = new PlaceholderMediaPropertiesViewModel(gate, selection);
        }

        [Fact]
        public void PanelShowsTheSelectedPlaceholderAndSendsAnEditToTheEngine()
        {
            _engineState = new PlaceholderMediaPropertiesEventArgs { PlaceholderMediaSelected = true, Name = "Intro", Note = "record later" };

            _viewModel.UpdateUI();

            Assert.Equal("Intro", _viewModel.Name);
            Assert.Equal("record later", _viewModel.Note);
            Assert.Equal(new object[] { true }, _selectionCalls.Calls.Single(c => c.Name == "set_PlaceholderMediaSelected").Args);

            // Cleared so that only the calls made by the Note edit are counted.
            _gateCalls.Calls.Clear();
            _viewModel.Note = "final take";
            // Setting the same note twice must send only one change to the gate.
            _viewModel.Note = "final take";

            var sent = Assert.Single(_gateCalls.Calls);
            Assert.Equal("ChangeSelectedPlaceholderNote", sent.Name);
            Assert.Equal("final take", sent.Args[0]);
        }

        [Fact]
        public void OtherSelectionClearsTheFlagAndKeepsTheFields()
        {
            _engineState = new PlaceholderMediaPropertiesEventArgs { PlaceholderMediaSelected = true, Name = "Intro" };
            _viewModel.UpdateUI();

            // With no placeholder selected, the flag is cleared but the earlier Name is kept.
            _engineState = new PlaceholderMediaPropertiesEventArgs { PlaceholderMediaSelected = false, Name = "Other" };
            _viewModel.UpdateUI();
            Assert.Equal("Intro", _viewModel.Name);
            Assert.Equal(new object[] { false }, _selectionCalls.Calls.Last(c => c.Name == "set_PlaceholderMediaSelected").Args);

            // No state from the engine: nothing is read or changed.
            _engineState = null;
            _selectionCalls.Calls.Clear();
            _viewModel.UpdateUI();
            Assert.Empty(_selectionCalls.Calls);
            Assert.Equal("Intro", _viewModel.Name);
        }
    }
}
