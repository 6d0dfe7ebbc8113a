/*
 * A font-family menu item that can hold submenu items and a command. Assigning a selection
 * callback builds a RelayCommand that calls the callback with this item.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using WPFCommonViewModel.Command;

namespace WPFCommonFiles.Fonts
{
    public class
        FontFamilyMenuItemViewModel
        : FontFamilyItemViewModel
    {
        private Action<FontFamilyMenuItemViewModel> _selectFontFamilyAction;

        public ICommand Command
        {
            get; set;
        }

        public List<FontFamilyMenuItemViewModel> SubMenuItems { get; } = [];

        public bool ShouldEscapeUnderscores { get; set; }

        public Action<FontFamilyMenuItemViewModel>
            SelectFontFamilyAction
        {
            get => _selectFontFamilyAction;
            set
            {
                // The command is rebuilt only when SetProperty returns true, so assigning the
                // delegate already held keeps the existing Command.
                if(SetProperty(ref _selectFontFamilyAction, value))
                {
                    // The lambda reads the field when the command executes, and its can-execute
                    // predicate always returns true.
                    Command = new RelayCommand(() => _selectFontFamilyAction(this), () => true);
                }
            }
        }

        public bool IsEnabled { get; set; } = true;
    }
}
