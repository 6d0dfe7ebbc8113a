/*
 * Holds one shortcut's key combination for data binding. Key, Modifiers and DisplayString are read
 * from the current combination rather than stored.
 */
using System.Windows.Input;
using WPFCommonFiles.Shortcuts;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts
{
    public class ShortcutViewModel : ViewModelBase, IShortcut
    {
        private ShortcutCombination _shortcutCombination;

        public ShortcutViewModel(Key key, ModifierKeys modifiers)
        {
            _shortcutCombination = new ShortcutCombination(key, modifiers);
        }

        public virtual ShortcutCombination ShortcutCombination
        {
            get
            {
                return _shortcutCombination;
            }
            set
            {
                SetProperty(ref _shortcutCombination, value);
                // DisplayString has no backing field, so its change notice is raised here by hand.
                // It is raised even when SetProperty found the value unchanged.
                OnPropertyChanged(nameof(DisplayString));
            }
        }

        public Key Key => ShortcutCombination.Key;

        public ModifierKeys Modifiers => ShortcutCombination.Modifiers;

        public ShortcutCommandID ID { get; set; }

        public string DisplayString => ShortcutHelper.KeystrokeToString(ShortcutCombination.Key, ShortcutCombination.Modifiers);
    }

}
