using System.Windows.Input;
using ObsaDex.ExtensibilityFramework.Camtasia;
using WPFCommonViewModel.ViewModel;

namespace WPFCamtasia.Extensibility.HelpMenu
{
    /// <summary>
    /// A menu item that shows one of two items: the primary one, or the alternate one while
    /// UseAlternate is set; a menu bound to it shows the change.
    /// </summary>
    public class ExtensionMenuItemModuleWithAlternate : ViewModelBase, IExtensionMenuItemModule
    {
        private readonly IExtensionMenuItemModule _primary;
        private readonly IExtensionMenuItemModule _alternate;

        public ExtensionMenuItemModuleWithAlternate(IExtensionMenuItemModule primary, IExtensionMenuItemModule alternate)
        {
            _primary = primary;
            _alternate = alternate;
        }

        private bool _useAlternate;

        public bool UseAlternate
        {
            get => _useAlternate;
            set
            {
                _useAlternate = value;
                OnPropertyChanged(nameof(Text));
                OnPropertyChanged(nameof(Command));
            }
        }

        private IExtensionMenuItemModule Current => UseAlternate ? _alternate : _primary;

        public string Text => Current.Text;

        public ICommand Command => Current.Command;
    }
}
