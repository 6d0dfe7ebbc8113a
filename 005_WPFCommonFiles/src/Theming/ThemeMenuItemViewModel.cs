using System;
using System.Windows.Input;
using Theming.Model;
using WPFCommonControls.ViewModels;
using WPFCommonViewModel.Command;

namespace Theming
{
    /// <summary>
    /// An entry of a theme picker menu: a theme, a command such as manage themes, or a separator.
    /// Setting SelectionAction makes Command run it with this entry.
    /// </summary>
    public class ThemeMenuItemViewModel : HeaderSeparatorItemBase
    {
        private Action<ThemeMenuItemViewModel> _selectionAction;
        private bool _isChecked;

        public ITheme Theme { get; set; }

        public ICommand Command { get; set; }

        public bool IsCheckable { get; set; }

        public bool IsChecked
        {
            get => _isChecked;
            set => SetProperty(ref _isChecked, value);
        }

        public bool ShouldEscapeUnderscores { get; set; }

        public Action<ThemeMenuItemViewModel> SelectionAction
        {
            get => _selectionAction;
            set
            {
                _selectionAction = value;
                Command = value == null ? null : new RelayCommand(() => value(this));
            }
        }
    }
}
