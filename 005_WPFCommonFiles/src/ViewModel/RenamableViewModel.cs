/*
 * Base for view models that support inline renaming. Derived classes decide through CanRename
 * whether renaming is allowed, and they apply a new name in RequestRename. Both lazily created
 * commands are enabled only while CanRename is true.
 */
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.ViewModel
{
    public abstract class RenamableViewModel : ViewModelBase
    {
        private bool _isRenaming;

        public bool IsRenaming { 
            get => _isRenaming;
            set => SetProperty(ref _isRenaming, value);
        }

        /// <summary>
        /// When renaming is not allowed, the call does nothing, so callers need not check CanRename
        /// first.
        /// </summary>
        public void StartRenaming()
        {
            if (CanRename)
            {
                IsRenaming = true;
            }
        }

        public virtual double TextBoxFontSize { get; } = 12;

        private ICommand _renameCommand;
        public ICommand RenameCommand
        {
            get
            {
                // The command's string parameter is passed through as the new name to the derived
                // class's RequestRename.
                return _renameCommand ?? (_renameCommand = new RelayCommand<string>(RequestRename, x => CanRename));
            }
        }

        private ICommand _startRenamingCommand;
        public ICommand StartRenamingCommand
        {
            get
            {
                return _startRenamingCommand ?? (_startRenamingCommand = new RelayCommand(StartRenaming, () => CanRename));
            }
        }

        public abstract void RequestRename(string newName);
        public abstract bool CanRename { get; }
    }
}
