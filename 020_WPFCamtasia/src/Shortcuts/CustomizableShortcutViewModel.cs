/*
 * Holds one editable keyboard shortcut and remembers the combination it was created with, so the
 * user can revert to it or clear it. Each change made through the ShortcutCombination setter
 * raises notifications for DisplayString, Revertable and IsUnsetShortcut. It then asks an external
 * ValidationCallback whether the new keys are acceptable and stores the answer in HasError.
 * SetShortcutCombinationWithoutValidation takes the same path but skips the callback, so HasError
 * keeps its previous value.
 */
using WPFCommonViewModel.Command;
using System.Windows.Input;
using WPFSharedFiles.Shortcuts;

namespace WPFCamtasia.Shortcuts
{
    public class CustomizableShortcutViewModel : ShortcutViewModel
    {
        /// <summary>
        /// Assigned only in the constructor, so a revert always returns to the construction-time
        /// combination.
        /// </summary>
        private ShortcutCombination _revertedShortcutCombination;
        private ICommand _RevertShortcutCommand;
        private ICommand _deleteShortcutCommand;
        private ShortcutCombination _shortcutCombination;
        private bool _hasError=false;
        private ShortcutInputStatus _shortcutInputStatus;
        private bool _enableValidation = true;

        public CustomizableShortcutViewModel(Key key, ModifierKeys modifiers) : base(key, modifiers)
        {
            _shortcutCombination = new ShortcutCombination(key, modifiers);
            _revertedShortcutCombination = new ShortcutCombination(key, modifiers);
        }

        /// <summary>
        /// Recomputed on each read by comparing with Equals; the setter raises its notification so
        /// bound views refresh.
        /// </summary>
        public bool Revertable => !_revertedShortcutCombination.Equals(ShortcutCombination);

        public ICommand RevertShortcutCommand =>
            _RevertShortcutCommand ?? (_RevertShortcutCommand = new RelayCommand(RevertShortcut,()=>true));

        private void RevertShortcut()
        {
            ShortcutCombination = _revertedShortcutCombination;
        }

        public ICommand DeleteShortcutCommand =>
            _deleteShortcutCommand ?? (_deleteShortcutCommand = new RelayCommand(DeleteShortcut, () => true));

        private void DeleteShortcut()
        {
            // Clearing stores Key.None with ModifierKeys.None instead of a null combination.
            ShortcutCombination = new ShortcutCombination(Key.None, ModifierKeys.None);
        }

        public override ShortcutCombination ShortcutCombination
        {
            get { return _shortcutCombination; }
            set
            {
                // The follow-up notifications and validation run only when SetProperty reports a
                // change, so assigning an equal value does nothing.
                if (SetProperty(ref _shortcutCombination, value))
                {
                    OnPropertyChanged(nameof(DisplayString));
                    OnPropertyChanged(nameof(Revertable));
                    OnPropertyChanged(nameof(IsUnsetShortcut));
                    ValidateShortcut();
                }
            }
        }

		public bool IsUnsetShortcut => Key == Key.None && Modifiers == ModifierKeys.None;

        public bool HasError
        {
            get
            {
                return _hasError;
            }
            set { SetProperty(ref _hasError, value); }
        }

        private void ValidateShortcut()
        {
            if (_enableValidation && ValidationCallback != null)
            {
                // The callback returns true for an acceptable shortcut, so its result is negated;
                // validation is skipped when it is disabled or no callback is assigned.
                HasError = !ValidationCallback.Invoke(Key, Modifiers, ID);
            }
        }

        public void SetShortcutCombinationWithoutValidation(ShortcutCombination shortcutCombination)
        {
            // The flag is restored right after the assignment, so later edits are validated again.
            _enableValidation = false;
            ShortcutCombination = shortcutCombination;
            _enableValidation = true;
        }

        public ValidationCallback ValidationCallback { get; set; }

        public ShortcutInputStatus ShortcutInputStatus
        {
            get { return _shortcutInputStatus; }
            // Raises a notification on every assignment, even when the value is the same.
            set
            {
				_shortcutInputStatus = value; 
                OnPropertyChanged(nameof(ShortcutInputStatus));
            }
        }
    }
}
