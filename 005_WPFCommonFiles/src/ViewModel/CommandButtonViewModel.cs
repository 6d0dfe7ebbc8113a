/*
 * Wraps one CommandOption as a button. The button's command is enabled by the option's Enabled
 * flag and, when run, passes the option's Data to the receiver. Both properties must be set before
 * the command is queried or run.
 */
using System.Windows.Input;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.ViewModel;

public class CommandButtonViewModel : ViewModelBase
{
    public ICommandSelectReceiver CommandSelectReceiver { get; set; }

    private CommandOption _commandOption;
    public CommandOption CommandOption
    {
        get => _commandOption;
        set => SetProperty(ref _commandOption, value);
    }

    private ICommand _selectThisCommand;
    /// <summary>
    /// The command is created on first access, and its CanExecute reads the current CommandOption
    /// each time it is checked.
    /// </summary>
    public ICommand SelectThisCommand => _selectThisCommand ??= new RelayCommand(SelectThis, () => CommandOption.Enabled);

    private void SelectThis() => CommandSelectReceiver.CommandSelected(CommandOption.Data);
}
