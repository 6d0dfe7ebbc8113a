/*
 * Pairs an immutable Ring with its display text, and ToString returns that text so controls
 * showing items by ToString display it.
 */
using TorroTro;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.Updater
{
    public class UpdateRingViewModel : ViewModelBase
    {
        public Ring Ring { get; }

        public string DisplayText { get; }
        public UpdateRingViewModel(Ring ring, string displayText)
        {
            Ring = ring;
            DisplayText = displayText;
        }
        public override string ToString()
        {
            return DisplayText;
        }
    }
}
