using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.Extensibility
{
    /// <summary>
    /// A button a feature puts on the timeline: its label, glyph and command, and whether it is
    /// shown now.
    /// </summary>
    public class TimelineButtonViewModel : ViewModelBase
    {
        private bool _isVisible;

        public TimelineButtonViewModel(string label, string glyphName, ICommand command)
        {
            Label = label;
            GlyphName = glyphName;
            Command = command;
        }

        public string Label { get; }

        public string GlyphName { get; }

        public ICommand Command { get; }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }
    }
}
