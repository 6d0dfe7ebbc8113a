/*
 * View model for a menu item that an extension contributes, holding header text and the command it
 * runs. Both properties are virtual, and they are assigned through the base class's SetProperty
 * from the constructor onward.
 */
using System.Windows.Input;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCommonViewModel.ViewModel;

#nullable enable

namespace WPFCommonFiles.Extensibility
{
    public class ExtensionMenuItemBase : ViewModelBase, IExtensionMenuItemModule
    {
        private string? _text;
        private ICommand? _command;

        public ExtensionMenuItemBase(string header, ICommand command)
        {
            Text = header;
            Command = command;
        }

        public virtual string? Text
        {
            get => _text;
            set => SetProperty(ref _text, value);
        }

        public virtual ICommand? Command
        {
            get => _command;
            set => SetProperty(ref _command, value);
        }
    }
}
