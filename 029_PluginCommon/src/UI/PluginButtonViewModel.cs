using WPFCommonViewModel.Command;

namespace PluginCommon.UI
{
    /// <summary>
    /// One button of a plugin dialog: its text, whether it is the default button, and its command.
    /// </summary>
    public class PluginButtonViewModel
    {
        public PluginButtonViewModel(string text, bool isDefault, RelayCommand command)
        {
            Text = text;
            IsDefault = isDefault;
            Command = command;
        }

        public string Text { get; }

        public bool IsDefault { get; }

        public RelayCommand Command { get; }
    }
}
